using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class ClubPhraseData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly string	phrase = default(string);		//phrase

	// "private" because only the manager creates rows.
	private ClubPhraseData() { }

	protected ClubPhraseData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
