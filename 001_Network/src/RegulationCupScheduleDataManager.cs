using System;
using System.Collections.Generic;

// manager
public class RegulationCupScheduleDataManager : DataBase.ManagerBase<RegulationCupScheduleDataManager, RegulationCupScheduleData>
{
	public RegulationCupScheduleDataManager() : base("regulation_cup_schedules", 1, false, true, true) { }

	/// <summary>
	/// Every region-allowed row, whatever its time window, at the index of its id (id 0 and the rows
	/// of other regions are null).
	/// </summary>
	public static RegulationCupScheduleData[] AllDataToArray()
	{
		int max = 0;
		foreach (var data in AllData)
		{
			max = Math.Max(max, data.id);
		}
		RegulationCupScheduleData[] array = new RegulationCupScheduleData[max + 1];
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
	/// Regulation cups of the division whose entry has not started yet, earliest entry start first.
	/// </summary>
	public static List<RegulationCupScheduleData> GetNextCupEntryStartList(int division_id)
	{
		DateTime now = GameStateManager.GetCurrentTime();
		List<RegulationCupScheduleData> list = new List<RegulationCupScheduleData>();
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
	/// Regulation cups of the division whose entry closes more than before_minutes from now,
	/// earliest close first.
	/// </summary>
	public static List<RegulationCupScheduleData> GetNextCupEntryEndBeforeList(int division_id, int before_minutes)
	{
		DateTime now = GameStateManager.GetCurrentTime();
		List<RegulationCupScheduleData> list = new List<RegulationCupScheduleData>();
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

	private static bool IsTarget(RegulationCupScheduleData data, int division_id)
	{
		return data.IsOkRegionGroup() && (data.division_id == 0 || data.division_id == division_id);
	}

	private static DateTime GetEntryStartUtc(RegulationCupScheduleData data)
	{
		return GameStateManager.ConvertTimeToUTCZero(data.time_zone_type, DateTime.Parse(data.entry_start_at));
	}

	private static DateTime GetEntryEndUtc(RegulationCupScheduleData data)
	{
		return GameStateManager.ConvertTimeToUTCZero(data.time_zone_type, DateTime.Parse(data.entry_end_at));
	}
}
