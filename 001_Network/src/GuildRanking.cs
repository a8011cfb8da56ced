/// <summary>
/// Pairs a guild with its total points and ranking position.
/// </summary>
[JsonSerializable]
public class GuildRanking
{
	public Guild guild;
	public int total_guild_get_point;
	public int ranking;
}
