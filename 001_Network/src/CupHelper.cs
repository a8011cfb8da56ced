/// <summary>
/// カップ戦の助っ人 (cup_helpers)
/// </summary>
[JsonSerializable]
public class CupHelper
{
	public OtherUser other_user;					//貸してくれたユーザー
	public OwnedFootballerData user_footballer;		//選手
	public CupResult cup_result;					//そのユーザーのカップ成績
	public int footballer_id;						//選手ID
	public OwnedFootballerType footballer_type;		//選手の種類

	public CupHelper()
	{

	}
}
