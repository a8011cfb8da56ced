using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class NickNameData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly string	text = default(string);		//text

	// "private" because only the manager creates rows.
	private NickNameData() { }

	protected NickNameData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
