/*
 * Pairs another user's profile with the time of the latest friend action.
 */
using WebAPIRequest;

[JsonSerializable]
public class Friend
{
	public OtherUser other_user;		//フレンドのUID情報
	public string propose_time;				//最終契約やフレンド申請を行った時刻

	public Friend()
	{

	}
}
