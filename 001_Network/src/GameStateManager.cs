using UnityEngine;
#if UNITY_IPHONE
using UnityEngine.iOS;
#endif
using System;
using System.Collections.Generic;
using Network;

// ゲーム進行状態を管理する
public partial class GameStateManager : MonoBehaviour
{
	public GameStateManager() {}				

	const string MANAGER_PREFAB = "Common/Game/GameStateManager";
	
	// デフォルトで再生するBGM
	public static readonly Sound.BGM DEFAULT_BGM_PLAY = Sound.BGM.ID_000;

	private static readonly string NEWS_URL_DUMMY = "https://"+Def.HOST.Promote+"dev1-webview.example/news_view/campaign?region_id={0}&language_id={1}&division_id={2}";

	public static int CHANGE_USER_TERMINAL_ERROR_ADD_HOURS;
	public static int DAILYTRAINING_HURDLE_MAX;

	///////////////////////////////
	// 時刻にまつわる処理
	///////////////////////////////
	public static readonly int LIMITED_TIME_OFFER_DAY = 90;   // 期間限定セールの日数
	/// <summary>
	/// 日次ログイン開始時間
	/// </summary>
	public static readonly int LOGIN_HOUR = 4;

	static GameStateManager m_instance	= null;
	public FieldGuildUniformItems mFieldGuildUniform {
		get { return m_field_guild_uniform;}
	}
	private FieldGuildUniformItems m_field_guild_uniform = null;

	private KeeperGuildUniformItems m_keeper_guild_uniform = null;
	public GameObject				mTitleScene		= null;
	public bool						mIsBackToTitle	= false;
	public bool m_IsCashDelete = false;
	public bool						mIsChangeRegion	= false;
	public bool						mIsMaintenance	= false;
	public string eClubLevelUp;

	public static LocalNotificationManager		localNotificationManager	= null;	//ローカル通知管理クラス

	public 	static GameStateParam<UserData>							mUserData		 		= new GameStateParam<UserData>();
	private static GameStateParam<List<TeamData>>					mTeamData		 		= new GameStateParam<List<TeamData>>();
	public 	static GameStateParam<Dictionary<long, OwnedFootballerData>>	mOwnedFootballerData	= new GameStateParam<Dictionary<long, OwnedFootballerData>>();
	public 	static GameStateParam<List<int>>						mFomationData			= new GameStateParam<List<int>>();
	public 	static GameStateParam<Dictionary<int, ItemStack>>		mItemStack				= new GameStateParam<Dictionary<int, ItemStack>>();
	
	public static int[]			mUserRegionGroup		= null;	// ユーザーの国ID
	static bool					m_execute				= false;					// 実行中はtrue、ゲーム開始からタイトルに戻るまで

	////////////////////////////////
	// Properties
	////////////////////////////////

	// 実行状態
	public static bool isExecute {
		get {return m_execute;}
	}
	public 			static List<int> mInBoxFootballerIDList		= new List<int>();// ボックスに追加した選手
	public static int			mInBoxRare5LegendNum			= 0;			// ボックスに追加した★5レジェンド人数
	public static int			mInBoxRare6LegendNum			= 0;			// ボックスに追加した★6レジェンド人数
	public static int			mInBoxRare7LegendNum			= 0;			// ボックスに追加した★7レジェンド人数
	public static 	int		 	mPersonalTrainingPlayerId 		= 0;			// 個人トレーニング対象の選手
	public static 	bool		mIsReMatch						= false;		// 再戦か？
	public static 	bool		mIsClubInformation				= false;		// クラブ情報に飛ぶか？
	public static 	GameMode	mGameMode	 					= GameMode.None;
	
	// 国際大会参照カップ用グレード
	public static CupScheduleData.WorldCupType mCupGrade = CupScheduleData.WorldCupType.IN_COUNTRY;
	// デイリートレーニングデータ
	public static int 	mDailyTrainingGameId						= 0;			// デイリートレーニングゲームID
	public static string mDailyTrainingTransactionKey				= string.Empty;	// デイリートレーニングトランザクションキー
	public static int 	mDailyTrainingTotalPoint					= 0;			// デイリートレーニングトータルポイント
	public static int 	mDailyTrainingMaxPoint						= 0;			// デイリートレーニングマックスポイント
	public static bool[] mDailyTrainingClearFlag					= new bool[7];	// デイリートレーニングクリアフラグ
	// 個人トレーニングデータ
	public static int 	mIndividualTrainingGameId					= 0;			// 個人トレーニングゲームID
	public static int 	mIndividualTrainingPlayerId					= 0;			// 個人トレーニング選択プレイヤーID
	public static int 	mIndividualTrainingCoefficeient				= 0;			// 個人トレーニング係数（状態異常）
	public static string mIndividualTrainingTransactionKey			= string.Empty;	// 個人トレーニングトランザクションキー
	public static bool 	mIndividualTrainingSpecialCostFlag			= false;		// 特別トレーニング（訓練場強化）適用フラグ
	public static int	mIndividualTrainingClubExpItemId			= 0;			// クラブ経験値アイテムID
	public static int	mIndividualTrainingFootballerExpItemId		= 0;			// 個人経験値アイテムID
	public static int	mIndividualTrainingGuildPointItemId			= 0;			// ギルド貢献値アイテムID

	// 選手留学データ
	public static List<UserAbroad>							mUserAbroads	= null;
	public static int mUserItemStock						= 0;						// 所持收集アイテム数（経験値以外、GOLDなどのアイテムは含まない）

	public static CupData mCurrentCupData = new CupData ();

	public static UserBadges mUserBadge = null;

	// 国際大会(経験値・ゴールド)の倍率
	public static int mTierRate = 120;

	public static int mOthersButtonIndex = 0;
	// ガチャ演出用：各スクロールスケジュールに入り込むタイミング
	public static int   mGachaJumpScheduleId					= 0;
    public static int   mGachaScrollScheduleId                   = 0;
	public static ItemShopDialog.DrawType mShopDrawType = ItemShopDialog.DrawType.INVALID;
	public static int mShopItemId = 0;
    public enum FriendSceneEntryType
    {
        NORMAL,
        NEWS_FRIEND_PROPOSE,
        NEWS_FRIEND_ACCEPT,
    }
    public static FriendSceneEntryType s_FriendSceneEntryType = FriendSceneEntryType.NORMAL;

	public static bool m_advertiseModeTimerEnable = false;

	// キャリア・フレンドリーマッチの種別
	public static CareerMatchType mIsCareerMatchType;
	public static FriendlyMatchType mIsFriendlyMatchType;

	// チュートリアル前のユーザーデータ
	public static UserData mTutorialUserDataPrev;

	// 時間取得
	private static System.Diagnostics.Stopwatch	m_updateTimer			= new System.Diagnostics.Stopwatch();
	private static StopWatchTimer				m_updateDataTimer		= new StopWatchTimer();

	// フレーム間の時間を計算
	private static TimeSpan						m_nowTime							= new TimeSpan(0);
	private static TimeSpan						m_prevTime							= new TimeSpan(0);
	private static bool							m_timeError							= false;	

	// 秒単位の更新か
	private static TimeSpan						m_lastSecCheckTime					= new TimeSpan(0);
	private static bool							m_secUpdateFlag						= false;

	private static int							m_recoveryTimeCostTraiing			= 0;
	private static int							m_recoveryTimeCostMatch			= 0;
	private static TimeSpan						m_startTimeCostTraining			= new TimeSpan(0);
	private static TimeSpan						m_startTimeCostMatch			= new TimeSpan(0);

	// DEMO関連
	private static bool							m_isStartGame					= false;// ゲーム回しているかのフラグ

	private static string						m_compulsoryNotice				= null;

	private 	UnityEngine.Color32[]				m_fieldBodyTextures				= new UnityEngine.Color32[256*256];
	private 	UnityEngine.Color32[]				m_keeperBodyTextures			= new UnityEngine.Color32[256*256];

	private 	UnityEngine.Color32[]				m_guildFieldBodyTextures		= new UnityEngine.Color32[256*256];
	private 	UnityEngine.Color32[]				m_guildKeeperBodyTextures		= new UnityEngine.Color32[256*256];

	private static LoginBonusAll m_bonusDataAll = null;

	public enum CareerMatchType
	{
		Official,
		Friend,
		Raid,
	};

	public enum FriendlyMatchType
	{
		Friend,
		Free,
	};

	private enum CostType
	{
        Training,
        Match,
        Kind
    };

	public enum TimeZoneType
	{
        UTC,
        NATIONAL,
        PHASE_4,
        CONTINENT,
    };
	public enum GameMode
	{
		None = -1,
		Top = 0,
		Career,
		Cup,
		Guild,
		FriendlyMatch,
		Opening,
	};

