/*
 * Holds the player's own account state as a JSON-serializable record and builds display helpers
 * from it. After loading, AfterSetup links the club level row for the current level and rebuilds
 * the two worn-uniform objects from the serialized item sets. Each of those steps runs only when
 * its master data manager holds entries. Clone goes through CopyFrom, which copies a subset of
 * fields and clones the uniform sets and avatar info. GetConvertOtherUser projects profile,
 * uniform, friend and guild fields into an OtherUser for UI display, and the two maximum-point
 * properties read the club level table on every access.
 */
using System;

/// <summary>
/// ユーザーデータ
/// </summary>
[JsonSerializable]
public class UserData : ICloneable, IDataAfterSetup
{
	// ユーザーID
	public int user_id;
	// 所属リーグID
	public int division_id = 1;
	// エンブレムアイテムID (NULL for 未設定)
	public Nullable<int> emblem_item_id;
	// アシスタントアイテムID
	public int assistant_item_id;
	// クラブ名
	public string club_name = string.Empty;
	// クラブ名(短縮版)
	public string short_club_name = string.Empty;
	// レベル
	public int level = 1;
	// 応援人数 - 次レベルまでの値
	public int supporter_cnt;
	// 応援人数 - 現在レベルの値
	public int level_supporter_cnt;
	// 国籍ID (NULL for 未設定)
	public Nullable<int> nationality_id;
	// 出身地 都道府県ID
	public int hometown_id;
	// 選手名 クラブキャッチ ID (NULL for 未設定)
	public Nullable<int> club_phrase_id;
	// 選手名 設定項目ニックネーム　ID (NULL for 未設定)
	public Nullable<int> nickname_id;
	// ゲームポイント
	public int game_point;
	// フリーマネー
	public int free_money;
	// 有料マネー
	public int toll_money;
	// メダル
	public int medal;
	// 試合ポイント
	public int match_point;
	// 試合ポイントオーバーフロー数
	public int match_point_over_flow;
	// 試合ポイント回復秒数
	public int seconds_to_recover_match_point;
	// トレーニングポイント
	public int training_point;
	// トレーニングポイントオーバーフロー数
	public int training_point_over_flow;
	// トレーニングポイント回復秒数
	public int seconds_to_recover_training_point;
	// ウェア 着用中のアイテム id (NULL for 未設定)
	public UniformItemSet field_uniform_items = new UniformItemSet();
	// ウェア 着用中のアイテム id (NULL for 未設定)
	public UniformItemSet keeper_uniform_items = new UniformItemSet();
	// フレンド人数
	public int friend_count = 0;
	// フレンド申請が届いている人数
	public int friend_inviting_count = 0;
	// フレンド申請している人数
	public int friend_invited_count;

	// チュートリアルステータス
	public int tutorial_status;
	// 現在の言語ID
	public int language_id = -1;
	// 現在のリージョンID
	public int region_id = -1;
	// 招待コードID
	public long invitation_id;
	// プッシュ通知
	private string push_notification = string.Empty;
	// 再選抜ガチャ用選手
	public int helper_pc_footballer_id = 0;

	// 最終ログイン時刻
	public string played_at;
	// サーバログイン回数 (現仕様ではサーバへの /login コール回数)
	public int total_login_day = 0;

	// 所属中のギルドID
	public int guild_id;
	// 所属中のギルド名
	public string guild_name;
	// 所属中のギルドポイント
	public int guild_point = 0;
	// ギルドチャットルームID
	public string guild_chat_room_no;
	// ギルドエンブレム GuildID
	public int guild_emblem_guild_item_id;
	// ギルド国籍ID
	public int guild_nationality_id;

	// 累計レイド勝利数
	public int total_raid_win = 0;
	// 累計レイド敗北数
	public int total_raid_lose = 0;
	// 累計レイド引分数
	public int total_raid_draw = 0;

	// 現在クラブレベルアイテム欠片ID
	public int club_exp_item_id = 0;
	// クラブレベルアイテム欠片回復時刻
	public string club_exp_up_time;
	// 現在選手レベルアイテム欠片ID
	public int footballer_exp_item_id;
	// 選手レベルアイテム欠片回復時刻
	public string footballer_exp_up_time;
	// 現在ギルドポイントアイテム欠片ID
	public int guild_point_item_id;
	// ギルドポイントアイテム欠片回復時刻
	public string guild_point_up_time;

	// ゲームステータス
	public long game_status;

	// チュートリアルの講師ユーザー (NULL for 未設定)
	public Nullable<int> teacher_user_id;

