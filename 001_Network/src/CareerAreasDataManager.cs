/*
 * Filters career area rows by each row's own time window through GameStateManager.IsWithinTheTime,
 * sometimes also by area_type. The list methods keep AllData order and return an empty array when
 * nothing matches. The boolean checks stop at the first row that decides the answer.
 */
using System.Collections.Generic;

// manager
public class CareerAreasDataManager : DataBase.ManagerBase<CareerAreasDataManager, CareerAreasData> {
	public CareerAreasDataManager() : base("career_areas", 1, false, false, true) { }

    /// <summary>
    /// season_type is compared with area_type. For example, passing
    /// (int)CareerAreasData.AREA_TYPE.EVENT returns only the running event areas.
    /// </summary>
    public static CareerAreasData[] MakeList(int season_type)
    {
        List<CareerAreasData> list = new List<CareerAreasData>();
        foreach (var data in DataBase.ManagerBase<CareerAreasDataManager, CareerAreasData>.AllData)
        {
            if (data.area_type == season_type &&
                GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at))
            {
                list.Add(data);
            }
        }

        return list.ToArray();
    }

    /// <summary>
    /// Keeps every running area, whatever its type.
    /// </summary>
    public static CareerAreasData[] MakeListAll()
    {
        List<CareerAreasData> list = new List<CareerAreasData>();
        foreach (var data in DataBase.ManagerBase<CareerAreasDataManager, CareerAreasData>.AllData)
        {
            if (GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at))
            {
                list.Add(data);
            }
        }

        return list.ToArray();
    }


    public static bool IsCareerAreas(int id)
    {
        bool result = false;
        foreach (var data in DataBase.ManagerBase<CareerAreasDataManager, CareerAreasData>.AllData)
        {
            // The loop stops at the first row with this id. If that row is outside its time window
            // the result is false, even when a later row with the same id is running.
            if (data.id == id)
            {
                if (GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at))
                {
                    result = true;
                }
                break;
            }
        }
        return result;
    }

    // 開催中のイベントエリアがあるかどうか
    public static bool IsCareerAreaEventOpen() {
        bool result = false;

        foreach (var data in DataBase.ManagerBase<CareerAreasDataManager, CareerAreasData>.AllData) {
            // Gives the same answer as checking whether MakeList for the event type would be
            // non-empty, but it stops at the first running event area.
            if (data.area_type == (int)CareerAreasData.AREA_TYPE.EVENT && GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at)) {
                result = true;
                break;
            }
        }

        return result;
    }
}
