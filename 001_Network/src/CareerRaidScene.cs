using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DataBase;
using MiniJSON;
using UnityEngine.UI;
using System;
using Network;
using GameDataEnum;

/// <summary>
/// シーンクラス
/// </summary>
public class CareerRaidScene : SceneBaseInMenuCommon
{
    [JsonSerializable]
    public class WIN_COUNT_AWARD_ITEMS {
        public int win_count;
        public int target_type;
        public int target_value;
        public int cnt;
    }
    [JsonSerializable]
    public class LEVEL_COUNT_AWARD_ITEMS {
        public int level_count;
        public int target_type;
        public int target_value;
        public int cnt;
    }

    /// <summary>
    /// 入場可能状態
    /// </summary>
    public enum ReadyState
    {
        /// <summary>何もしてない状態</summary>
        IDLE               = 0,
        CHECK_REMAINING_TIME_EVENT_ZERO = 1,
        ALREADY_PAST       = 2,
        /// <summary>コスト確認</summary>
        CHECK_COST,
        /// <summary>イベント試合の制限時間確認</summary>
        CHECK_REMAINING_TIME_EVENT,
        /// <summary>イベント試合戦まで終了の警告</summary>
        END_SOON_EVENT,
        /// <summary>レイド試合の制限時間確認</summary>
        CHECK_REMAINING_TIME_RAID,
        /// <summary>レイド試合の終了まで終了の警告</summary>
        END_SOON_RAID,
        /// <summary>試合可能</summary>
        SUCCESS,
        /// <summary>アイテム使用確認</summary>
        TRY_USE_ITEM,
        /// <summary>アイテム使用の結果待ち</summary>
        TRY_USE_ITEM_WAIT,

        FAILED,

        GO_TO_NEXT,
        END_OF_SCENE,

        GO_BACK,
        NUM,
    }

    /// <summary>タイトル用表示テキスト</summary>
    public Text eTitleText;
    /// <summary>敵クラブのエンブレム</summary>
    public RawImage eRaidPlayerIcon;
    /// <summary>敵クラブのタイトル</summary>
    public Text eRaidTitleText;
    /// <summary>ミッションのタイトル</summary>
    public Text eMissionTitleText;
    /// <summary>ミッションのテキスト</summary>
    public Text eMissionText;
    public Text eMissionTextNum;
    public Text eMissionItem;
    /// <summary>ミッション一覧のテキスト</summary>
    public Text eMissionListText;
    /// <summary>リタイヤボタンのテキスト</summary>
    public Text eGiveUpText;
    /// <summary>試合へ進むボタンのテキスト</summary>
    public Text eNextText;
    /// <summary>メンバー変更ボタンのテキスト</summary>
    public Text eStartersText;
    /// <summary>報酬のタイトルテキスト</summary>
    public Text eAwardTitleText;
    /// <summary>敵クラブのレイドボス</summary>
    public RaidBossPlayer eRaidModel;
    /// <summary>敵クラブのレイドボスのダミー</summary>
    public GameObject eRaidModelDummy;
    /// <summary>敵クラブのアニメーションコントローラー</summary>
    public string  e_AnimationName;
    public Animator e_Animator;
    /// <summary>敵クラブのタイトルのテキスト</summary>
    public Text eRightTitle;
    /// <summary>敵クラブの挑戦レベル</summary>
    public Text eRaidLevelText;
    /// <summary>試合へ進むボタン上の残り時間</summary>
    public RemainingTime e_RemainTime;
    /// <summary>消費するマッチポイントの量</summary>
    public Text eCostText;
    /// <summary>試合へ進むボタン上の残り時間の更新時間</summary>
    float m_updateTime;
    public GameObject eTheGame;
    bool m_isLocalLoad = false;
    /// <summary>ミッションの環境報酬</summary>
    public AwardIcon[] ePrizeIcon = new AwardIcon[5];

    private TutorialStep m_tutorialStep = TutorialStep.NONE;
    private float m_tutorialWait = 0f;

    public GameObject ePrizePanel;
    public GameObject eGameInfoButton;
    private Button m_gameInfoButton;

    public GameObject eTutorialTimeFocus;
    public GameObject eTutorialPrizeFocus;
    public GameObject eTutorialRaidAwardButtonFocus;

    private enum TutorialStep {
        NONE,
        MESSAGE_01,
        TIME_WAIT,
        MESSAGE_02,
        PRIZE_WAIT,
        MESSAGE_03,
        PRIZE_BUTTON_WAIT,
        MESSAGE_04,
    }


    DateTime m_endAt = new DateTime();
    ReadyState m_readyState;
    static int s_matchPointCost = 0;
    TimeSpan m_remainingTimeEvent;
    TimeSpan m_remainingTimeRaid;
    TimeSpan m_needTime = new TimeSpan(0, 10, 0);

    string m_remainingTimeEndSoonMsgEvent = "MSG_MATCH_BEFORE_D_JUSTBEFORE_01";
    string m_remainingTimeEndSoonMsgRaid = "MSG_MATCH_BEFORE_D_JUSTBEFORE_02";
    string m_remainingTimeZeroMsg         = "MSG_MATCH_BEFORE_D_JUSTBEFORE_04";

    /// <summary>
    /// 起動時エントリポイント
    /// </summary>
    void OnEnable()
    {
    }

