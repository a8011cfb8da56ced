/*
 * Pairs a guild with the member's comment and proposal time.
 */
using WebAPIRequest;

[JsonSerializable]
public class GuildStatus
{
	public Guild guild;
	public string comment;
	public string propose_time;

	public GuildStatus()
	{
		
	}
}
