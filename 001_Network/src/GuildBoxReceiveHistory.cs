/// <summary>
/// Records an item a guild member received from the guild box.
/// </summary>
[JsonSerializable]
public class GuildBoxReceiveHistory
{
	public int present_reason_id;
	public int receive_user_id;
	public string club_name;
	public int target_type;
	public int target_value;
	public int cnt;
}
