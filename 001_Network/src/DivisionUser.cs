using WebAPIRequest;

/// <summary>
/// Public profile of a user in a division. played_at stays in the string format the server sends.
/// </summary>
[JsonSerializable]
public class DivisionUser
{
	public int user_id;		//ユーザーID
	public int division_id;
	public int emblem_item_id;	//エンブレムのアイテムID
	public string club_name;	//クラブ名（フルネーム）
	public string short_club_name;	//クラブネーム（短縮名）
	public int level;		//レベル
	public int nationality_id;	//国籍
	public int hometown_id;		//出身地
	public int tutorial_status;	//チュートリアルの状態
	public int language_id;		//表示言語
	public int region_id;	//リージョンを特定するID 
	public long invitation_id;	//招待ID
	public string push_notification;
	public string played_at;	//最終操作時間
	public DivisionUser()
	{

	}
}
