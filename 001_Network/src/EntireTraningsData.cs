using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class EntireTraningsData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	training_point_cost = 0;		//training_point_cost
	public readonly int	unlock_club_level = 0;		//unlock_club_level
	public readonly int	club_exp = 0;		//club_exp
	public readonly int	all_footballer_exp_min = 0;		//all_footballer_exp_min
	public readonly int	drop_guild_point_rate = 0;		//drop_guild_point_rate: percent times 100

	// "private" because only the manager creates rows.
	private EntireTraningsData() { }

	protected EntireTraningsData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
