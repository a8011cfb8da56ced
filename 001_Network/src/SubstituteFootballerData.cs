using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class SubstituteFootballerData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	pc_footballer_id = 0;		//pc_footballer_id
	public readonly int	substitute_pc_footballer_id = 0;		//substitute_pc_footballer_id

	// "private" because only the manager creates rows.
	private SubstituteFootballerData() { }

	protected SubstituteFootballerData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
