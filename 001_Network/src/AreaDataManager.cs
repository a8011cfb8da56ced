/*
 * Serves the areas master data and lists one nationality's areas in AllData order; an unknown
 * nationality gives an empty array.
 */
using System.Collections.Generic;

// manager
public class AreaDataManager : DataBase.ManagerBase<AreaDataManager, AreaData>
{
	public AreaDataManager() : base("areas", 1, false, false, true) { }

	// 国の地方一覧
	public static AreaData[] MakeList(int nationality_id)
	{
		List<AreaData> list = new List<AreaData>();
		foreach (var data in AllData)
		{
			if (data.nationality_id == nationality_id)
			{
				list.Add(data);
			}
		}
		return list.ToArray();
	}
}
