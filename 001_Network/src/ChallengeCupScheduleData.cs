using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class ChallengeCupScheduleData : DataBasisRegionGroup
{
	public readonly int	id = 0;		//id
	public readonly int	division_id = 0;		//division_id: 0 for every division
	public readonly string	name = default(string);		//name
	public readonly string	description = default(string);		//description
	public readonly int	regulation_id = 0;		//regulation_id
	public readonly int	challenge_cup_award_group = 0;		//challenge_cup_award_group
	public readonly int	max_games = 0;		//max_games
	public readonly int	stadium_type = 0;		//stadium_type
	public readonly int	match_point_cost = 0;		//match_point_cost
	public readonly int	award_win_footballer_exp = 0;		//award_win_footballer_exp
	public readonly int	award_lose_footballer_exp = 0;		//award_lose_footballer_exp
	public readonly int	award_draw_footballer_exp = 0;		//award_draw_footballer_exp
	public readonly int	time_zone_type = 0;		//time_zone_type
	public readonly string	start_at = default(string);		//start_at
	public readonly string	end_at = default(string);		//end_at

	// "private" because only the manager creates rows.
	private ChallengeCupScheduleData() { }

	protected ChallengeCupScheduleData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
