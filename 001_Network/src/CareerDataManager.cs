/*
 * Holds the career mode's client-side state as a lazily created Unity singleton: the selected play
 * type, the area and league chosen for each type, the server's open-area and raid status, the
 * current league's standings and the next opponent. Server data enters through
 * SetCareerStatusResonse, SetSaveCareerMatchResponse and a private network callback, which merge
 * it into cached PanelData lists and turn evaluation strings of '1' and '0' into clear bitmasks.
 * GotoCareerScene starts a request chain: an area-status request, then a league-status request
 * when the area has a current league, with each callback storing its data before changing scene.
 * Opponent setup builds a UserData and a footballer dictionary for a real user, an NPC or a raid
 * club.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Network;

//*****************************************************************************
// キャリア情報管理クラス
//*****************************************************************************
public class CareerDataManager : MonoBehaviour
{
	private static int INIT_UNIFORM_OFFSET;
	#region Constant
	/// <summary>
	/// Assigned in Awake when the component is added and cleared in OnDestroy only while it still
	/// points at that object, so GetInstance builds a fresh object after the old one is destroyed.
	/// </summary>
	private static CareerDataManager s_instance = null;	// シングルトンオブジェクト
	private static readonly string THIS_OBJECT_NAME = "CareerDataManager";	// オブジェクト名
	public static readonly string ASSET_BUNDLE_PATH = "animator_careerraid";	// アセットバンドルパス

	/// <summary>
	/// Index of the player's own row in mLeagueRanking; SetLeagueRanking writes the player's club
	/// name into that row and the GetMy* fallbacks read from it.
	/// </summary>
	private static int _MY_RANKING_NO = 0;  // 自分のランキングでの番号
	/// <summary>
	/// Character that marks a set flag in evaluation strings; IsNoFlag and GetClearParam compare
	/// each character against it.
	/// </summary>
	private static char CLEAR_CHAR_FLG = '1';
	/// <summary>
	/// Number of drop slots that SetUpdatePanelData rebuilds, so every league_drops string it
	/// writes has exactly this many characters.
	/// </summary>
	private static int _MAX_DROP_NUM = 5; // ドロップ最大数
	/// <summary>
	/// Compared through Convert.ToInt32 on both sides, which turns a char into its code point, so a
	/// match is the same as a plain char equality.
	/// </summary>
	private static char DROP_FLG = '1';	// 獲得したアイテムのドロップフラグ

	/// <summary>
	/// Must equal the length of _CAMPAIGN_TYPE_STR, which holds 13 keys, because GetInstance runs
	/// this many steps over both that array and CAMPAIGN_NO.
	/// </summary>
	private static readonly int _CAMPAIGN_TYPE_NUM = 13;
	/// <summary>
	/// Keys looked up in GameConstantDataManager; their order decides which CAMPAIGN_NO index holds
	/// which campaign number.
	/// </summary>
	private static readonly string[] _CAMPAIGN_TYPE_STR = new string[] {
			"CAMPAIGN_TYPE_CAREER_CLUB_MONEY",                    //  クラブ資金獲得量UP
			"CAMPAIGN_TYPE_CAREER_GUILD_POINT_UP",                //  ギルドポイント関係取得量UP
			"CAMPAIGN_TYPE_CAREER_FOOTBALLER_DROP",               //  選手ドロップ確率UP
			"CAMPAIGN_TYPE_CAREER_COACH_DROP",                    //  コーチドロップ確率UP
			"CAMPAIGN_TYPE_CAREER_SKILL_BALL_DROP",               //  スキルボールドロップ確率UP
			"CAMPAIGN_TYPE_CAREER_RANK_UP_COACH_DROP",            //  依頼達成者のみ使用可ランクアップコーチドロップ確率UP
			"CAMPAIGN_TYPE_CAREER_MEDAL_DROP",                    //  メダルドロップ確率UP
			"CAMPAIGN_TYPE_CAREER_EXP_TICKET_DROP",               //  成長チケットドロップ確率UP
			"CAMPAIGN_TYPE_CAREER_ADVENT_RAID_RATE",              //  大群発生確率UP
			"CAMPAIGN_TYPE_CAREER_ADVENT_RARE_RAID_RATE",         //  イベント大群発生確率UP
			"CAMPAIGN_TYPE_CAREER_FOOTBALLER_EXP_UP",             //  選手の経験値獲得量UP
			"CAMPAIGN_TYPE_CAREER_DROP_UP",                       //  戦術カードドロップUP
			"CAMPAIGN_TYPE_CAREER_TELOP"};                        //  活動実績獲得テロップ
	/// <summary>
	/// Filled only when GetInstance creates the singleton, with the intValue of the constant at the
	/// same index of _CAMPAIGN_TYPE_STR; every entry stays 0 before that.
	/// </summary>
	public static readonly int[] CAMPAIGN_NO = new int[_CAMPAIGN_TYPE_NUM];

	#endregion

	#region Valiable
	/// <summary>
	/// Server status of open areas and the challenged raid; its members are replaced one by one by
	/// the response setters rather than the object being reassigned.
	/// </summary>
	public CareerStatusResponse mCareerStatusResponse = new CareerStatusResponse();
	/// <summary>
	/// Cache of league panels and the current league id; the area-status callback merges into it,
	/// and GetSelectLeagueData, GetResponseLeagueData and SetUpdatePanelData read from it.
	/// </summary>
	public AreaStatusResponse mAreaStatusResponse = new AreaStatusResponse();
	public List<PanelData> mDifficultyDataList = new List<PanelData>();
	/// <summary>
	/// Selected area id per play type, indexed by the Type value (NORMAL is 1, EVENT is 2); sized
	/// Type.MAX, so the INVALID slot 0 also exists.
	/// </summary>
	public int[] mSelectAreaNo = new int[(int)Type.MAX];
	/// <summary>
	/// Selected league id per play type, indexed the same way; the area-status callback writes the
	/// server's current league into the slot for mSelectTypeNo.
	/// </summary>
	public int[] mSelectLeagueNo = new int[(int)Type.MAX];
	public List<LeagueAwards> mLeagueAwardList = new List<LeagueAwards>();
	/// <summary>
	/// Built by the league-status callback from the cached PanelData of the current league.
	/// </summary>
	public AreaObject.AreaParam mSelectLeague = new AreaObject.AreaParam();
	public string mTeamName = String.Empty;
	public object mLeagueSchedules = null;
	public OpponentType mOpponentType = OpponentType.NPC;
	/// <summary>
	/// Opponent built by SetOpponentData; on the non-raid path GetNpcClubStatus matches its user id
	/// against the league's NPC clubs.
	/// </summary>
	public OpponentData mOpponentData = null;
	public int mEmblemNo = 0;
	/// <summary>
	/// Read by position in SetUpdatePanelData, where entry i is tested against drop slot i of the
	/// selected league.
	/// </summary>
	public List<AwardItem> mDropAwardItemList = new List<AwardItem>();
    public object[] mAppearRaid = null;
	public object mResultBonusItems = null;
    public NpcClubData mNpcOpponent = null;
	public bool mIsResultRanking = false;
    public string mLeagueBgName = String.Empty;
	/// <summary>
	/// Key of the transaction that SetOpponentData ends once mOpponentData has been set.
	/// </summary>
	public string mTransactionKey = String.Empty;
	/// <summary>
	/// NPC club status for a raid, created on first use by SetRaidClubStatus and returned by
	/// GetNpcClubStatus while a raid is being challenged.
	/// </summary>
	private OfficialGameNpcClubId m_raidClubStatus = null;
	#endregion

	#region Property
	/// <summary>
	/// Index into mSelectAreaNo and mSelectLeagueNo; it is 0 (Type.INVALID) until ParamLoad or
	/// another caller sets it, and until then GetAreaId and GetLeagueId read slot 0.
	/// </summary>
	public int mSelectTypeNo;           // 現在選択しているタイプ通常 or イベント
	public bool mIsLeagueClear = false;
	public bool mIsEventLeagueTimeUp = false;
	public int mLeagueStepNum = 0;
	public int mLeagueStepMax = 0;
	public int mRank = 0;
	public int mPoint;
	public int mGoalDiff;
	public int mWin;
	public int mLose;
	public int mDraw;
	/// <summary>
	/// Latest league progress from the server; the GetMy* methods and the official-game counters
	/// treat null as having no result yet.
	/// </summary>
	public UserCareerLeagueResult mUserCareerLeagueResult = new UserCareerLeagueResult();
	/// <summary>
	/// Ranking rows, with the player's own row at _MY_RANKING_NO.
	/// </summary>
	public List<LeagueRanking> mLeagueRanking = new List<LeagueRanking>();
	public OtherUser mNextMatchUser = new OtherUser();
	public List<ResultCareerAward> mResultLeagueAwards;
	public List<ResultCareerAward> mResultAreaAwards;

	/// <summary>
	/// Match point cost of the challenged raid; the response setters change it only when a raid is
	/// present, so it keeps its last value otherwise.
	/// </summary>
	public int m_MatchPointCost = 0;
	#endregion
	/// <summary>
	/// Goes through GetInstance, so the first access creates the GameObject and loads the master
	/// data.
	/// </summary>
	public static CareerDataManager Instance{
		get{ return GetInstance(); }
	}

	// パラメータ読み込み
	public void ParamLoad()
	{
		// The type must be restored as well, because GetAreaId and GetLeagueId index the selection
		// arrays by it.
		mSelectTypeNo = SaveDataManager.Data.career_select_type;
		// Slot 1 is Type.NORMAL and slot 2 is Type.EVENT; league selections are not restored here.
		mSelectAreaNo[1] = SaveDataManager.Data.career_select_normal_area;
		mSelectAreaNo[2] = SaveDataManager.Data.career_select_event_area;
	}

	//イベントエリアに時間制限があるかどうか
	public bool IsExistLeagueLimitTime()
	{
		var ret = false;
		// Master row of the area selected for the current type; a missing row or a null end_at
		// gives false.
		var area = CareerAreasDataManager.Get(GetAreaId());
        // A limit exists only when end_at is set and the area's area_type value is 2.
        if (area != null && area.end_at != null && (int)area.area_type == 2)
		{
			ret = true;
		}
		return ret;
	}

	/// <summary>
	/// イベントエリアの残り時間
	/// False, with a zero span, when the area has no time limit or the limit has passed.
	/// </summary>
	public bool GetLeagueLimitTime(out TimeSpan remaining)
	{
		// Zeroed first so that every false path hands the caller a zero span.
		remaining = new TimeSpan(0);
		if (!IsExistLeagueLimitTime())
		{
			return false;
		}
		var area = CareerAreasDataManager.Get(GetAreaId());
		// The return value and the remaining span come straight from
		// GameStateManager.IsWithinTheTime, given the area's time zone type, no start time and the
		// area's end_at.
		return GameStateManager.IsWithinTheTime(area.time_zone_type, null, area.end_at, out remaining);
	}

	/// <summary>
	/// 挑戦中のレイドの残り時間 (raid_stay_time まで)
	/// False, with a zero span, when no raid is being challenged or its time has passed.
	/// </summary>
	public bool GetRaidLimitTime(out TimeSpan remaining)
	{
		remaining = new TimeSpan(0);
		// Empty when no raid is being challenged, which returns false before any time check.
		string end_at = GetCareerRaidEndAt();
		if (string.IsNullOrEmpty(end_at))
		{
			return false;
		}
		// Uses time zone type 0 and no start time, with the raid's raid_stay_time string as the
		// end.
		return GameStateManager.IsWithinTheTime(0, null, end_at, out remaining);
	}

	//親善試合数を取得
	private int getFrientdGameNum()
	{
		var ret = 0;
		// Returns 0 when the selected league has no master row, and with 0 friendlies the modulo
		// checks below count every game as official.
		var league = CareerLeaguesDataManager.Get(GetLeagueId());
		if (league != null)
		{
			ret = league.friendly_game_num;
		}
		return ret;
	}

	//今回の試合は公式戦かどうか
	public bool IsCareerLeagueOfficalGame()
	{
		var ret = false;
		if (mUserCareerLeagueResult != null)
		{
			var friend = getFrientdGameNum();

			// A game is official when play_now_league is a multiple of friendly_game_num + 1.
			// Example: with 2 friendlies, play_now_league 3 gives 3 % 3 = 0, official; 4 gives 1,
			// not official.
			var now = mUserCareerLeagueResult.play_now_league % (friend+ 1);
			if (now == 0)
			{
				ret = true;
			}
		}
		return ret;
	}

	//前回の試合は公式戦かどうか
	public bool IsPrevCareerLeagueOfficalGame()
	{
		var ret = false;
		if (mUserCareerLeagueResult != null)
		{
			var friend = getFrientdGameNum();

			// Same test one game back: with 2 friendlies, play_now_league 4 checks 3 % 3 = 0, so
			// the previous game was official.
			var now = (mUserCareerLeagueResult.play_now_league-1) % (friend+ 1);
			if (now == 0)
			{
				ret = true;
			}
		}
		else
		{
			// With no league result yet, the previous game counts as official.
			ret=true;
		}
		return ret;
	}

	//今回の試合は何回目の公式戦かどうか
	public int GetCareerLeagueOfficalGameNum()
	{
		var ret = 1;
		if (mUserCareerLeagueResult != null)
		{
			var friend = getFrientdGameNum();
			// Integer division counts full blocks of friendly_game_num + 1 games. Example: with 2
			// friendlies and play_now_league 7, 7 / 3 + 1 = 3; with no result the method returns
			// 1.
			ret = mUserCareerLeagueResult.play_now_league / (friend + 1) + 1;
		}
		return ret;
	}

	/// <summary>
	/// Total official games of the selected league, official_game_num times (home_and_away + 1);
	/// for example 5 and 1 give 10, and a league without a master row gives 1.
	/// </summary>
	public int GetCareerLeagueOfficalGameNumMax()
	{
		var ret = 1;
		var league = CareerLeaguesDataManager.Get(GetLeagueId());
		if (league != null)
		{
			ret = league.official_game_num * (league.home_and_away+1);
		}
		return ret;
	}

	//自分のランキング情報取得
	public LeagueRanking GetMyRankingData()
	{
		// Returns the row at _MY_RANKING_NO, which SetLeagueRanking stamps with the player's club
		// name; null when the list is null or empty.
		LeagueRanking ret = null;
		if (mLeagueRanking != null && mLeagueRanking.Count > 0)
		{
			ret = mLeagueRanking [_MY_RANKING_NO];
		}
		return ret;
	}

	//自分の勝ち点取得
	public int GetMyPoint()
	{
		var ret = 0;
		// The league result takes priority: when it exists but its point is null the method
		// returns 0 without looking at the ranking, and the ranking row is read only when
		// mUserCareerLeagueResult itself is null.
		if (mUserCareerLeagueResult != null)
		{
			if (mUserCareerLeagueResult.point != null)
			{
				ret = (int)mUserCareerLeagueResult.point;
			}
		}
		else
		{
			if (mLeagueRanking != null && mLeagueRanking.Count > 0)
			{
				var rankingData = GetMyRankingData();
				ret = rankingData.point;
			}
		}
		return ret;
	}

	//自分のゴール差取得
	public int GetMyGoalDiff()
	{
		var ret = 0;
		// Same order as GetMyPoint: a present league result with a null goal_diff gives 0, and the
		// ranking row is used only when the result object is null.
		if (mUserCareerLeagueResult != null)
		{
			if (mUserCareerLeagueResult.goal_diff != null)
			{
				ret = (int)mUserCareerLeagueResult.goal_diff;
			}
		}
		else
		{
			if (mLeagueRanking != null && mLeagueRanking.Count > 0)
			{
				var rankingData = GetMyRankingData();
				ret = rankingData.goal_diff;
			}
		}
		return ret;
	}

	//自分の順位取得
	public int GetMyRanking()
	{
		var ret = 0;
		// Same order as GetMyPoint, for the ranking position; with neither a result nor a ranking
		// row the method returns 0.
		if (mUserCareerLeagueResult != null)
		{
			if (mUserCareerLeagueResult.ranking != null)
			{
				ret = (int)mUserCareerLeagueResult.ranking;
			}
		}
		else
		{
			if (mLeagueRanking != null && mLeagueRanking.Count > 0)
			{
				var rankingData = GetMyRankingData();
				ret = rankingData.ranking;
			}
		}
		return ret;
	}

	//自分の勝利数取得
	public int GetMyWin()
	{
		var ret = 0;
		// Same order as GetMyPoint, for the win count.
		if (mUserCareerLeagueResult != null)
		{
			if (mUserCareerLeagueResult.win != null)
			{
				ret = (int)mUserCareerLeagueResult.win;
			}
		}
		else
		{
			if (mLeagueRanking != null && mLeagueRanking.Count > 0)
			{
				var rankingData = GetMyRankingData();
				ret = rankingData.win;
			}
		}
		return ret;
	}

	//自分の敗北数取得
	public int GetMyLose()
	{
		var ret = 0;
		// Same order as GetMyPoint, for the loss count.
		if (mUserCareerLeagueResult != null)
		{
			if (mUserCareerLeagueResult.lose != null)
			{
				ret = (int)mUserCareerLeagueResult.lose;
			}
		}
		else
		{
			if (mLeagueRanking != null && mLeagueRanking.Count > 0)
			{
				var rankingData = GetMyRankingData();
				ret = rankingData.lose;
			}
		}
		return ret;
	}

	//自分の引分数取得
	public int GetMyDraw()
	{
		var ret = 0;
		// Same order as GetMyPoint, for the draw count.
		if (mUserCareerLeagueResult != null)
		{
			if (mUserCareerLeagueResult.draw != null)
			{
				ret = (int)mUserCareerLeagueResult.draw;
			}
		}
		else
		{
			if (mLeagueRanking != null && mLeagueRanking.Count > 0)
			{
				var rankingData = GetMyRankingData();
				ret = rankingData.draw;
			}
		}
		return ret;
	}

	//リーグランキング設定
	public void SetLeagueRanking(List<LeagueRanking> league_rankings)
	{
		// Needs a list with at least one row; the row at _MY_RANKING_NO gets the club name from
		// GameStateManager.mUserData, so the caller's list is changed in place before it is
		// stored.
		league_rankings [_MY_RANKING_NO].club_name = GameStateManager.mUserData.mValue.club_name;
		mLeagueRanking = league_rankings;
	}

	//対戦相手設定
	public void SetOpponentData(OtherUser user, TeamData user_team, List<OwnedFootballerData> user_footballers, string transaction_key)
	{
		// A null user leaves the opponent data, the opponent type and the transaction key as they
		// were.
		if (user == null)
		{
			return;
		}
		mTransactionKey = transaction_key;
		//対戦相手の最大フレンド枠数を取得
		int friendCntMax = 0;
		// With no friend_count, the limit comes from friend_cnt_max in the club-level master row
		// for the user's level, or stays 0 when that level has no row.
		if (user.friend_count == null)
		{
			var admissionMax = ClubLevelDataManager.Get((int)user.level);
			if (admissionMax != null)
			{
				friendCntMax = admissionMax.friend_cnt_max;
			}
		}
		else
		{
			friendCntMax = (int)user.friend_count;
		}

		// Copies the opponent's profile, casting the nullable ids to int; the nested uniform
		// initializers assign into the item objects the new UserData already holds, and they read
		// from the user's uniform objects, which must not be null.
		UserData data = new UserData()
		{
			user_id = user.user_id,
			division_id = user.division_id,
			emblem_item_id = (int)user.emblem_item_id,
			club_name = user.club_name,
			short_club_name = user.short_club_name,
			level = user.level,
			nationality_id = (int)user.nationality_id,
			hometown_id = user.hometown_id,
			club_phrase_id = (int)user.club_phrase_id,
			nickname_id = (int)user.nickname_id,
			friend_count = friendCntMax,
			friend_inviting_count = user.friend_inviting_count,
			friend_invited_count = user.friend_invited_count,
			tutorial_status = user.tutorial_status,

			field_uniform_items = {
				shirt_item_id = user.field_uniform_items.shirt_item_id,
				pants_item_id = user.field_uniform_items.pants_item_id,
				socks_item_id = user.field_uniform_items.socks_item_id,
				shoes_item_id = user.field_uniform_items.shoes_item_id,
				gloves_item_id = user.field_uniform_items.gloves_item_id,
			},
			keeper_uniform_items = {
				shirt_item_id = user.keeper_uniform_items.shirt_item_id,
				pants_item_id = user.keeper_uniform_items.pants_item_id,
				socks_item_id = user.keeper_uniform_items.socks_item_id,
				shoes_item_id = user.keeper_uniform_items.shoes_item_id,
				gloves_item_id = user.keeper_uniform_items.gloves_item_id,
			},
		};
		// Swaps out uniform items that are unknown or not avatars before AfterSetup runs on the
		// data.
		data = checkUniform (data);
		data.AfterSetup ();

		Dictionary<long, OwnedFootballerData> OpponentFootballerDictionary;
		// A non-empty footballer list marks a real user opponent; the dictionary is keyed by
		// footballer id, so a repeated id makes ToDictionary throw.
		if (user_footballers != null && user_footballers.Count > 0)
		{
			OpponentFootballerDictionary = user_footballers.ToDictionary(ownedFootballerData => ownedFootballerData.id);
			mOpponentType = OpponentType.USER;
		}
		else
		{
			// Otherwise the squad is built from the team's eleven footballer ids; a null team
			// gives a null dictionary.
			OpponentFootballerDictionary = SetNpcFootballerData(user_team, user.user_id);
			mOpponentType = OpponentType.NPC;
		}
		OpponentData opponentData = new OpponentData (data, user_team, OpponentFootballerDictionary);

		mOpponentData = opponentData;
										
		// Ends the transaction under the key stored above, only after mOpponentData has been set.
		TransactionManager.GetInstance ().TransactionEnd (mTransactionKey);
	}

	/// <summary>
	/// Builds an OtherUser from the raid master row for raid_id, taking its level from
	/// mChallengeRaid, which must be set; passing no footballer list sends SetOpponentData down the
	/// NPC path. An unknown raid id sets nothing.
	/// </summary>
	public void SetOpponentDataRaid(TeamData user_team, int raid_id, string transaction_key)
	{
		var data = CareerRaidsDataManager.Get(raid_id);
		if (data != null)
		{
			var user = new OtherUser();
			user.field_uniform_items = new FieldUniformItems();
			user.keeper_uniform_items = new KeeperUniformItems();
			// The raid id serves as the opponent's user id, which SetNpcFootballerData also stamps
			// on every footballer it builds.
			user.user_id = raid_id;
			user.division_id = 0;
			user.emblem_item_id = data.emblem_item_id;
			user.club_name = data.club_name;
			user.short_club_name = data.short_club_name;
			user.level = mCareerStatusResponse.mChallengeRaid.raid_level;
			user.nationality_id = data.nationality_id;
			user.hometown_id = data.hometown_id;
			user.nickname_id = data.nickname_id;
			user.field_uniform_items.shirt_item_id = data.field_uniform.shirt_id;
			user.field_uniform_items.pants_item_id = data.field_uniform.pants_id;
			user.field_uniform_items.socks_item_id = data.field_uniform.socks_id;
			user.field_uniform_items.shoes_item_id = data.field_uniform.shoes_id;
			user.field_uniform_items.gloves_item_id = data.field_uniform.gloves_id;
			user.keeper_uniform_items.shirt_item_id = data.keeper_uniform.shirt_id;
			user.keeper_uniform_items.pants_item_id = data.keeper_uniform.pants_id;
			user.keeper_uniform_items.socks_item_id = data.keeper_uniform.socks_id;
			user.keeper_uniform_items.shoes_item_id = data.keeper_uniform.shoes_id;
			user.keeper_uniform_items.gloves_item_id = data.keeper_uniform.gloves_id;
			// A zero friend_count is not null, so SetOpponentData skips the club-level lookup and
			// keeps 0.
			user.friend_count = 0;
			user.friend_inviting_count = 0;
			user.friend_invited_count = 0;
			user.tutorial_status = 0;
			// The raid emblem is also kept in mEmblemNo.
			mEmblemNo = data.emblem_item_id;

            SetOpponentData(user, user_team, null, transaction_key);
		}
	}


	//インスタンスを取得
	public static CareerDataManager GetInstance()
	{
		// AddComponent runs Awake on the new component at once, which sets s_instance before this
		// method returns it. Area and league master data are loaded with -1 and the campaign
		// numbers are filled only on this creation path.
		if (s_instance == null)
		{
			var go = new GameObject();
			go.AddComponent<CareerDataManager>();
			go.name = THIS_OBJECT_NAME;
			CommonObject.Instance.Attach (go);

			CareerAreasDataManager.Instance.Load (-1);
			CareerLeaguesDataManager.Instance.Load (-1);

			for (int i = 0; i < _CAMPAIGN_TYPE_NUM; i++)
			{
				CAMPAIGN_NO[i] = GameConstantDataManager.Get(_CAMPAIGN_TYPE_STR[i]).intValue;
			}
		}

		return s_instance;
	}

	private void Awake()
	{
		// A later instance's Awake overwrites the reference, so the most recently added component
		// becomes the singleton.
		s_instance = this;
	}

	private void OnDestroy()
	{
		if (s_instance == this)
			s_instance = null;
	}

	/// <summary>
	/// Response用リーグデータ取得
	/// </summary>
	/// <returns>The response league data.</returns>
	/// <param name="id">Identifier.</param>
	public PanelData GetResponseLeagueData(int id)
	{
		// Linear scan of the cached league panels; returns the first panel with the id, or null.
		PanelData data = null;
		foreach (var value in mAreaStatusResponse.leagues)
		{
			if (value.id == id)
			{
				data = value;
				break;
			}
		}
		return data;
	}

	/// <summary>
	/// リーグのドロップアイテムを更新する
	/// </summary>
	/// <param name="result_drop_items">Result drop items.</param>
	public void SetUpdatePanelData(GetItem result_drop_items)
	{
		// Rebuilds the selected league's drop string after a drop: slot i becomes '1' if it
		// already was, or if entry i of mDropAwardItemList matches the dropped item's target_type,
		// target_value and cnt. Example: "10100" with a match at index 1 gives "11100".
		if (result_drop_items == null)
			return;
		int[] id = new int[_MAX_DROP_NUM];
		PanelData wkPanelData = null;
		int selectNo = 0;
		// Same choice as GetSelectLeagueData: the server's current league when it is positive,
		// otherwise the league selected for the current type.
		if (mAreaStatusResponse.current_league_id != null
				&& mAreaStatusResponse.current_league_id > 0)
		{
			selectNo = (int)mAreaStatusResponse.current_league_id;
		}
		if (selectNo == 0)
		{
			selectNo = mSelectLeagueNo[mSelectTypeNo];
		}
		// There is no break, so if an id repeats, the last matching panel is used.
		foreach (var data in mAreaStatusResponse.leagues)
		{
			if (data.id == selectNo)
			{
				wkPanelData = data;
			}
		}

		if (wkPanelData != null)
		{
			for (int i = 0; i < _MAX_DROP_NUM; i++)
			{
				id [i] = 0;
			}
			if (wkPanelData.league_drops != null
				&& wkPanelData.league_drops.Length > 0)
			{
				for (int i = 0; i < wkPanelData.league_drops.Length
								&& i < _MAX_DROP_NUM; i++)
				{
					// Characters other than DROP_FLG, and slots beyond the end of the string, stay
					// 0.
					if(Convert.ToInt32(wkPanelData.league_drops[i])
								== Convert.ToInt32(DROP_FLG))
					{
						id [i] = 1;
					}
				}
			}
			if (mDropAwardItemList != null)
			{
				for (int i = 0; i < mDropAwardItemList.Count; i++)
				{
					var drop = mDropAwardItemList [i];
					// Only slots not yet set are compared, and several list entries can match,
					// each setting its own slot.
					if (drop != null
						&& drop.target_type == result_drop_items.target_type
						&& drop.target_value == result_drop_items.target_value
						&& drop.cnt == result_drop_items.cnt
						&& id [i] == 0)
					{
						id [i] = 1;
					}
				}
			}
			string ret = String.Empty;
			for (int i = 0; i < _MAX_DROP_NUM; i++)
			{
				ret += id [i].ToString ();
			}
			// The new string has _MAX_DROP_NUM characters, whatever the length of the old one.
			wkPanelData.league_drops = ret;
		}
	}

	/// <summary>
	/// 選択中のリーグデータを取得
	/// </summary>
	/// <returns>The select league data.</returns>
	public PanelData GetSelectLeagueData()
	{

		// Unlike SetUpdatePanelData, this stops at the first matching id.
		PanelData data = null;
		int selectNo = 0;
		if (mAreaStatusResponse.current_league_id != null
				&& mAreaStatusResponse.current_league_id > 0)
		{
			selectNo = (int)mAreaStatusResponse.current_league_id;
		}
		if (selectNo == 0)
		{
			selectNo = mSelectLeagueNo[mSelectTypeNo];
		}
		foreach (var value in mAreaStatusResponse.leagues)
		{
			if (value.id == selectNo)
			{
				data = value;
				break;
			}
		}
		return data;
	}

	/// <summary>
	/// 選択中のエリア名を取得
	/// </summary>
	/// <returns>The area name.</returns>
	public string GetAreaName()
	{
		// Searches all areas in the master list; returns null when none has the selected id.
		var dataList = CareerAreasDataManager.MakeListAll ();
		for (int i = 0; i < dataList.Length; i++)
		{
			if (dataList [i].id == mSelectAreaNo[mSelectTypeNo])
			{
				return dataList [i].name;
			}
		}
		return null;
	}

	/// <summary>
	/// 選択中のリーグ名を取得
	/// </summary>
	/// <returns>The league name.</returns>
	public string GetLeagueName()
	{
		// Only leagues of the selected area are searched, so a league id from another area gives
		// null.
		var dataList = CareerLeaguesDataManager.MakeList (mSelectAreaNo[mSelectTypeNo]);
		for (int i = 0; i < dataList.Length; i++)
		{
			if (dataList [i].id == mSelectLeagueNo [mSelectTypeNo])
			{
				return dataList [i].name;
			}
		}
		return null;
	}

	/// <summary>
	/// リーグレイドかどうかのチェック
	/// </summary>
	/// <returns><c>true</c>, if league raid was ised, <c>false</c> otherwise.</returns>
	public bool IsLeagueRaid()
	{
		// A raid counts as in progress exactly when the status holds a challenge raid.
		bool ret = false;
		if (mCareerStatusResponse != null
			&& mCareerStatusResponse.mChallengeRaid != null)
		{
			ret = true;
		}
		return ret;
	}

	/// <summary>
	/// リーグレイドIdを返す
	/// </summary>
	/// <returns>The league raid identifier.</returns>
	public int GetLeagueRaidId()
	{
		// Falls back to 1, not 0, when no raid is set.
		int ret = 1;
		if (mCareerStatusResponse != null
			&& mCareerStatusResponse.mChallengeRaid != null)
		{
			ret = mCareerStatusResponse.mChallengeRaid.career_raid_id;
		}
		return ret;
	}

    /// <summary>
    /// リーグレイドのレベルを返す
    /// </summary>
    /// <returns>The league raid level.</returns>
    public int GetCareerRaidLevel()
    {
		// Returns 0 when no raid is set.
		int ret = 0;
		if (mCareerStatusResponse != null
			&& mCareerStatusResponse.mChallengeRaid != null)
		{
			ret = mCareerStatusResponse.mChallengeRaid.raid_level;
		}
        return ret;
    }

	/// <summary>
	/// リーグレイドの残り時間を返す
	/// </summary>
	/// <returns>The league raid stay time.</returns>
	public string GetCareerRaidEndAt()
	{
		// Returns raid_stay_time, which GetRaidLimitTime uses as an end time; an empty string
		// means no raid.
		string ret = string.Empty;
		if (mCareerStatusResponse != null
			&& mCareerStatusResponse.mChallengeRaid != null)
		{
			ret = mCareerStatusResponse.mChallengeRaid.raid_stay_time;
		}
		return ret;
	}

	/// <summary>
	/// 選択中のエリアIDを取得
	/// </summary>
	/// <returns>The area identifier.</returns>
	public int GetAreaId()
	{
		// Reads the slot for mSelectTypeNo; a type outside 0 to 2 throws IndexOutOfRangeException.
		return mSelectAreaNo[mSelectTypeNo];
	}

	/// <summary>
	/// 選択中のリーグIDを取得
	/// </summary>
	/// <returns>The league identifier.</returns>
	public int GetLeagueId()
	{
		return mSelectLeagueNo[mSelectTypeNo];
	}

	/// <summary>
	/// NEWマークをつけるかどうか
	/// </summary>
	/// <returns><c>true</c>, if add area was ised, <c>false</c> otherwise.</returns>
	public bool IsAddArea()
	{
		// True when any open area of the selected type has isAdd, the flag the open-area setters
		// set on newly added areas; any other type gives false.
		bool ret = false;
		if (mSelectTypeNo == (int)Type.NORMAL)
		{
			if (mCareerStatusResponse.mOpenNormalAreas != null)
			{
				for (int i = 0; i < mCareerStatusResponse.mOpenNormalAreas.Count; i++)
				{
					if (mCareerStatusResponse.mOpenNormalAreas [i].isAdd)
					{
						ret = true;
						break;
					}
				}
			}
		}
		else if (mSelectTypeNo == (int)Type.EVENT)
		{
			if (mCareerStatusResponse.mOpenEventAreas != null)
			{
				for (int i = 0; i < mCareerStatusResponse.mOpenEventAreas.Count; i++)
				{
					if (mCareerStatusResponse.mOpenEventAreas [i].isAdd)
					{
						ret = true;
						break;
					}
				}
			}
		}
		return ret;
	}

	/// <summary>
	/// 通常の開放されたエリアを設定
	/// </summary>
	/// <param name="data_list">Data list.</param>
	public void SetOpenNormalAreaData(List<PanelData> data_list)
	{
		// Merges newly reported normal areas into the open list, updates the clear values of known
		// ones and records each area's clear state in save data; a null list changes nothing.
		if (data_list == null)
		{
			return;
		}

		// When the list starts empty, nothing is marked NEW and the selection is not changed, so
		// the first fill only fills the list.
		bool first = false;
		if (mCareerStatusResponse.mOpenNormalAreas == null)
		{
			mCareerStatusResponse.mOpenNormalAreas = new List<PanelData> ();
		}
		if (mCareerStatusResponse.mOpenNormalAreas.Count <= 0)
		{
			first = true;
		}
		for (int i = 0; i < data_list.Count; i++)
		{
			var data = data_list [i];
			bool isAdd = true;
			// A known id only takes the new clear value; there is no break, so every stored entry
			// with that id is updated.
			for (int j = 0; j < mCareerStatusResponse.mOpenNormalAreas.Count; j++)
			{
				if (mCareerStatusResponse.mOpenNormalAreas [j].id == data.id)
				{
					mCareerStatusResponse.mOpenNormalAreas [j].clear = data.clear;
					isAdd = false;
				}
			}
			if (isAdd)
			{
				mCareerStatusResponse.mOpenNormalAreas.Add (data);

				bool NextUnLock = false;
				// Looks at the master row of the new area to see how it is unlocked.
				var nextAreaData = DataBase.ManagerBase<CareerAreasDataManager, CareerAreasData>.Get (data.id);
				if (nextAreaData != null && nextAreaData.unlock_area_list != null)
				{
					// An empty unlock list sets NextUnLock, so such an area is not marked NEW.
					if (nextAreaData.unlock_area_list.Count == 0)
					{
						NextUnLock = true;
					}
					else
					{
						for (int k = 0; k < nextAreaData.unlock_area_list.Count; k++)
						{
							var unlockData = nextAreaData.unlock_area_list [k];

							var baseArea = CareerAreasDataManager.Get(unlockData.career_area_id);
							// If any unlocking area belongs to a different career_mode_id,
							// NextUnLock is set and the scan stops.
							if (nextAreaData.career_mode_id != baseArea.career_mode_id)
							{
								NextUnLock = true;
								break;
							}
						}
					}
				}
				// Only an area added after the first fill and not flagged by the unlock check is
				// marked NEW, becomes the selected normal area and is saved; when several qualify,
				// the last one stays selected.
				if (!first && !NextUnLock)
				{
					data.isAdd = true;
					CareerDataManager.Instance.mSelectAreaNo[(int)Type.NORMAL] = data.id;
					SaveDataManager.Data.career_select_normal_area = data.id;
					SaveDataManager.Save ();
				}
			}

			// Runs for every entry, new or known, and passes true exactly when some clear bit is
			// set.
			SaveDataManager.mInstance.SetCareerClearInfo (data.id, (data.clear > 0) && true);
		}
	}

	/// <summary>
	/// イベントの開放されたエリアを設定
	/// </summary>
	/// <param name="data_list">Data list.</param>
	public void SetOpenEventAreaData(List<PanelData> data_list)
	{
		// Same merge as SetOpenNormalAreaData without the unlock check: after the first fill every
		// new event area is marked NEW, selected and saved.
		if (data_list == null)
		{
			return;
		}

		bool first = false;
		if (mCareerStatusResponse.mOpenEventAreas == null)
		{
			mCareerStatusResponse.mOpenEventAreas = new List<PanelData> ();
		}
		if (mCareerStatusResponse.mOpenEventAreas.Count <= 0)
		{
			first = true;
		}
		for (int i = 0; i < data_list.Count; i++)
		{
			var data = data_list [i];
			bool isAdd = true;
			for (int j = 0; j < mCareerStatusResponse.mOpenEventAreas.Count; j++)
			{
				if (mCareerStatusResponse.mOpenEventAreas [j].id == data.id)
				{
					mCareerStatusResponse.mOpenEventAreas [j].clear = data.clear;
					isAdd = false;
				}
			}
			if (isAdd)
			{
				mCareerStatusResponse.mOpenEventAreas.Add (data);
				if (!first)
				{
					data.isAdd = true;
					CareerDataManager.Instance.mSelectAreaNo[(int)Type.EVENT] = data.id;
					SaveDataManager.Data.career_select_event_area = data.id;
					SaveDataManager.Save ();
				}
			}
			SaveDataManager.mInstance.SetCareerClearInfo (data.id, (data.clear > 0) && true);
		}
	}

	// APIリザルト設定
	public void SetCareerStatusResonse(int? current_normal_area_id, 
		int? current_event_area_id,
		List<UserCareerArea> open_normal_areas,
		List<UserCareerArea> open_event_areas,
		UserCareerRaidResult challenge_raid)
	{
		// Stored as given, null included; GotoCareerScene reads these to choose the area to
		// request.
		mCareerStatusResponse.mCurrentNormalAreaId = current_normal_area_id;
		mCareerStatusResponse.mCurrentEventAreaId = current_event_area_id;

		if (open_normal_areas != null)
		{
			// Each area's evaluation string becomes a clear bitmask through GetClearParam before
			// the merge.
			List<PanelData> areaData = new List<PanelData> ();
			for (int i = 0; i < open_normal_areas.Count; i++)
			{
				PanelData data = new PanelData ();
				data.id = open_normal_areas [i].career_area_id;
				data.evaluations = open_normal_areas [i].area_evaluations;
				data.clear = GetClearParam (data.evaluations);
				areaData.Add(data);
			}

			SetOpenNormalAreaData (areaData);
		}
		if (open_event_areas != null)
		{
			List<PanelData> areaData = new List<PanelData> ();
			for (int i = 0; i < open_event_areas.Count; i++)
			{
				PanelData data = new PanelData ();
				data.id = open_event_areas [i].career_area_id;
				data.evaluations = open_event_areas [i].area_evaluations;
				data.clear = GetClearParam (data.evaluations);
				areaData.Add(data);
			}
			SetOpenEventAreaData (areaData);
		}

		// Set after the areas are merged; a null challenge_raid clears the raid state.
		mCareerStatusResponse.mChallengeRaid = challenge_raid;

		if (mCareerStatusResponse.mChallengeRaid != null)
		{
			// With no raid the previous cost is kept.
			m_MatchPointCost = mCareerStatusResponse.mChallengeRaid.match_point_cost;
		}
	}

	// APIリザルト設定
	public void SetSaveCareerMatchResponse(
		UserCareerLeagueResult user_career_league_result, 
		List<LeagueRanking> league_rankings, 
		OtherUser next_match_user,
		List<ResultCareerAward> result_league_awards,
		List<ResultCareerAward> result_area_awards,
		UserCareerRaidResult appear_raid)
	{
		// Replaces league progress; league_rankings must be non-empty because SetLeagueRanking
		// writes into its first row, and a null appear_raid clears the challenged raid.
		mUserCareerLeagueResult = user_career_league_result;
		SetLeagueRanking (league_rankings);
		mNextMatchUser = next_match_user;
		mResultLeagueAwards = result_league_awards;
		mResultAreaAwards = result_area_awards;
		mCareerStatusResponse.mChallengeRaid = appear_raid;

		if (mCareerStatusResponse.mChallengeRaid != null)
		{
			m_MatchPointCost = mCareerStatusResponse.mChallengeRaid.match_point_cost;
		}
	}

	/// <summary>
	/// Creates a level-1 footballer of the given type and copies its three skills and set-play
	/// skill from commonData, which is read after SetupOtherTeam(0).
	/// </summary>
	private static OwnedFootballerData getOwndFootballerData(long id, int user_id, OwnedFootballerType type, int footballer_id)
	{
		OwnedFootballerData data = null;

		data = new OwnedFootballerData(id, user_id, type, footballer_id);
		data.level = 1;
		data.SetupOtherTeam (0);
		data.skill_id1 = data.commonData.skill_id1;
		data.skill_id2 = data.commonData.skill_id2;
		data.skill_id3 = data.commonData.skill_id3;
		data.setplay_skill_id = data.commonData.setplay_skill_id;

		return data;
	}

	//NPCのフットボーラーデータ作成
	public static Dictionary<long, OwnedFootballerData> SetNpcFootballerData(TeamData user_team, int user_id)
	{
		// Returns null with no team, which SetOpponentData stores in the opponent as is.
		if (user_team == null)
		{
			return null;
		}
		// Eleven entries: ten field slots and the keeper. Each slot id is both the dictionary key
		// and the footballer id; .Value throws on a null slot and Add throws on a repeated id.
		Dictionary<long, OwnedFootballerData> OpponentFootballerDictionary = new Dictionary<long, OwnedFootballerData> ();

		OwnedFootballerData data;

		data = getOwndFootballerData (user_team.user_footballer_id1.Value, user_id,
			OwnedFootballerType.NPC, (int)user_team.user_footballer_id1);
		OpponentFootballerDictionary.Add(data.id, data);
		data = getOwndFootballerData (user_team.user_footballer_id2.Value, user_id,
			OwnedFootballerType.NPC, (int)user_team.user_footballer_id2);
		OpponentFootballerDictionary.Add(data.id, data);
		data = getOwndFootballerData (user_team.user_footballer_id3.Value, user_id,
			OwnedFootballerType.NPC, (int)user_team.user_footballer_id3);
		OpponentFootballerDictionary.Add(data.id, data);
		data = getOwndFootballerData (user_team.user_footballer_id4.Value, user_id,
			OwnedFootballerType.NPC, (int)user_team.user_footballer_id4);
		OpponentFootballerDictionary.Add(data.id, data);
		data = getOwndFootballerData (user_team.user_footballer_id5.Value, user_id,
			OwnedFootballerType.NPC, (int)user_team.user_footballer_id5);
		OpponentFootballerDictionary.Add(data.id, data);
		data = getOwndFootballerData (user_team.user_footballer_id6.Value, user_id,
			OwnedFootballerType.NPC, (int)user_team.user_footballer_id6);
		OpponentFootballerDictionary.Add(data.id, data);
		data = getOwndFootballerData (user_team.user_footballer_id7.Value, user_id,
			OwnedFootballerType.NPC, (int)user_team.user_footballer_id7);
		OpponentFootballerDictionary.Add(data.id, data);
		data = getOwndFootballerData (user_team.user_footballer_id8.Value, user_id,
			OwnedFootballerType.NPC, (int)user_team.user_footballer_id8);
		OpponentFootballerDictionary.Add(data.id, data);
		data = getOwndFootballerData (user_team.user_footballer_id9.Value, user_id,
			OwnedFootballerType.NPC, (int)user_team.user_footballer_id9);
		OpponentFootballerDictionary.Add(data.id, data);
		data = getOwndFootballerData (user_team.user_footballer_id10.Value, user_id,
			OwnedFootballerType.NPC, (int)user_team.user_footballer_id10);
		OpponentFootballerDictionary.Add(data.id, data);
		data = getOwndFootballerData (user_team.user_footballer_id_keeper.Value, user_id,
			OwnedFootballerType.NPC, (int)user_team.user_footballer_id_keeper);
		OpponentFootballerDictionary.Add(data.id, data);

		return OpponentFootballerDictionary;
	}

	//キャリアシーンへ遷移
	public void GotoCareerScene()
	{
		SceneChanger sceneChanger = SceneChanger.Instance;

		// With no current area from the server and no selected area, the career scene opens
		// without any request.
		if (mCareerStatusResponse.mCurrentNormalAreaId == null
			&& mCareerStatusResponse.mCurrentEventAreaId == null
			&& GetAreaId() == 0)
		{
			sceneChanger.SceneChange (SceneChanger.SceneName.CAREER, true);
			return;
		}

		int areaId = 0;
		// The server's current area is used only when it matches the selected type, and the
		// selection for that type is updated to it.
		if (mCareerStatusResponse.mCurrentNormalAreaId != null
			&& mSelectTypeNo == (int)Type.NORMAL)
		{
			areaId = (int)mCareerStatusResponse.mCurrentNormalAreaId;
			mSelectTypeNo = (int)Type.NORMAL;
			mSelectAreaNo[mSelectTypeNo] = areaId;
		}
		else if (mCareerStatusResponse.mCurrentEventAreaId != null
			&& mSelectTypeNo == (int)Type.EVENT)
		{
			areaId = (int)mCareerStatusResponse.mCurrentEventAreaId;
			mSelectTypeNo = (int)Type.EVENT;
			mSelectAreaNo[mSelectTypeNo] = areaId;
		}
		else
		{
			// Otherwise the selected area is used, which may be 0 and then leads to the plain
			// scene change below.
			areaId = GetAreaId();
		}

		if (areaId != 0)
		{
			// The callback carries on from here: it merges the area's leagues, may request the
			// league status, and changes scene.
			new Network.MessageGetAreaStatus (new Core.NetworkMessage.MessageCallback (this.callbackMessage), areaId)
				.Send ();
		}
		else
		{
			sceneChanger.SceneChange (SceneChanger.SceneName.CAREER, true);
		}
	}

	/// <summary>
	/// フラグの取得
	/// </summary>
	/// <returns><c>true</c>, if no flag was ised, <c>false</c> otherwise.</returns>
	/// <param name="value">Value.</param>
	/// <param name="no">No.</param>
	public static bool IsNoFlag(string value, int no)
	{
		// Reads the flag at index no, counted from the left; a null or too-short string gives
		// false. Example: "010" with no 1 gives true.
		if (value == null)
		{
			return false;
		}
		if (value.Length <= no)
		{
			return false;
		}

		bool ret = false;
		if (value [no] == CLEAR_CHAR_FLG)
		{
			ret = true;
		}
		return ret;
	}

	/// <summary>
	/// クリアーフラグの取得
	/// </summary>
	/// <returns>The clear param.</returns>
	public static int GetClearParam(string evaluations)
	{
		// Reads from the right, so the last character is bit 0. Example: "101" sets bits 0 and 2
		// for 5, "011" gives 3; null or empty input gives 0.
		if (evaluations == null)
		{
			return 0;
		}

		int clear = 0;
		int no = 0;
		for (int i = evaluations.Length - 1; i >= 0; i--)
		{
			if (evaluations [i] == CLEAR_CHAR_FLG)
			{
				clear |= (1<<no);
			}
			no++;
		}
		return clear;
	}

	/// <summary>
	/// レスポンスを受け取りデータ設定及びシーン固有の通信処理
	/// </summary>
	/// <param name="message">Message.</param>
	private bool callbackMessage(Core.NetworkMessage message)
	{
		// Returns true only for a successful response of one of the two handled APIs.
		bool flag = false;

		SceneChanger sceneChanger = SceneChanger.Instance;

		switch (message.Api){
		case Common.ApiType.GetAreaStats:		// リーグエリア取得
			Network.MessageGetAreaStatus areaMessage = (Network.MessageGetAreaStatus)message;
			if (areaMessage.IsSuccess)
			{
				if (areaMessage.mLeagues != null)
				{
					// flg becomes true when any cached league id also appears in the response,
					// meaning the response overlaps leagues already cached.
					bool flg = false;
					if (mAreaStatusResponse.leagues == null)
					{
						mAreaStatusResponse.leagues = new List<PanelData>();
					}
					foreach (var value in mAreaStatusResponse.leagues)
					{
						for (int k = 0; k < areaMessage.mLeagues.Count; k++)
						{
							if (areaMessage.mLeagues [k].career_league_id == value.id)
							{
								flg = true;
								break;
							}
						}

						if (flg)
						{
							break;
						}
					}

					// An empty cache forces flg to false, so no league is marked NEW on a first
					// load.
					if (mAreaStatusResponse.leagues.Count <= 0)
					{
						flg = false;
					}
					for (int i = 0; i < areaMessage.mLeagues.Count; i++)
					{
						bool add = true;
						PanelData data = null;

						// A cached panel with the id is reused and removed, then appended again
						// below, so refreshed leagues move to the end and cached leagues missing
						// from the response stay ahead of them.
						foreach (var value in mAreaStatusResponse.leagues)
						{
							if (value.id == areaMessage.mLeagues [i].career_league_id)
							{
								data = value;
								mAreaStatusResponse.leagues.Remove (value);
								add = false;
								break;
							}
						}
						if (data == null)
						{
							data = new PanelData ();
						}
						data.id = areaMessage.mLeagues [i].career_league_id;
						data.clear = 0;
						data.evaluations = areaMessage.mLeagues [i].league_evaluations;
						data.league_drops = areaMessage.mLeagues [i].league_drops;
						data.clear = GetClearParam (data.evaluations);
						// NEW only for ids not yet cached, and only when the response overlaps the
						// cache. Example: cache {1,2} and response {2,3} mark 3; cache {5} and
						// response {2,3} mark none.
						if (flg && add)
						{
							data.isAdd = true;
						}
						else
						{
							data.isAdd = false;
						}

						// Name, images and awards come from the league master; with no row they
						// keep their earlier or default values.
						var column = DataBase.ManagerBase<CareerLeaguesDataManager, CareerLeaguesData>.Get(data.id);
						if (column != null)
						{
							data.name = column.name;
							data.panel_image = column.panel_image;
							data.background_image = column.background_image;
							data.awards = column.league_awards;
						}

						mAreaStatusResponse.leagues.Add (data);
					}
				}

				if (areaMessage.mCurrentLeagueId != null)
				{
					int current_league_id = (int)areaMessage.mCurrentLeagueId;
					// A non-zero current league is stored and selected for the current type, then
					// its status is requested; the scene change waits for that callback.
					if (current_league_id != 0)
					{
						mAreaStatusResponse.current_league_id = current_league_id;
						mSelectLeagueNo[mSelectTypeNo] = current_league_id;
						new Network.MessageGetLeagueStatus (new Core.NetworkMessage.MessageCallback (this.callbackMessage), current_league_id)
							.Send ();
					}
					else
					{
						sceneChanger.SceneChange (SceneChanger.SceneName.CAREER, true);
					}
				}
				else
				{
					sceneChanger.SceneChange (SceneChanger.SceneName.CAREER, true);
				}
				flag = true;
			}
			break;
		case Common.ApiType.GetLeagueStats:		// リーグ明細取得
			Network.MessageGetLeagueStatus leagueMessage = (Network.MessageGetLeagueStatus)message;
			if (leagueMessage.IsSuccess)
			{
				// SetLeagueRanking needs a non-empty ranking list, and current_league_id must be
				// set, which the area branch does before sending this request.
				mUserCareerLeagueResult = leagueMessage.mUserCareerLeagueResult;
				Instance.SetLeagueRanking (leagueMessage.mLeagueRankings);
				mNextMatchUser = leagueMessage.mNextMatchUser;

				PanelData leagueData = GetResponseLeagueData ((int)mAreaStatusResponse.current_league_id);
				if (leagueData != null)
				{
					AreaObject.AreaParam param = new AreaObject.AreaParam ();
					param.mId = leagueData.id;
					param.mMode = 0;
					param.mName = leagueData.name;
					param.mPanelImage = leagueData.panel_image;
					param.mAssetbundleNo = leagueData.panel_image_assetbundle_no;
					param.mAwardItems = leagueData.awards;
					param.mEntryAwardItems = null;
					param.mIsArea = false;
					param.mClear = leagueData.clear;
					param.mPanelType = AreaObject.PanelType.LEAGUE;
					mSelectLeague = param;
				}
				// The scene changes even when no cached panel matched, leaving the previous
				// mSelectLeague in place.
				sceneChanger.SceneChange (SceneChanger.SceneName.LEAGUE_SITUATION, true);
				flag = true;
			}
			break;
		}

		return flag;
	}

	//レイドで担当するNPCのデータ
	public void SetRaidClubStatus(
		int club_power,
		int skill1_level, int skill2_level, int skill3_level, int setplay_skill_level)
	{
		// Creates the status object on first use and overwrites only the power and skill levels;
		// npc_club_id and club_level are not set here.
		if (m_raidClubStatus == null)
		{
			m_raidClubStatus = new OfficialGameNpcClubId ();
		}
		m_raidClubStatus.club_power = club_power;
		m_raidClubStatus.skill1_level = skill1_level;
		m_raidClubStatus.skill2_level = skill2_level;
		m_raidClubStatus.skill3_level = skill3_level;
		m_raidClubStatus.setplay_skill_level = setplay_skill_level;
	}

	//相手NPCクラブの状態を返す
	public OfficialGameNpcClubId GetNpcClubStatus()
	{
		// In a raid returns m_raidClubStatus; otherwise matches mOpponentData's user id, so the
		// opponent must be set, against the league master's official NPC clubs. With no match, a
		// default with club_power -1, club_level 1 and zero skill levels is returned.
		OfficialGameNpcClubId ret = null;

		if (IsLeagueRaid())
		{
			ret = m_raidClubStatus;
		}
		else
		{
			var leage_id = GetLeagueId ();
			var leage_column = CareerLeaguesDataManager.Get (leage_id);
			if (leage_column != null)
			{
				foreach (var id in leage_column.official_game_npc_club_id_data)
				{
					if (id.npc_club_id == mOpponentData.user.user_id)
					{
						ret = id;
						break;
					}
				}
			}
		}

		if (ret == null)
		{
			ret = new OfficialGameNpcClubId ();
			if (mOpponentData != null)
			{
				ret.npc_club_id = mOpponentData.user.user_id;
			}
			else
			{
				ret.npc_club_id = 0;
			}
			ret.club_power = -1;
			ret.club_level = 1;
			ret.skill1_level = 0;
			ret.skill2_level = 0;
			ret.skill3_level = 0;
			ret.setplay_skill_level = 0;
		}

		return ret;
	}

	//ユニフォーム
	private UserData checkUniform(UserData user_data)
	{
		// Each of the ten slots is replaced when its item is missing from the item master or is
		// not an avatar: shirts, pants and socks get their INIT constant plus 1, shoes and gloves
		// the constant unchanged. The same object is changed and returned.
		var column = ItemDataManager.Get (user_data.field_uniform_items.shirt_item_id);
		if (column == null || column.category != ItemCategoryId.AVATAR)
		{
			user_data.field_uniform_items.shirt_item_id = GameConstantDataManager.Get("INIT_FIELD_SHIRT_ITEM_ID").intValue
				+ 1;
		}
		column = ItemDataManager.Get (user_data.field_uniform_items.pants_item_id);
		if (column == null || column.category != ItemCategoryId.AVATAR)
		{
			user_data.field_uniform_items.pants_item_id = GameConstantDataManager.Get("INIT_FIELD_PANTS_ITEM_ID").intValue
				+ 1;
		}
		column = ItemDataManager.Get (user_data.field_uniform_items.socks_item_id);
		if (column == null || column.category != ItemCategoryId.AVATAR)
		{
			user_data.field_uniform_items.socks_item_id = GameConstantDataManager.Get("INIT_FIELD_SOCKS_ITEM_ID").intValue
				+ 1;
		}
		column = ItemDataManager.Get (user_data.field_uniform_items.shoes_item_id);
		if (column == null || column.category != ItemCategoryId.AVATAR)
		{
			user_data.field_uniform_items.shoes_item_id = GameConstantDataManager.Get("INIT_FIELD_SHOES_ITEM_ID").intValue;
		}
		column = ItemDataManager.Get (user_data.field_uniform_items.gloves_item_id);
		if (column == null || column.category != ItemCategoryId.AVATAR)
		{
			user_data.field_uniform_items.gloves_item_id = GameConstantDataManager.Get("INIT_FIELD_GLOVES_ITEM_ID").intValue;
		}

		column = ItemDataManager.Get (user_data.keeper_uniform_items.shirt_item_id);
		if (column == null || column.category != ItemCategoryId.AVATAR)
		{
			user_data.keeper_uniform_items.shirt_item_id = GameConstantDataManager.Get("INIT_KEEPER_SHIRT_ITEM_ID").intValue
				+ 1;
		}
		column = ItemDataManager.Get (user_data.keeper_uniform_items.pants_item_id);
		if (column == null || column.category != ItemCategoryId.AVATAR)
		{
			user_data.keeper_uniform_items.pants_item_id = GameConstantDataManager.Get("INIT_KEEPER_PANTS_ITEM_ID").intValue
				+ 1;
		}
		column = ItemDataManager.Get (user_data.keeper_uniform_items.socks_item_id);
		if (column == null || column.category != ItemCategoryId.AVATAR)
		{
			user_data.keeper_uniform_items.socks_item_id = GameConstantDataManager.Get("INIT_KEEPER_SOCKS_ITEM_ID").intValue
				+ 1;
		}
		column = ItemDataManager.Get (user_data.keeper_uniform_items.shoes_item_id);
		if (column == null || column.category != ItemCategoryId.AVATAR)
		{
			user_data.keeper_uniform_items.shoes_item_id = GameConstantDataManager.Get("INIT_KEEPER_SHOES_ITEM_ID").intValue;
		}
		column = ItemDataManager.Get (user_data.keeper_uniform_items.gloves_item_id);
		if (column == null || column.category != ItemCategoryId.AVATAR)
		{
			user_data.keeper_uniform_items.gloves_item_id = GameConstantDataManager.Get("INIT_KEEPER_GLOVES_ITEM_ID").intValue;
		}

		return user_data;
	}

	/// <summary>
	/// True when character no of the raid's raid_drops equals DROP_FLG; false with no raid, no
	/// string, or no past its end. Example: "01" with no 1 gives true.
	/// </summary>
	public bool IsRaidDropItem(int no)
	{
		var ret = false;

		if (mCareerStatusResponse == null)
		{
			return ret;
		}
		if (mCareerStatusResponse.mChallengeRaid == null)
		{
			return ret;
		}
		if (mCareerStatusResponse.mChallengeRaid.raid_drops == null)
		{
			return ret;
		}
		if (mCareerStatusResponse.mChallengeRaid.raid_drops.Length == 0
			|| mCareerStatusResponse.mChallengeRaid.raid_drops.Length <= no)
		{
			return ret;
		}

		if (Convert.ToInt32 (mCareerStatusResponse.mChallengeRaid.raid_drops [no])
					== Convert.ToInt32 (DROP_FLG))
		{
			ret = true;
		}
		return ret;
	}

	#region Class

	/// <summary>
	/// The values index the per-type selection arrays, and MAX (3) sets their size.
	/// </summary>
	public enum Type
	{
		INVALID,
		NORMAL,
		EVENT,

		MAX
	}

	/// <summary>
	/// clear holds the GetClearParam bitmask of evaluations, league_drops holds one flag character
	/// per drop slot, and isAdd drives the NEW mark that IsAddArea reads; panel_image starts null
	/// while the other strings start empty.
	/// </summary>
	public class PanelData
	{
		public PanelData(){
			id = 0;
			clear = 0;
			career_mode_id = 0;
			name = String.Empty;
			text = String.Empty;
			evaluations = String.Empty;
			league_drops = String.Empty;
			panel_image = null;
			panel_image_assetbundle_no = 0;
			background_image = String.Empty;
			background_assetbundle_no = 0;
			awards = String.Empty;
			isAdd = false;
		}

		public int id;
		public int clear;
		public int career_mode_id;
		public string name;
		public string text;
		public string evaluations;
		public string league_drops;					//リーグドロップ獲得状況
		public string panel_image;
		public int    panel_image_assetbundle_no;
		public string background_image;
		public int    background_assetbundle_no;
		public string awards;
		public bool isAdd;
	}

	//--------------------------------
	// エリアデータ
	//--------------------------------
	public class Area
	{
		public int id;
		public int clear;
		public string area_evaluations;
		public string bgName;
		public bool isAdd;
	}

	//-------------------------------------
	// エリアオープン情報レスポンス用クラス
	//-------------------------------------
	public class CareerStatusResponse
	{
		public int? mCurrentNormalAreaId;					//  現在選択中の通常活動エリア ID
		public int? mCurrentEventAreaId;					//  現在選択中のイベントエリア ID

		public List<PanelData> mOpenNormalAreas;
		public List<PanelData> mOpenEventAreas;

		/// <summary>
		/// Null when no raid is being challenged; every raid accessor in this class checks it
		/// before reading.
		/// </summary>
		public UserCareerRaidResult mChallengeRaid;
	}

	//--------------------------------
	// リーグデータ
	//--------------------------------
	public class League
	{
		public int id;
		public int clear;
		public string league_evaluations;
		public string league_drops;
		public string bgName;
		public bool isAdd;
	}

	//-------------------------------------
	// リーグオープン情報レスポンス用クラス
	//-------------------------------------
	public class AreaStatusResponse
	{
		/// <summary>
		/// Set by the area-status callback only for a non-zero current league, and tried first when
		/// choosing the selected league.
		/// </summary>
		public int? current_league_id;

		public List<PanelData> leagues;
	}

	[JsonSerializable]
	public class AreaAward
	{
		public int area_evaluation_type;
		public List<AwardItem> area_award_items;

		[JsonNonSerialized]
		public bool is_clear;

		[JsonNonSerialized]
		public string condition_string;
	}

	[JsonSerializable]
	public class LeagueAwards
	{
		public int league_evaluation_type;
		public int condition_type;
		public int condition_value;
		public List<AwardItem> league_award_items;

		[JsonNonSerialized]
		public bool is_clear;

		[JsonNonSerialized]
		public string condition_string;
	}
	[JsonSerializable]
	public class DropAwardItems
	{
		public int    id;
		public int    target_type;
		public int    target_value;
		public int    cnt;
		public int    weight;
	}
	#endregion
}
