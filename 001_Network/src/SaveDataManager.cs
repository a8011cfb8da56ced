/*
 * Holds the game's saved settings and progress in SaveData and stores them through the
 * SaveDataManager singleton as one file. Save runs SaveData.Serialize, converts the object with
 * JsonUtility and packs that JSON string with MsgPack. Load reverses this and then calls
 * AfterSetup. Runtime-only members (the NonSerialized master-version Dictionary, DateTime list and
 * campaign list, plus the two DateTime fields) are copied into array or string mirrors by
 * Serialize and rebuilt from them by AfterSetup, so those two methods must change together.
 * SaveDataManager also keeps two parallel static lists of asset bundle ids and versions, which
 * travel inside SaveData as JSON text. Helpers that edit career slots, master versions or
 * displayed campaigns change memory only, except RemoveCampaignOutOfPeriod, which saves when it
 * removes something.
 */
using System;
//! @file SaveDataManager.cs
//! @brief ゲームの設定を保持する
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Runtime.Serialization;
using System.IO;
using MiniJSON;


/// <summary>
/// One instance, reachable as SaveDataManager.Data, carries every setting and progress field.
/// Constructing it runs Clear, so a new object already has the defaults. SaveDataManager.Save calls
/// Serialize directly and Load calls AfterSetup directly; GetObjectData is the ISerializable route.
/// </summary>
[Serializable]
public class SaveData : ISerializable, IDataAfterSetup
{
    /// <summary>
    /// Number of career clear slots: Clear and CheckMemberInstance size m_CareerClearData with it,
    /// and both SetCareerClearInfo overloads scan indices 0 to 9.
    /// </summary>
    static public readonly int CAREER_INFO_NUM = 10;
    /// <summary>
    /// Written into m_Version by Serialize and InitialSetup, and used as the starting
    /// m_ReviewVersion in Clear.
    /// </summary>
    static public readonly int VERSION = 3;

    /// <summary>
    /// 0 after Clear alone, as in the constructor; VERSION after InitialSetup or any Serialize.
    /// </summary>
    public int m_Version;                               //! セーブデータバージョン
    public bool m_EnableBgm;                            //! bgmを鳴らすか
    public bool m_SeEnable;                             //! seを鳴らすか

    public string m_TwitterAccessToken;                 //! ツイッターアクセストークン
    public string m_TwitterAccount;                     //! ツイッターアカウント
    public string m_TwitterPassword;                    //! ツイッターパスワード

    public string m_FacebookAccount;                    //! フェイスブックアカウント
    public string m_FacebookPassword;                   //! フェイスブックパスワード

    public int  m_AgreementDataVersion = -1;            //! 同意情報データバージョン
    public bool m_MakeUserData;                         //! ユーザー作成済み
    public bool m_FirstBootKpiSaved;                    //! 初回起動のKPI取得ビーコンを送信したか
    public int  m_TutorialAssetBundleVersion;           //! チュートリアルのバージョン

    public int  m_FrameRate;                            //! フレームレート

    public CommonParam.RESOLUTION m_Resolution;         //! レゾルーション

    public int m_LocalNotificationFlag;                         //! ローカルプッシュ通知の内容管理Flag
    public int m_LocalNotificationStartHour;                    //! ローカルプッシュ通知の送信開始（時侚E
    public int m_LocalNotificationStartMinute;                  //! ローカルプッシュ通知の送信開始（EぁE
    public int m_LocalNotificationEndHour;                      //! ローカルプッシュ通知の送信終亁E時吁E
    public int m_LocalNotificationEndMinute;                    //! ローカルプッシュ通知の送信終亁E分吁E
    public int m_NotificationAgreement;                         //! プッシュ通知送信許可(D3)
    /// <summary>
    /// Stored mirror of m_AbroadEndList: each entry is the long from DateTime.ToBinary. Serialize
    /// fills it and AfterSetup reads it back; it is null after Clear until the first Serialize.
    /// </summary>
    public long[] m_abroadEndList;                              //! 海外クラブ移籍終了日時
    /// <summary>
    /// Runtime list used by game code; AfterSetup rebuilds it from m_abroadEndList, and changes
    /// here are written only once Serialize has copied them.
    /// </summary>
    [NonSerialized]
    public List<DateTime> m_AbroadEndList;                      //! 海外クラブ移籍終了日時
    public string m_WebViewUrls = null;                         // エラー時にWebViewで開くページのURL

    /// <summary>
    /// Backing field that is saved. Clear sets it directly, so a reset does not go through the
    /// property and does not move the old value into m_oldLanguageID.
    /// </summary>
    [SerializeField]
    private DataBase.Language m_languageID;              //! 言語データID
    /// <summary>
    /// Every assignment first copies the current value into m_OldLanguageID, even when the new
    /// value is the same, so after setting X twice both fields hold X.
    /// </summary>
    public DataBase.Language m_LanguageID
    {
        get { return m_languageID; }
        set
        {
            m_OldLanguageID = m_languageID;
            m_languageID = value;
        }
    }
    [SerializeField]
    private DataBase.Language m_oldLanguageID;            //! 前回の言語データID
    public DataBase.Language m_OldLanguageID
    {
        get { return m_oldLanguageID; }
        set { m_oldLanguageID = value; }
    }
    public bool m_ChangeLanguage;                               //! 言語が変更したか

    // アセットバンドルバージョン情報
    [SerializeField]
    private string m_strAssetbundleVer;
    // アセットバンドルID情報
    [SerializeField]
    private string m_strAssetbundleId;

    // キャリアモード難易度
    public int career_select_type;
    public int career_select_normal_area;
    public int career_select_event_area;

