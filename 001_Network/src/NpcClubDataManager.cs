// manager
public class NpcClubDataManager : DataBase.ManagerBase<NpcClubDataManager, NpcClubData>
{
	/// <summary>
	/// Hands ManagerBase the table name and fixed settings for NpcClubData rows.
	/// </summary>
	public NpcClubDataManager() : base("npc_clubs", 1, false, false, true) { }
}
