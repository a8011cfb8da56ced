// manager
public class CheatAppDataManager : DataBase.ManagerBase<CheatAppDataManager, CheatAppData>
{
	/// <summary>
	/// Binds this manager to the cheat_apps table, whose rows are CheatAppData.
	/// </summary>
	public CheatAppDataManager() : base("cheat_apps", 1, false, false, false) { }
}
