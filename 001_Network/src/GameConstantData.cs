using System.Runtime.Serialization;

/// <summary>
/// One game constant (table game_constants): a name and its value as text, also read as int,
/// long and float after setup, like MatchConstantData.
/// </summary>
[System.Serializable]
public class GameConstantData : DataBase.DataBasis {
	public readonly string	name;
	public readonly string	value;

	[System.NonSerialized]
	public string	stringValue;
	[System.NonSerialized]
	public int		intValue;
	[System.NonSerialized]
	public long		longValue;
	[System.NonSerialized]
	public float	floatValue;

	private GameConstantData() {
	}

	protected GameConstantData(SerializationInfo info, StreamingContext context) {
		SerializeHelper.Constructor(this, info, context);
		return;
	}

	/// <summary>
	/// The int value is set only when the text parses as a long that fits in int; the numbers stay
	/// 0 for text that is not a number.
	/// </summary>
	public override void AfterSetup()
	{
		stringValue = value;

		try{  longValue  = long.Parse( stringValue ); intValue = checked((int)longValue); } catch (System.Exception) {}
		try{  floatValue = float.Parse( stringValue ); } catch (System.Exception) {}
	}
}
