using System.Runtime.Serialization;

/// <summary>
/// One text of the client in the user's language (table text_resources): the text id and the
/// text.
/// </summary>
[System.Serializable]
public class TextData : DataBase.DataBasis {
	public readonly string	id;
	/// <summary>
	/// Not readonly, because AfterSetup turns the table's literal "\n" into line breaks.
	/// </summary>
	public string			text;

	private TextData() {
	}

	protected TextData(SerializationInfo info, StreamingContext context) {
		SerializeHelper.Constructor(this, info, context);
	}

	public override void AfterSetup() {
		base.AfterSetup();
		if (text != null) {
			text = text.Replace("\\n", "\n");
		}
	}
}
