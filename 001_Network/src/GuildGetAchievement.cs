/// <summary>
/// A guild achievement and when it was reached.
/// </summary>
[JsonSerializable]
public class GuildGetAchievement
{
	public int guild_achievement_id;
	public string achievement_at;

	public GuildGetAchievement()
	{
		
	}
}