	// 同じ値の参照を持たせておく
	[JsonNonSerialized]
	public ClubLevelData clubLevelData = null;

	// 着用中のウェアを管理するクラス
	[JsonNonSerialized]
	public UniformAvatarInfomation field_uniform = new UniformAvatarInfomation(PlayerAvatarType.FieldPlayer);
	/// <summary>
	/// Like field_uniform, this is left out of JSON and is rebuilt from keeper_uniform_items by
	/// UpdateWorkUniform instead of being loaded.
	/// </summary>
	[JsonNonSerialized]
	public UniformAvatarInfomation keeper_uniform = new UniformAvatarInfomation(PlayerAvatarType.GoalKeeper);

	/// <summary>
	/// Each step is skipped while its manager is empty, so calling this before master data loads
	/// leaves clubLevelData null and the worn uniforms unchanged until UpdateWorkUniform runs
	/// again.
	/// </summary>
	public void AfterSetup()
	{
		// Count > 0 only shows the table is loaded, not that it holds a row for this level.
		if (ClubLevelDataManager.Count > 0)
		{
			// 参照を持たせる             
			this.clubLevelData = ClubLevelDataManager.Get(level);
		}

		// アイテムデータが準備出来ていないと、アイテム情報が取得できない
		if (ItemDataManager.Count > 0)
		{
			// ウェアの着用中情報を更新する
			this.UpdateWorkUniform();
		}
	}



	/// <summary>
	/// ウェアの着用中情報を更新する
	/// </summary>
	public void UpdateWorkUniform()
	{
		// The avatar field is passed by ref, so SetupUniform can replace the object itself as well
		// as fill it.
		field_uniform_items.SetupUniform(ref field_uniform);
		keeper_uniform_items.SetupUniform(ref keeper_uniform);
	}

	/// <summary>
	/// Clone
	/// </summary>
	/// <returns>複製したインスタンス</returns>
	public object Clone()
	{
		// The copy starts from a fresh instance, so any field CopyFrom skips keeps its declared
		// default, for example total_login_day 0 and guild_name null.
		UserData clone = new UserData();
		clone.CopyFrom(this);
		return clone;
	}

	/// <summary>
	/// コピーする
	/// </summary>
	public void CopyFrom(UserData src)
	{
		// A null source leaves this instance unchanged instead of throwing.
		if (src != null)
		{
			// Covers identity, currencies, point counters, friend counts and settings. Fields
			// declared after push_notification, such as helper_pc_footballer_id, played_at, the
			// guild, raid and exp item fields, game_status and teacher_user_id, are not copied,
			// apart from clubLevelData and the avatar objects.
			this.user_id = src.user_id;
			this.division_id = src.division_id;
			this.emblem_item_id = src.emblem_item_id;
			this.assistant_item_id = src.assistant_item_id;
			this.club_name = src.club_name;
			this.short_club_name = src.short_club_name;
			this.level = src.level;
			this.supporter_cnt = src.supporter_cnt;
			this.level_supporter_cnt = src.level_supporter_cnt;
			this.nationality_id = src.nationality_id;
			this.hometown_id = src.hometown_id;
			this.club_phrase_id = src.club_phrase_id;
			this.nickname_id = src.nickname_id;
			this.game_point = src.game_point;
			this.free_money = src.free_money;
			this.toll_money = src.toll_money;
			this.medal = src.medal;
			this.match_point = src.match_point;
			this.match_point_over_flow = src.match_point_over_flow;
			this.seconds_to_recover_match_point = src.seconds_to_recover_match_point;
			this.training_point = src.training_point;
			this.training_point_over_flow = src.training_point_over_flow;
			this.seconds_to_recover_training_point = src.seconds_to_recover_training_point;
			// This goes through Clone instead of taking src's reference, and Clone is called on
			// src's set directly, so that set must be non-null here.
			field_uniform_items = (UniformItemSet)src.field_uniform_items.Clone();
			keeper_uniform_items = (UniformItemSet)src.keeper_uniform_items.Clone();
			this.friend_count = src.friend_count;
			this.friend_inviting_count = src.friend_inviting_count;
			this.friend_invited_count = src.friend_invited_count;
			this.tutorial_status = src.tutorial_status;
			this.language_id = src.language_id;
			this.region_id = src.region_id;
			this.invitation_id = src.invitation_id;
			// push_notification is private, so this line is how its value reaches a copy.
			this.push_notification = src.push_notification;
			// Unlike the uniforms, the level row reference is shared with src rather than cloned.
			this.clubLevelData = src.clubLevelData;

			// The avatar info is cloned instead of rebuilt, so copying does not depend on
			// ItemDataManager being loaded.
			this.field_uniform = (UniformAvatarInfomation)src.field_uniform.Clone();
			this.keeper_uniform = (UniformAvatarInfomation)src.keeper_uniform.Clone();
		}
	}

