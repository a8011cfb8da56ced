using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class TipsData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	tips_type = 0;		//tips_type
	public readonly string	text_key = default(string);		//text_key

	// "private" because only the manager creates rows.
	private TipsData() { }

	protected TipsData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
