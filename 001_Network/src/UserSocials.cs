/// <summary>
/// ユーザーSNS紐付きデータ
/// </summary>
[JsonSerializable]
public class UserSocials
{
	/// <summary>
	/// Type of the linked social network account.
	/// </summary>
	public int sns_type;
	/// <summary>
	/// Whether the link is active.
	/// </summary>
	public int alive;
}
