using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class NgWordData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly string	word = default(string);		//word

	// "private" because only the manager creates rows.
	private NgWordData() { }

	protected NgWordData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
