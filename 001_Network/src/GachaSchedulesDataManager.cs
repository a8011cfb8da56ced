// manager
public class GachaSchedulesDataManager : DataBase.ManagerBase<GachaSchedulesDataManager, GachaSchedulesData>
{
	public GachaSchedulesDataManager() : base("gacha_schedules", 1, false, false, true) { }

	/// <summary>
	/// The schedule that a user gacha's gacha_schedule_id names; null when absent.
	/// </summary>
	public static GachaSchedulesData GetGachaSchedulesDataWithGroupId(int gacha_schedule_id)
	{
		return Get(gacha_schedule_id);
	}
}
