/*
 * Collects every region_groups row for one region, since a region can belong to several groups.
 */
using System.Collections.Generic;

// manager
public class RegionGroupDataManager : DataBase.ManagerBase<RegionGroupDataManager, RegionGroupData>
{
	public RegionGroupDataManager() : base("region_groups", 1, false, false, false) { }

	// 地域が属する地域グループ（複数あり）
	public static RegionGroupData[] GetFromRegionId(int region_id)
	{
		List<RegionGroupData> list = new List<RegionGroupData>();
		foreach (var data in AllData)
		{
			if (data.region_id == region_id)
			{
				list.Add(data);
			}
		}
		// Returns an empty array when the region is in no group.
		return list.ToArray();
	}
}
