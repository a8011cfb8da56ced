/// <summary>
/// Pairs an owned footballer's id with an experience amount in a serializable record whose ToString
/// returns its JSON.
/// </summary>
[JsonSerializable]
public class OwnedFootballerExperienceData
{
	public long user_footballer_id;

	public int experience;

	public OwnedFootballerExperienceData()
	{
	}

	public OwnedFootballerExperienceData(long _user_footballer_id, int _experience)
	{
		user_footballer_id = _user_footballer_id;
		experience = _experience;
	}

	public override string ToString()
	{
		return Util.CreateJsonString(this);
	}
}
