// manager
public class DailyTrainingAdvertisesDataManager : DataBase.ManagerBase<DailyTrainingAdvertisesDataManager, DailyTrainingAdvertisesData>
{
	public DailyTrainingAdvertisesDataManager() : base("daily_training_advertises", 1, false, false, false) { }

	/// <summary>
	/// The sponsor setting a campaign points at (its target_value is the row id); null when absent.
	/// </summary>
	public static DailyTrainingAdvertisesData GetGameSettingData(int id)
	{
		return Get(id);
	}
}
