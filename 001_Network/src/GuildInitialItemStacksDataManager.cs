// manager
public class GuildInitialItemStacksDataManager : DataBase.ManagerBase<GuildInitialItemStacksDataManager, GuildInitialItemStacksData>
{
	/// <summary>
	/// Table guild_initial_item_stacks, with the same last false flag as guild_cup_praise_texts.
	/// </summary>
	public GuildInitialItemStacksDataManager() : base("guild_initial_item_stacks", 1, false, false, false) { }
}
