/// <summary>
/// One entry in a guild box: the sender, the reason, the item, and the time it was stored.
/// </summary>
[JsonSerializable]
public class GuildBox
{
	public int id;
	public int present_reason_id;
	public int send_user_id;
	public string send_club_name;
	public int target_type;
	public int target_value;
	public int cnt;
	public string stored_at;
        public string name;
}
