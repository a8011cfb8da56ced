// manager
public class DailyTrainingGameDataManager : DataBase.ManagerBase<DailyTrainingGameDataManager, DailyTrainingGameData>
{
	public DailyTrainingGameDataManager() : base("daily_training_games", 1, false, false, false) { }

	// ミニゲームの設定値を取得（なければnull）
	public static DailyTrainingGameData GetGameSettingData(int minigame_type, int setting_type)
	{
		// Scans the rows in table order and returns the first one matching both values, so any
		// later row with the same pair is never returned.
		foreach (var data in AllData)
		{
			if (data.minigame_type == minigame_type && data.setting_type == setting_type)
			{
				return data;
			}
		}
		// An empty table or an unmatched pair gives null.
		return null;
	}
}
