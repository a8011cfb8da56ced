// manager
public class GuildStanceDataManager : DataBase.ManagerBase<GuildStanceDataManager, GuildStanceData>
{
	/// <summary>
	/// Table guild_stance; its rows hold an id and a text, like scout stances.
	/// </summary>
	public GuildStanceDataManager() : base("guild_stance", 1, false, false, true) { }
}
