// manager
public class GuildItemsDataManager : DataBase.ManagerBase<GuildItemsDataManager, GuildItemsData>
{
	/// <summary>
	/// Table guild_items; its GuildItemsData rows load emblem and uniform textures.
	/// </summary>
	public GuildItemsDataManager() : base("guild_items", 1, false, false, true) { }
}