    public enum BodyTex
    {
        PANTS ,
        SHIRT ,
        SOCKS ,
        SHOES ,
        GLOVE ,
        NUM   ,
    }

    public static readonly int[] TEX_POS_X = {
        0 ,
        0 ,
        128 ,
        128 ,
        192 ,
    };

    public static readonly int[] TEX_POS_Y = {
        0 ,
        128 ,
        0 ,
        64 ,
        64 ,
    };
	//--------------------------------------
	public static bool		IsDisableRematch
	{
		get { return disableRematchFlag;		}
		private set{ ; }
	}
	public static bool		IsDisableInvite
	{
		get { return disableInviteFlag;		}
		private set{ ; }
	}
	public static bool		IsDisableUnion
	{
		get { return disableUnionFlag;		}
		private set{ ; }
	}
	public static bool		IsDisableOthers
	{
		get { return disableOthersFlag;		}
		private set{ ; }
	}
	public static bool		IsDisableDivision
	{
		get { return disableDivisionFlag;		}
		private set{ ; }
	}

	public static GameStateManager Instance
	{
		get{ return GetInstance();}
	}
	public static bool IsExistInstance
	{
		get{ return m_instance != null;}
	}
	private static readonly bool disableRematchFlag	= true;
	private static readonly bool disableInviteFlag	= false;
	private static readonly bool disableUnionFlag	= false;
	private static readonly bool disableOthersFlag	= false;
	private static readonly bool disableDivisionFlag= true;
	//--------------------------------------

	// ユーザーID
	public static int UserId
	{
		get { return m_userId; }
		private set { m_userId = value; }
	}
	private static int			m_userId				= 0;

	// バージョン
	public static int NewClientVersion
	{
		get { return m_newClientVersion; }
		set { m_newClientVersion = value; }
	}
	private static int m_newClientVersion = 0;

	// 継続してプレイ可能な最古のバージョン
	public static int LowestClientVersion
	{
		get { return m_lowestClientVersion; }
		set { m_lowestClientVersion = value; }
	}
	private static int m_lowestClientVersion = 0;

	// アップデート先
	public static string UpdateLocation
	{
		get { return m_updateLocation; }
		set { m_updateLocation = value; }
	}
	private static string m_updateLocation = null;

	public static bool IsServerBasedTime
	{
		get { return m_isServerBasedTime; }
		set { m_isServerBasedTime = value; }
	}
	private static bool m_isServerBasedTime = false;

	public static bool IsLocalNotificationLaunch
	{
		get{ return m_isLocalNotificationLaunch;}
		set{ m_isLocalNotificationLaunch = value;}
	}
	private static bool m_isLocalNotificationLaunch = false;

	public static bool IsBackgroundCommunication
	{
		get{ return m_isBackgroundCommunication;}
		set{ m_isBackgroundCommunication = value;}
	}
	private static bool m_isBackgroundCommunication = false;

	public static bool IsFakeTime
	{
		get{ return m_fakeTimeFlag;}
		set{ m_fakeTimeFlag = value;}
	}
	private static bool m_fakeTimeFlag = false;

	private static bool m_unreceivedLoginBonus = false;
	public static bool IsUnreceivedLoginBonus
	{
		get{ return m_unreceivedLoginBonus;}
		set{ m_unreceivedLoginBonus = value;}
	}

	public static bool IsDeckSignUp
	{
		get{ return m_isDeckSignUp;}
		set{ m_isDeckSignUp = value;}
	}
	private static bool m_isDeckSignUp = false;

	public static bool IsStartGame
	{
		get{ return m_isStartGame;}
		set{ m_isStartGame = value;}
	}

	public static string CompulsoryNotice
	{
		get{ return m_compulsoryNotice;}
		set{ m_compulsoryNotice = value;}
	}

	private static DateTime				m_baseServerTime					= new DateTime();
	private static DateTime				m_setLocalTime						= new DateTime();

	// インスタンスを取得（無ければプレハブから生成）
	public static GameStateManager GetInstance()
	{
		if (m_instance == null) {
			UnityEngine.Object prefab = Resources.Load(MANAGER_PREFAB);
			Instantiate(prefab);
		}
		return m_instance;
	}

	// シングルトンの初期化
	public void Awake()
	{
		if(m_instance) {
			Destroy(gameObject);
			return;
		}		
		DontDestroyOnLoad(gameObject);		
				
		m_instance = this;

		CommonObject.Instance.Attach(gameObject);
		SetLoadingCircleActive(false);

		ExitGame(true);		// タイトルからスタートする場合もあるので強制
	}

	public void OnApplicationQuit()
	{
		if(m_instance) {
			Destroy(m_instance);
		}
	}

	// 破棄時にインスタンスを解除
	public void OnDestroy() {
		if(m_instance == this) {
			m_instance = null;
		}
	}

	//ポーズされた時＝バックグラウンドに行った時
	public void OnApplicationPause(bool bPause){
		if(bPause == true){
			LocalNotificationRegist(mUserData.mValue);
		}
		else{
			LocalNotificationCancel(mUserData.mValue);
			PushNotification.ResetPushBadge();
			DialogManager.GetInstance().ShowRedeemedDialogIfNeeded();
		}
	}

	/// Update is called once per frame
	// ゲーム進行に関わる情報はこの関数で行う
	public void Update() {
		if (!m_execute) {
			return;
		}

		UpdateFrameTime();

		// 秒単位の更新判定
		if (!m_secUpdateFlag) {
			m_secUpdateFlag = (m_lastSecCheckTime.Seconds != m_nowTime.Seconds);
			if (m_secUpdateFlag) {
				m_lastSecCheckTime = m_nowTime;
			}
		}

		// ローカルフレーム時間逆走エラー
		if (m_timeError) {
			var dm = DialogManager.mInstance;
			if (dm.IsModal == false) {
				string message = string.Format(TextDataManager.Change("MSG_ERROR_D_NOT_TIME_MATCHES"), 12010);
				dm.CallAppliDialogError(message, BaseDialog.ButtonType.Ok, true, (Dialog dialog, int result) => {
					GotoTitle();
				}, Network.StatusCode.FRAME_TIME_BACK_ERROR);
			}
		}
		// パワー系回復処理
		UpdateHealCost();

		// フレーム内時間更新
		m_secUpdateFlag = false;
	}

	/////////////////////////////////////////
	// サーバタイムを入手
	public static DateTime GetCurrentTime() {
		// サーバ時刻を使わない場合、DateTime.UtcNowを返す
		if (!(NetworkManager.mDiffServerTime.IsReceived && IsServerBasedTime)) {
			return DateTime.UtcNow;
		}

		// 最後に時刻取得した時点からの時間を現在時刻に加える
		var timeSpan = (DateTime.Now - m_setLocalTime);
		var now = m_baseServerTime.AddMilliseconds(timeSpan.TotalMilliseconds);
		
		return now;
	}

	// サーバの現在時刻を記録しておく
	public static void UpdateServerTime(string _time) {
		if (!string.IsNullOrEmpty(_time))
		{
			m_baseServerTime = DateTime.Parse(_time);
			m_setLocalTime = DateTime.Now;
		}
	}
	/// <summary>
	/// 各タイムゾーンの時刻に応じたUTC0の時間を返す
	/// </summary>
	/// <returns>The time UTC.</returns>
	/// <param name="time_zone_type">Zone type.</param>
	/// <param name="target_time">取時間</param>
	public static DateTime ConvertTimeToUTCZero(int time_zone_type, DateTime target_time)
	{
		var ret_time = new DateTime();
		TimeZoneType zone_type = (TimeZoneType)time_zone_type;
		switch (zone_type) {
			case TimeZoneType.NATIONAL: {
				int time_correction = 0;
				if (!getRegionTimeCorrection(ref time_correction)) {
					return TimeZoneInfo.ConvertTimeToUtc(target_time);
				}
				time_correction = time_correction * -1;
				ret_time = target_time.AddMinutes(time_correction);
				break;
			}
			case TimeZoneType.PHASE_4: 
			case TimeZoneType.CONTINENT: {
				int time_correction = 0;
				if (!getPhaseTimeCorrection(ref time_correction, time_zone_type)) {
					return TimeZoneInfo.ConvertTimeToUtc(target_time);
				}
				time_correction = time_correction * -1;
                ret_time = target_time.AddMinutes(time_correction);
				break;
			}
			default:
				ret_time = target_time;
				break;
		}
		return ret_time;
	}

