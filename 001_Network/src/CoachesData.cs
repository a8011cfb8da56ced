using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class CoachesData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	item_id = 0;		//item_id
	public readonly int	position_id = 0;		//position_id: 0 for every position
	public readonly int	club_money_cost = 0;		//club_money_cost
	public readonly int	footballer_exp = 0;		//footballer_exp

	// "private" because only the manager creates rows.
	private CoachesData() { }

	protected CoachesData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
