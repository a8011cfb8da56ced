/// <summary>
/// Public profile of another user, as friend, trade, guild and match replies send it. It is the
/// public part of UserData (UserData.GetConvertOtherUser builds one), plus the relation to the
/// local user: friendship, trade_alive and the private chat room.
/// </summary>
[JsonSerializable]
public class OtherUser
{
	public int user_id;					//ユーザーID
	public int division_id;				//ディビジョンID
	public int emblem_item_id;			//エンブレムのアイテムID
	public string club_name;			//クラブ名（フルネーム）
	public string short_club_name;		//クラブネーム（短縮名）
	public int level;					//レベル
	public int level_supporter_cnt;		//応援人数 - 現在レベルの値
	public int nationality_id;			//国籍
	public int hometown_id;				//出身地
	public int club_phrase_id;			//クラブキャッチID
	public int nickname_id;				//ニックネームID
	public FieldUniformItems field_uniform_items;	//着用中のウェア(フィールド)
	public KeeperUniformItems keeper_uniform_items;	//着用中のウェア(キーパー)
	/// <summary>
	/// Null when the server does not send it; readers then take the friend limit of the club level.
	/// </summary>
	public int? friend_count;			//フレンド人数
	public int friend_inviting_count;	//フレンド申請が届いている人数
	public int friend_invited_count;	//フレンド申請している人数
	public int tutorial_status;			//チュートリアルの状態
	public long invitation_id;			//招待ID
	public int helper_pc_footballer_id;	//再選抜ガチャ用選手
	public string played_at;			//最終操作時間
	public int total_login_day;			//ログイン日数
	public int client_edition;			//クライアントのエディション

	public int guild_id;				//所属中のギルドID
	public string guild_name;			//所属中のギルド名
	public int guild_point;				//所属中のギルドポイント
	public int guild_emblem_guild_item_id;	//ギルドエンブレム
	public int guild_nationality_id;	//ギルド国籍ID

	public int friendship;				//フレンド状態 (FriendList.OtherUserUtil.FRIENDSHIP_STATUS_*)
	public int trade_alive;				//取引中なら1
	public string friend_chat_room_no;	//フレンドとのチャットルーム
	/// <summary>
	/// Time of the last chat message, filled in by the client from the chat server.
	/// </summary>
	[JsonNonSerialized]
	public long chat_konnect_unixtime;

	public OtherUser()
	{

	}

	/// <summary>
	/// UserData型に変換する (UserData.GetConvertOtherUser の逆)
	/// The fields a public profile does not carry (currencies, points, game_status) keep the
	/// UserData defaults. The worn uniform items are copied into the new UserData's item sets,
	/// and AfterSetup links them to master data when it is loaded.
	/// </summary>
	public UserData GetConvertUserData()
	{
		UserData userData = new UserData()
		{
			user_id = this.user_id,
			division_id = this.division_id,
			emblem_item_id = this.emblem_item_id,
			club_name = this.club_name,
			short_club_name = this.short_club_name,
			level = this.level,
			nationality_id = this.nationality_id,
			hometown_id = this.hometown_id,
			club_phrase_id = this.club_phrase_id,
			nickname_id = this.nickname_id
		};

		if (this.field_uniform_items != null)
		{
			userData.field_uniform_items.shirt_item_id = this.field_uniform_items.shirt_item_id;
			userData.field_uniform_items.pants_item_id = this.field_uniform_items.pants_item_id;
			userData.field_uniform_items.socks_item_id = this.field_uniform_items.socks_item_id;
			userData.field_uniform_items.shoes_item_id = this.field_uniform_items.shoes_item_id;
			userData.field_uniform_items.gloves_item_id = this.field_uniform_items.gloves_item_id;
		}

		if (this.keeper_uniform_items != null)
		{
			userData.keeper_uniform_items.shirt_item_id = this.keeper_uniform_items.shirt_item_id;
			userData.keeper_uniform_items.pants_item_id = this.keeper_uniform_items.pants_item_id;
			userData.keeper_uniform_items.socks_item_id = this.keeper_uniform_items.socks_item_id;
			userData.keeper_uniform_items.shoes_item_id = this.keeper_uniform_items.shoes_item_id;
			userData.keeper_uniform_items.gloves_item_id = this.keeper_uniform_items.gloves_item_id;
		}

		// A missing friend count leaves the UserData default.
		if (this.friend_count != null)
		{
			userData.friend_count = (int)this.friend_count;
		}
		userData.friend_inviting_count = this.friend_inviting_count;
		userData.friend_invited_count = this.friend_invited_count;
		userData.tutorial_status = this.tutorial_status;
		userData.invitation_id = this.invitation_id;
		userData.helper_pc_footballer_id = this.helper_pc_footballer_id;
		userData.level_supporter_cnt = this.level_supporter_cnt;

		userData.played_at = this.played_at;
		userData.total_login_day = this.total_login_day;

		userData.guild_id = this.guild_id;
		userData.guild_name = this.guild_name;
		userData.guild_point = this.guild_point;
		userData.guild_emblem_guild_item_id = this.guild_emblem_guild_item_id;
		userData.guild_nationality_id = this.guild_nationality_id;

		userData.AfterSetup();

		return userData;
	}
}
