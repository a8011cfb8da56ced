/// <summary>
/// One guild notice: its type, the target user and guild, up to three optional values whose meaning
/// depends on the type, and a display date string.
/// </summary>
[JsonSerializable]
public class GuildNotice
{
	public int guild_notice_type;
	public int target_user_id;
	public string target_club_name;
	public int guild_id;
	public string guild_name;
	public int? guild_target_value1;
	public int? guild_target_value2;
	public int? guild_target_value3;
	public string display_date;

	public GuildNotice()
	{
		
	}
}