	// 国補正
	private static bool getRegionTimeCorrection(ref int time_correction)
	{
		// マスターデータが読み込まれてなければ、ここでロード待機入る。
		if(RegionDataManager.Count == 0 && !RegionDataManager.Instance.Load()){
			return false; 
		}

		var regions = RegionDataManager.MakeList();
		foreach (var region in regions) {
			if (region.id == SaveDataManager.Data.region_id) {
				time_correction = region.time_correction;
				return true;
			}
		}
		return false;
	}

	// 地方補正
	private static bool getPhaseTimeCorrection(ref int time_correction, int time_zone_type)
	{
		var user_data = mUserData.mValue;
		int hometown_id = 0;
		if (user_data != null) {
			hometown_id = user_data.hometown_id;
		}
		int target_phase = (time_zone_type == (int)TimeZoneType.PHASE_4) ? 4 : 5;
		bool ret = false;
		if (hometown_id != 0) {
			// マスターデータが読み込まれてなければ、ここでロード待機入る。
			if (PhaseGroupsDataManager.Count == 0) {
				PhaseGroupsDataManager.Instance.Load();
			}
			int phase_id = PhaseGroupsDataManager.GetPhaseId(target_phase, hometown_id);
			if (phase_id != -1) {
				// マスターデータが読み込まれてなければ、ここでロード待機入る。
				if (PhasesDataManager.Count == 0) {
					PhasesDataManager.Instance.Load();
				}
				var phases = PhasesDataManager.MakeList();
				foreach (var phase in phases) {
					if (phase.id == phase_id) {
						time_correction = phase.time_correction;
						ret = true;
						break;
					}
				}
			}
		}
		return ret;
	}

	// 現在時刻を指定タイムゾーンの時刻にする
	public static DateTime GetTimeZoneTypeTime(int time_zone_type)
	{
		return GetTimeZoneTypeTime(time_zone_type, GetCurrentTime());
	}

	/// <summary>
	/// 指定されたタイムゾーンの時刻を返す
	/// </summary>
	/// <returns>The time zone type time.</returns>
	/// <param name="time_zone_type">Time zone type.</param>
	/// <param name="targetTime">target_time</param>
	public static DateTime GetTimeZoneTypeTime(int time_zone_type, DateTime targetTime)
	{
		var ret_time = new DateTime();
		TimeZoneType zone_type = (TimeZoneType)time_zone_type;
		switch (zone_type) {
			case TimeZoneType.UTC: {
				ret_time = targetTime;
				break;
			}
			case TimeZoneType.NATIONAL: {
				int time_correction = 0;
				if (!getRegionTimeCorrection(ref time_correction)) {
					return targetTime;
				}
				ret_time = targetTime.AddMinutes(time_correction);
				break;
			}
			case TimeZoneType.PHASE_4: 
			case TimeZoneType.CONTINENT: {
				int time_correction = 0;
				if (!getPhaseTimeCorrection(ref time_correction, time_zone_type)) {
					return targetTime;
				}
				ret_time = targetTime.AddMinutes(time_correction);
				break;
			}
			default:
				ret_time = targetTime;
				break;
		}
		return ret_time;
	}

	// 指定の時間より前であればtrue
	public static bool IsBeforeTime(int time_zone_type, string end_at)
	{
		TimeSpan time_span = new TimeSpan ();
		return IsWithinTheTime (time_zone_type, null, end_at, out time_span);
	}

	public static bool IsBeforeTimeUtc(string end_at)
	{
		return IsBeforeTime ((int)TimeZoneType.UTC, end_at);
	}
		
	// 指定の時間内であったらtrue
	public static bool IsWithinTheTime(int time_zone_type, string start_at, string end_at)
	{
		if (end_at == null || start_at == end_at) {
			return false;
		}
		// 判定
		TimeSpan time_span = new TimeSpan ();
		return IsWithinTheTime (time_zone_type, start_at, end_at, out time_span);
	}

	public static bool IsOtherLoginDay(string date_str) {
		if (date_str == null || date_str.Length <= 0) return true;	// データなし：新規プレーと見なして日付切り替り扱いとして返す

		DateTime now_time = GetCurrentTime();
		DateTime lastTime = DateTime.Now;
		if(DateTime.TryParse(date_str, out lastTime)){
			TimeSpan sa = now_time - lastTime;
			if (sa.TotalSeconds > 0) {
				if (sa.TotalDays > 1) return true;		// 前回プレー後1日以上経過：日付切り替り扱いで返す

				DateTime last_time = GetTimeZoneTypeTime((int)TimeZoneType.NATIONAL, lastTime);
				DateTime now = GetTimeZoneTypeTime((int)TimeZoneType.NATIONAL, now_time);

				if (last_time.Hour < LOGIN_HOUR) {
					if (now.Hour >= LOGIN_HOUR) {
						return true;
					}
				}
				else {
					if (last_time.Day != now.Day) {
						if (now.Hour >= LOGIN_HOUR) {
							return true;
						}
					}

				}
			}
		}
		return false;
	}


	////////////////////////
	// フレーム時間の更新
	////////////////////////
	static void UpdateFrameTime() {
		m_nowTime = m_updateDataTimer.GetElapsed();
		if (m_timeError == false) {
			TimeSpan timeDiff = m_prevTime - m_nowTime;		// 時間逆走の判定
			if (timeDiff > Def.FRAME_TIME_BACK_ERROR_LEVEL) {
				m_timeError = true;
			}
		}

		m_prevTime = m_nowTime;
	}

	// 期間限定セールの期間内か
	public static bool IsLimitedTimeOffer(DateTime end_at)
	{
		TimeSpan remaining = end_at - DateTime.Now;
		bool is_in_limit = IsInLimitTime(remaining);
		return is_in_limit;
	}

	// 残り時間が期間限定セールの日数以内か（端数は1日として数える）
	public static bool IsInLimitTime(TimeSpan remaining)
	{
		int days = remaining.Days;
		bool is_just_day = remaining.Hours == 0 && remaining.Minutes == 0 && remaining.Seconds == 0;
		if (!is_just_day) {
			days++;
		}
		return days <= LIMITED_TIME_OFFER_DAY;
	}

	public static void SetUserId(int id)
	{
		UserId = id;
	}

	public static string GetDeviceOS()
	{
		return SystemInfo.operatingSystem;
	}

	public static string GetDeviceModel()
	{
		return SystemInfo.deviceModel;
	}

	public static void StartGame(StartGameInfo start_data){
		if (start_data == null){
			return;
		}
		StartGame(start_data.mUserData,
				  start_data.mTeamDataList, 
				  start_data.mOwnedFootballers,
				  start_data.mFormations,
				  start_data.mLoginBonusAll,
                  start_data.mUserBadges,
                  start_data.mEntryCups);
	}

