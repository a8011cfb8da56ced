using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class RegionGroupData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	region_id = 0;		//region_id
	public readonly int	region_group = 0;		//region_group

	// "private" because only the manager creates rows.
	private RegionGroupData() { }

	protected RegionGroupData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
