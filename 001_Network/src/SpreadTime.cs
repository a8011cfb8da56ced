/// <summary>
/// SNSで弟子募集を広められる時刻 (spread_time)
/// </summary>
[JsonSerializable]
public class SpreadTime
{
	/// <summary>
	/// These release times are kept as the strings received, one per service; nothing here parses
	/// them.
	/// </summary>
	public string facebook_spread_release_time;
	public string twitter_spread_release_time;
	public string line_spread_release_time;

	public SpreadTime()
	{

	}
}
