// manager
public class GuildScoutStanceDataManager : DataBase.ManagerBase<GuildScoutStanceDataManager, GuildScoutStanceData>
{
	/// <summary>
	/// Table guild_scout_stances, whose rows carry only an id and text.
	/// </summary>
	public GuildScoutStanceDataManager() : base("guild_scout_stances", 1, false, false, true) { }
}
