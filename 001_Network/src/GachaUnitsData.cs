using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class GachaUnitsData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	gacha_group = 0;		//gacha_group
	public readonly int	target_type = 0;		//target_type
	public readonly int	target_value = 0;		//target_value
	public readonly int	cnt_min = 0;		//cnt_min
	public readonly int	cnt_max = 0;		//cnt_max

	// "private" because only the manager creates rows.
	private GachaUnitsData() { }

	protected GachaUnitsData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
