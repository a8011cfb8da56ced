/*
 * Lookups over the nationality table held by ManagerBase: all records, the region id of one
 * record, and every record of one region.
 */
using System.Collections.Generic;

// manager
public class NationalityDataManager : DataBase.ManagerBase<NationalityDataManager, NationalityData>
{
	public NationalityDataManager() : base("nationalities", 1, false, false, true) { }

	public static NationalityData[] MakeList()
	{
		return AllDataToArray;
	}

	/// <summary>
	/// Region of a nationality; 0 for an unknown id.
	/// </summary>
	public static int GetRegionId(int nationality_id)
	{
		var data = Get(nationality_id);
		return (data != null) ? data.region_id : 0;
	}

	public static NationalityData[] GetArrayFromRegionId(int region_id)
	{
		// A linear scan in table order. A region with no nationalities gives an empty array, not
		// null.
		List<NationalityData> list = new List<NationalityData>();
		foreach (var data in AllData)
		{
			if (data.region_id == region_id)
			{
				list.Add(data);
			}
		}
		return list.ToArray();
	}
}
