/// <summary>
/// Holds one achievement's id, status and last-updated time string.
/// </summary>
[JsonSerializable]
public class GetAchievement
{
	public int id;
	public int achievement_status;
	public string last_updated;

	public GetAchievement()
	{
		
	}
}
