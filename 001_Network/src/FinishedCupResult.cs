/*
 * Describes a finished cup phase: its type, schedule and phase ids, the player's ranking, and the
 * end-of-cup and phase award lists. The name methods resolve master data like CupStats. IsLost and
 * IsPlayMatch turn phase_ranking (0 meaning no ranking) into elimination and played-or-not
 * decisions. GetAwardNum and GetAwardItem treat the two award lists as one list indexed from 0,
 * cup awards first. IsPlayMatch also sets the non-serialized is_win_without_playing flag, so that
 * flag is only meaningful after IsPlayMatch has run.
 */
using System.Collections.Generic;
using DataBase;

[JsonSerializable]
public class FinishedCupResult
{
	public int cup_type;
	//既にサーバーで計算して表示したいため、スケジュールのマスターIDおよびフェーズのマスターIDを送ってもらう。
	public int? target_schedule_value;
	public int? target_phase_id;
	public int phase_ranking;//前回のフェーズでの順位
	public int rank_group;	//予選リーグの場合 1～X

	/// <summary>
	/// Either list may be null independently; the award methods handle each combination separately.
	/// </summary>
	public List<AwardItem> cup_award_items = null;//大会終了報酬
	public List<AwardItem> cup_phase_award_items = null;//フェーズ報酬

	[JsonNonSerialized]
	public bool is_win_without_playing;	//空チャレンジカップで不労勝ち確定しているかどうか

	public FinishedCupResult()
	{

	}

	/// <summary>
	/// Same lookup as CupStats.GetCupName: one master table per cup type, empty string when the
	/// type is unknown or the row is missing.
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
                RegulationCupScheduleData rcs_scheduleData = RegulationCupScheduleDataManager.Get((int)target_schedule_value);
                if (rcs_scheduleData != null)
                {
                    result = rcs_scheduleData.name;
                }
                break;
            case CupType.CHALLENGE:
                ChallengeCupScheduleData ch_scheduleData = ChallengeCupScheduleDataManager.Get((int)target_schedule_value);
                if (ch_scheduleData != null)
                {
                    result = ch_scheduleData.name;
                }
                break;
            case CupType.TUTORIAL:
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
	/// Same phase-name lookup as CupStats.GetCupPhaseName; a challenge cup reuses the cup name.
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
                RegulationCupPhaseData rcp_phaseData = RegulationCupPhaseDataManager.Get((int)target_phase_id);
                if (rcp_phaseData != null)
                {
                    result = rcp_phaseData.GetPhaseName();
                }
                break;
            case CupType.CHALLENGE:
                result = GetCupName();
                break;
            case CupType.TUTORIAL:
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

	/// <summary>
	/// Decides whether the player was knocked out in this phase, returning false for any case not
	/// matched. A ranking of 0 or above the phase's upper_user_count counts as out. For example,
	/// with upper_user_count 4, ranking 5 loses and ranking 3 does not.
	/// </summary>
	public bool IsLost()
	{
		bool result = false;

		switch ((CupType)cup_type)
		{
		case CupType.CUP:
			CupScheduleData scheduleData = CupScheduleDataManager.Get((int)target_schedule_value);
            // Only schedules whose world_cup_type is 1 can produce a loss here; any other CUP
            // schedule returns false.
            if (scheduleData != null && scheduleData.world_cup_type == 1)
			{
				CupPhaseData phaseData = CupPhaseDataManager.Get((int)target_phase_id);
				// Phases numbered at or beyond FINAL_PHASE_IN_COUNTRY are never treated as lost by
				// this check.
				if (phaseData != null && phaseData.phase_number < CupScene.FINAL_PHASE_IN_COUNTRY)
				{
					if (phase_ranking == 0 || phase_ranking > phaseData.upper_user_count)
					{
						result = true;
					}
				}
			}
			break;
            case CupType.REGULATION:
                RegulationCupPhaseData rcp_phaseData = RegulationCupPhaseDataManager.Get((int)target_phase_id);
                // Regulation cups follow the same rule, bounded by FINAL_PHASE_REGULATION instead.
                if (rcp_phaseData != null && rcp_phaseData.phase_number < CupScene.FINAL_PHASE_REGULATION)
                {
                    if (phase_ranking == 0 || phase_ranking > rcp_phaseData.upper_user_count)
                    {
                        result = true;
                    }
                }
                break;
            case CupType.CHALLENGE:
                //DataBaseでコントロールできない、１会戦で予選リーグが終わりなので、フェイズ順位＝０で常に決勝まで進める方針
                break;
            case CupType.TUTORIAL:
                break;
            case CupType.BEGINNER:
                // Beginner cups apply the ranking check in every phase, with no final-phase bound.
                BeginnerCupPhaseData beginner_phaseData = BeginnerCupPhaseDataManager.Get((int)target_phase_id);
                if (beginner_phaseData != null)
                {
                    if (phase_ranking == 0 || phase_ranking > beginner_phaseData.upper_user_count)
                    {
                        result = true;
                    }
                }
                break;
        }
		return result;
	}

	/// <summary>
	/// Counts both award lists together, treating a null list as empty; with 3 cup awards and a
	/// null phase list it returns 3.
	/// </summary>
	public int GetAwardNum()
	{
		int result = 0;

		if (cup_award_items != null)
		{
			result += cup_award_items.Count;
		}
		if (cup_phase_award_items != null)
		{
			result += cup_phase_award_items.Count;
		}

		return result;
	}

	/// <summary>
	/// Indexes the two lists as if they were joined, cup awards first. With 3 cup awards and 2
	/// phase awards, id 4 maps to phase award 4 - 3 = 1. id must be below GetAwardNum(), or the
	/// List indexer throws ArgumentOutOfRangeException; with both lists null the result is null.
	/// </summary>
	public AwardItem GetAwardItem(int id)
	{
		AwardItem result = null;

		if (cup_award_items != null && cup_phase_award_items != null)
		{
			if (id < cup_award_items.Count)
			{
				result = cup_award_items[id];
			}
			else
			{
				result = cup_phase_award_items[id - cup_award_items.Count];
			}
		}
		else if (cup_award_items != null)
		{
			result = cup_award_items[id];
		}
		else if (cup_phase_award_items != null)
		{
			result = cup_phase_award_items[id];
		}

		return result;
	}

	/// <summary>
	/// Returns whether a match was played this phase, and may set is_win_without_playing as a side
	/// effect. Any cup with a ranking of 0 is treated as unplayed, with one exception: a challenge
	/// cup that still has awards returns true and marks a win without playing. This method only
	/// ever sets the flag to true and never clears it.
	/// </summary>
	public bool IsPlayMatch()
	{
		bool result = true;

		if (cup_type == (int)CupType.CHALLENGE)
		{
			if (phase_ranking == 0)
			{
				if (GetAwardNum() != 0)
				{
					is_win_without_playing = true;
				}
				else
				{
					result = false;
				}
			}
		}
		else
		{
			if (phase_ranking == 0)
			{
				result = false;
			}
		}

		return result;
	}
}