	public static void StartGame(UserData user_data, List<TeamData> team_data_list, Dictionary<long, OwnedFootballerData> own_footballer, List<int> formation_list, LoginBonusAll login_bonus_all, UserBadges user_badge, List<EntryCup> entry_cups = null) { 

		if (user_data == null) return;

		GetInstance();
		if ((!TitleScene.IsOpeningEnd) && m_execute) {
			// StartGameできないステートに来ている
			return;
		}
		mGameMode = GameMode.None;

		UserId = user_data.user_id;

		if (LoginBonusScene.mLoginBonusAll == null) {
			m_bonusDataAll = login_bonus_all;
		}

		mUserBadge = user_badge;

        SetEntryCupData(entry_cups);
		//秒単位の更新フラグ
		m_secUpdateFlag		= true;

		// ファイル読み込みに影響されないようにタイマーをリセット
		m_updateTimer.Reset();
		m_updateTimer.Start();
		m_updateDataTimer.Reset();
		m_updateDataTimer.Start();
		
		// フレーム間の時間を計測
		m_prevTime = new TimeSpan(0);
		m_timeError = false;
			
		UpdateFrameTime();
		m_lastSecCheckTime = m_nowTime;

		// ユーザ情報を入れる前にセットアップ時のコールバックを登録
		mUserData.ResetOnSetup();
		mUserData.mOnSetup += UserDataSetup;

		mOwnedFootballerData.ResetOnSetup();
		mOwnedFootballerData.mOnSetup += OwnedFootballerDataSetup;

		StartGameEtc();

		if (!SaveDataManager.Data.m_MakeUserData) {
			SaveDataManager.Data.m_MakeUserData = true;
			SaveDataManager.Save();
		}

		if(own_footballer != null) {
			foreach(OwnedFootballerData data in own_footballer.Values){
				data.AfterSetup();
			}
		}

		// ユーザーデータをセット
		mUserData.InitialData(user_data);
		mTeamData.InitialData(team_data_list);
		mOwnedFootballerData.UpdateData(own_footballer);
		mFomationData.UpdateData(formation_list);

		// リージョングループに所属するかで使用するデータ変えるのでロード
		SetRegionGroup(mUserData.mValue.region_id);
	
		if(TutorialsDataManager.Count == 0L){
			// マスターデータが読み込まれてなければ、ここでロード待機入る。
			TutorialsDataManager.Instance.Load();
		}
		// チュートリアルのイベント状況を更新
		SaveDataManager.Data.m_TutorialEventData.ReceiveUserSaveData(mUserData.mValue.tutorial_status);
		SaveDataManager.Data.m_TutorialEventData.ReceiveFirstFlagData(mUserData.mValue.game_status);

		// 総合トレーニングのチュートリアルが済んでいればトップに戻った扱いにする
		bool tutorial_entire_training_finish_by_GameStatus = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ENTIRE_TRAINING_DESCRIPTION");
		GameStateManager.Instance.SetTutorialEntireTrainingEndAndGoneToTop(tutorial_entire_training_finish_by_GameStatus);
		// DBのチュートリアル情報が完了の場合、チュートリアルのマスターデータを破棄する
		int complete_tutorial_status = TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_COMPLETE");
		if (mUserData.mValue.tutorial_status == complete_tutorial_status && TutorialsDataManager.IsExistInstance) {
			TutorialsDataManager.Instance.Reset();
		}
		// 認証画面のチュートリアルIDを取得
		int sign_up_after_tutorial_status = TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_SIGN_UP");


		// チュートリアルが認証画面以降ならば、言語・国籍・地域などの情報でセーブデータを更新する
		if (mUserData.mValue.tutorial_status >= sign_up_after_tutorial_status) {
			if (SaveDataManager.Data.m_LanguageID != (DataBase.Language)mUserData.mValue.language_id ||
			    (mUserData.mValue.nationality_id.HasValue && SaveDataManager.Data.nationality_id != mUserData.mValue.nationality_id.Value) ||
				SaveDataManager.Data.m_HometownId != mUserData.mValue.hometown_id ||
				SaveDataManager.Data.region_id != mUserData.mValue.region_id ||
				SaveDataManager.Data.division_id != mUserData.mValue.division_id) {
				// セーブデータを更新
				SaveDataManager.Data.m_LanguageID = (DataBase.Language)mUserData.mValue.language_id;
				SaveDataManager.Data.nationality_id = (mUserData.mValue.nationality_id == null) ? 0 : mUserData.mValue.nationality_id.Value;
				SaveDataManager.Data.m_HometownId = mUserData.mValue.hometown_id;
				SaveDataManager.Data.region_id = mUserData.mValue.region_id;
				SaveDataManager.Data.division_id = mUserData.mValue.division_id;
				SaveDataManager.Save();
			}
		}
		if (login_bonus_all != null && login_bonus_all.IsTodayFirstPlay()) {
			SaveDataManager.Data.m_LoginCupNotice = false;
			SaveDataManager.Save();
			IsUnreceivedLoginBonus = true;
		}
		// ローカル通知サービスを初期化する
		LocalNotificationInitialize(user_data);

		// 着せ替え更新
		m_instance.UpdateUserUniform();

		// 必要なら引き換え完了ダイアログを表示
		DialogManager.GetInstance().ShowRedeemedDialogIfNeeded();
	}
	public static void StartGame() {
		StartGameGetCallbackNextFinish();
	}


	private static void StartGameEtc() {
		IsUnreceivedLoginBonus	= false;
		IsStartGame	= false;

		A.bv.css();
	}

	public static void SkipTutorialStarGame(MessageSkipTutorialStatus message) {

		if (message.IsSuccess) {
			UserData user_data = message.User;
			if (user_data == null) return;
			GetInstance();
			
			mGameMode = GameMode.None;
			
			UserId = user_data.user_id;

			mUserBadge = message.mUserBadges;
			
			//秒単位の更新フラグ
			m_secUpdateFlag		= true;
			
			// ファイル読み込みに影響されないようにタイマーをリセット
			m_updateTimer.Reset();
			m_updateTimer.Start();
			m_updateDataTimer.Reset();
			m_updateDataTimer.Start();
			
			// フレーム間の時間を計測
			m_prevTime = new TimeSpan(0);
			m_timeError = false;
			
			UpdateFrameTime();
			m_lastSecCheckTime = m_nowTime;
			
			// ユーザ情報を入れる前にセットアップ時のコールバックを登録
			mUserData.ResetOnSetup();
			mUserData.mOnSetup += UserDataSetup;
			
			mOwnedFootballerData.ResetOnSetup();
			mOwnedFootballerData.mOnSetup += OwnedFootballerDataSetup;
			
			StartGameEtc();
			
			if (!SaveDataManager.Data.m_MakeUserData) {
				SaveDataManager.Data.m_MakeUserData = true;
				SaveDataManager.Save();
			}
			
			
			Dictionary<long, OwnedFootballerData> own_footballer = message.mOwnedFootballers;			
			if(own_footballer != null) {
				foreach(OwnedFootballerData data in own_footballer.Values){
					data.AfterSetup();
				}
			}
			
			// ユーザーデータをセット
			mUserData.InitialData(user_data);
			mTeamData.InitialData(message.mTeamDataList);
			mOwnedFootballerData.UpdateData(own_footballer);
			mFomationData.UpdateData(message.mFormations);
			
			TeamManager.mInstance.mEditTeam.Reload();
			
			// リージョングループに所属するかで使用するデータ変えるのでロード
			GameStateManager.SetRegionGroup((int)mUserData.mValue.region_id);
			
			if(TutorialsDataManager.Count == 0L){
				// マスターデータが読み込まれてなければ、ここでロード待機入る。
				TutorialsDataManager.Instance.Load();
			}
			// チュートリアルのイベント状況を更新
			SaveDataManager.Data.m_TutorialEventData.ReceiveUserSaveData(mUserData.mValue.tutorial_status);
			SaveDataManager.Data.m_TutorialEventData.ReceiveFirstFlagData(mUserData.mValue.game_status);
			

			// 認証画面のチュートリアルIDを取得
			int sign_up_after_tutorial_status = TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_SIGN_UP");
			// チュートリアルが認証画面以降ならば、言語・国籍・地域などの情報でセーブデータを更新する
			if (mUserData.mValue.tutorial_status >= sign_up_after_tutorial_status) {
				if (SaveDataManager.Data.m_LanguageID != (DataBase.Language)mUserData.mValue.language_id ||
				    (mUserData.mValue.nationality_id.HasValue && SaveDataManager.Data.nationality_id != mUserData.mValue.nationality_id.Value) ||
				    SaveDataManager.Data.m_HometownId != mUserData.mValue.hometown_id ||
				    SaveDataManager.Data.region_id != mUserData.mValue.region_id ||
				    SaveDataManager.Data.division_id != mUserData.mValue.division_id) {
					// セーブデータを更新
					SaveDataManager.Data.m_LanguageID = (DataBase.Language)mUserData.mValue.language_id;
					SaveDataManager.Data.nationality_id = (mUserData.mValue.nationality_id == null) ? 0 : mUserData.mValue.nationality_id.Value;
					SaveDataManager.Data.m_HometownId = mUserData.mValue.hometown_id;
					SaveDataManager.Data.region_id = mUserData.mValue.region_id;
					SaveDataManager.Data.division_id = mUserData.mValue.division_id;
					SaveDataManager.Save();
				}
			}
			
			// ローカル通知サービスを初期化する
			GameStateManager.LocalNotificationInitialize(user_data);
			
			TeamManager.GetInstance();
			TeamManager.mInstance.StartCoroutine(TeamManager.mInstance.LoadPlayerTeam());
			TeamManager.mInstance.StartCoroutine(TeamManager.mInstance.UpdateTeamUniform());
			
			// 着せ替え更新
			m_instance.UpdateUserUniform();

			// 必要なら引き換え完了ダイアログを表示
			DialogManager.GetInstance().ShowRedeemedDialogIfNeeded();
		}
	}

	// ゲーム開始後、最初のシーンへ遷移する
	static void StartGameGetCallbackNextFinish(){
		// ロード時のゴミメモリ解放を起動時に行う
		AssetBundleLoader.UnLoadCurrentAssetBundle();

		int sign_up_tutorial_id = TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_SIGN_UP");
		if (mUserData.mValue.tutorial_status < sign_up_tutorial_id) {
			// チュートリアル初回未クリア
			// デモのステートに飛ばす
			initDemoParam ();
			Sound.Play (Sound.BGM.ID_004, true);
			SceneChanger.Instance.SceneChange (SceneChanger.SceneName.OPENING_DEMO_00, true);
		} else if (LoginBonusScene.IsContents ()) {
			Sound.Play (DEFAULT_BGM_PLAY, true);
			LoginBonusScene.mLoginBonusAll = m_bonusDataAll;
			LoginBonusScene.mEntryCups = m_entryCups;
			SceneChanger.Instance.SceneChange (SceneChanger.SceneName.LOGIN_BONUS, true);
		} else {
			Sound.Play (DEFAULT_BGM_PLAY, true);
			SceneChanger.Instance.SceneChange (SceneChanger.SceneName.TOP, true);
		}
		m_bonusDataAll = null;

		m_execute = true;
	}
	

