/// <summary>
/// SNSでつながっているユーザー (social_friend_ships)
/// </summary>
[JsonSerializable]
public class SnsFriend
{
	/// <summary>
	/// SNS側のユーザー情報
	/// </summary>
	[JsonSerializable]
	public class SocialData
	{
		public string name;		//SNSでの名前
		public int is_disable;	//1:SNSのつながりが無効

		public SocialData()
		{

		}
	}

	public SocialData social_data;	//SNS側のユーザー情報
	public int friendship;			//フレンド状態 (3:フレンド)
	public string club_name;		//クラブ名
	public int division_id;			//ディビジョン
	public int level;				//レベル
	public string played_at;		//最終操作時間

	public SnsFriend()
	{

	}
}
