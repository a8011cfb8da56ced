/// <summary>
/// Records an item a member sent into the guild box.
/// </summary>
[JsonSerializable]
public class GuildBoxSendHistory
{
	public int present_reason_id;
	public int send_user_id;
	public string club_name;
	public int target_type;
	public int target_value;
	public int cnt;
}
