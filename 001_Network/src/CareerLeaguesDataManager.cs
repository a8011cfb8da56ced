/*
 * Looks up career league rows, either the leagues of one area or every league.
 */
using System.Collections.Generic;

// manager
public class CareerLeaguesDataManager : DataBase.ManagerBase<CareerLeaguesDataManager, CareerLeaguesData>
{
	public CareerLeaguesDataManager() : base("career_leagues", 1, false, false, true) { }

	// エリアのリーグ一覧
	public static CareerLeaguesData[] MakeList(int career_area_id)
	{
		List<CareerLeaguesData> list = new List<CareerLeaguesData>();
		foreach (var data in AllData)
		{
			// The rows keep the order of AllData; an area with no leagues gives an empty array,
			// not null.
			if (data.career_area_id == career_area_id)
			{
				list.Add(data);
			}
		}
		return list.ToArray();
	}

	public static CareerLeaguesData[] MakeListAll()
	{
		return AllDataToArray;
	}
}
