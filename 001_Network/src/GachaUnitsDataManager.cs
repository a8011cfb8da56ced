/*
 * Collects the gacha unit rows of one gacha group by scanning all rows in table order.
 */
using System.Collections.Generic;

// manager
public class GachaUnitsDataManager : DataBase.ManagerBase<GachaUnitsDataManager, GachaUnitsData>
{
	public GachaUnitsDataManager() : base("gacha_units", 1, false, false, false) { }

	// グループの排出候補
	public static List<GachaUnitsData> MakeList(int gacha_group)
	{
		// Returns an empty list, never null, when no row matches.
		List<GachaUnitsData> list = new List<GachaUnitsData>();
		foreach (var data in AllData)
		{
			if (data.gacha_group == gacha_group)
			{
				list.Add(data);
			}
		}
		return list;
	}
}
