/// <summary>
/// A user's guild-search listing: their profile, the stance, nationality and language they hope
/// for, a message, and the time it was set.
/// </summary>
[JsonSerializable]
public class GuildScoutUser
{
	public OtherUser other_user;
	public int hope_stance;
	public int hope_nationality_id;
	public int hope_language_id;
	public string message;
	public string set_time;

	public GuildScoutUser()
	{

	}
}