	// ゲーム終了処理（ユーザデータなどを破棄する）
	public static void ExitGame(bool force = false) {
		GetInstance();
		// 強制起動で、最初からの時にも入る必要がある
		if (!m_execute && !force) {
			return;
		}
		m_execute = false;

		// タイマーを解除
		m_updateTimer.Stop();
		m_updateDataTimer.Stop();
		
		GameStateParamManager.ClearFinish();		
		
		// ユーザデータをクリア
		mUserData.ResetOnSetup();
		mOwnedFootballerData.ResetOnSetup();
		
		mUserData.ClearData();
		mTeamData.ClearData();
		mOwnedFootballerData.ClearData();
		mFomationData.ClearData();
        mItemStack.ClearData();

		// BGMを停止
		Sound.StopBgm();
		// プロフィールのウィンドウを破棄
		ProfileWindow.DeleteProfileWindow();
		// 再配置のウィンドウを破棄
		AllocateWindow.DeleteAllocateWindow();

		// シーンを抜けた時に関連付いているダイアログを破棄
		DialogManager.mInstance.DestroyAppliDialog();
		
		//　ゲーム終了時はチュートリアルボタンやマスクを消去
		if (TutorialManager.IsExistInstance) {
			TutorialManager.GetInstance().EndButton();
			TutorialManager.GetInstance().EndMask();
		}

		NetworkManager.mDiffServerTime.Clear();
		
		UserId	= 0;
		CompulsoryNotice	= null;
	}

	public static void ExitGameEtc() {
		if (A.bv.csz()) {
			A.bv.cta();
		}

		//--------------------
		TheGame the_game = (TheGame)FindObjectOfType(typeof(TheGame));
		if ((the_game) != null) {
			Destroy(the_game.gameObject);
		}

		//--------------------
		// 選手セットの解放
		//--------------------
		TeamManager.DestroyManager();
		StadiumManager.DestroyStadium();
	}
	
	//
	public static void SetRegionGroup(int region_id)
	{
		mUserRegionGroup = null;
		RegionGroupData[]	region_group_datas = RegionGroupDataManager.GetFromRegionId(region_id);
		if (region_group_datas != null && region_group_datas.Length > 0) {
			mUserRegionGroup = new int[region_group_datas.Length];
			int group_count = 0;
			foreach (RegionGroupData region_group_data in region_group_datas) {
				mUserRegionGroup[group_count] = region_group_data.region_group;
				++group_count;
			}
		}
	}

	//
	public static void HoldLoginBonus(LoginBonusAll login_bonus_all)
	{
		LoginBonusScene.mLoginBonusAll = login_bonus_all;

		if (login_bonus_all != null && login_bonus_all.IsTodayFirstPlay()) {
			SaveDataManager.Data.m_LoginCupNotice = false;
			SaveDataManager.Save();

			GameStateManager.IsUnreceivedLoginBonus = true;
		}
	}

	/// <summary>
	/// ゲーム終了処理
	/// </summary>
	/// <param name="isDelete">データ削除を行うかどうか</param>
	/// <param name="isMaintenance">メンテナンスモードにして終了する</param>
	public static void GotoTitle(bool isDelete = false, bool isMaintenance = false)
	{
		ExitGame();
		if (SceneChanger.Instance.GetNowScene() != SceneChanger.SceneName.TITLE) {
			SceneChanger.Instance.SceneChange (SceneChanger.SceneName.RETURN_TO_TITLE, true);
		}
		Instance.m_IsCashDelete = isDelete;
		// キャリアデータ管理オブジェクトを破棄
		Destroy (CareerDataManager.Instance.gameObject);

		if (Instance.mTitleScene) {
			TitleScene title = Instance.mTitleScene.GetComponent<TitleScene> ();
			TitleScene.State state = (isMaintenance) ? TitleScene.State.AFTER_NEWS_BTN : TitleScene.State.TITLE;
			title.ResetState (state, isDelete);
		} else {
			Instance.mIsMaintenance = isMaintenance;
			Instance.mIsBackToTitle = true;
		}
	}
	/// <summary>
	/// 国・都市変更向けゲーム終了処理
	/// </summary>
	public static void ChangeRegion()
	{
		ExitGame();
		if (SceneChanger.Instance.GetNowScene() != SceneChanger.SceneName.TITLE) {
			SceneChanger.Instance.SceneChange (SceneChanger.SceneName.RETURN_TO_TITLE, true);
		}
		if (Instance.mTitleScene) {
			TitleScene title = Instance.mTitleScene.GetComponent<TitleScene>();
			title.ResetState(TitleScene.State.LOADING, true);
		} else {
			Instance.mIsChangeRegion = true;
		}
	}
	////////////////////////
	// UserData
	////////////////////////

	// ユーザデータ初期化時に行う処理
	private static void UserDataSetup(UserData userData) {
		// 定数取得
		m_recoveryTimeCostTraiing		= GameConstantDataManager.Get("RECOVERY_TIME_TRAINING_POINT").intValue;
		m_recoveryTimeCostMatch			= GameConstantDataManager.Get("RECOVERY_TIME_MATCH_POINT").intValue;

		// userId設定
		UserId	= userData.user_id;

		// トレーニングポイントやマッチポイント残り時間
		CalcCostLastTime(m_recoveryTimeCostTraiing, userData.training_point_max, userData.training_point, userData.seconds_to_recover_training_point, ref m_startTimeCostTraining);
		CalcCostLastTime(m_recoveryTimeCostMatch, userData.match_point_max, userData.match_point, userData.seconds_to_recover_match_point, ref m_startTimeCostMatch);

		UserDataAddCostTraining(0);
		UserDataAddCostMatch(0);
	}

	//
	public static void OwnedFootballerDataReSetup(Dictionary<long, OwnedFootballerData> footballerData) {
		if (footballerData != null && mTeamData.mValue != null) {
			mOwnedFootballerData.UpdateData(footballerData);
		}
	}

	private static void OwnedFootballerDataSetup(Dictionary<long, OwnedFootballerData> footballerData) {
		if (footballerData != null) {
			// チームデータ更新
			UpdateTeamData();
		}
	}

	////////////////////
	// トレーニング・マッチ用の回復管理
	////////////////////

	// トレーニングポイントの追加、可能時はtrue
	// 時間は他のタイミングで更新するため、ここでは処理しない
	public static bool UserDataAddCostTraining(int add, bool test = false) {
		// 機能していない時は、強制的に行わない
		if (!(IsExistInstance)) {
			return false;
		}

		UserData data = mUserData.mValue;
		return AddCost(test, add, m_recoveryTimeCostTraiing, data.training_point_max, ref data.training_point, ref data.seconds_to_recover_training_point, ref m_startTimeCostTraining);

	}
	// マッチポイントの追加、可能時はtrue
	// 時間は他のタイミングで更新するため、ここでは処理しない
	public static bool UserDataAddCostMatch(int add, bool test = false) {
		// 機能していない時は、強制的に行わない
		if (!(IsExistInstance)) {
			return false;
		}

		UserData data = mUserData.mValue;
		return AddCost(test, add, m_recoveryTimeCostMatch, data.match_point_max,  ref data.match_point, ref data.seconds_to_recover_match_point, ref m_startTimeCostMatch);
	}

	private static void UpdateHealCost() {
		UserData data = mUserData.mValue;

		HealCost(m_recoveryTimeCostTraiing, data.training_point_max, ref data.training_point, ref data.seconds_to_recover_training_point, ref m_startTimeCostTraining);
		HealCost(m_recoveryTimeCostMatch, data.match_point_max, ref data.match_point, ref data.seconds_to_recover_match_point, ref m_startTimeCostMatch);
	}

	private static void HealCost(int pntsec, int max, ref int now, ref int full, ref TimeSpan startTime) {
		// 現在値が最大値に満たない
		int rest = max - now;
		if (rest <= 0) {
			return;
		}

		// 現時刻から最後にポイントの増減を行った時刻の時間を引いた差分
		TimeSpan timeSpan = m_nowTime - startTime;
		int ticket = (int)timeSpan.TotalSeconds / pntsec;
		// システム時刻修正でマイナス値が出ないよう補正
		ticket = Math.Max(ticket, 0);

		if (m_secUpdateFlag) {
			startTime += new TimeSpan(0, 0, ticket * pntsec);
			AddCost(false, ticket, pntsec, max, ref now, ref full, ref startTime);
		}
	}