    // プレイヤーソート 設定情報
    public int m_Challenge_cup_main_deck_num;       //! チャレンジカップメインデッキの番号
    public int m_Cup_main_deck_num;                 //! カップメインデッキの番号
    public int m_Regulation_cup_main_deck_num;      //! リーグメインデッキの番号
    public int m_Regist_deck_num_cup_schedule_id;   //! リーグに設定した時のカップスケジュールID再登録用

    // プレイヤーソートの全保存
    public PlayerSort.SettingData m_PlayerSortSettingFormation;
    public PlayerSort.SettingData m_PlayerSortSettingClubHouse;
    public PlayerSort.SettingData m_PlayerSortSettingPlayerList;
    public PlayerSort.SettingData m_PlayerSortSettingSellList;
    public PlayerSort.SettingData m_PlayerSortSettingIndividualTraining;
    public PlayerSort.SettingData m_PlayerSortSettingRental;
    public PlayerSort.SettingData m_PlayerSortSettingTrade;


    // 以下ゲーム中の情報
    public int m_GuildId;                           //! ギルドID
    public string m_GuildName;                      //! ギルド名

    public string m_FiredGuildName;                 //! 解任されたクラブ

    // ログイン時 or チャレンジカップ終了後ポップアップ用
    public int m_EntryCupType;                      //! 参加中カップの種類
    public int m_EntryTargetScheduleValue;          //! 参加中カップの対象ID

    public int m_CupLastPhaseId;                    //! 最後フェーズID
    public bool m_IsLostEntryCup;                   //! 勝てばトロフィー成果あり

    public string m_UnionLastPlayed;                //! ユニオン最終プレイ日
    public string m_CareerLastPlayed;               //! キャリアモード情報
    public string m_DailyTrainingLastPlayed;        //! 育成ガチャ最終利用日

    /// <summary>
    /// Fixed set of CAREER_INFO_NUM slots that SaveDataManager.SetCareerClearInfo reuses rather
    /// than growing the array; a slot with id 0 counts as free there.
    /// </summary>
    public CareerClearInfo[] m_CareerClearData;     //! キャリアモードクリア情報

    // 秘書ナビ
    public string[] m_SecretaryNaviLastViewed;          //! 秘書ナビ最終閲覧日時
    public bool m_DispFormationExplain;                 //! フォーメーションのファンクション説明表示

    public bool m_CampaignAssetUpdate = true;           //! キャンペーンの新規項目更新フラグ
    public bool m_IsCampaignSecretary = true;           //! キャンペーン秘書 新規項目表示フラグ

    public TutorialData.EventData m_TutorialEventData;  //! チュートリアルのイベントデータ

    public int[] m_TutorialCupScore;                    //! チュートリアルカップの戦績

    public bool first_boot_saved;                       //! 初回起動アフタープロセスが実行済みか
    public bool first_packboot_saved;                   //! パック初回起動アフタープロセスが実行済みか

    public string m_LonelinessGroupRoomId;              // 孤独のループ対策 チャットするためのGroupRoomId

    // ユーザーが選択したデータを保存
    public int division_id;                             //! 選択したデータテーブルのID
    public int region_id;                               //! 選択した地域のID
    public int nationality_id;                          //! 選択した国籍のID
    public int m_HometownId;                            //! 選択した居住国

    // レビューを促進するための処理
    public int m_ReviewVersion;                         // レビュー促進するバージョン
    public bool m_AlreadyReviewed;                      // レビューを行ったかどうか
    public bool m_RejectedReview;                       // レビューを拒否したかどうか
    public bool m_SelectedSupport;                      // サポートページを開いたかどうか
    public bool vIsReviewPrompt;                        // レビュー促進ダイアログを表示したかどうか

    // ログボ系
    public int m_RarePlayerScoutNum;                    // ログボでもらったスカウトチケット

    /// <summary>
    /// One int per FOOTER_MENUS entry, indexed by the enum value; Clear and CheckMemberInstance
    /// size it to NUM (5) and zero it.
    /// </summary>
    public int[] m_FooterMenu;
	/// <summary>
	/// NUM must stay last, since it is the count used to size m_FooterMenu.
	/// </summary>
	public enum FOOTER_MENUS : int
	{
		GAME = 0,
		TRAINING,
		TEAM,
		SCOUT,
		COMMUNITY,
        NUM
	}

    // 秘書世界コストポップアップ
    public bool m_LoginCupNotice;                       // 飛び地対応前にカップ参加したか、飛び地対応後にトロフィーが増えたかの取得時のポップアップ

    // スカウト機能
    public bool m_ScoutUseTicket;                       // true:ガチャ券enable false:ガチャ券disableとする

    // てれぽシステムのための交換券所持フラグ
    public bool m_IsExternalAchievementLogin;           // てれぽシステムで連携しているか

    // ずっとプレミアム交換所のオープン日時管理
    public DateTime m_MedalTradeLastOpenedUtcTime;      // ずっとプレミアム交換所の最新オープン日時
    /// <summary>
    /// Decimal text of m_MedalTradeLastOpenedUtcTime.ToBinary(). Serialize writes it and AfterSetup
    /// parses it back with Convert.ToInt64, so it must hold a whole number.
    /// </summary>
    public string   m_MedalTradeLastOpenedUtcTimeStr;   // ずっとプレミアム交換所の最新オープン日時(文字列)

    // 交換チケット最大所持上限超過警告の表示起動タイミングフラグ
    public DateTime m_ExchangeTicketLastOpenedUtcTime;      // 交換チケットの最新オープン日時        
    /// <summary>
    /// Same mirror scheme as m_MedalTradeLastOpenedUtcTimeStr, for
    /// m_ExchangeTicketLastOpenedUtcTime.
    /// </summary>
    public string m_ExchangeTicketLastOpenedUtcTimeStr;     // 交換チケットの最新オープン日時(文字列)

