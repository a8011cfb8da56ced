// manager
public class GuildCupPraiseTextsDataManager : DataBase.ManagerBase<GuildCupPraiseTextsDataManager, GuildCupPraiseTextsData>
{
	/// <summary>
	/// Table guild_cup_praise_texts; the last flag is false here, unlike guild_achievements.
	/// </summary>
	public GuildCupPraiseTextsDataManager() : base("guild_cup_praise_texts", 1, false, false, false) { }
}
