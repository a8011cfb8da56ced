using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class RegulationCupScheduleData : DataBasisRegionGroup
{
	public readonly int	id = 0;		//id
	public readonly int	division_id = 0;		//division_id: 0 for every division
	public readonly string	name = default(string);		//name
	public readonly string	description = default(string);		//description
	public readonly int	regulation_id = 0;		//regulation_id
	public readonly int	regulation_cup_award_group = 0;		//regulation_cup_award_group
	public readonly int	stadium_type = 0;		//stadium_type
	public readonly int	match_point_cost = 0;		//match_point_cost
	public readonly int	award_win_footballer_exp = 0;		//award_win_footballer_exp
	public readonly int	award_lose_footballer_exp = 0;		//award_lose_footballer_exp
	public readonly int	award_draw_footballer_exp = 0;		//award_draw_footballer_exp
	public readonly int	time_zone_type = 0;		//time_zone_type
	public readonly string	entry_start_at = default(string);		//entry_start_at
	public readonly string	entry_end_at = default(string);		//entry_end_at

	// "private" because only the manager creates rows.
	private RegulationCupScheduleData() { }

	protected RegulationCupScheduleData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	/// <summary>
	/// Number of the last phase, taken from the phases set up for this schedule.
	/// </summary>
	public int GetPhaseMax()
	{
		return RegulationCupPhaseDataManager.GetPhaseMax(id);
	}
}
