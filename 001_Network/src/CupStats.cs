/*
 * Turns one cup match result from the server into display data. It holds both sides' scores,
 * formation, possession, skill, shoot and set-play values, the scorer and rating lists, and the
 * opponent. GetCupName and GetCupPhaseName pick a master-data table by cup_type and look up the
 * row by target_schedule_value or target_phase_id. Those lookups cast the nullable ids to int, so
 * the ids must be set before either method is called. The constructor's defaults (ids 1, type CUP)
 * keep a fresh instance usable with these lookups before any server data is loaded.
 */
using System.Collections.Generic;
using DataBase;

[JsonSerializable]
public class CupStats
{
	public int cup_type;
	//既にサーバーで計算して表示したいため、スケジュールのマスターIDおよびフェーズのマスターIDを送ってもらう。
	public int? target_schedule_value;
	public int? target_phase_id;
	public OtherUser other_user;
	public int user_score;//スコア
	public int opponent_score;
	public int user_formation;//陣形
	public int opponent_formation;
	public int user_possession;//ポゼッション
	public int opponent_possession;
	public int user_skill;//技術
	public int opponent_skill;
	public int user_shoot;//シュート
	public int opponent_shoot;
	public int user_set_play;//セットプレー
	public int opponent_set_play;
	/// <summary>
	/// Stays null after construction, so readers must null-check before iterating; the constructor
	/// does not create an empty list.
	/// </summary>
	public List<ScorerFootballer> user_scorer_footballers;	//得点者に代表選手を入れる場合はリストに設定データを追加する
	public List<ScorerFootballer> opponent_scorer_footballers;	//得点者に代表選手を入れる場合はリストに設定データを追加する
	/// <summary>
	/// The constructor never assigns the two rating lists, so they keep the C# default of null
	/// until deserialization fills them.
	/// </summary>
	public List<Rating> user_rating_footballers;
	public List<Rating> opponent_rating_footballers;

	public CupStats()
	{
		cup_type = (int)CupType.CUP;
		// Defaulting both ids to 1 rather than null means the (int) casts in the name methods do
		// not throw on a newly built instance.
		target_schedule_value = 1;
		target_phase_id = 1;
		// other_user starts as a fresh empty object, unlike the scorer lists, so it is non-null on
		// a new instance.
		other_user = new OtherUser();
		user_score = 0;
		opponent_score = 0;
		user_formation = 0;
		opponent_formation = 0;
		user_possession = 0;
		opponent_possession = 0;
		user_skill = 0;
		opponent_skill = 0;
		user_shoot = 0;
		opponent_shoot = 0;
		user_set_play = 0;
		opponent_set_play = 0;
		user_scorer_footballers = null;
		opponent_scorer_footballers = null;
	}

	/// <summary>
	/// Resolves the display name in a different master table for each cup type; an unknown type, or
	/// an id with no master row, returns an empty string. Casting a null target_schedule_value to
	/// int throws InvalidOperationException in every case except TUTORIAL.
	/// </summary>
	public string GetCupName()
	{
		string result = string.Empty;

		switch ((CupType)cup_type)
		{
		case CupType.CUP:
			CupScheduleData scheduleData = CupScheduleDataManager.Get((int)target_schedule_value);
			if (scheduleData != null)
			{
				result = scheduleData.name;
			}
			break;
            case CupType.REGULATION:
                RegulationCupScheduleData rcs_scheduleDatas = RegulationCupScheduleDataManager.Get((int)target_schedule_value);
                if (rcs_scheduleDatas != null)
                {
                    result = rcs_scheduleDatas.name;
                }
                break;
            case CupType.CHALLENGE:
                ChallengeCupScheduleData ch_scheduleDatas = ChallengeCupScheduleDataManager.Get((int)target_schedule_value);
                if (ch_scheduleDatas != null)
                {
                    result = ch_scheduleDatas.name;
                }
                break;
            case CupType.TUTORIAL:
                // The tutorial name does not depend on any schedule id; it comes from
                // TextDataManager under a fixed key.
                result = TextDataManager.Change("MSG_CUPMENU_T_TITLE");
                break;
            case CupType.BEGINNER:
                BeginnerCupScheduleData beginner_scheduleData = BeginnerCupScheduleDataManager.Get((int)target_schedule_value);
                if (beginner_scheduleData != null)
                {
                    result = beginner_scheduleData.name;
                }
                break;
        }

		return result;
	}
	/// <summary>
	/// Works like GetCupName, but looks up phase master tables by target_phase_id and returns the
	/// phase's own GetPhaseName result.
	/// </summary>
	public string GetCupPhaseName()
	{
		string result = string.Empty;
		switch ((CupType)cup_type)
		{
		case CupType.CUP:
			CupPhaseData phaseData = CupPhaseDataManager.Get((int)target_phase_id);
			if (phaseData != null)
			{
				result = phaseData.GetPhaseName();
			}
			break;
            case CupType.REGULATION:
                RegulationCupPhaseData rcs_phaseData = RegulationCupPhaseDataManager.Get((int)target_phase_id);
                if (rcs_phaseData != null)
                {
                    result = rcs_phaseData.GetPhaseName();
                }
                break;
            case CupType.CHALLENGE:
                // Challenge cups have no phase table here, so the cup name doubles as the phase
                // name.
                result = GetCupName();
                break;
            case CupType.TUTORIAL:
                // Fills the tutorial phase number into the text format, so a phase id of 2 yields
                // that text with 2 in place of {0}.
                result = string.Format(TextDataManager.Change("MSG_PHASERESULT_T_TUTORIAL"), (int)target_phase_id);
                break;
            case CupType.BEGINNER:
                BeginnerCupPhaseData beginner_phaseData = BeginnerCupPhaseDataManager.Get((int)target_phase_id);
                if (beginner_phaseData != null)
                {
                    result = beginner_phaseData.GetPhaseName();
                }
                break;
        }

		return result;
	}

	public int GetUserScore()
	{
		return user_score;
	}

	public int GetOpponentScore()
	{
		return opponent_score;
	}

	public int GetUserPossession()
	{
		return user_possession;
	}

	public int GetOpponentPossession()
	{
		return opponent_possession;
	}

	public int GetUserSkills()
	{
		return user_skill;
	}

	public int GetOpponentSkills()
	{
		return opponent_skill;
	}

	public int GetUserShoots()
	{
		return user_shoot;
	}

	public int GetOpponentShoots()
	{
		return opponent_shoot;
	}

	public int GetUserSetPlay()
	{
		return user_set_play;
	}

	public int GetOpponentSetPlay()
	{
		return opponent_set_play;
	}
}
