/// <summary>
/// UserSpDatum
/// </summary>
[JsonSerializable]
public class UserSpData
{
	/// <summary>
	/// Type of the social network.
	/// </summary>
	public int sns_type;
}
