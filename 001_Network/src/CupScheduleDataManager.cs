using System;
using System.Collections.Generic;

// manager
/// <summary>
/// Schedules of the normal cups. A cup runs in grades (world_cup_type 1 in-country, 2 continent,
/// 3 world); the next grade of a cup is the schedule of the next world_cup_type, in the same or
/// every division, whose entry starts first at or after the cup's own entry start.
/// </summary>
public class CupScheduleDataManager : DataBase.ManagerBase<CupScheduleDataManager, CupScheduleData>
{
	public CupScheduleDataManager() : base("cup_schedules", 1, false, true, true) { }

	// 地域グループが合う大会だけを、IDを添字にした配列で返す (ID 0 と合わない大会は null)
	public static CupScheduleData[] AllDataToArrayCheckRegion()
	{
		int max = 0;
		foreach (var data in AllData)
		{
			max = Math.Max(max, data.id);
		}
		CupScheduleData[] array = new CupScheduleData[max + 1];
		foreach (var data in AllData)
		{
			if (data.IsOkRegionGroup())
			{
				array[data.id] = data;
			}
		}
		return array;
	}

	/// <summary>
	/// The schedule of the next grade after this one (in-country to continent, continent to world);
	/// null after a world cup or when none is set up.
	/// </summary>
	public static CupScheduleData GetNextCup(CupScheduleData schedule)
	{
		DateTime entry_start = DateTime.Parse(schedule.entry_start_at);
		CupScheduleData next = null;
		DateTime next_start = DateTime.MaxValue;
		foreach (var data in AllData)
		{
			if (data.world_cup_type != schedule.world_cup_type + 1 || !data.IsOkRegionGroup())
			{
				continue;
			}
			if (data.division_id != 0 && schedule.division_id != 0 && data.division_id != schedule.division_id)
			{
				continue;
			}
			DateTime start = DateTime.Parse(data.entry_start_at);
			if (start >= entry_start && start < next_start)
			{
				next = data;
				next_start = start;
			}
		}
		return next;
	}

	/// <summary>
	/// The earlier grades that lead to this cup, nearest first (for a world cup: its continent
	/// cup, then that one's in-country cup). Empty for an in-country cup.
	/// </summary>
	public static List<CupScheduleData> GetListBeforeCup(CupScheduleData schedule)
	{
		List<CupScheduleData> list = new List<CupScheduleData>();
		CupScheduleData current = schedule;
		while (current != null)
		{
			CupScheduleData before = null;
			foreach (var data in AllData)
			{
				if (data.world_cup_type == current.world_cup_type - 1 && data.IsOkRegionGroup() && GetNextCup(data) == current)
				{
					before = data;
					break;
				}
			}
			if (before != null)
			{
				list.Add(before);
			}
			current = before;
		}
		return list;
	}

	/// <summary>
	/// Cups of the division whose entry has not started yet, earliest entry start first.
	/// </summary>
	public static List<CupScheduleData> GetNextCupEntryStartList(int division_id)
	{
		DateTime now = GameStateManager.GetCurrentTime();
		List<CupScheduleData> list = new List<CupScheduleData>();
		foreach (var data in AllData)
		{
			if (IsTarget(data, division_id) && GetEntryStartUtc(data) >= now)
			{
				list.Add(data);
			}
		}
		list.Sort((a, b) => GetEntryStartUtc(a).CompareTo(GetEntryStartUtc(b)));
		return list;
	}

	/// <summary>
	/// Cups of the division whose entry closes more than before_minutes from now, earliest close
	/// first.
	/// </summary>
	public static List<CupScheduleData> GetNextCupEntryEndBeforeList(int division_id, int before_minutes)
	{
		DateTime now = GameStateManager.GetCurrentTime();
		List<CupScheduleData> list = new List<CupScheduleData>();
		foreach (var data in AllData)
		{
			if (IsTarget(data, division_id) && GetEntryEndUtc(data).AddMinutes(-before_minutes) >= now)
			{
				list.Add(data);
			}
		}
		list.Sort((a, b) => GetEntryEndUtc(a).CompareTo(GetEntryEndUtc(b)));
		return list;
	}

	private static bool IsTarget(CupScheduleData data, int division_id)
	{
		return data.IsOkRegionGroup() && (data.division_id == 0 || data.division_id == division_id);
	}

	private static DateTime GetEntryStartUtc(CupScheduleData data)
	{
		return GameStateManager.ConvertTimeToUTCZero(data.time_zone_type, DateTime.Parse(data.entry_start_at));
	}

	private static DateTime GetEntryEndUtc(CupScheduleData data)
	{
		return GameStateManager.ConvertTimeToUTCZero(data.time_zone_type, DateTime.Parse(data.entry_end_at));
	}
}
