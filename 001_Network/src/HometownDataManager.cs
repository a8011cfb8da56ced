/*
 * Filters hometown rows by area_id into an array in AllData's order, and an unknown area gives an
 * empty array.
 */
using System.Collections.Generic;

// manager
public class HometownDataManager : DataBase.ManagerBase<HometownDataManager, HometownData>
{
	public HometownDataManager() : base("hometowns", 1, false, false, true) { }

	// 地方の出身地一覧
	public static HometownData[] MakeList(int area_id)
	{
		List<HometownData> list = new List<HometownData>();
		foreach (var data in AllData)
		{
			if (data.area_id == area_id)
			{
				list.Add(data);
			}
		}
		return list.ToArray();
	}
}