	// ポイントの追加、可能時はtrue（testがtrueなら判定のみ）
	private static bool AddCost(bool test, int add, int pntsec, int max, ref int now, ref int full, ref TimeSpan startTime) {
		int after = now + add;
		if (after > max) {
			after = max;
		} else if (after < 0) {
			return false;
		}
		if (test) {
			return true;
		}

		now = after;
		if (now >= max) {
			full = 0;
		} else {
			// 満タンからの減少時は回復開始時刻を現在にする
			if (full == 0) {
				startTime = m_nowTime;
			}
			// 全回復までの残り秒数
			full = (max - now) * pntsec - (int)(m_nowTime - startTime).TotalSeconds;
		}
		return true;
	}

	private static void CalcCostLastTime(int pntsec, int max, int now, int full, ref TimeSpan startTime) {
		int rest = max - now;
		int after = full - rest * pntsec;
		startTime = m_nowTime + new TimeSpan(0, 0, after);
	}

	// 次の1回復までの秒数
	// type　コストタイプ（トレーニング・マッチ）
	public static int GetOneHealSec(int type) {
		int restSec = 0;

		// ユーザデータ取得
		UserData data = mUserData.mValue;

		switch((CostType)type) {
		case CostType.Training:
			restSec = data.seconds_to_recover_training_point % (m_recoveryTimeCostTraiing);
			break;
		case CostType.Match:
			restSec = data.seconds_to_recover_match_point % (m_recoveryTimeCostMatch);
			break;
		}

		return restSec;
	}

	////////////////////////
	// 所持選手・アイテム
	////////////////////////
	public static OwnedFootballerData SearchOwnedFootballerData(OwnedFootballerType _type, long playerId) {
		if (!IsExistInstance) {
			return null;
		}
		if (mOwnedFootballerData.mValue == null) {
			return null;
		}
		foreach (OwnedFootballerData data in mOwnedFootballerData.mValue.Values) {
			if (_type == data.footballer_type && playerId == data.footballer_id) {
				return data;
			}
		}
		return null;
	}

	public static OwnedFootballerData OverwriteOwnedFootballerData(OwnedFootballerData _data) {
		if (!IsExistInstance) {
			return null;
		}
		if (mOwnedFootballerData.mValue == null) {
			return null;
		}
		if (_data == null) {
			return null;
		}
		if (mOwnedFootballerData.mValue.ContainsKey(_data.id)) {
			OwnedFootballerData old_data = mOwnedFootballerData.mValue[_data.id];
			if (old_data.footballer_id == _data.footballer_id) {
				mOwnedFootballerData.mValue[_data.id] = _data;
				return _data;
			}
		}
		return null;
	}

	public static void IncItemStack(int itemId, int count = 1) {
		if (!IsExistInstance) {
			return;
		}
		Dictionary<int, ItemStack> stacks = mItemStack.mValue;
		if (!stacks.ContainsKey(itemId)) {
			if (count > 0) {
				stacks.Add(itemId, new ItemStack(itemId, count));
			}
		} else {
			ItemStack stack = stacks[itemId];
			stack.cnt += count;
			if (stack.cnt <= 0) {
				stacks.Remove(itemId);
			}
		}
	}

	public static void DecItemStack(int itemId, int count = 1) {
		if (!IsExistInstance) {
			return;
		}
		IncItemStack(itemId, -count);
	}

	public static int HaveItemStack(int itemId) {
		if (!IsExistInstance) {
			return 0;
		}
		Dictionary<int, ItemStack> stacks = mItemStack.mValue;
		if (stacks == null) {
			return 0;
		}
		if (!stacks.ContainsKey(itemId)) {
			return 0;
		}
		return stacks[itemId].cnt;
	}

	public static List<ItemStack> GetHaveCategoryItemStack(ItemCategoryId category_id) {
		List<ItemStack> result = null;
		Dictionary<int, ItemStack> stacks = mItemStack.mValue;
		if (stacks != null) {
			List<ItemStack> stack_list = new List<ItemStack>(stacks.Values);
			foreach (ItemStack stack in stack_list) {
				if (stack.category == (int)category_id) {
					if (result == null) {
						result = new List<ItemStack>();
					}
					result.Add(stack);
				}
			}
		}
		return result;
	}

	public static List<ItemStack> GetHaveCategoryItemStack(int category_id) {
		List<ItemStack> result = null;
		Dictionary<int, ItemStack> stacks = mItemStack.mValue;
		if (stacks != null) {
			List<ItemStack> stack_list = new List<ItemStack>(stacks.Values);
			foreach (ItemStack stack in stack_list) {
				if (stack.category == category_id) {
					if (result == null) {
						result = new List<ItemStack>();
					}
					result.Add(stack);
				}
			}
		}
		return result;
	}

	// アシスタントのメッセージを取得（見つからなければ既定のタイプ）
	public static string GetAssistantMessage(string _text_key) {
		string message = null;
		int assistant_id = AssistantImage.GetAssistantId();
		if (assistant_id != -1) {
			AssistantData assistant = AssistantDataManager.GetFromItemId(assistant_id);
			if (assistant != null) {
				message = AssistantTextsDataManager.GetMessage(_text_key, assistant.message_type, assistant.message_base_type);
			}
		}
		if (string.IsNullOrEmpty(message)) {
			message = AssistantTextsDataManager.GetMessage(_text_key, "MSG_TYPE1", "MSG_BASE_FEMALE");
		}
		return message;
	}

	// 子オブジェクトも含めてアクティブを切り替える
	public static void DeactivateChildren(GameObject g, bool active) {
		g.SetActive(active);
		foreach (Transform child in g.transform) {
			DeactivateChildren(child.gameObject, active);
		}
	}

	// マスターデータの破棄
	public void ResetMasterData() {
		ShopItemDataManager.Instance.Reset();
		IapShopItemDataManager.Instance.Reset();
		TipsDataManager.Instance.Reset();
		FriendMatchDataManager.Instance.Reset();
		IndividualTrainingDataManager.Instance.Reset();
		HelpMenuDataManager.Instance.Reset();
		CupPraiseTextsDataManager.Instance.Reset();
		CupAwardDataManager.Instance.Reset();
		UseAgreementDataManager.Instance.Reset();
	}

	////////////////////////
	// ユニフォーム
	////////////////////////
	public void UpdateUserUniform(UserData _user = null) {
		UserData user = _user;
		if (user == null) {
			user = mUserData.mValue;
		}
		// 0:フィールドプレイヤー 1:キーパー
		for (int i = 0; i < 2; i++) {
			Texture[] textures = new Texture[(int)BodyTex.NUM];
			UniformItemSet item_set = (i == 0) ? user.field_uniform_items : user.keeper_uniform_items;
			textures[(int)BodyTex.PANTS] = LoadBodyTexture(item_set.pants_item_id);
			textures[(int)BodyTex.SHIRT] = LoadBodyTexture(item_set.shirt_item_id);
			textures[(int)BodyTex.SOCKS] = LoadBodyTexture(item_set.socks_item_id);
			textures[(int)BodyTex.SHOES] = LoadBodyTexture(item_set.shoes_item_id);
			textures[(int)BodyTex.GLOVE] = LoadBodyTexture(item_set.gloves_item_id);
			if (i == 0) {
				m_fieldBodyTextures = AtlasBodyTex(textures);
			} else {
				m_keeperBodyTextures = AtlasBodyTex(textures);
			}
		}
	}

	public static UnityEngine.Color32[] AtlasBodyTex(int[] partsId, UnityEngine.Color32[] baseImage = null) {
		Texture[] textures = new Texture[(int)BodyTex.NUM];
		for (int i = 0; i < (int)BodyTex.NUM; i++) {
			if (partsId[i] >= 0) {
				textures[i] = LoadBodyTexture(partsId[i]);
			}
		}
		return AtlasBodyTex(textures, baseImage);
	}

	// 各パーツのテクスチャを256x256の1枚にまとめる
	public static UnityEngine.Color32[] AtlasBodyTex(Texture[] tex, UnityEngine.Color32[] baseImage = null) {
		UnityEngine.Color32[] result = new UnityEngine.Color32[256*256];
		if (baseImage != null) {
			Array.Copy(baseImage, result, result.Length);
		}
		if (tex == null) {
			return result;
		}
		for (int i = 0; i < tex.Length; i++) {
			if (tex[i] != null) {
				Texture2D part = tex[i] as Texture2D;
				int pos_y = TEX_POS_Y[i];
				int pos_x = TEX_POS_X[i];
				pos_y = 256 - part.height - pos_y;
				UnityEngine.Color32[] pixels = part.GetPixels32();
				int src = 0;
				int dst = 256 * pos_y + pos_x;
				for (int y = 0; y < part.height; y++) {
					for (int x = 0; x < part.width; x++) {
						result[dst] = pixels[src];
						src++;
						dst++;
					}
					dst += 256 - part.width;
				}
			}
		}
		return result;
	}

