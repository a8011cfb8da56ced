using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class HometownData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	area_id = 0;		//area_id
	public readonly string	name = default(string);		//name

	// "private" because only the manager creates rows.
	private HometownData() { }

	protected HometownData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
