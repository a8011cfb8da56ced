/// <summary>
/// 試合で借りた助っ人と、その試合での得点 (試合結果の送信用)
/// </summary>
[JsonSerializable]
public class RentedHelper
{
	public int from_user_id;		//貸してくれたユーザーID
	public int footballer_id;		//選手ID
	public int footballer_type;		//OwnedFootballerType
	public int score;				//得点

	public RentedHelper()
	{

	}
}
