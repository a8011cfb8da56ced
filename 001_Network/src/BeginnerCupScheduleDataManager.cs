// manager
public class BeginnerCupScheduleDataManager : DataBase.ManagerBase<BeginnerCupScheduleDataManager, BeginnerCupScheduleData> {
    public BeginnerCupScheduleDataManager() : base("beginner_cup_schedules", 1, false, true, true) { }

    // 現在開催中の初心者大会を取得
    public static BeginnerCupScheduleData GetHeldPeriodData(int _division_id) {
        // Returns the first schedule in AllData order that passes the region group check, fits the
        // division and lies within its start and end time; null if none does.
        foreach (var data in DataBase.ManagerBase<BeginnerCupScheduleDataManager, BeginnerCupScheduleData>.AllData) {
            bool is_region_group = data.IsOkRegionGroup();
            bool is_division_id = false;
            // A division_id of 0 makes the schedule apply to every division.
            if (data.division_id == 0 || data.division_id == _division_id) {
                is_division_id = true;
            }
            if (is_region_group && is_division_id && GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at)) {
                return data;
            }
        }
        return null;

    }
}
