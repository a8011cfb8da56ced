using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class ChallengeCupAwardsData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	group = 0;		//group
	public readonly int	rank_min = 0;		//rank_min
	public readonly int	rank_max = 0;		//rank_max
	public readonly int	show_top = 0;		//show_top: 1 marks the award shown on top
	public readonly string	cup_award_items = default(string);		//cup_award_items: json list of award items

	// "private" because only the manager creates rows.
	private ChallengeCupAwardsData() { }

	protected ChallengeCupAwardsData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