    // マスタバージョン
    public MasterVersion[] m_saveMasterVersions;

    /// <summary>
    /// Runtime map from master name to version. AfterSetup fills it from m_saveMasterVersions and
    /// Serialize copies it back, which needs it non-null.
    /// </summary>
    [NonSerialized]
    public Dictionary<string, int> m_masterVersions;

    /// <summary>
    /// One key/version pair of the stored master list; slots that Serialize does not fill keep the
    /// struct default.
    /// </summary>
    [Serializable]
    public struct MasterVersion
    {
        public string key;
        public int version;
    }

    // 過去に表示したコマンドコンプリートキャンペーンのID
    [SerializeField]
    public int[] m_displayedCampaignScheduleIds;

    /// <summary>
    /// Ids of campaigns already shown. SaveDataManager.SetCampaignDisplayed keeps duplicates out,
    /// and Serialize copies the list into m_displayedCampaignScheduleIds.
    /// </summary>
    [NonSerialized]
    public List<int> m_CampaignDisplayedList;

    /// <summary>
    /// This is a struct, so SetBirth and SetParentAgree change only the value they are called on.
    /// Call them on mYoungProtect itself; a copy in a local variable would not update the saved
    /// field.
    /// </summary>
    [Serializable]
    public struct YoungProtect
    {
        [NonSerialized]
        public static int YOUNG_AGE = 20;
        public bool mHasAgeConfirm;		//誕生年月を入力したか
        public bool mHasParentConfirm;	//保護者が月一万円課金を了承している
        public bool mIsAdault;			//大人か
        public int mAgeYear;			//歳　年
        public int mAgeMonth;			//歳　月
        public MiladexCommonLibYoungProtectData mMiladexCommonLib;	//日本のJLIS技術委員から指定された日本独自の共通ライブラリ用のデータを送る


        /**
             @brief 生年月日をセット
             @note 20歳未満だったら、未成年扱いとする
         */
        public void SetBirth(int year, int month, int age)
        {
            mAgeYear = year;
            mAgeMonth = month;
            mHasAgeConfirm = true;

            // The adult flag comes from the age argument alone, not from year and month: with
            // YOUNG_AGE 20, an age of 20 sets mIsAdault true and 19 sets it false.
            if (age >= YOUNG_AGE)
            {
                mIsAdault = true;   //20歳以上
            }
            else
            {
                mIsAdault = false;   //未成年
            }

            // Each call replaces the whole record. The age code is 1 followed by A when adult and
            // B otherwise, so age 19 gives "1B". Both dates are the current game time as yyyyMMdd,
            // and pagree restarts at "0".
            mMiladexCommonLib = new MiladexCommonLibYoungProtectData();

            //1はゲームサービス上でのゲーム持つ区別。3台湾のJLISのRegNoでも同じ値を入れているら
            mMiladexCommonLib.age = "" + 1 + (mIsAdault ? "A" : "B");

            //年齢状態が判明した日。保護者同意も同時にやっているのでほとんど同じ値だが念の為記録。
            mMiladexCommonLib.adate = GameStateManager.GetCurrentTime().ToString("yyyyMMdd");

            //初期値式のコードなので0
            mMiladexCommonLib.pagree = "0";

            //最後に保護者年齢確認を取った日。
            mMiladexCommonLib.pdate = GameStateManager.GetCurrentTime().ToString("yyyyMMdd");
        }

        /**
         @brief 保護者が承諾した事
         */
        public void SetParentAgree(bool agree)
        {
            // Updates mHasParentConfirm, then pagree ("1" or "0") and pdate in the record that
            // SetBirth created.
            mHasParentConfirm = agree;
            mMiladexCommonLib.pagree = agree ? "1" : "0";
            mMiladexCommonLib.pdate = GameStateManager.GetCurrentTime().ToString("yyyyMMdd");
        }
    };

    public YoungProtect mYoungProtect;

    public UserData m_UserData;                         //! ユーザーデータ

    /// <summary>
    /// Starts from the Clear defaults with m_Version 0; InitialSetup is what marks a fresh save
    /// with VERSION.
    /// </summary>
    public SaveData()
    {
        Clear();
    }

