/*
 * Answers region queries from the regions table: all rows, the rows for a device country code, and
 * whether a region uses high spec resolution.
 */
using System.Collections.Generic;

// manager
public class RegionDataManager : DataBase.ManagerBase<RegionDataManager, RegionData>
{
	public RegionDataManager() : base("regions", 1, false, false, false) { }

	public static RegionData[] MakeList()
	{
		return AllDataToArray;
	}

	// 端末の国コードに合う地域
	public static RegionData[] GetArrayFromCountryCode(string country_code)
	{
		List<RegionData> list = new List<RegionData>();
		foreach (var data in AllData)
		{
			// The comparison is an exact, case-sensitive string match; an unmatched code gives an
			// empty array, not null.
			if (data.country_code == country_code)
			{
				list.Add(data);
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// An unknown region counts as not high spec.
	/// </summary>
	public static bool IsHighSpecResolution(int region_id)
	{
		var data = Get(region_id);
		return data != null && data.high_spec_resolution != 0;
	}
}
