using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class CheatAppData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly string	package_name = default(string);		//package_name: package of a cheat tool

	// "private" because only the manager creates rows.
	private CheatAppData() { }

	protected CheatAppData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
