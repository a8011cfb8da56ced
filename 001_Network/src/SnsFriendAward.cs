/// <summary>
/// SNSの友達数に応じた報酬 (social_friend_awards)
/// MessageGetSocialFriendShips only collects the entries; no caller reads a field of them.
/// </summary>
[JsonSerializable]
public class SnsFriendAward
{
	public SnsFriendAward()
	{

	}
}
