// manager
public class GuildAchievementDataManager : DataBase.ManagerBase<GuildAchievementDataManager, GuildAchievementData>
{
	/// <summary>
	/// Hands ManagerBase the table name guild_achievements and fixed setup arguments.
	/// </summary>
	public GuildAchievementDataManager() : base("guild_achievements", 1, false, false, true) { }
}