    /** オブジェクトシリアライズを行います */
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Refreshes the array and string mirrors before handing the object to
        // SerializeHelper.GetObjectData, so this route sees the same values Save would write.
        Serialize();
        SerializeHelper.GetObjectData(this, info, context);
    }

    /** Dataクラスの情報を記録する */
    public void Serialize()
    {
        // Must run before the object is written. It stamps VERSION and the current static asset
        // bundle lists as JSON text, and converts each runtime-only member into its stored mirror.
        m_Version = VERSION;
        m_strAssetbundleVer = SaveDataManager.GetAssetbundleVersion();
        m_strAssetbundleId = SaveDataManager.GetAssetbundleId();

        // One slot per DataDefine.AllManager entry. Keys go in Dictionary enumeration order, and
        // any slot not reached keeps the default MasterVersion.
        m_saveMasterVersions = new MasterVersion[DataBase.DataDefine.AllManager.Length];

        int index = 0;
        foreach (var key in m_masterVersions.Keys)
        {
            // 互換性対応
            if (key.Length == 0)
                continue;
            
            MasterVersion version;
            version.key = key;
            version.version = m_masterVersions[key];
            m_saveMasterVersions[index] = version;
            index++;
        }

        // index is reused here. Each DateTime becomes its ToBinary long, which carries the Kind
        // with the ticks so that AfterSetup's FromBinary can restore it.
        index = 0;
        m_abroadEndList = new long[m_AbroadEndList.Count];
        foreach (DateTime date in m_AbroadEndList)
        {
            m_abroadEndList[index] = date.ToBinary();
            index++;
        }

        // The default DateTime gives the text "0".
        m_MedalTradeLastOpenedUtcTimeStr = m_MedalTradeLastOpenedUtcTime.ToBinary().ToString();

        m_ExchangeTicketLastOpenedUtcTimeStr = m_ExchangeTicketLastOpenedUtcTime.ToBinary().ToString();
       
        // ToArray builds a new array, so later edits to m_CampaignDisplayedList do not change what
        // was serialized.
        m_displayedCampaignScheduleIds = m_CampaignDisplayedList.ToArray();
    }

    /** 初期化 */
    private void Clear()
    {
        // Resets to first-run defaults and gives each reference member it touches a fresh
        // instance, so later code can index them without null checks. Fields it does not assign,
        // such as m_oldLanguageID, m_WebViewUrls, first_packboot_saved, m_SelectedSupport and
        // vIsReviewPrompt, keep their current values.
        m_Version               = 0;
        m_EnableBgm             = true;
        m_SeEnable              = true;

        m_TwitterAccessToken    = null;
        m_TwitterAccount        = null;
        m_TwitterPassword       = null;

        m_FacebookAccount       = null;
        m_FacebookPassword      = null;

        m_MakeUserData          = false;
        m_FirstBootKpiSaved     = false;
        m_TutorialAssetBundleVersion = 0;

        m_FrameRate             = CommonParam.DEFAULT_FRAME_RATE;

        m_Resolution = CommonParam.RESOLUTION.NORMAL_SPEC;

        m_LocalNotificationFlag = 0;
        m_LocalNotificationStartHour = 0;
        m_LocalNotificationStartMinute = 0;
        m_LocalNotificationEndHour = 0;
        m_LocalNotificationEndMinute = 0;
        m_NotificationAgreement = 0;
        m_abroadEndList = null;
        m_AbroadEndList = new List<DateTime>();

        m_languageID = DataBase.Language.Kind;
        m_ChangeLanguage = false;
        m_AgreementDataVersion = -1;

        m_PlayerSortSettingFormation = new PlayerSort.SettingData();
        m_PlayerSortSettingClubHouse = new PlayerSort.SettingData();
        m_PlayerSortSettingPlayerList = new PlayerSort.SettingData();
        m_PlayerSortSettingSellList = new PlayerSort.SettingData();
        m_PlayerSortSettingIndividualTraining = new PlayerSort.SettingData();
        m_PlayerSortSettingRental = new PlayerSort.SettingData();
        m_PlayerSortSettingTrade = new PlayerSort.SettingData();

        m_GuildId = 0;
        m_GuildName = null;
        m_FiredGuildName = null;

        m_EntryCupType = 0;
        m_EntryTargetScheduleValue = 0;

        m_CupLastPhaseId = 0;
        m_IsLostEntryCup = false;

        m_UnionLastPlayed = null;
        m_CareerLastPlayed = null;
        m_DailyTrainingLastPlayed = null;

        m_SecretaryNaviLastViewed = new string[(int)SECRETARY_MSG.MAX];
        for (var i = 0; i < m_SecretaryNaviLastViewed.Length; i++)
            m_SecretaryNaviLastViewed[i] = null;

        m_CareerClearData = new CareerClearInfo[CAREER_INFO_NUM];
        for (var i = 0; i < m_CareerClearData.Length; i++)
            m_CareerClearData[i] = new CareerClearInfo();

        m_Challenge_cup_main_deck_num = 0;
        m_Cup_main_deck_num = 0;
        m_Regulation_cup_main_deck_num = 0;
        m_Regist_deck_num_cup_schedule_id = 0;
        m_DispFormationExplain = true;
        m_CampaignAssetUpdate = true;
        m_IsCampaignSecretary = true;
                
        m_TutorialEventData = new TutorialData.EventData();

        m_TutorialCupScore = new int[(int)TUTORIAL_CUP_SCORE.MAX];
        for(var i = 0; i < (int)TUTORIAL_CUP_SCORE.MAX; ++i)
            m_TutorialCupScore[i] = 0;

        first_boot_saved = false;

        division_id = 0;
        region_id = 0;
        nationality_id = 0;
        m_HometownId = 0;

        m_ReviewVersion = VERSION;
        m_AlreadyReviewed = false;
        m_RejectedReview = false;

        m_RarePlayerScoutNum = 0;
        m_FooterMenu = new int[(int)FOOTER_MENUS.NUM];
        for(var i = 0; i < (int)FOOTER_MENUS.NUM; ++i)
            m_FooterMenu[i] = 0;

        m_LoginCupNotice = false;

        m_ScoutUseTicket = true;

        m_MedalTradeLastOpenedUtcTime = default(DateTime);
        // "0", the ToBinary text of the default DateTime, so AfterSetup can parse it even if the
        // date was never set.
        m_MedalTradeLastOpenedUtcTimeStr = new DateTime().ToBinary().ToString();

        m_ExchangeTicketLastOpenedUtcTime = default(DateTime);
        m_ExchangeTicketLastOpenedUtcTimeStr = new DateTime().ToBinary().ToString();

        //マスタバージョン
        m_saveMasterVersions = null;

        // Needed before Serialize, which enumerates its keys.
        m_masterVersions = new Dictionary<string, int>();

        m_displayedCampaignScheduleIds = null;

        m_CampaignDisplayedList = new List<int>();

        // Only the three flags are reset; the age fields and mMiladexCommonLib keep any earlier
        // values.
        mYoungProtect.mHasAgeConfirm = false;
        mYoungProtect.mHasParentConfirm = false;
        mYoungProtect.mIsAdault = false;
    }

    // メンバ変数でインスタンスを持つ型が追加された際は、
    // 再読み込み時に nullリファレンスが発生しないようにこのメソッドにて
    // インスタンスを設定すること.
    public void CheckMemberInstance()
    {
        // Each member is replaced only when it is null, so loaded values are kept.
        // m_masterVersions is not handled here; AfterSetup rebuilds it.
        if (m_AbroadEndList == null)
            m_AbroadEndList = new List<DateTime>();

        if (m_PlayerSortSettingFormation == null)
            m_PlayerSortSettingFormation = new PlayerSort.SettingData();

        if (m_PlayerSortSettingClubHouse == null)
            m_PlayerSortSettingClubHouse = new PlayerSort.SettingData();

        if (m_PlayerSortSettingPlayerList == null)
            m_PlayerSortSettingPlayerList = new PlayerSort.SettingData();

        if (m_PlayerSortSettingSellList == null)
            m_PlayerSortSettingSellList = new PlayerSort.SettingData();

        if (m_PlayerSortSettingIndividualTraining == null)
            m_PlayerSortSettingIndividualTraining = new PlayerSort.SettingData();

        if (m_PlayerSortSettingRental == null)
            m_PlayerSortSettingRental = new PlayerSort.SettingData();

        if (m_PlayerSortSettingTrade == null)
            m_PlayerSortSettingTrade = new PlayerSort.SettingData();

        if (m_SecretaryNaviLastViewed == null)
        {
            m_SecretaryNaviLastViewed = new string[(int)SECRETARY_MSG.MAX];
            for (var i = 0; i < m_SecretaryNaviLastViewed.Length; i++)
                m_SecretaryNaviLastViewed[i] = null;
        }

        if (m_CareerClearData == null)
        {
            m_CareerClearData = new CareerClearInfo[CAREER_INFO_NUM];
            for (var i = 0; i < m_CareerClearData.Length; i++)
                m_CareerClearData[i] = new CareerClearInfo();
        }

        if (m_TutorialEventData == null)
            m_TutorialEventData = new TutorialData.EventData();

        if (m_TutorialCupScore == null)
        {
            m_TutorialCupScore = new int[(int)TUTORIAL_CUP_SCORE.MAX];
            for (var i = 0; i < (int)TUTORIAL_CUP_SCORE.MAX; ++i)
                m_TutorialCupScore[i] = 0;
        }

        if (m_FooterMenu == null)
        {
            m_FooterMenu = new int[(int)FOOTER_MENUS.NUM];
            for (var i = 0; i < (int)FOOTER_MENUS.NUM; ++i)
                m_FooterMenu[i] = 0;
        }

        if (m_CampaignDisplayedList == null)
            m_CampaignDisplayedList = new List<int>();
    }

    /** 明示的に新規セットアップを行う */
    public SaveData InitialSetup()
    {
        // Clear runs again even on a just-constructed object. m_Version is then set so a new save
        // carries the current VERSION, and returning this lets Load write new
        // SaveData().InitialSetup().
        Clear();
        m_Version = VERSION;
        return this;
    }

    /** バージョンを一個あげる */
    private void UpVersion(SerializationInfo info)
    {
        switch (m_Version)
        {
            case (int)1:
                break;
        }
    }

    /// <summary>
    /// Inserts the name or overwrites its version, so a name never has two entries.
    /// </summary>
    public void SetMasterVersion( string db_name, int version )
    {
        if (m_masterVersions.ContainsKey(db_name))
        {
            m_masterVersions[db_name] = version; 
        }
        else
        {
            m_masterVersions.Add(db_name, version);
        }
    }
    
    /// <summary>
    /// Returns 0 for a name never set, for example "web_view_urls" after any load, since AfterSetup
    /// skips it.
    /// </summary>
    public int GetMasterVersion(string db_name)
    {
        if (m_masterVersions.ContainsKey(db_name))
        {
            return m_masterVersions[db_name];
        }

        return 0;
    }

    /** インスタンスのセットアップ */
    public void AfterSetup()
    {
        //! 読み込んだデータで、サウンドのon/off状態を反映する  
        Sound.mEnableBgm = m_EnableBgm;
        Sound.mEnableSe = m_SeEnable;

        //! 読み込んだデータで、フレームレート状態を反映する
        GameCommonManager.SetFrameRateScene(SceneChanger.Instance.GetNowScene());

        //! アセットバンドル情報を反映する
        SaveDataManager.SetupAssetbundle(m_strAssetbundleVer,m_strAssetbundleId);

        // From here the runtime-only members are rebuilt from the stored mirrors, the reverse of
        // Serialize. Each one is recreated first, so a null mirror leaves an empty collection
        // rather than null.
        m_masterVersions = new Dictionary<string, int>();

        if( m_saveMasterVersions != null )
        {
            foreach (var s in m_saveMasterVersions)
            {
                // This key is never reloaded, so GetMasterVersion("web_view_urls") returns 0 after
                // each load.
                if (s.key == "web_view_urls")
                    continue;

                SetMasterVersion(s.key, s.version);
            }
        }

        m_AbroadEndList = new List<DateTime>();
        if (m_abroadEndList != null)
        {
            foreach (long s in m_abroadEndList)
            {
                m_AbroadEndList.Add(DateTime.FromBinary(s));
            }
        }

        // Convert.ToInt64 turns a null string into 0, which becomes the default DateTime; text
        // that is not a whole number, including an empty string, throws.
        m_MedalTradeLastOpenedUtcTime = DateTime.FromBinary(Convert.ToInt64(m_MedalTradeLastOpenedUtcTimeStr));

        m_ExchangeTicketLastOpenedUtcTime = DateTime.FromBinary(Convert.ToInt64(m_ExchangeTicketLastOpenedUtcTimeStr));

        m_CampaignDisplayedList = new List<int>();
        if(m_displayedCampaignScheduleIds != null)
        {
            m_CampaignDisplayedList.AddRange(m_displayedCampaignScheduleIds);
        }
    }

    public override string ToString()
    {
        return Util.CreateJsonString(this);
    }

    /// <summary>
    /// Resets the save for a new user while carrying over language, region, nationality and
    /// resolution.
    /// </summary>
    public void CreateUserInit()
    {
        var lang = m_LanguageID;
        var region = region_id;
        var nation = nationality_id;
        var res = m_Resolution;

        InitialSetup();

        // This goes through the property, so m_OldLanguageID becomes the value Clear wrote into
        // m_languageID, not the language held before the reset.
        m_LanguageID = lang;
        region_id = region;
        nationality_id = nation;
        m_Resolution = res;
    }

    /// <summary>
    /// One career slot: the id, date_str of the last record (empty or null when there is none) and
    /// the clear flag.
    /// </summary>
    [Serializable]
    public class CareerClearInfo
    {
        public int id;
        public string date_str;
        public bool is_clear_1;

        public CareerClearInfo()
        {
            this.id = 0;
            this.date_str = null;
            this.is_clear_1 = false;
        }
    };

    /// <summary>
    /// The values index m_SecretaryNaviLastViewed and MAX is its length, so a new message goes
    /// before MAX, with MAX raised to match.
    /// </summary>
    public enum SECRETARY_MSG : int
    {
        CUP_OPENING = 0,        // カップは開催中

        UNION_BELONG = 1,       // ユニオンに所属していないプレイヤーにユニオンを促す
        UNION_OPENING = 2,      // ユニオンは開催中　(ユニオンに所属していなくても表示する)

        TRAINING_CAMPAIGN = 3,   // 育成キャンペーン進行中

        ACHIEVEMENT_NOT_CLEAR = 4,   // 成し遂げるべき課題が残っています

        MAX = 5,
    }

    /// <summary>
    /// Indexes m_TutorialCupScore; MAX (4) is the array length.
    /// </summary>
    public enum TUTORIAL_CUP_SCORE : int
    {
        WIN = 0,
        DRAW,
        LOSE,
        GOAL_DIFF,
        MAX
    }
}

