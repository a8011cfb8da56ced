using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class CupScheduleData : DataBasisRegionGroup
{
	public readonly int	id = 0;		//id
	public readonly int	division_id = 0;		//division_id: 0 for every division
	public readonly string	name = default(string);		//name
	public readonly string	description = default(string);		//description
	public readonly int	world_cup_type = 0;		//world_cup_type: WorldCupType
	public readonly int	regulation_id = 0;		//regulation_id
	public readonly int	cup_award_group = 0;		//cup_award_group
	public readonly int	stadium_type = 0;		//stadium_type
	public readonly int	match_point_cost = 0;		//match_point_cost
	public readonly int	award_win_footballer_exp = 0;		//award_win_footballer_exp
	public readonly int	award_lose_footballer_exp = 0;		//award_lose_footballer_exp
	public readonly int	award_draw_footballer_exp = 0;		//award_draw_footballer_exp
	public readonly int	time_zone_type = 0;		//time_zone_type
	public readonly string	entry_start_at = default(string);		//entry_start_at
	public readonly string	entry_end_at = default(string);		//entry_end_at
	public readonly string	middle_entry_start_at = default(string);		//middle_entry_start_at
	public readonly string	middle_entry_end_at = default(string);		//middle_entry_end_at

	// "private" because only the manager creates rows.
	private CupScheduleData() { }

	protected CupScheduleData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	// 大会の種類（国内→大陸→世界の順に進む）
	public enum WorldCupType
	{
		IN_COUNTRY = 1,
		CONTINENT = 2,
		GLOBAL = 3,
	}

	/// <summary>
	/// Number of the last phase, taken from the phases set up for this schedule.
	/// </summary>
	public int GetPhaseMax()
	{
		return CupPhaseDataManager.GetPhaseMax(id);
	}

	// 途中エントリー期間中か
	public bool IsMiddleEntry()
	{
		return GameStateManager.IsWithinTheTime(time_zone_type, middle_entry_start_at, middle_entry_end_at);
	}

	// 達成賞のグループ
	public int GetMainAwardGroupId()
	{
		return cup_award_group;
	}
}
