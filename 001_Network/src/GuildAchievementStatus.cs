/// <summary>
/// Pairs a guild achievement type with its current progress value.
/// </summary>
[JsonSerializable]
public class GuildAchievementStatus
{
	public int guild_achievement_type;
	public int value;

	public GuildAchievementStatus()
	{
		
	}
}