/** データ管理クラス 個別のデータ読み書きはこちら */
public class SaveDataManager : MonoBehaviour
{
    /// <summary>
    /// Joined to PathUtil.GetSaveDirectoryPath() for the existence checks in Load and DeleteFile,
    /// and passed on its own to WriteFile and ReadFile.
    /// </summary>
    private const string SAVE_FILENAME = "game.sav";

    /// <summary>
    /// Null until Load runs or Data is assigned, and set back to null by DeleteFile.
    /// </summary>
    private SaveData saveData;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy; GetInstance creates the object on demand.
    /// </summary>
    static private SaveDataManager m_instance = null;

    /// <summary>
    /// Parallel to assetbundle_id: entry i is the version of the bundle id at the same index. Both
    /// are static, so they belong to no instance.
    /// </summary>
    static List< int> assetbundle_ver   = new List<int>();                                                                     // アセットバンドル毎のバージョン番号
    static List< int> assetbundle_id    = new List<int>();

    static public SaveDataManager mInstance { get { return SaveDataManager.GetInstance(); } }

    static public bool IsExistInstance
    {
        get { return (m_instance != null); }
    }

    /// <summary>
    /// Reading or writing Data creates the manager if needed, but the value is null until a save
    /// has been loaded or assigned.
    /// </summary>
    static public SaveData Data
    {
        get { return GetInstance().saveData; }
        set { GetInstance().saveData = value; }
    }