	private static Texture LoadBodyTexture(int itemID) {
		ItemData item = ItemDataManager.Get(itemID);
		if (item != null) {
			return item.LoadTexture();
		}
		return null;
	}

	public UnityEngine.Color32[] GetFeildPlayerBodyTexture(bool guild_uniform = false) {
		if (guild_uniform) {
			return GetGuildFeildPlayerBodyTexture();
		}
		return m_fieldBodyTextures;
	}

	public UnityEngine.Color32[] GetGoalKeeperBodyTexture(bool guild_uniform = false) {
		if (guild_uniform) {
			return GetGuildGoalKeeperBodyTexture();
		}
		return m_keeperBodyTextures;
	}

	// ギルドユニフォームが変わっていれば作り直す
	public void UpdateGuildUniform(FieldGuildUniformItems field_guild_uniform) {
		if (field_guild_uniform != null) {
			if (m_field_guild_uniform == null ||
				m_field_guild_uniform.pants_guild_item_id != field_guild_uniform.pants_guild_item_id ||
				m_field_guild_uniform.shirt_guild_item_id != field_guild_uniform.shirt_guild_item_id ||
				m_field_guild_uniform.socks_guild_item_id != field_guild_uniform.socks_guild_item_id ||
				m_field_guild_uniform.shoes_guild_item_id != field_guild_uniform.shoes_guild_item_id ||
				m_field_guild_uniform.gloves_guild_item_id != field_guild_uniform.gloves_guild_item_id) {
				UserData user = mUserData.mValue;
				UniformItemSet item_set = user.field_uniform_items;
				m_guildFieldBodyTextures = GenerateGuildUniform(item_set, field_guild_uniform);
				m_field_guild_uniform = field_guild_uniform;
			}
		}
	}

	public void UpdateGuildUniform(KeeperGuildUniformItems keeper_guild_uniform) {
		if (keeper_guild_uniform != null) {
			if (m_keeper_guild_uniform == null ||
				m_keeper_guild_uniform.pants_guild_item_id != keeper_guild_uniform.pants_guild_item_id ||
				m_keeper_guild_uniform.shirt_guild_item_id != keeper_guild_uniform.shirt_guild_item_id ||
				m_keeper_guild_uniform.socks_guild_item_id != keeper_guild_uniform.socks_guild_item_id ||
				m_keeper_guild_uniform.shoes_guild_item_id != keeper_guild_uniform.shoes_guild_item_id ||
				m_keeper_guild_uniform.gloves_guild_item_id != keeper_guild_uniform.gloves_guild_item_id) {
				UserData user = mUserData.mValue;
				UniformItemSet item_set = user.keeper_uniform_items;
				m_guildKeeperBodyTextures = GenerateGuildUniform(item_set, keeper_guild_uniform);
				m_keeper_guild_uniform = keeper_guild_uniform;
			}
		}
	}

	public void ClearGuildUniform() {
		m_field_guild_uniform = null;
		m_keeper_guild_uniform = null;
	}

	// パンツ・シャツ・ソックスはギルドのもの、シューズ・グローブはユーザーのもの
	public UnityEngine.Color32[] GenerateGuildUniform(UniformItemSet item, FieldGuildUniformItems field_guild_uniform) {
		if (field_guild_uniform != null && item != null) {
			Texture[] textures = new Texture[(int)BodyTex.NUM];
			textures[(int)BodyTex.PANTS] = LoadGuildBodyTexture(field_guild_uniform.pants_guild_item_id);
			textures[(int)BodyTex.SHIRT] = LoadGuildBodyTexture(field_guild_uniform.shirt_guild_item_id);
			textures[(int)BodyTex.SOCKS] = LoadGuildBodyTexture(field_guild_uniform.socks_guild_item_id);
			textures[(int)BodyTex.SHOES] = LoadBodyTexture(item.shoes_item_id);
			textures[(int)BodyTex.GLOVE] = LoadBodyTexture(item.gloves_item_id);
			return AtlasBodyTex(textures);
		}
		return null;
	}

	public UnityEngine.Color32[] GenerateGuildUniform(UniformItemSet item, KeeperGuildUniformItems keeper_guild_uniform) {
		if (keeper_guild_uniform != null && item != null) {
			Texture[] textures = new Texture[(int)BodyTex.NUM];
			textures[(int)BodyTex.PANTS] = LoadGuildBodyTexture(keeper_guild_uniform.pants_guild_item_id);
			textures[(int)BodyTex.SHIRT] = LoadGuildBodyTexture(keeper_guild_uniform.shirt_guild_item_id);
			textures[(int)BodyTex.SOCKS] = LoadGuildBodyTexture(keeper_guild_uniform.socks_guild_item_id);
			textures[(int)BodyTex.SHOES] = LoadBodyTexture(item.shoes_item_id);
			textures[(int)BodyTex.GLOVE] = LoadBodyTexture(item.gloves_item_id);
			return AtlasBodyTex(textures);
		}
		return null;
	}

	private Texture LoadGuildBodyTexture(int guild_item_id) {
		GuildItemsData item = GuildItemsDataManager.Get(guild_item_id);
		if (item != null) {
			return item.LoadTexture();
		}
		return null;
	}

	public UnityEngine.Color32[] GetGuildFeildPlayerBodyTexture() {
		return m_guildFieldBodyTextures;
	}

	public UnityEngine.Color32[] GetGuildGoalKeeperBodyTexture() {
		return m_guildKeeperBodyTextures;
	}

	public static string getNewsUrlDummy() {
		string url = string.Format(NEWS_URL_DUMMY, "1", "1", "1");
		return url;
	}

	public static void UpdateTeamData(List<TeamData> new_team_list = null) {
		if (new_team_list != null) {
			mTeamData.UpdateData(new_team_list);
		}
		if (mTeamData.mValue != null) {
			foreach (TeamData pData in mTeamData.mValue) {
				if (pData != null) {
					pData.SetIsUser(true);
					pData.AfterSetup();

				}
			}
		}
	}

	// デッキ番号からチームデータを取得
	public static TeamData GetTeamData(int deck_num) {
		TeamData data = null;

		if (mTeamData.mValue != null)
		{
			foreach(TeamData team_data in mTeamData.mValue) {
				if (team_data != null) {
					if (team_data.deck_num == deck_num) {
						data = team_data;
						break;
					}
				}
			}
		}

		return data;
	}

	public static TeamData SearchTeamData(int deck_type) {
		TeamData data = null;

		if (mTeamData.mValue != null) {
			foreach(TeamData team_data in mTeamData.mValue) {
				if (team_data != null) {
					if (team_data.CheckDeckType(deck_type)) {
						data = team_data;
						break;
					}
				}
			}
		}

		return data;
	}

	public static int GetCurrentMainDeckNum() {
		int deck_num = 1;

		TeamData team_data = SearchTeamData(GameConstantDataManager.Get("DECK_TYPE_MAIN").intValue);
		if (team_data != null) {
			deck_num = team_data.deck_num;
		}

		return deck_num;
	}

	public static int GetChallengeCupDeckNum() {
		int deck_num = SaveDataManager.Data.m_Challenge_cup_main_deck_num;
		if (GetTeamData(deck_num) != null) {
			return deck_num;
        }
		return GetCurrentMainDeckNum();
	}

	public static int GetCupDeckNum(int schedule_id) {
        // スケジュールIDが同じであれば、
		if (schedule_id == SaveDataManager.Data.m_Regist_deck_num_cup_schedule_id) {
            // カップ用ユーザデッキを優先
			int deck_num = SaveDataManager.Data.m_Cup_main_deck_num;
			if (GetTeamData(deck_num) != null) {
				return deck_num;
			}
		}
		TeamData team_data = SearchTeamData(GameConstantDataManager.Get("DECK_TYPE_CUP").intValue);
		if (team_data != null) {
			return team_data.deck_num;
        }
		return GetCurrentMainDeckNum();
	}

	public static int GetRegulationCupDeckNum(int schedule_id) {
		if (schedule_id == SaveDataManager.Data.m_Regist_deck_num_cup_schedule_id) {
			int deck_num = SaveDataManager.Data.m_Regulation_cup_main_deck_num;
			if (GetTeamData(deck_num) != null) {
				return deck_num;
			}
		}
		TeamData team_data = SearchTeamData(GameConstantDataManager.Get("DECK_TYPE_REGULATION_CUP").intValue);
		if (team_data != null) {
			return team_data.deck_num;
		}
		return GetCurrentMainDeckNum();
	}