    /// <summary>
    /// 初回エントリポイント
    /// </summary>
    void Awake()
    {
        SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.CAREER_RAID, this);
        ActivateScene(false);
        eRaidModel.gameObject.SetActive(true);
        eRaidModelDummy.SetActive(false);
    }

		/// <summary>
    /// フレーム始め更新
    /// </summary>
	protected override void init()
    {
        base.init();

        Sound.Play( Sound.BGM.ID_007, true);
        CareerDataManager.Instance.ParamLoad();

        MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);
        MenuCommon.Instance.SetOnButtonClickReturnCallback(MenuCommon.Instance.DefaultOnButtonClickReturn);
        setParam();

        // フラグを初期化
        m_readyState = ReadyState.IDLE;

        //数値データのセットはこの後
        eTitleText.text = TextDataManager.Change("MSG_MATCH_BEFORE_T_MATCHCLASS_02");
        eRaidTitleText.text = TextDataManager.Change("MSG_MATCH_BEFORE_ENEMY_TEAM_HEADLINE");
        eMissionTitleText.text = TextDataManager.Change("MSG_MATCH_BEFORE_T_AWARD_TITLE");
        eAwardTitleText.text = TextDataManager.Change("MSG_MATCH_BEFORE_T_PRIZE_01");
        eMissionListText.text = TextDataManager.Change("MSG_MATCH_BEFORE_B_MATCH_DETAIL");
        eGiveUpText.text = TextDataManager.Change("MSG_MATCH_BEFORE_B_RETIRE");
        eNextText.text = TextDataManager.Change("MSG_MATCH_BEFORE_B_PREPARE");
        eStartersText.text = TextDataManager.Change("MSG_MATCH_BEFORE_B_FORMATION");

        if (WebViewUrlDataManager.Count == 0)
        {
            // URLデータがローカルデータに存在しない場合はリソースからロードする
            WebViewUrlDataManager.Instance.Load();
            m_isLocalLoad = true;
        }

        // フラグ取得
        bool bCheck = SaveDataManager.Data.m_TutorialEventData.GetFirstFlag("raid_guide_end");
        if (!bCheck)
        {
            // イベント・レイド案内終了フラグを設定
            m_tutorialStep = TutorialStep.MESSAGE_01;
            openSecretary01();
        }

        // Animationをセット
        if( !string.IsNullOrEmpty(CareerDataManager.ASSET_BUNDLE_PATH) &&
            !string.IsNullOrEmpty(e_AnimationName) ){
            AssetBundle temp_bundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal( CareerDataManager.ASSET_BUNDLE_PATH );
            if( temp_bundle != null ){
                RuntimeAnimatorController controller  = temp_bundle.LoadAsset( e_AnimationName, typeof(RuntimeAnimatorController) ) as RuntimeAnimatorController;
                if( controller != null && e_Animator != null ){
                    e_Animator.runtimeAnimatorController = controller;                    
                    e_Animator.Rebind();
                }
            }
        }
    }

    protected override void exit()
    {
        base.exit();
        MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER);

        if (WebViewUrlDataManager.IsExistInstance && m_isLocalLoad)
        {
            WebViewUrlDataManager.Instance.Reset();
            m_isLocalLoad = false;
        }
    }

    void setAwardData()
    {
        CareerDataManager.Instance.mDropAwardItemList.Clear();

        //ドロップアイテムは、エリアバトルのデータから持ってくる
        int raid_id = CareerDataManager.Instance.GetLeagueRaidId();
        CareerRaidsData raid_data = CareerRaidsDataManager.Get(raid_id);

        eRaidModel.Init(raid_data);

        string json_str = raid_data.drop_award_items;

        if (json_str != null)
        {
            IList json_object = (IList)Json.Deserialize(json_str); ;

            if (json_object != null)
            {
                foreach (IDictionary json_item in json_object)
                {
                    if (json_item == null)
                    {
                        return;
                    }
                    AwardItem data;
                    if (!JsonHelper.FromJson<AwardItem>(json_item, out data))
                    {
                        return;
                    }

                    //植え替えのデータは、植え替えて表示する
                    AwardItem subs_item = GameCommonManager.GetSubsutituteAwardItem(data);

                    CareerDataManager.Instance.mDropAwardItemList.Add(subs_item);
                }
            }
        }
    }

    /// <summary>
    /// 必要なパラメータをセットする
    /// </summary>
    void setParam()
    {
        if (CareerRaidsDataManager.Count == 0)
        {
            CareerRaidsDataManager.Instance.Load(-1);
        }

        setAwardData();

        this.SetRaidBossStatus();
        this.SetGameStatus();
    }

		/// <summary>
    /// フレーム更新
    /// </summary>
	void Update()
    {

        updateTutorial();

        updateTime(false);

        updateState();

        BackButtonManager.Instance.BackButtonProc(this.gameObject);

#if UNITY_ANDROID
        // Android戻るボタン対応
        if(DialogManager.mInstance.IsExistBaseDialog == false && !MenuCommon.Instance.IsSwipe()){
            // 戻るボタンでホームへ
            GameObject go_obj = GameObject.Find("ButtonReturn");
            if( go_obj != null ){
                MenuCommon.ToggleGroup toggle_gr = go_obj.GetComponent<MenuCommon.ToggleGroup>();
                if( toggle_gr == null ){
                    print("ToggleGroup cannot be found on ButtonReturn.");
                }else{
                    if( Input.GetKeyUp(KeyCode.Escape) == true ){
                        toggle_gr.OnClickReturnButon();
                    }
                }
            }
        }
#endif
    }

    void updateState()
    {
        switch (m_readyState)
        {

            case ReadyState.IDLE: //待ち
                ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);
                break;
            case ReadyState.CHECK_REMAINING_TIME_EVENT_ZERO:
                if (MatchScene.IsTimeRemaining(m_remainingTimeEvent) == false &&
                    MatchScene.IsTimeRemaining(m_remainingTimeRaid) == true)
                {
                    m_readyState = ReadyState.ALREADY_PAST;
                }else
                {
                    m_readyState = ReadyState.CHECK_COST;
                }
                break;
            case ReadyState.ALREADY_PAST:
                string title = StringUtility.Format(TextDataManager.Change(m_remainingTimeZeroMsg));
                DialogManager.mInstance.CallAppliDialogBase(title, BaseDialog.ButtonType.Ok,
                    (Dialog dialog, int result) => { return; }, true);
                m_readyState = ReadyState.GO_BACK;
                break;
            case ReadyState.CHECK_COST: //マッチポイントの確認
                 UserData userData = GameStateManager.mUserData.mValue;
                //（スターター決定で値が参照できてないときがあるため暫定対応）
                if (userData != null && userData.match_point >= s_matchPointCost)
                {
                    m_readyState = ReadyState.CHECK_REMAINING_TIME_EVENT; //マッチポイントが足りてる
                }else
                {
                     m_readyState = ReadyState.TRY_USE_ITEM;      //マッチポイント不足
                }
                break;
            case ReadyState.CHECK_REMAINING_TIME_EVENT: //イベントの試合の残り時間確認
                if (MatchScene.IsTimeRemainingEnough(m_remainingTimeEvent, m_needTime) == false)
                {
                    m_readyState = ReadyState.END_SOON_EVENT; //イベントの試合対戦できない
                }
                else
                {
                    m_readyState = ReadyState.SUCCESS;              //イベントの試合対戦できる
                }
                break;
            case ReadyState.END_SOON_EVENT: //イベントの試合進行不可メッセージ
                DialogManager.mInstance.CallAppliDialogBase(StringUtility.Format(TextDataManager.Change(m_remainingTimeEndSoonMsgEvent)), BaseDialog.ButtonType.YesNo,
                    (Dialog dialog, int result) => {
                        m_readyState = (result == 1) ? ReadyState.GO_TO_NEXT : ReadyState.IDLE; }, true);
                m_readyState = ReadyState.IDLE;
                break;
            case ReadyState.CHECK_REMAINING_TIME_RAID: //前半戦の試合の残り時間確認
                if (MatchScene.IsTimeRemainingEnough(m_remainingTimeRaid, m_needTime) == false &&
                    MatchScene.IsTimeRemainingEnough(m_remainingTimeRaid, TimeSpan.Zero))
                {
                    m_readyState = ReadyState.END_SOON_RAID; //前半戦対戦できない
                }
                else
                {
                    m_readyState = ReadyState.SUCCESS;              //前半戦対戦できる
                }
                break;
            case ReadyState.END_SOON_RAID: //レイドの試合進行不可メッセージ
                DialogManager.mInstance.CallAppliDialogBase(StringUtility.Format(TextDataManager.Change(m_remainingTimeEndSoonMsgRaid)), BaseDialog.ButtonType.YesNo,
                    (Dialog dialog, int result) => {
                        m_readyState = (result == 1) ? ReadyState.GO_TO_NEXT : ReadyState.IDLE; }, true);
                m_readyState = ReadyState.IDLE;
                break;
            case ReadyState.TRY_USE_ITEM: //マッチポイントを使用する？の確認
                    ItemManager.mInstance.ItemUseCategory(ItemCategoryId.FOR_MATCH, 
                                                          (bool flg) => {this.m_readyState = flg ? ReadyState.CHECK_COST : ReadyState.FAILED; });
                m_readyState = ReadyState.TRY_USE_ITEM_WAIT;
                break;
            case ReadyState.TRY_USE_ITEM_WAIT:
                break;
            case ReadyState.SUCCESS: //成功
                m_readyState = ReadyState.GO_TO_NEXT;
                break;
            case ReadyState.FAILED: //失敗
                m_readyState = ReadyState.IDLE;
                break;
            case ReadyState.GO_TO_NEXT: //正式対戦に進む
                new Network.MessageGetCareerRaidMatchOpponent(callbackMessage, CareerDataManager.Instance.GetLeagueRaidId()).Send();
                m_readyState = ReadyState.END_OF_SCENE;
                break;
            case ReadyState.END_OF_SCENE:
                break;
            case ReadyState.GO_BACK:
                if (!DialogManager.mInstance.IsExistBaseDialog)
                {
                    CareerDataManager.Instance.mIsLeagueClear = true;
                    CareerDataManager.Instance.mIsEventLeagueTimeUp = true;
                    int raid_id = CareerDataManager.Instance.GetLeagueRaidId();
                    new Network.MessageRetireRaid(callbackMessageFromEventEnd, raid_id).Send();
                    m_readyState = ReadyState.END_OF_SCENE;
                }
                break;
            default:
                break;
        }
    }

    public void OnButtonClickGiveUp()
    {
        if (m_readyState <= ReadyState.IDLE)
        {
            Sound.PlayDecideSE();

            int raid_id = CareerDataManager.Instance.GetLeagueRaidId();
            CareerRaidsData raid_data = CareerRaidsDataManager.Get(raid_id);
            string msg = "MSG_RAID_D_RETIRE";
            msg = TextDataManager.Change(msg);
            msg = StringUtility.Format(msg, raid_data.club_name);
            DialogManager.mInstance.CallAppliDialogBase(msg, BaseDialog.ButtonType.YesNoClose, 
                (Dialog dialog, int result) => {
                    if (result == 1)
                    {
                        new Network.MessageRetireRaid(callbackMessage, raid_id).Send();
                    }
                }, true);
        }
    }

    public void retireMessageDialog()
    {
        string msg = "MSG_MATCH_BEFORE_D_RETIRE_02";
        msg = TextDataManager.Change(msg);
        DialogManager.mInstance.CallAppliDialogBase(msg,
                BaseDialog.ButtonType.OkClose, (Dialog dialog, int result) => 
                { CareerDataManager.Instance.GotoCareerScene(); }, true);
    }


    public void OnButtonClickGetReady()
    {
        if (m_readyState <= ReadyState.IDLE
            && !DialogManager.mInstance.IsExistDialogAll
            && !ChatWindow.IsChatOpen()
            && !ChatWindow.IsChatOpenRequest
            && ButtonExclusiveControl.GetInstance().Lock(ButtonExclusiveControl.Layer.Global))
        {
            Sound.PlayDecideSE();
            m_readyState = ReadyState.CHECK_REMAINING_TIME_EVENT_ZERO;
        }
    }
    
    static void initTheGame(TheGame game, int raid_id)
    {
        CareerRaidsData raid_data = CareerRaidsDataManager.Get(raid_id);

        game.matchType = TheGame.MatchType.CareerRaidMatch;
        if (raid_data != null)
        {
            game.stadiumID = raid_data.stadium_type;
        }else
        {
            game.stadiumID = GameConstantDataManager.Get("DEFAULT_STADIUM_ID").intValue;
        }
        game.mIsYaocho = false;
        game.is2ndHalf = false;
    }
    
    public void OnButtonClickRaidStatus()
    {
        if (m_readyState <= ReadyState.IDLE)
        {
            if (GameConstantDataManager.Get("URL_WEBVIEW_TYPE_RAID_AWARD") != null)
            {
                // 最終報酬ダイアログのURLを取得
                WebViewUrlData urlData = WebViewUrlDataManager.GetUrlFromUrlType(GameStateManager.mUserData.mValue.division_id,
                    GameStateManager.mUserRegionGroup,
                    (int)GameConstantDataManager.Get("URL_WEBVIEW_TYPE_RAID_AWARD").intValue, true);
                if (urlData != null)
                {
                    int raid_id = CareerDataManager.Instance.GetLeagueRaidId();

                    string url = urlData.GetURL(raid_id);
                    // WebViewダイアログを開く
                    DialogManager.mInstance.CallWebViewDialog(WebViewDialog.ButtonType.Close,
                        TextDataManager.Change("MSG_WEBCOMMON_T_TITLE_AWARDINFO"),
                        string.Empty,
                        url,
                        false,
                        (Dialog dialog, int result) => { });
                }
            }

            Sound.PlayDecideSE();
        }
    }

    public void OnButtonClickAwardPanel(int id)
    {
        if (m_readyState <= ReadyState.IDLE)
        {
            if (id < 0 || id >= ePrizeIcon.Length)
            {
                return;
            }
            ePrizeIcon[id].OnButtonClick();

            Sound.PlayDecideSE();
        }
    }

    public void OnButtonClickStarters()
    {
        if (m_readyState <= ReadyState.IDLE)
        {
            Sound.PlayDecideSE();
            SceneChanger.Instance.SceneChange(SceneChanger.SceneName.FORMATION);
        }
    }

    public void SetRaidBossStatus()
    {
        int raid_id = CareerDataManager.Instance.GetLeagueRaidId();
        CareerRaidsData raid_data = CareerRaidsDataManager.Get(raid_id);

        if (raid_data != null){
            eRightTitle.text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_BEFORE_T_EXPLAIN_03_NAME"), raid_data.club_name);
            string lvText = CareerDataManager.Instance.GetCareerRaidLevel().ToString();
            eRaidLevelText.text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_BEFORE_T_EXPLAIN_03"), lvText);

            // レイドボス生成
            eRaidModel.Init(raid_data);

            m_updateTime = 0.0f;
            updateTime();

            s_matchPointCost = CareerDataManager.Instance.m_MatchPointCost;
            eCostText.text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_BEFORE_B_MATCH_POINT"), s_matchPointCost.ToString());

            // 相手のエンブレムを設定する
            GameCommonManager.SetEmblemItemImage(eRaidPlayerIcon.gameObject, raid_data.emblem_item_id);
        }
    }

    void updateTime(bool is_remaining_time = true)
    {
        m_updateTime -= Time.unscaledDeltaTime;
        if (m_updateTime > 0.0f)
        {
            return;
        }

        m_updateTime = 1.0f;

        //残り時間を取得
        DateTime start_time = GameStateManager.GetCurrentTime();
        TimeSpan event_time;
        DateTime end_time = GameStateManager.GetCurrentTime();
        if (CareerDataManager.Instance.GetRaidLimitTime(out event_time))
        {
            end_time = start_time.Add(event_time);
            TimeSpan remaining_time = end_time - start_time;
            if (end_time < start_time)
            {
                remaining_time = new TimeSpan(0);
            }
            m_remainingTimeEvent = remaining_time;
        }
        else
        {
            m_remainingTimeEvent = new TimeSpan(0);
        }

        DateTime raid_end_at = GameStateManager.GetCurrentTime();
        if (DateTime.TryParse(CareerDataManager.Instance.GetCareerRaidEndAt(), out m_endAt))
        {
            raid_end_at = m_endAt;
            TimeSpan remaining_time = m_endAt - start_time;
            m_remainingTimeRaid = remaining_time;
        }
        
        if (is_remaining_time)
        {
            e_RemainTime.SetType(RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.MINUTE_1);
            e_RemainTime.SetTimer(m_remainingTimeRaid, true);
        }
    }

    public void SetGameStatus(){
        // 環境報酬
        for( int i = 0; i < ePrizeIcon.Length; i++ ){
            if (i >= CareerDataManager.Instance.mDropAwardItemList.Count)
            {
                ePrizeIcon[i].gameObject.SetActive(false);
            }
            else
            {
                AwardItem item = CareerDataManager.Instance.mDropAwardItemList[i];
                ePrizeIcon[i].gameObject.SetActive(true);
                ePrizeIcon[i].SetParam(item);

                bool bDrop = false;
                if( CareerDataManager.Instance.IsRaidDropItem(i) )
                {
                    bDrop = true;
                }

                if( bDrop ){
                    ePrizeIcon[ i ].SetColor( 1, 1, 1, 1 );
                }
                else
                {
                    ePrizeIcon[ i ].SetColor( 0.5f, 0.5f, 0.5f, 1 );
                }
            }
        }

        int win = CareerDataManager.Instance.mCareerStatusResponse.mChallengeRaid.win;
        int raid_id = CareerDataManager.Instance.GetLeagueRaidId();

        CareerRaidsData raid_data = CareerRaidsDataManager.Get(raid_id);

        int remainCount = 0;
        IList json_object = null;
        bool isWin = false;
        bool isResult = false;
        int num = 0;
        int count = 0;
        int targetValue = 0;
        int itemNum = 0;

        // 達成数報酬
        if (raid_data.win_count_award_items != null)
        {
            json_object = (IList)Json.Deserialize(raid_data.win_count_award_items);
            WIN_COUNT_AWARD_ITEMS aw_item = null;
            if (json_object != null)
            {
                foreach (IDictionary json_item in json_object) {
                    if (json_item == null) {
                        continue;
                    }
                    WIN_COUNT_AWARD_ITEMS data;
                    if (!JsonHelper.FromJson<WIN_COUNT_AWARD_ITEMS>(json_item, out data)) {
                        continue;
                    }
                    if (aw_item == null)
                    {
                        aw_item = data;
                    }
                    else if (data.win_count > win)
                    {
                        // 現在指している値より現在以下の存在し値が大きい物を対象にしていく
                        if (aw_item.win_count > data.win_count || aw_item.win_count <= win)
                        {
                            // データの差し替え
                            aw_item = data;
                        }
                    }
                }
                if (aw_item != null)
                {
                    num = aw_item.win_count;
                    count = aw_item.target_type;
                    targetValue = aw_item.target_value;
                    itemNum = aw_item.cnt;
                    remainCount = aw_item.win_count - win;
                }
            }
            isWin = true;

        } else if (raid_data.level_count_award_items != null )
        {
            json_object = (IList)Json.Deserialize(raid_data.level_count_award_items);
            LEVEL_COUNT_AWARD_ITEMS aw_item = null;
            if (json_object != null)
            {
                foreach (IDictionary json_item in json_object)
                {
                    if (json_item == null)
                    {
                        continue;
                    }
                    LEVEL_COUNT_AWARD_ITEMS data;
                    if (!JsonHelper.FromJson<LEVEL_COUNT_AWARD_ITEMS>(json_item, out data))
                    {
                        continue;
                    }
                    // クリア判定
                    if (data.level_count >= CareerDataManager.Instance.mCareerStatusResponse.mChallengeRaid.raid_level)
                    {
                        if (aw_item == null)
                        {
                             aw_item = data;
                        }
                        else if (aw_item.level_count > data.level_count)
                        {
                            // レイド強さの近く{以上}且つ現在指している値より値が小さい物を対象にしていく                        
                            aw_item = data;
                        }
                    }
                }
                if (aw_item != null)
                {
                    num = aw_item.level_count;
                    count = aw_item.target_type;
                    targetValue = aw_item.target_value;
                    itemNum = aw_item.cnt;
                    remainCount = aw_item.level_count;
                }
            }
        }

        if (json_object != null && num > win) {

            string textMsg = string.Empty;
            if (!isWin) {
                textMsg = StringUtility.Format(TextDataManager.Change("MSG_MATCH_BEFORE_T_AWARD_NUM_01"), remainCount);
            } else {
                textMsg = StringUtility.Format(TextDataManager.Change("MSG_MATCH_BEFORE_T_AWARD"), remainCount);
            }
            eMissionText.text = textMsg;
            eMissionTextNum.text = string.Empty;

            var itemCategory = count;
            var itemID = targetValue;

            var substituteID = GameCommonManager.GetSubsutituteID(itemCategory, itemID);
            var itemName = string.Empty;
            if (itemCategory == (int)ItemCategoryId.ITEM ) {
                var itemData = ItemDataManager.Get(substituteID);
                if (itemData != null) {
                    itemName = itemData.name;
                }
                itemName = StringUtility.Format(TextDataManager.Change("MSG_MATCH_BEFORE_T_AWARD_KIND"), itemName);
                itemName += StringUtility.Format(TextDataManager.Change("MSG_MATCH_BEFORE_T_AWARD_GET_NUM"), itemNum);
            } else {
                var footballerData = PcFootballerDataManager.Get(substituteID);
                if (footballerData != null) {
                    itemName = footballerData.name;
                }
                itemName = StringUtility.Format(TextDataManager.Change("MSG_MATCH_BEFORE_T_AWARD_KIND"), itemName);
            }
            eMissionItem.text = itemName;
            
            isResult = true;
        }

        if (isResult == false)
        {
            eMissionText.text = TextDataManager.Change("MSG_MATCH_BEFORE_T_AWARD_COMPLETE");
            eMissionTextNum.text = string.Empty;
            eMissionItem.text = TextDataManager.Change("MSG_COMMON_T_HYPHEN");
        }
    }

    bool callbackMessageFromEventEnd(Core.NetworkMessage message)
    {
        bool is_success = false;
        switch (message.Api)
        {
            //期間切れの場合はエリア情報の再取得を行う
            case Common.ApiType.RetireRaid:
                MessageRetireRaid retire_msg = (MessageRetireRaid)message;
                if (retire_msg.IsSuccess)
                {
                    CareerDataManager.Instance.SetCareerStatusResonse(
                        retire_msg.mCurrentNormalAreaId, retire_msg.mCurrentEventAreaId,
                        retire_msg.mOpenNormalAreas, retire_msg.mOpenEventAreas,
                        null);
                    CareerDataManager.Instance.GotoCareerScene();
                    is_success = true;
                }
                else
                {
                    switch (retire_msg.Status)
                    {
                        case Network.StatusCode.CAREER_RAID_EXPIRED:
                        case Network.StatusCode.CAREER_RAID_STAY_TIME_OVER:
                        case Network.StatusCode.CAREER_EVENT_AREA_EXPIRED:
                            new MessageGetCareerStats(this.callbackMessageFromEventEnd, null).Send();
                            is_success = true;
                            break;
                    }
                }
                break;
            case Common.ApiType.GetCareerStats:
                MessageGetCareerStats stats_msg = (MessageGetCareerStats)message;
                if (stats_msg.IsSuccess)
                {
                    CareerDataManager.Instance.SetCareerStatusResonse(
                        stats_msg.mCurrentNormalAreaId, stats_msg.mCurrentEventAreaId,
                        stats_msg.mOpenNormalAreas, stats_msg.mOpenEventAreas,
                        null);
                    CareerDataManager.Instance.GotoCareerScene();
                    is_success = true;
                }
                break;
        }
        return is_success;
    }

    bool callbackMessage(Core.NetworkMessage message)
    {
        bool is_success = false;
        switch( message.Api ){
            case Common.ApiType.RetireRaid:
                MessageRetireRaid retire_msg = (MessageRetireRaid)message;
                if( retire_msg.IsSuccess ) {
                    CareerDataManager.Instance.SetCareerStatusResonse(
                        retire_msg.mCurrentNormalAreaId, retire_msg.mCurrentEventAreaId,
                        retire_msg.mOpenNormalAreas, retire_msg.mOpenEventAreas,
                        null);
                    retireMessageDialog();
                    is_success = true;
                }
                break;
            case Common.ApiType.GetCareerRaidMatchOpponent:
                MessageGetCareerRaidMatchOpponent raid_msg = (MessageGetCareerRaidMatchOpponent)message;
                if( raid_msg.IsSuccess ){
                    int raid_id = CareerDataManager.Instance.GetLeagueRaidId();
                    CareerDataManager.Instance.SetRaidClubStatus(raid_msg.mClubPower,
                                                       raid_msg.mSkill1Level,
                                                       raid_msg.mSkill2Level,
                                                       raid_msg.mSkill3Level,
                                                       raid_msg.mSetplaySkillLevel);
                    CareerDataManager.Instance.SetOpponentDataRaid(raid_msg.mUserTeam, raid_id, raid_msg.mTransactionKey);
                    GameStateManager.mGameMode = GameStateManager.GameMode.Career;
                    GameStateManager.mIsCareerMatchType = GameStateManager.CareerMatchType.Raid;
                    GameObject obj = Instantiate(eTheGame, Vector3.zero, Quaternion.identity) as GameObject;
                    TheGame game = obj.GetComponent<TheGame>();
                    initTheGame(game, raid_id);

                    createCareerOpponentTeam();
                    MatchSceneData.GetInstance().m_OpponentOtherUser = null;

                    SceneChanger.Instance.SceneChange(SceneChanger.SceneName.FORMATION);
                    is_success = true;
                }else if (raid_msg.Status == StatusCode.CAREER_RAID_EXPIRED || raid_msg.Status == StatusCode.CAREER_RAID_STAY_TIME_OVER){
                    stayTimeOverDialog();
                    is_success = true;
                }

                break;
        }

        return is_success;
    }

    /// <summary>
    /// 対戦相手を作成する
    /// </summary>
    private void createCareerOpponentTeam(){
        CareerDataManager cm = CareerDataManager.Instance;

        MatchData.OpponentEmblemId = cm.mEmblemNo;
        MatchData.OpponentDivisionId = 0;

        OfficialGameNpcClubId npcData = CareerDataManager.Instance.GetNpcClubStatus();

        if (npcData != null)
        {
            NpcParamCorrection.NpcParamCorrectionData param_data = new NpcParamCorrection.NpcParamCorrectionData();
            param_data.ClubPower = npcData.club_power;
            int[] footballer_id = new int[10]{
                (int)cm.mOpponentData.user_team.user_footballer_id1,
                (int)cm.mOpponentData.user_team.user_footballer_id2,
                (int)cm.mOpponentData.user_team.user_footballer_id3,
                (int)cm.mOpponentData.user_team.user_footballer_id4,
                (int)cm.mOpponentData.user_team.user_footballer_id5,
                (int)cm.mOpponentData.user_team.user_footballer_id6,
                (int)cm.mOpponentData.user_team.user_footballer_id7,
                (int)cm.mOpponentData.user_team.user_footballer_id8,
                (int)cm.mOpponentData.user_team.user_footballer_id9,
                (int)cm.mOpponentData.user_team.user_footballer_id10};
            int team_power = 0;
            for (int i = 0; i < cm.mOpponentData.user_footballers.Length; i++)
            {
                team_power += cm.mOpponentData.user_footballers[i].GetTotal();
            }
            param_data.TeamPower = team_power;
            param_data.FootballerID = footballer_id;
            param_data.FootballerIDKeeper = (int)cm.mOpponentData.user_team.user_footballer_id_keeper;
            param_data.Skill1Level = npcData.skill1_level;
            param_data.Skill2Level = npcData.skill2_level;
            param_data.Skill3Level = npcData.skill3_level;
            param_data.SetplaySkillLevel = npcData.setplay_skill_level;
            NpcParamCorrection corr = new NpcParamCorrection();
            corr.SetNpcParamCorrection(ref param_data, cm.mOpponentData.user_team.formation_id);
            NpcParamCorrection.FieldPlayerCorrectionParam[] param = param_data.FieldPlayerParam;
            NpcParamCorrection.GoalkeeperCorrectionParam gk_param = param_data.GoalkeeperParam;
            for (int i = 0; i < cm.mOpponentData.user_footballers.Length; i++)
            {
                cm.mOpponentData.user_footballers[i].SetNpcSkillLevel(param_data);

                //計算した数値をフットバルサーに当てはめる
                if (cm.mOpponentData.user_footballers[i].commonData.position_id == Player.category.GK)
                {
                    int[] c_param = gk_param.Param;
                    cm.mOpponentData.user_footballers[i].dynamicData.toughness += c_param[0];
                    cm.mOpponentData.user_footballers[i].dynamicData.saving += c_param[1];
                    cm.mOpponentData.user_footballers[i].dynamicData.jump += c_param[2];
                    cm.mOpponentData.user_footballers[i].dynamicData.positioning += c_param[3];
                    cm.mOpponentData.user_footballers[i].dynamicData.reaction += c_param[4];
                    cm.mOpponentData.user_footballers[i].dynamicData.coarching += c_param[5];
                }
                else
                {
                    for (int j = 0; j < 10; j++)
                    {
                        if (footballer_id[j] == cm.mOpponentData.user_footballers[i].footballer_id)
                        {
                            int[] c_param = param[j].Param;
                            cm.mOpponentData.user_footballers[i].dynamicData.finish += c_param[0];
                            cm.mOpponentData.user_footballers[i].dynamicData.heading += c_param[1];
                            cm.mOpponentData.user_footballers[i].dynamicData.control += c_param[2];
                            cm.mOpponentData.user_footballers[i].dynamicData.assist += c_param[3];
                            cm.mOpponentData.user_footballers[i].dynamicData.vision += c_param[4];
                            cm.mOpponentData.user_footballers[i].dynamicData.defense += c_param[5];
                            cm.mOpponentData.user_footballers[i].dynamicData.tackle += c_param[6];
                            cm.mOpponentData.user_footballers[i].dynamicData.kick_power += c_param[7];
                            cm.mOpponentData.user_footballers[i].dynamicData.kick_accuracy += c_param[8];
                            cm.mOpponentData.user_footballers[i].dynamicData.speed += c_param[9];
                            cm.mOpponentData.user_footballers[i].dynamicData.toughness += c_param[10];
                            cm.mOpponentData.user_footballers[i].dynamicData.stamina += c_param[11];
                            break;
                        }
                    }
                }
            }
        }

        Team e_team = TeamManager.InstantiateOpposingTeam(cm.mOpponentData, cm.mOpponentType);
        //チームデータがNPCならソースオブジェクトを登録
        if (cm.mOpponentType == OpponentType.NPC)
        {
            e_team.mNpcTeamSource = cm.mNpcOpponent;
        }
    }

    private void updateTutorial() {
        switch (m_tutorialStep) {
            case TutorialStep.MESSAGE_01:
                //何もしない
                break;
            case TutorialStep.TIME_WAIT:
                m_tutorialWait -= Time.deltaTime;
                if (m_tutorialWait <= 0.0f) {
                    m_tutorialStep = TutorialStep.MESSAGE_02;
                    TutorialManager.GetInstance().EndMask();
                    openSecretary02();
                }
                break;
            case TutorialStep.MESSAGE_02:
                //何もしない
                break;
            case TutorialStep.PRIZE_WAIT:
                m_tutorialWait -= Time.deltaTime;
                if (m_tutorialWait <= 0.0f) {
                    m_tutorialStep = TutorialStep.MESSAGE_03;
                    TutorialManager.GetInstance().EndButton();
                    openSecretary03();
                }
                break;
            case TutorialStep.MESSAGE_03:
                //何もしない
                break;
            case TutorialStep.PRIZE_BUTTON_WAIT:
                m_tutorialWait -= Time.deltaTime;
                if (m_tutorialWait <= 0.0f) {
                    m_tutorialStep = TutorialStep.MESSAGE_04;
                    TutorialManager.GetInstance().EndButton();
                    openSecretary04();
                    if (m_gameInfoButton != null) {
                        // クリック可能にする
                        m_gameInfoButton.enabled = true;
                    }
                }
                break;
            case TutorialStep.MESSAGE_04:
                //何もしない
                break;
            default:
                break;
        }
    }

    private void stayTimeOverDialog() {
        string msg = "MSG_RAID_D_RETURN";
        msg = TextDataManager.Change(msg);
        DialogManager.mInstance.CallAppliDialogBase(msg,
                BaseDialog.ButtonType.OkClose, (Dialog dialog, int result) =>
                { new MessageGetCareerStats(this.callbackMessageFromEventEnd, null).Send(); }, true);
    }

    /// <summary>秘書01</summary>
    void openSecretary01() {

        string[] message = {
              "MSG_TUTORIAL_S_SECRETARY73000",
              "MSG_TUTORIAL_S_SECRETARY73001",
            };

        DialogManager.mInstance.CallSecretaryDialogClear(
            TextDataManager.Change("MSG_TOP_S_ADVICE"),
            GameCommonManager.SecretaryMessageConcat(message),
            (Dialog dialog, int result) => {
                TutorialManager.GetInstance().SetMask(eTutorialTimeFocus);
                setTutorialFocusObject(eTutorialTimeFocus,true);
                // 待機時間を設ける
                m_tutorialStep = TutorialStep.TIME_WAIT;
                m_tutorialWait = TutorialManager.FOCUS_TIME;
            },
            false);
    }

    void openSecretary02() {
		string[] message = {
			"MSG_TUTORIAL_S_SECRETARY73002"
		};
        
        DialogManager.mInstance.CallSecretaryDialogClear(
            TextDataManager.Change("MSG_TOP_S_ADVICE"),
			GameCommonManager.SecretaryMessageConcat(message),
            (Dialog dialog, int result) => {
                TutorialManager.GetInstance().SetButton(ePrizePanel,false);
                setTutorialFocusObject(eTutorialPrizeFocus);
                // 待機時間を設ける
                m_tutorialStep = TutorialStep.PRIZE_WAIT;
                m_tutorialWait = TutorialManager.FOCUS_TIME;
            },
            false);
    }

    void openSecretary03() {
		string[] message = {
			"MSG_TUTORIAL_S_SECRETARY73003"
		};

        DialogManager.mInstance.CallSecretaryDialogClear(
             TextDataManager.Change("MSG_TOP_S_ADVICE"),
 			GameCommonManager.SecretaryMessageConcat(message),
            (Dialog dialog, int result) => {
                // クリックを抑制する
                m_gameInfoButton = eGameInfoButton.GetComponent<Button>();
                if (m_gameInfoButton != null) {
                    // クリック不可にする
                    m_gameInfoButton.enabled = false;
                }
                TutorialManager.GetInstance().SetButton(eGameInfoButton,false);
                setTutorialFocusObject(eTutorialRaidAwardButtonFocus);
                // 待機時間を設ける
                m_tutorialStep = TutorialStep.PRIZE_BUTTON_WAIT;
                m_tutorialWait = TutorialManager.FOCUS_TIME;
           },
           false);

    }
    private void openSecretary04() {
		string[] message = {
			"MSG_TUTORIAL_S_SECRETARY73004"
		};

        DialogManager.mInstance.CallSecretaryDialogClear(
           TextDataManager.Change("MSG_TOP_S_ADVICE"),
 			GameCommonManager.SecretaryMessageConcat(message),
           (Dialog dialog, int result) => {
               SaveDataManager.Data.m_TutorialEventData.SetFirstFlag("raid_guide_end");
               m_tutorialStep = TutorialStep.NONE;
           },
           false);
    }

    /// <summary>
    /// フォーカスオブジェクト用のマスクを取得
    /// </summary>
    private void setTutorialFocusObject(GameObject focusObject,bool isSetMask = false) {
        TutorialManager tm = TutorialManager.GetInstance();

        if (tm != null && focusObject != null) {
            if (isSetMask) {
                GameObject outObj = tm.SetMaskObject(focusObject);
                outObj.SetActive(true);
            } else {
                GameObject outObj = tm.CloneObject(focusObject);
                outObj.SetActive(true);
            }
        }
    }
}
