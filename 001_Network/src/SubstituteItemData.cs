using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class SubstituteItemData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	item_id = 0;		//item_id
	public readonly int	substitute_item_id = 0;		//substitute_item_id

	// "private" because only the manager creates rows.
	private SubstituteItemData() { }

	protected SubstituteItemData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