	/// <summary>
	/// 現在のレベルの試合ポイント最大値 (load_multiの値)
	/// </summary>
	public int match_point_max { get { return ClubLevelDataManager.Get(level).match_point_max; } }

	/// <summary>
	/// 現在のレベルのトレーニングポイント最大値 (load_multiの値)
	/// </summary>
	public int training_point_max { get { return ClubLevelDataManager.Get(level).training_point_max; } }

	/// <summary>
	/// OtherUser型に変換する UIでのユーザー情報表示用
	/// </summary>
	/// <returns>OtherUser型にコンバートしたデータ</returns>
	public OtherUser GetConvertOtherUser()
	{
		// Unset nullable IDs become 0. For example, a null emblem_item_id gives the OtherUser an
		// emblem_item_id of 0, so 0 marks "not set" on the display side.
		OtherUser otherUser = new OtherUser()
		{
			user_id = this.user_id,
			division_id = this.division_id,
			emblem_item_id = (this.emblem_item_id != null) ? (int)this.emblem_item_id : 0,
			club_name = this.club_name,
			short_club_name = this.short_club_name,
			level = this.level,
			nationality_id = (this.nationality_id != null) ? (int)this.nationality_id : 0,
			hometown_id = this.hometown_id,
			club_phrase_id = (this.club_phrase_id != null) ? (int)this.club_phrase_id : 0,
			nickname_id = (this.nickname_id != null) ? (int)this.nickname_id : 0
		};

		// Users whose item sets were set to null still convert. otherUser's set is created only if
		// its own initializer left it null.
		if (this.field_uniform_items != null)
		{
			if (otherUser.field_uniform_items == null)
			{
				otherUser.field_uniform_items = new FieldUniformItems();
			}

			// All five slots, gloves included, are copied one by one into the OtherUser's own item
			// object rather than sharing this set.
			otherUser.field_uniform_items.shirt_item_id = this.field_uniform_items.shirt_item_id;
			otherUser.field_uniform_items.pants_item_id = this.field_uniform_items.pants_item_id;
			otherUser.field_uniform_items.socks_item_id = this.field_uniform_items.socks_item_id;
			otherUser.field_uniform_items.shoes_item_id = this.field_uniform_items.shoes_item_id;
			otherUser.field_uniform_items.gloves_item_id = this.field_uniform_items.gloves_item_id;
		}

		if (this.keeper_uniform_items != null)
		{
			if (otherUser.keeper_uniform_items == null)
			{
				otherUser.keeper_uniform_items = new KeeperUniformItems();
			}

			otherUser.keeper_uniform_items.shirt_item_id = this.keeper_uniform_items.shirt_item_id;
			otherUser.keeper_uniform_items.pants_item_id = this.keeper_uniform_items.pants_item_id;
			otherUser.keeper_uniform_items.socks_item_id = this.keeper_uniform_items.socks_item_id;
			otherUser.keeper_uniform_items.shoes_item_id = this.keeper_uniform_items.shoes_item_id;
			otherUser.keeper_uniform_items.gloves_item_id = this.keeper_uniform_items.gloves_item_id;
		}

		// Money, point counters, raid totals and exp item fields are not carried over. Only
		// profile, friend, tutorial, login and guild fields reach the display object.
		otherUser.friend_count = this.friend_count;
		otherUser.friend_inviting_count = this.friend_inviting_count;
		otherUser.friend_invited_count = this.friend_invited_count;
		otherUser.tutorial_status = this.tutorial_status;
		otherUser.helper_pc_footballer_id = this.helper_pc_footballer_id;
		otherUser.level_supporter_cnt = this.level_supporter_cnt;

		otherUser.played_at = this.played_at;
		otherUser.total_login_day = this.total_login_day;

		otherUser.guild_id = this.guild_id;
		otherUser.guild_name = this.guild_name;
		otherUser.guild_point = this.guild_point;
		otherUser.guild_emblem_guild_item_id = this.guild_emblem_guild_item_id;
		otherUser.guild_nationality_id = this.guild_nationality_id;

		return otherUser;
	}
}
