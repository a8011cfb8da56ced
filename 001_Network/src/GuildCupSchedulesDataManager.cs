using System;

// manager
public class GuildCupSchedulesDataManager : DataBase.ManagerBase<GuildCupSchedulesDataManager, GuildCupSchedulesData>
{
	public GuildCupSchedulesDataManager() : base("guild_cup_schedules", 1, false, false, true) { }

	/// <summary>
	/// A cup of the division that starts in 2 to 7 days (7日前～2日前); null when none.
	/// </summary>
	public static GuildCupSchedulesData GetBefore_7_2_Data(int division_id)
	{
		DateTime now = GameStateManager.GetCurrentTime();
		foreach (var data in AllData)
		{
			if (!IsTarget(data, division_id))
			{
				continue;
			}
			DateTime start = GetStartUtc(data);
			if (start.AddDays(-7) <= now && now < start.AddDays(-2))
			{
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// The cup of the division running now (day 1 start to day 7 end), with today's cup day;
	/// null and day 0 when none runs.
	/// </summary>
	public static GuildCupSchedulesData GetOpeningData(int division_id, out int start_day_num)
	{
		DateTime now = GameStateManager.GetCurrentTime();
		foreach (var data in AllData)
		{
			if (IsTarget(data, division_id) && GameStateManager.IsWithinTheTime(data.time_zone_type, data.day_1_start_at, data.day_7_end_at))
			{
				start_day_num = data.GetDay(now);
				return data;
			}
		}
		start_day_num = 0;
		return null;
	}

	/// <summary>
	/// A cup of the division that has not started but starts within delay_day_count days; null
	/// when none.
	/// </summary>
	public static GuildCupSchedulesData GetBefore_0_Data(int division_id, int delay_day_count)
	{
		DateTime now = GameStateManager.GetCurrentTime();
		foreach (var data in AllData)
		{
			if (!IsTarget(data, division_id))
			{
				continue;
			}
			DateTime start = GetStartUtc(data);
			if (start.AddDays(-delay_day_count) <= now && now < start)
			{
				return data;
			}
		}
		return null;
	}

	private static bool IsTarget(GuildCupSchedulesData data, int division_id)
	{
		return (data.division_id == 0 || data.division_id == division_id) && !string.IsNullOrEmpty(data.day_1_start_at);
	}

	private static DateTime GetStartUtc(GuildCupSchedulesData data)
	{
		return GameStateManager.ConvertTimeToUTCZero(data.time_zone_type, DateTime.Parse(data.day_1_start_at));
	}
}
