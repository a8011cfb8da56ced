using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class CupPhaseData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	cup_schedule_id = 0;		//cup_schedule_id
	public readonly int	phase_number = 0;		//phase_number
	public readonly string	name = default(string);		//name
	public readonly int	max_games = 0;		//max_games
	public readonly int	upper_user_count = 0;		//upper_user_count: ranks up to this one go up
	public readonly int	lower_user_count = 0;		//lower_user_count: ranks from this one go down
	public readonly int	stadium_type = 0;		//stadium_type
	public readonly int	match_point_cost = 0;		//match_point_cost
	public readonly int	award_win_footballer_exp = 0;		//award_win_footballer_exp
	public readonly int	award_lose_footballer_exp = 0;		//award_lose_footballer_exp
	public readonly int	award_draw_footballer_exp = 0;		//award_draw_footballer_exp
	public readonly int	time_zone_type = 0;		//time_zone_type
	public readonly string	start_at = default(string);		//start_at
	public readonly string	end_at = default(string);		//end_at

	// "private" because only the manager creates rows.
	private CupPhaseData() { }

	protected CupPhaseData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	/// <summary>
	/// Replaces the "$phase_name" token with the name of the phase for the user's hometown, as
	/// BeginnerCupPhaseData does. A null or empty name, or a missing user, returns the raw name.
	/// </summary>
	public string GetPhaseName()
	{
		string phase_name = name;
		if (!string.IsNullOrEmpty(phase_name))
		{
			UserData userData = GameStateManager.mUserData.mValue;
			if (userData != null)
			{
				int phase_id = PhaseGroupsDataManager.GetPhaseId(phase_number, userData.hometown_id);
				var phase_data = PhasesDataManager.Get(phase_id);
				phase_name = phase_name.Replace("$phase_name", phase_data.name);
			}
		}
		return phase_name;
	}
}
