// manager
public class BeginnerCupPhaseDataManager : DataBase.ManagerBase<BeginnerCupPhaseDataManager, BeginnerCupPhaseData> {
    public BeginnerCupPhaseDataManager() : base("beginner_cup_phases", 1, false, false, true) { }

    // フェーズ情報取得
    public static BeginnerCupPhaseData GetData(int _beginner_cup_schedule_id, int _phase_number) {
        // Returns the first row in AllData order that matches both the schedule id and the phase
        // number, or null.
        foreach (var data in DataBase.ManagerBase<BeginnerCupPhaseDataManager, BeginnerCupPhaseData>.AllData) {
            if (data.beginner_cup_schedule_id == _beginner_cup_schedule_id && data.phase_number == _phase_number) {
                return data;
            }
        }
        return null;
    }

    // フェーズ情報取得
    public static BeginnerCupPhaseData GetDataFromPhaseNumber(int _phase_number) {
        // Matches the phase number alone, so when several schedules share a phase number, the
        // first row in AllData order wins, whatever its schedule.
        foreach (var data in DataBase.ManagerBase<BeginnerCupPhaseDataManager, BeginnerCupPhaseData>.AllData) {
            if (data.phase_number == _phase_number) {
                return data;
            }
        }
        return null;
    }

    public static int GetPhaseNumber(int id) {
        var data = BeginnerCupPhaseDataManager.Get(id);
        if (data != null) {
            return data.phase_number;
        }
        // An unknown id yields phase 1 instead of an error, so a missing row looks the same as a
        // real first phase.
        return 1; //取得に失敗したデフォルト値
    }
}