	public static void UpdateUserDeckFlag(List<TeamData> data_list) {
		if (mTeamData.mValue == null || data_list == null || data_list.Count == 0) {
			return;
		}
		var _sa = mTeamData.mValue.Count;
		for (int i = 0, ii = data_list.Count; i < ii; ++i) {
			var data = data_list[i];

			for (int j = 0; j < _sa; ++j) {
				if (mTeamData.mValue[j].deck_num == data.deck_num) {
					// 同じのあったら上書き
					mTeamData.mValue[j].SetDeckFlag(data);
					break;
				}
			}
		}
	}

	////////////////////////
	// ローカル通知
	////////////////////////
	static private void LocalNotificationInitialize(UserData userData)
	{
		if (userData == null) {
			return;
		}
		//-------------------------------------
		// ローカル通知を初期化
		if(localNotificationManager != null)
		{
			return;
		}
		
		localNotificationManager = new LocalNotificationManager();
		localNotificationManager.cancelAll(userData);
	}

	// 登録済みのローカル通知を取り消す
	static public void LocalNotificationCancel(UserData userData)
	{
		if (userData == null) {
			return;
		}
		if (localNotificationManager == null) {
			localNotificationManager = new LocalNotificationManager();
		}

		if(localNotificationManager != null)
		{
			localNotificationManager.cancelAll(userData);
		}
	}

	// ローカル通知を登録する
	static public void LocalNotificationRegist(UserData userData)
	{
		if (userData == null) {
			return;
		}
		if (localNotificationManager == null) {
			localNotificationManager = new LocalNotificationManager();
		}

		if (localNotificationManager != null) {
			localNotificationManager.registAll(userData);
		}
	}

	// 最後に行ったカップ開催可否APIの結果
	public static void SetCurrentCupData(MessageGetPossibilityCup msg)
	{
		mCurrentCupData.possibilityCupInfo.Set (msg);
		SetEntryCupData (msg.mCurrentCups);
	}

	private static List<CurrentCup> m_entryCups = null;
	public static List<CurrentCup> GetEntryCupData()
	{
		return m_entryCups;
	}

	public static void SetEntryCupData(List<CurrentCup> _current_cups)
	{
		m_entryCups = _current_cups;
	}

	//カップゲーム選択用データに変換する
	public static void SetEntryCupData(List<EntryCup> _entry_cups)
	{
		if (_entry_cups != null) {
			m_entryCups = new List<CurrentCup>();
			foreach (EntryCup entry in _entry_cups) {
				CurrentCup current = entry.ConvertCurrentCup ();
				current.is_login_api = true;
				m_entryCups.Add (current);
			}
		} else {
			m_entryCups = null;
		}
	}

	/// <summary>
	/// 初心者カップ開始中か
	/// </summary>
	public static bool IsOpeningBeginnerCup()
	{
		CurrentCup begginer_cup = null;
		
		if (m_entryCups != null && m_entryCups.Count > 0) {	
			foreach(CurrentCup cupData in m_entryCups) {
                // カップ種別：初心者
				if (cupData.cup_type == (int)CupType.BEGINNER) {
					// ログインAPI結果に含まれる初心者カップ開催中
					if (cupData.is_login_api) {
						begginer_cup = cupData;
						break;
					} else if (cupData.status == 1) {
						// webから取得した場合はカップステータス（開催中）をチェック
						begginer_cup = cupData;
						break;
					}
				}
			}
		}
		if (begginer_cup != null) {
			// 初心者カップの大会開催可否判定実施
			BeginnerCupPhaseData beginnerCupPhaseData = BeginnerCupPhaseDataManager.GetData(begginer_cup.target_schedule_value.Value, begginer_cup.target_phase_id.Value);
			string start;
			string end;
			beginnerCupPhaseData.GetBeginnerCupStartEndTime(out start, out end);
			// 初心者カップ開催中
			if (IsWithinTheTime (beginnerCupPhaseData.time_zone_type, start, end)) {
				return true;
			}
		}
		return false;
	}

	// 最大値に達成するかの判定
	public static bool IsMoneyMax() {
		if (mUserData.mValue.game_point >= GameConstantDataManager.Get("MAX_GAME_POINT").intValue) {
			return true;
		}
		return false;
	}
	// 最大値に達成するかの判定
	public static bool IsMedalMax() {
		if (mUserData.mValue.medal >= GameConstantDataManager.Get("MAX_MEDAL").intValue) {
			return true;
		}
		return false;
	}
	// 最大値オーバー判定
	public static bool IsOverMoney(long money) {
		int now = mUserData.mValue.game_point;
		if ((now + money) > GameConstantDataManager.Get("MAX_GAME_POINT").intValue) {
			return true;
		}
		return false;
	}
	// 最大値オーバー判定
	public static bool IsOverMedal(long medal) {
		int now = mUserData.mValue.medal;
		if ((now + medal) > GameConstantDataManager.Get("MAX_MEDAL").intValue) {
			return true;
		}
		return false;
	}

	////////////////////////
	// 通信中のローディング表示
	////////////////////////
	// is_save_activateがtrueなら表示状態を保存し、UpdateLoadingCircleStateで復元する
	private bool m_shouldActivateLoadingCircle;
	public void SetLoadingCircle(bool is_active, bool is_save_activate = true) {
		if (is_save_activate) {
			m_shouldActivateLoadingCircle = is_active;
		}
		if (is_active && NowLoadingImage.Instance.IsEnable ()) {
			is_active = false;
		}
		SetLoadingCircleActive(is_active);
	}

	public void SetLoadingCircleActive(bool flg) {
		var instance = LoadingCircle.Instance;

		if (instance != null)
		{
			instance.gameObject.SetActive(flg);
		}
	}

	public bool IsActiveLoadingCircle() {
		var instance = LoadingCircle.Instance;
		
		if (instance != null)
		{
			return instance.gameObject.activeSelf;
		}
		return false;
	}

	public void SetProgressActive(bool flg) {
		var instance = LoadingCircle.Instance;
		
		if (instance != null)
		{
			instance.SetProgressActive(flg);
		}
	}

	public void SetProgress(int percent) {
		var instance = LoadingCircle.Instance;
		
		if (instance != null)
		{
			instance.SetProgress(percent);
		}
	}


	public void UpdateLoadingCircleState() {
		var instance = LoadingCircle.Instance;

		if (instance != null)
		{
			instance.gameObject.SetActive(m_shouldActivateLoadingCircle);
		}
	}
	/// <summary>
	///  カップ戦結果の表示対象シーンを管理するフラグをクリアする。
	/// </summary>
	public void ClearCupResultNaviFlg()
	{
		if (mUserBadge != null) {
			mUserBadge.is_cup_award = 0;
			mUserBadge.is_regulation_cup_award = 0;
			mUserBadge.is_challenge_cup_award = 0;
		}
	}

	// デモ管理

	private static bool							m_demoSkip							= false;
	private static bool							m_demoSign							= false;
	private static bool							m_isTutorialSkipScout				= false;
	private static bool                         m_IsTutorialEntireErainingEndAndGoneToTop = false;

	private static void initDemoParam(){
		m_demoSkip = false;
		m_demoSign = false;
	}
	
	public void SetDemoSkip(){
		m_demoSkip = true;
	}
	public bool GetDemoSkip(){
		return m_demoSkip;
	}

	// デモセットに変更時に使用
	public void SetDemoSign(){
		m_demoSign = true;
	}
	// デモセットの切り替え判断
	public bool GetDemoSign(){
		return m_demoSign;
	}

	// チュートリアルのスカウトシーンからページスキップされたか
	public void SetSkipTutorialScout(bool is_skip){
		m_isTutorialSkipScout = is_skip;
	}
	// チュートリアルのスカウトシーンからページスキップされたか取得用
	public bool GetSkipTutorialScout(){
		return m_isTutorialSkipScout;
	}


    // チュートリアル総合練習が終わってトップ画面に戻したか
    public void SetTutorialEntireTrainingEndAndGoneToTop(bool is_finish)
    {
	m_IsTutorialEntireErainingEndAndGoneToTop = is_finish;
    }

    public bool GetTutorialEntireTrainingEndAndGoneToTop()
    {
        return m_IsTutorialEntireErainingEndAndGoneToTop;
    }

	/// <summary>
	/// ユーザーがビギナーかどうか（クラブレベルが上限以下）
	/// </summary>
	/// <returns>ビギナーならＴＲＵＥ</returns>
	public static bool IsBeginnerCampaignTarget()
	{
		return mUserData.mValue.level <= GameConstantDataManager.GetConstantData ("ROOKIE_LIMIT_CLUB_LEVEL").intValue;
	}
}
