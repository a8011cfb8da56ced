// manager
public class AchievementsDataManager : DataBase.ManagerBase<AchievementsDataManager, AchievementsData>
{
	/// <summary>
	/// Serves the achievements master data; only the last base flag is set, as for areas.
	/// </summary>
	public AchievementsDataManager() : base("achievements", 1, false, false, true) { }
}
