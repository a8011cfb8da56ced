using System;

// manager
public class ChallengeCupScheduleDataManager : DataBase.ManagerBase<ChallengeCupScheduleDataManager, ChallengeCupScheduleData>
{
	public ChallengeCupScheduleDataManager() : base("challenge_cup_schedules", 1, false, true, true) { }

	// 現在開催中のチャレンジカップを取得
	public static ChallengeCupScheduleData GetHeldPeriodData(int division_id)
	{
		foreach (var data in AllData)
		{
			if (IsTarget(data, division_id) && GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at))
			{
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// The cup of the division that starts first after current_time (a time in the cup's own time
	/// zone, as the caller passes it); null when none is left.
	/// </summary>
	public static ChallengeCupScheduleData GetNextOpeningData(DateTime current_time, int division_id)
	{
		ChallengeCupScheduleData next = null;
		DateTime next_start = DateTime.MaxValue;
		foreach (var data in AllData)
		{
			if (!IsTarget(data, division_id))
			{
				continue;
			}
			DateTime start = DateTime.Parse(data.start_at);
			if (start > current_time && start < next_start)
			{
				next = data;
				next_start = start;
			}
		}
		return next;
	}

	private static bool IsTarget(ChallengeCupScheduleData data, int division_id)
	{
		return data.IsOkRegionGroup() && (data.division_id == 0 || data.division_id == division_id);
	}
}