    /** インスタンスを取得するのに */
    static public SaveDataManager GetInstance()
    {
        // AddComponent runs Awake at once on the new active object, and Awake sets m_instance, so
        // the return below sees the new manager.
        if (m_instance == null)
        {
            GameObject obj = new GameObject();
            obj.AddComponent<SaveDataManager>();
            obj.name = "SaveDataManager";
        }
        return m_instance;
    }

    /// <summary>
    /// Destroys the manager component; its OnDestroy then clears m_instance.
    /// </summary>
    public void OnApplicationQuit()
    {
        if (m_instance != null)
        {
            Destroy(m_instance);
        }
    }

    /// <summary>
    /// A second manager removes its own GameObject and leaves the first in place. The first is kept
    /// across scene loads.
    /// </summary>
    public void Awake()
    {
        if (m_instance != null)
        {
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
        m_instance = this;

        CommonObject.Instance.Attach(this.gameObject);
    }

    /// <summary>
    /// Only the registered instance clears the static, so a duplicate destroyed in Awake does not
    /// unregister the real one.
    /// </summary>
    public void OnDestroy()
    {
        if (m_instance == this)
        {
            m_instance = null;
        }
    }

    /// <summary>
    /// Sets the version for an id, appending the pair if the id is new, and returns true in every
    /// case. From ids [5, 8] and versions [2, 3], (8, 4) changes versions to [2, 4], while (9, 1)
    /// appends to give [5, 8, 9] and [2, 3, 1].
    /// </summary>
    static public bool UpdateBundleVersion( int _id, int _version )
    {
        bool ret = true;

        // Lists of different lengths can't be paired by index, so both are emptied and the pairs
        // build up again from this call.
        if( assetbundle_id.Count != assetbundle_ver.Count )
        {
            assetbundle_id.Clear();
            assetbundle_ver.Clear();
        }

        for( int i = 0; i < assetbundle_id.Count; i ++ )
        {
            if( _id == assetbundle_id[i] )
            {
                assetbundle_ver[i] = _version;
                return ret;
            }
        }

        assetbundle_id.Add( _id );
        assetbundle_ver.Add( _version );

        return ret;
    }


    // アセットバンドルのバージョン情報をセットする
    static public void SetupAssetbundle(string version,string id)
    {
        // Each list is cleared, then refilled from a JSON array such as "[2,3]"; a null or empty
        // string leaves that list empty. MiniJSON returns the numbers as objects, so each is
        // parsed from its text into an int. The two strings are handled separately, so the lengths
        // can differ until the next UpdateBundleVersion or GetBundleVersion empties both.
        assetbundle_ver.Clear();
        if (!string.IsNullOrEmpty(version))
        {
            var o = Json.Deserialize(version);
            List<object> l = (List<object>)o;
            for (int i = 0; i < l.Count; i++)
            {
                int v = int.Parse(l[i].ToString());
                assetbundle_ver.Add(v);
            }
        }

        assetbundle_id.Clear();
        if (!string.IsNullOrEmpty(id))
        {
            var o = Json.Deserialize(id);
            List<object> l = (List<object>)o;
            for (int i = 0; i < l.Count; i++)
            {
                int v = int.Parse(l[i].ToString());
                assetbundle_id.Add(v);
            }
        }
    }

    /// <summary>
    /// Counts versions only; assetbundle_id may have a different length.
    /// </summary>
    static public int GetAssetBundleNum()
    {
        return assetbundle_ver.Count;
    }

    /// <summary>
    /// Returns the version paired with the id, or 0 when the id is unknown. Like
    /// UpdateBundleVersion, it first empties both lists if their lengths differ.
    /// </summary>
    static public int GetBundleVersion( int _id )
    {
        int ret = 0;

        if( assetbundle_id.Count != assetbundle_ver.Count )
        {
            assetbundle_id.Clear();
            assetbundle_ver.Clear();
        }

        for( int i = 0; i < assetbundle_id.Count; i ++ )
        {
            if( _id == assetbundle_id[i] )
            {
                return assetbundle_ver[i];
            }
        }

        return ret;
    }

    // アセットバンドル情報を取得する
    static public int GetAssetBundleVersion(int no)
    {
        // Looks up by list position, not by bundle id, and returns -1 outside 0 to Count-1;
        // GetBundleVersion is the lookup by id.
        if (no < 0 || assetbundle_ver.Count <= no)
        {
            return -1;
        }

        return assetbundle_ver[no];
    }

    // アセットバンドルバージョンをJsonで取得する
    static public string GetAssetbundleVersion()
    {
        // The whole list as JSON, so [2, 3] becomes "[2,3]". SaveData.Serialize stores this text
        // and SetupAssetbundle parses it back.
        return Json.Serialize(assetbundle_ver);
    }

    // アセットバンドルIDをJsonで取得する
    static public string GetAssetbundleId()
    {
        // Same JSON form for the id list, stored by SaveData.Serialize next to the versions.
        return Json.Serialize(assetbundle_id);
    }

    // アセットバンドル情報を取得する
    static public int GetAssetBundleId(int no)
    {
        // Position-based like GetAssetBundleVersion(int), returning -1 when out of range.
        if (no < 0 || assetbundle_id.Count <= no)
        {
            return -1;
        }

        return assetbundle_id[no];
    }
    

    /** 保存処理を行います */
    static public void Save()
    {
        // Ensures the manager exists. Data must already be non-null, since the write callback
        // calls Serialize on it.
        GetInstance();
        var success = DataBase.AssetDataManager.WriteFile(
            PathUtil.GetSaveDirectoryPath(),
            SAVE_FILENAME,
            true,
            (stream) =>
            {
                var saveData = Data;
                MsgPack.ObjectPacker packer = new MsgPack.ObjectPacker();
                // Serialize refreshes the mirrors first. The file then holds one MsgPack string
                // whose content is the JSON from JsonUtility.
                saveData.Serialize();
                packer.Pack(stream, JsonUtility.ToJson(saveData));
                return true;
            }
        );
    }

    /** 読み込み処理を行います */
    static public bool Load()
    {
        GetInstance();

        // A missing file is not an error: a fresh InitialSetup save is installed and true is
        // returned.
        if (!File.Exists( PathUtil.GetSaveDirectoryPath() + SAVE_FILENAME))
        {
            Data = new SaveData().InitialSetup();
            return true;
        }

        var success = DataBase.AssetDataManager.ReadFile(
                PathUtil.GetSaveDirectoryPath(),
                SAVE_FILENAME,
                true,
                (stream) =>
                {
                    MsgPack.ObjectPacker packer = new MsgPack.ObjectPacker();
                    // Reads the single MsgPack string that Save wrote and turns its JSON back into
                    // SaveData. AfterSetup runs before Data is replaced, because it rebuilds the
                    // runtime-only members and applies sound, frame rate and asset bundle state.
                    var str = (string)packer.Unpack(typeof(string), stream);
                    SaveData loadDat = JsonUtility.FromJson<SaveData>(str);
                    loadDat.AfterSetup();
                    Data = loadDat;
                    return true;
                }
            );

        // The ReadFile result; Data is replaced only inside the callback.
        return success;
    }

    /** セーブデータを削除する */
    static public void DeleteFile()
    {
        // When the file is absent nothing changes. Otherwise Data becomes null and stays so until
        // Load or an assignment, so callers must do one of those before using Data again.
        GetInstance();

        if (File.Exists(PathUtil.GetSaveDirectoryPath() + SAVE_FILENAME))
        {
            PathUtil.Delete(SAVE_FILENAME);
            Data = null;
        }
    }

    // キャリアモードクリア情報を格納
    public void SetCareerClearInfo(int id, bool is_clear, bool is_play)
    {
        // First looks for the slot already holding id.
        SaveData.CareerClearInfo info = null;
        for (int i = 0; i < SaveData.CAREER_INFO_NUM; i++)
        {
            if (saveData.m_CareerClearData[i] != null
                && saveData.m_CareerClearData[i].id == id)
            {
                info = saveData.m_CareerClearData[i];
                break;
            }
        }

        // Otherwise takes a free slot. The loop does not break, so it picks the last non-null slot
        // whose id is 0 or not a career area. With ids [3, 0, …, 0] where 3 is a career area,
        // index 9 is picked. If no slot qualifies, nothing is recorded.
        if (info == null)
        {
            for (int i = 0; i < SaveData.CAREER_INFO_NUM; i++)
            {
                if (saveData.m_CareerClearData[i] != null)
                {
                    // ステージIDが0でない且つエリアIDの場合
                    if (saveData.m_CareerClearData[i].id != 0 && CareerAreasDataManager.IsCareerAreas(saveData.m_CareerClearData[i].id))
                        continue;
                    info = saveData.m_CareerClearData[i];
                }                
            }
        }

        if (info != null)
        {
            info.id = id;
            if (is_play)
            {
                // When played, date_str is the current game time in DateTime's default string
                // form; otherwise it is set to empty.
                info.date_str = GameStateManager.GetCurrentTime().ToString();
            }
            else
            {
                info.date_str = string.Empty;
            }
            info.is_clear_1 = is_clear;
        }
    }

    /// <summary>
    /// Records the clear state of an area that the career status reports. The area keeps its
    /// slot and its play date; an area new to the list takes a free slot with no play date, which
    /// marks it as not yet seen.
    /// </summary>
    public void SetCareerClearInfo(int id, bool is_clear)
    {
        SaveData.CareerClearInfo info = null;
        for (int i = 0; i < SaveData.CAREER_INFO_NUM; i++)
        {
            if (saveData.m_CareerClearData[i] != null
                && saveData.m_CareerClearData[i].id == id)
            {
                info = saveData.m_CareerClearData[i];
                break;
            }
        }

        if (info == null)
        {
            // Same slot choice as the three-argument form.
            for (int i = 0; i < SaveData.CAREER_INFO_NUM; i++)
            {
                if (saveData.m_CareerClearData[i] != null)
                {
                    if (saveData.m_CareerClearData[i].id != 0 && CareerAreasDataManager.IsCareerAreas(saveData.m_CareerClearData[i].id))
                        continue;
                    info = saveData.m_CareerClearData[i];
                }
            }
            // A new slot gets date_str null, unlike the empty string the three-argument form
            // writes when not played.
            if (info != null)
            {
                info.id = id;
                info.date_str = null;
            }
        }

        if (info != null)
        {
            info.is_clear_1 = is_clear;
        }
    }

    /// <summary>
    /// This and GetMasterVersion forward to the current Data, which must be loaded.
    /// </summary>
    public void SetMasterVersion( string db_name, int version )
    {
        Data.SetMasterVersion(db_name, version);
    }

    /// <summary>
    /// Puts a table file unpacked from a master pack in place for the pack setup: "X.enc" is
    /// copied to "X.pack" beside it, the name that GameTotalDataManager then sets the table up
    /// from. Other files are left as they are.
    /// </summary>
    public void SetMasterFromBlobAsync(string path)
    {
        // The comparison is exact, so an upper-case ".ENC" is not copied. An existing ".pack" file
        // is overwritten, and the copy finishes before the method returns.
        if (Path.GetExtension(path) == ".enc")
        {
            File.Copy(path, Path.ChangeExtension(path, ".pack"), true);
        }
    }

    public int GetMasterVersion(string db_name)
    {
        return Data.GetMasterVersion(db_name);
    }

    /// <summary>
    /// Linear search of the displayed list; Data must be loaded.
    /// </summary>
    static public bool IsCampaignDisplayed(int campaign_schedule_id)
    {
        return Data.m_CampaignDisplayedList.Contains(campaign_schedule_id);
    }
    
    /// <summary>
    /// Adds the id only once; the change reaches the file with the next Save.
    /// </summary>
    static public void SetCampaignDisplayed(int campaign_schedule_id)
    {
        if (IsCampaignDisplayed(campaign_schedule_id) == false)
        {
            Data.m_CampaignDisplayedList.Add(campaign_schedule_id);
        }
    }

    /// <summary>
    /// ActiveTimeOutの期間外となったキャンペーンを削除する
    /// </summary>
    static public void RemoveCampaignOutOfPeriod()
    {
        var ids = Data.m_CampaignDisplayedList;
        // Ids whose schedule CampaignSchedulesDataManager can't find are kept; only schedules
        // found and outside their time window are selected. ToList collects them first, so that
        // removal does not change the list while it is being enumerated.
        var list = ids.Where(dto =>
        {
            var data = CampaignSchedulesDataManager.Get(dto);
            if (data == null)
                return false;

            if (GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at) == false)
                return true;

            return false;
        }).ToList();

        // Saves only when at least one id was removed.
        if(0 < list.Count)
        {
            //list分をリストから削除
            foreach(var id in list)
            {
                ids.Remove(id);
            }

            Save();
        }
    }
}
