/*
 * Runs the coaching screen. The player picks one owned footballer and up to USE_COACH_ITEM_MAX
 * coach items, the screen totals their cost and experience, and then a use-coach request is sent
 * and a level-up report is shown. Update drives a per-frame state machine held in m_state. UI
 * callbacks only raise m_is_* flags, which the Proc* methods consume to change state. Selected
 * coach item ids sit in m_UseCoachItemList, which is shared by the display, the experience
 * calculation and the request builder. Network replies arrive in callbacks that set flags or state
 * for the next Update, and a master-data mismatch detours through MASTER_CHECK before coaching is
 * retried.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Network;

using System.Linq;
using UnityEngine.UI;
using A;
using TutorialData;

/// <summary>
/// コーチング
/// </summary>
public class CoachingScene : SceneBaseInMenuCommon
{
    /// <summary>
    /// Number of coach slots. It sizes m_UseCoachItemList when the scene object is constructed and
    /// bounds the loops in ProcCoachingResultInit and SelectedCoachDisp. The other loops use the
    /// array's length instead, so both kinds of loop cover the same slots only while this value is
    /// not changed after construction.
    /// </summary>
    public static int USE_COACH_ITEM_MAX = 10;

    /// <summary>
    /// 表示するキャンペーン
    /// </summary>
    public CampaignTelopScroll e_CampaignTelopScroll;
    /// <summary>
    /// Optional label; Start fills it from a text key only when it is assigned.
    /// </summary>
    public Text e_CampaignSceneTitle;

    // タップボタンの配置場所オブジェクト
    public GameObject[] e_TapPoint = new GameObject[(int)TutorialTapCursor.NUM];
    // タップボタンのカーソルオブジェクト
    public GameObject[] e_TapCursor = new GameObject[(int)TutorialTapCursor.NUM];

    /// <summary>
    /// Playerのサーバー送信用ID
    /// </summary>
    public long e_PlayerId;

    // player
    public  TrainingPlayerPanelList e_PlayerList;
    /// <summary>
    /// Detail panel for the chosen footballer. ProcPlayerData polls its GetSelectButton and
    /// GetProfileButton each frame, and it is switched between SetPlayerParams and SetNoPlayer
    /// depending on whether a valid player is selected.
    /// </summary>
    public TrainingPlayerDetail e_DataScript;

    // list
    public CoachingItemList e_CoachList = null;
    /// <summary>
    /// Optional window that receives the player id, total cost and total experience through
    /// CoachExpSet; a null reference just skips that display.
    /// </summary>
    public CoachingExpWindow e_ExpWindow = null;

    // コーチリストタイトル文字
    public Text e_CoachListText;

    // 選択されているコーチ数
    public Text e_CoachNumText;

    // コーチ選択ボタン上の説明文
    public Text e_TapCoachSelect;

    // コーチング開始ボタン
    public LockButton e_LockStartButton;

    // コーチング開始ボタンの文字
    public Text e_LockStartText;

    // list
    GameObject m_CanvasListObj;
    // detail
    GameObject m_CanvasDetailObj;

    // コーチリスト
    GameObject m_CanvasCoachObj;

    // 状態
    private State m_state = State.INIT;

    // 戻る
    private bool m_is_back = false;

    // 開始フラグ
    private bool m_is_start = false;

    // ヘルプ
    private bool m_is_help = false;

    // コーチ設定が押された
    private bool m_is_coach = false;

    // 選手のPick待ち
    private bool m_is_player_select = false;

    // コーチ通常OKボタン
    private bool m_is_coach_ok = false;

    // プロフィル中
    private bool m_is_profile = false;

    // メッセージ表示フラグ
    private bool m_is_maxlevel_dialog = false;

    // コーチング結果メッセージ
    private bool m_is_message_use_coach = false;

    // コーチング結果リクエスト開始
    private bool m_is_request_result_start = false;

    // コーチング結果リクエスト終了
    private bool m_is_request_result_end = false;

    // アイテムリクエスト
    private bool m_is_request_item = false;

    // アイテムリスト取得
    private bool m_is_message_get_user_itemstack = false;


    /// チュートリアルの動作シーケンス
    private TutorialSeq m_tutorialseq = TutorialSeq.NONE;

    // 元の選手ID
    private long m_old_PlayerId;

    // 消費するお金
    private int m_UseCoach_Money;
    /// <summary>
    /// Total footballer experience from all selected coaches after the position bonus, recomputed
    /// from scratch by CalcCoachExp.
    /// </summary>
    private int m_UseCoach_Exp;
    /// <summary>
    /// Set by CalcCoachExp through CalcPlayerMaxLevel when the summed experience would carry the
    /// footballer to its rarity's maximum level; ProcPlayerData then asks for confirmation before
    /// starting.
    /// </summary>
    private bool m_UseCoachMaxLevelFlag;

    // 消費したコーチ数
    private int m_UseCoachNum;

    /// <summary>
    /// アイテム
    /// </summary>
    private List<ItemStack> m_Items;

    /// <summary>
    /// 選手
    /// </summary>
    private Player m_PlayerData;

    /// <summary>
    /// コーチング結果
    /// </summary>
    private OwnedFootballerData m_Result_OwnedFootballerData;

    /// <summary>
    /// MasterVersionチェックを行うかどうか、初期値は行わない
    /// </summary>
    private bool m_is_master_check = false;

    /// <summary>
    /// チェック結果によりデータ更新を行う場合は true さもなければ false
    /// </summary>
    private bool m_is_master_setup = false;

    /// <summary>
    /// コーチングできない例外が起こった場合、マスタチェック処理を行い選手一覧へ戻す場合は　true さもなければ false
    /// </summary>
    private bool m_is_master_check_after_not_match = false;

    // Use this for initialization
    void Awake()
    {
        // Registers this instance under COACHING so SceneChanger can find and switch to it.
        SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.COACHING, this);

        ActivateScene(false, false);

        // Clears every slot and the count, so the start button stays locked until coaches are
        // chosen. The array is created by its field initializer, so it already exists here.
        for (int i = 0; i < m_UseCoachItemList.Length; ++i)
        {
            m_UseCoachItemList[i] = 0;
        }
        m_UseCoachNum = 0;
    }

    // Use this for initialization
    void Start()
    {
        // The three canvases are found by child name; each name must exist under this transform,
        // because reading .gameObject from a missing child throws.
        m_CanvasListObj = transform.Find("CanvasPlayerList").gameObject;
        m_CanvasDetailObj = transform.Find("CanvasDetailNEW3").gameObject;
        m_CanvasCoachObj = transform.Find("CanvasCoachListNew2").gameObject;

        string text = string.Empty;
        // Each label is optional; its text key is resolved by TextDataManager.Change and then
        // passed through StringUtility.Format before assignment.
        if (e_CampaignSceneTitle != null)
        {
            text = "MSG_COACHING_T_TITLE";
            text = StringUtility.Format(TextDataManager.Change(text));
            e_CampaignSceneTitle.text = text;
        }

        if (e_TapCoachSelect != null)
        {
            text = "MSG_COACHING_T_COACHSELECT";
            text = StringUtility.Format(TextDataManager.Change(text));
            e_TapCoachSelect.text = text;
        }

        // コーチリストタイトル文字
        if (e_CoachListText != null)
        {
            text = "MSG_COACHING_T_COACH_SELECT_HEADLINE";
            text = StringUtility.Format(TextDataManager.Change(text));
            e_CoachListText.text = text;
        }

        // コーチング開始ボタン
        if (e_LockStartText != null)
        {
            text = "MSG_COMMON_B_OK";
            text = StringUtility.Format(TextDataManager.Change(text));
            e_LockStartText.text = text;
        }

        // The back button starts enabled; TutorialCheck disables it again when a tutorial sequence
        // begins.
        MenuCommon.Instance.SetBackButtonEnable(true, false);
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// 抜けるときに呼ばれる
    /// </summary>
    protected override void exit()
    {
        // マスク削除
        if (TutorialManager.IsExistInstance)
        {
            // Removes any tutorial button mask and screen mask on leaving, so the overlay does not
            // remain over the next scene.
            TutorialManager ins = TutorialManager.GetInstance();
            ins.EndButton();
            ins.EndMask();
        }

        if (CoachesDataManager.IsExistInstance)
        {
            // Resets the coach data on exit; init loads and sorts it again whenever its Count is
            // zero.
            CoachesDataManager.Instance.Reset();
        }

        // The base exit runs only after this scene's own cleanup.
        base.exit();
    }

    /// <summary>
    /// Scene切り替えで呼ばれる
    /// </summary>
    void OnEnable()
    {

        // Each time the scene is enabled, the selected player is dropped and the state returns to
        // INIT, so the next Update rebuilds the screen through ProcInit.
        e_PlayerId = 0;
        m_state = State.INIT;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void init()
    {
        base.init();

        // Switches the shared menu to the footer-less layout used while this scene is shown.
        MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);

        // プレイヤーリスト
        e_PlayerList.SetSelectPlayerCallback(clickButtonEvent);
        e_PlayerList.GetComponent<TrainingPlayerPanelList>().SetDeckCheckFlag(false);
        // The coach list's OK button only raises m_is_coach_ok; ProcCoachList acts on it on the
        // next frame.
        e_CoachList.SetOKButtonCallback(clickButtonEvent_CoachList);

        {
            // リストが空だったら
            if (CoachesDataManager.Count == 0)
            {
                // Loading has to come before MakeSortItemList, which works on the loaded coach
                // data.
                CoachesDataManager.Instance.Load();
                CoachesDataManager.Instance.MakeSortItemList();
            }

        }

        // BGM
        Sound.Play(Sound.BGM.ID_001, true);

        // Forces a full rebuild through ProcInit on the next Update.
        m_state = State.INIT;
    }

    /// <summary>
    /// キャンペーンリストからスクロールリストを生成します。
    /// </summary>
    private void BuidCampaignList()
    {
        // キャンペーンテロップ
        if (e_CampaignTelopScroll != null)
        {
            // 一度クリアする
            e_CampaignTelopScroll.AllClear();

            // The telop is cleared and refilled with a single information string on each ProcInit,
            // so it does not accumulate entries across visits.
            string text = "MSG_COACHING_T_INFOMATION";
            text = TextDataManager.Change(text);
            e_CampaignTelopScroll.AddString(text);

            // テロップを開始する
            e_CampaignTelopScroll.startTelop(0);
        }
    }


    /// <summary>
    /// ユーザーアイテム取得送信
    /// </summary>
    private void SendMessageGetUserItemStacks()
    {
        // Cleared before sending so that ProcCoachListGet keeps waiting until this request's reply
        // sets it again.
        m_is_message_get_user_itemstack = false;
        // Only items of the coach category are requested.
        int itemtype = (int)ItemCategoryId.COACH;
        
        new MessageGetUserItemStacks(CallbackMessageGetUserItemStacks, itemtype, null).Send();
    }

    /// <summary>
    /// ユーザーアイテム取得受信
    /// </summary>
    private bool CallbackMessageGetUserItemStacks(Core.NetworkMessage message)
    {
        // On success, stores the stacks, fills the coach list and raises the flag that lets
        // COACHLIST_GET move on. On failure it returns false without raising the flag, so the
        // state stays in COACHLIST_GET.
        MessageGetUserItemStacks result = (MessageGetUserItemStacks)message;
        if (result.IsSuccess)
        {
			m_Items = result.mItems;

            Dictionary<int, ItemStack> dict;
            // ToDictionary throws when two stacks share an item_id, which would end this callback
            // before the list is filled or the flag is set.
            dict = (from data in m_Items select data).ToDictionary(data => data.item_id);
            if (dict != null)
            {
                e_CoachList.SetListData(m_Items);
            }
            m_is_message_get_user_itemstack = true;

            return true;
        }

        return false;
    }

    /// <summary>
    /// コーチング結果通知
    /// </summary>
    private void SendMessageUseCoach(int _userFootballerId, List<UserTicket> _itemIds)
    {
        // Cleared before sending so that the tutorial's USE_COACH step and ProcPlayerData's early
        // return react only to this request's reply.
        m_is_message_use_coach = false;

        // Cleared here so that only a COACH_MASTER_NOT_MATCH reply to this request leads
        // ProcMasterVersionCheck into the send-back-to-the-list path.
        m_is_master_check_after_not_match = false;
        // The request carries the client's master versions, which lets the reply report
        // COACH_MASTER_NOT_MATCH.
        List<MasterVersion> list = SceneDefine.GetMessageUseCoachMasterVersions();

        new MessageUseCoach(CallbackMessageUseCoach, _userFootballerId, _itemIds, list).Send();
    }

    /// <summary>
    /// コーチング結果受信
    /// </summary>
    private bool CallbackMessageUseCoach(Core.NetworkMessage message)
    {
        // On success, the reply's footballer is kept in m_Result_OwnedFootballerData and the flag
        // is raised; the cached owned data is still the pre-coaching copy, which the report uses
        // as the "before" side.
        MessageUseCoach result = (MessageUseCoach)message;

        if (result.IsSuccess)
        {
			m_Result_OwnedFootballerData = result.mUserFootballer;
            m_is_message_use_coach = true;

            // メッセージ
            string text = "MSG_COMMON_D_PRACTICE01";
            text = StringUtility.Format(TextDataManager.Change(text));

            // レベルアップレポート
			LevelUpReportList levelUpReportList = new LevelUpReportList();

            // 対象選手のレポートを作成
			Dictionary<long, OwnedFootballerData> dictionary = GameStateManager.mOwnedFootballerData.mValue;

            // Finds the cached footballer whose id equals the selected player's club number and
            // builds one report entry. Level, experience and level experience come from the cached
            // copy as "before" and from the reply as "after", for example level 5 to level 7.
            foreach( OwnedFootballerData self in dictionary.Values )
            {
                if (m_PlayerData.mNumberInTheClub == self.id)
                {
                    LevelUpReportData d = LevelUpReportData.CreateFootballerLevelUp(
                        text,
                        self.footballer_id,
                        self.commonData.name,
                        self.level,
                        m_Result_OwnedFootballerData.level,
                        (int)self.experience,
                        (int)m_Result_OwnedFootballerData.experience,
                        self.level_experience,
                        m_Result_OwnedFootballerData.level_experience);

                    levelUpReportList.Add(d);
                    break;
                }
            }

            // レポート表示
            levelUpReportList.SetTitle(TextDataManager.Change("MSG_COACHING_T_RESULT_TITLE"));
            // Runs when the report is closed. It writes the reply into the owned-footballer cache,
            // reloads the team parameters and returns to INIT, which clears the coach selection.
            // Clearing m_is_message_use_coach here is what lets the tutorial's RESULT step move
            // on.
            levelUpReportList.StartReport(() =>
            {
                m_is_request_result_end = true;
                m_is_back = false;
                m_is_start = false;
                m_is_help = false;
                m_is_maxlevel_dialog = false;

                GameStateManager.OverwriteOwnedFootballerData(m_Result_OwnedFootballerData);
                // チームにもアップデート
                TeamManager.mInstance.ReloadPlayerTeamParameter();
                m_state = State.INIT;
                m_is_message_use_coach = false;
            });

            return true;
        }

        // On failure, most statuses return to PLAYERDATA and the method returns false. A shortage
        // of game points instead shows a yes/no dialog whose yes answer opens PLAYER_SELL_LIST and
        // returns true. A master mismatch goes to MASTER_CHECK and returns true.
        string text1 = string.Empty;
        switch (result.Status)
        {
        case StatusCode.USER_FOOTBALLER_NOT_FOUND:
            m_state = State.PLAYERDATA;
            break;
        case StatusCode.NOT_ENOUGH_GAME_POINT:
            string shortMessage = TextDataManager.Change("MSG_SHOP_D_GAMEPOINTSHORT");
            DialogManager.mInstance.CallAppliDialogBase(shortMessage, BaseDialog.ButtonType.YesNo, (Dialog diag, int res) =>
            {
                if (res == 1) SceneChanger.Instance.SceneChange(SceneChanger.SceneName.PLAYER_SELL_LIST, true);
            });
            m_state = State.PLAYERDATA;
            return true;
        case StatusCode.TRAINING_FOOTBALLER_MAX_LEVEL:
            m_state = State.PLAYERDATA;
            break;
        case StatusCode.CANNOT_TRAINING_ON_ABROAD:
            m_state = State.PLAYERDATA;
            break;
        case StatusCode.CANNOT_TRAINING_ON_TRADE:
            m_state = State.PLAYERDATA;
            break;
        case StatusCode.COACH_MASTER_NOT_MATCH:
            m_state = State.MASTER_CHECK;
            // Tells ProcMasterVersionCheck to show the cannot-coach dialog and return to the list
            // once the master data has been set up again, instead of retrying the request.
            m_is_master_check_after_not_match = true;

            // ネットワークアクセスカウンター有効
            DialogManager.GetInstance().AddNetworkAccess();
            return true;
        default:
            m_state = State.PLAYERDATA;
            break;
        }

        if( !string.IsNullOrEmpty( text1 ) ) {
            DialogManager.mInstance.CallAppliDialogBase(text1, BaseDialog.ButtonType.Ok, (Dialog diag, int res) =>
            {
                m_state = State.PLAYERDATA;
            });

            return true;
        }
        return false;
    }

    #region MasterVersionチェック

    /// <summary>
    /// MasterVersion送信
    /// </summary>
    private void SendMessageMasterCheck()
    {
        // Both flags are cleared before sending, so the MASTER_CHECK_WAIT step does nothing until
        // this request's reply arrives.
        m_is_master_check = false;
        m_is_master_setup = false;

        // Sends the master check list registered for the coaching mode.
        new MessageGetMaster(CallbackMessageMasterCheck, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.COACHING]).Send();
    }

    /// <summary>
    /// MasterVersion受信
    /// </summary>
    private bool CallbackMessageMasterCheck(Core.NetworkMessage message)
    {
        // Returns false and falls back to PLAYERDATA for a null message, a message of another type
        // or an unsuccessful reply; in those cases m_is_master_check stays false.
        bool bExec = false;
        if( message == null ) {
            return bExec;
        }

        MessageGetMaster result = message as MessageGetMaster;
        if ((result != null) && result.IsSuccess)
        {
            m_is_master_check = true;
            // A version list in the reply triggers setup of all master data, and m_is_master_setup
            // tells the waiting state to hold until that setup succeeds; without a list, coaching
            // is retried directly.
            if (result.VersionList != null)
            {
                GameTotalDataManager.mInstance.SetupAll(result.VersionList, true);
                m_is_master_setup = true;
            }
            else
            {
                m_is_master_setup = false;
            }
            bExec = true;
        }

        // データ更新失敗
        if (!bExec )
        {
            // 受け取る側の処理があるため選手データ画面の状態へ遷移
            m_state = State.PLAYERDATA;
        }

        return bExec;
    }

    #endregion

    /// <summary>
    /// リストから選手が選択されたら
    /// </summary>
    public void clickButtonEvent( Player _player )
    {
        // Stores the picked player and its club number as the id used throughout the scene;
        // ProcPlayerList consumes the flag on the next frame.
        m_PlayerData = _player;
        e_PlayerId = m_PlayerData.mNumberInTheClub;
        m_is_player_select = true;
    }

    /// <summary>
    /// リストからコーチが選択されたら
    /// </summary>
    public void clickButtonEvent_CoachList()
    {
        // Only raises a flag; ProcCoachList decides between the money dialog and applying the
        // selection.
        m_is_coach_ok = true;
    }

    /// <summary>
    /// 戻るボタンが押された
    /// </summary>
    public void ClickBackButton()
    {
        // Also installed as the menu return callback in the player-list and coach-list states, so
        // the header back button and this handler behave the same there.
        m_is_back = true;
    }

    /// <summary>
    /// 開始ボタンが押された
    /// </summary>
    public void ClickStartButton()
    {
        // Only raises a flag; ProcPlayerData checks for a player and at least one coach before
        // anything is sent.
        m_is_start = true;

        // 決定音
        Sound.PlayDecideSE();
    }

    /// <summary>
    /// 開始ボタンのロック状態決定
    /// </summary>
    private void LockStartButton()
    {
        // Unlocks the start button only when a player id is set and at least one coach slot is
        // counted, matching the condition ProcPlayerData checks on start.
        if (e_LockStartButton != null)
        {
            // 選手とコーチが選択されていれば
            if (e_PlayerId > 0 && m_UseCoachNum > 0)
            {
                e_LockStartButton.mLocked = false;
            }
            else
            {
                e_LockStartButton.mLocked = true;
            }
        }
    }

    /// <summary>
    /// ヘルプボタンが押された
    /// </summary>
    public void ClickHelpButton()
    {
        // The flag is raised here and cleared in ProcPlayerData with no other effect in this
        // scene.
        m_is_help = true;
    }

    /// <summary>
    /// コーチ選択が押された
    /// </summary>
    public void ClickCoachSettingButton()
    {
        // ProcPlayerData turns this flag into a move to COACHLIST_INIT.
        m_is_coach = true;

        // 決定音
        Sound.PlayDecideSE();
    }

    /// <summary>
    /// チュートリアル開始チェック
    /// </summary>
    private void TutorialCheck()
    {
        // Three cases follow. If the profile flag is saved, there is no tutorial. If neither flag
        // is saved, the full sequence starts at INIT. If the use-coach flag is saved without the
        // profile flag, the tutorial player is preselected and the sequence jumps to the profile
        // step.
        bool coachuse = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_USE_COACH");
        bool profile = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COACH_DESCRIPTION");

        // プロフィール
        if (profile)
        {
            m_tutorialseq = TutorialSeq.NONE;
            MenuCommon.Instance.SetBackButtonEnable(true, false);
        }
        else
        {
            if (!coachuse)
            {
                m_tutorialseq = TutorialSeq.INIT;
            }
            else
            {
                // プレイヤーデータ初期化
                e_PlayerList.DispInitTutorial();
                // The tutorial player may be null; in that case e_PlayerId keeps its current
                // value, which is zero after OnEnable.
                m_PlayerData = e_PlayerList.GetCoachingPlayer4Tutorial();
                if (m_PlayerData != null)
                {
                    e_PlayerId = m_PlayerData.mNumberInTheClub;
                }
                // プロフィール
                m_tutorialseq = TutorialSeq.PLAYERDATA_PROFILE_START;
            }

            // Back is disabled for as long as a tutorial runs, so the guided steps cannot be left
            // through the menu.
            MenuCommon.Instance.SetBackButtonEnable(false, false);
        }
    }

    /// <summary>
    /// チュートリアル更新
    /// </summary>
    private void ProcTutorial()
    {
        // Each step either waits for a state to be entered, then shows a secretary dialog or tap
        // cursor, or waits for that state to be left, then removes the mask. Because Update calls
        // this after the state step, it sees state changes made in the same frame.
        switch (m_tutorialseq)
        {
        // チュートリアルの開始
        case TutorialSeq.INIT:
            if (m_state == State.PLAYERDATA)
            {
                string text2 = "MSG_TUTORIAL_S_SECRETARY00280";
                text2 = GameStateManager.GetAssistantMessage(text2);
                DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change("MSG_TOP_S_ADVICE"), text2,
                    (Dialog diag, int res) =>
                    {
                        TutorialTapButton(TutorialTapCursor.PLAYER);
                    }
                    ,false);

                // Advances as soon as the dialog is opened; the tap cursor is placed later, by the
                // dialog's close callback.
                m_tutorialseq = TutorialSeq.PLAYERDATA_PLAYER_SEL;
            }
            break;
        // プレイヤー選
        case TutorialSeq.PLAYERDATA_PLAYER_SEL:
            // Leaving PLAYERDATA by any route, not only the player button, counts as completing
            // this step.
            if (m_state != State.PLAYERDATA)
            {
                // ボタンマスク削除
                TutorialManager ins = TutorialManager.GetInstance();
                if (ins != null)
                {
                    ins.EndButton();
                }

                m_tutorialseq = TutorialSeq.PLAYERLIST;
            }
            break;
        // プレイヤリストへ遷移
        case TutorialSeq.PLAYERLIST:
            if (m_state == State.PLAYERLIST)
            {
                string text2 = "MSG_TUTORIAL_S_SECRETARY00281";
                text2 = GameStateManager.GetAssistantMessage(text2);
                DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change("MSG_TOP_S_ADVICE"), text2,
                    (Dialog diag, int res) =>
                    {
                        TutorialManager ins = TutorialManager.GetInstance();
                        if (ins != null)
                        {
                            // リストエリアマスク
                            ins.SetMaskClear(-328, 98, 620, 94);
                            // Activates the object SetMaskObject returns for the list cursor; the
                            // menu skip button is also passed to SetMaskObject.
                            GameObject ins0_2 = ins.SetMaskObject(e_TapCursor[(int)TutorialTapCursor.PLAYER_LIST]);
                            ins.SetMaskObject(MenuCommon.Instance.GetSkipButton());
                            ins0_2.SetActive(true);
                        }
                    },false);

                m_tutorialseq = TutorialSeq.PLAYERLIST_SEL;
            }
            break;

        // プレイヤー選択後
        case TutorialSeq.PLAYERLIST_SEL:
            if (m_state != State.PLAYERLIST)
            {
                // マスク削除
                TutorialManager ins = TutorialManager.GetInstance();
                if (ins != null)
                {
                    ins.EndMask();
                }

                m_tutorialseq = TutorialSeq.PLAYERDATA_COACH;
            }
            break;

        // コーチへ
        case TutorialSeq.PLAYERDATA_COACH:
            if (m_state == State.PLAYERDATA)
            {
                string text2 = "MSG_TUTORIAL_S_SECRETARY00290";
                text2 = GameStateManager.GetAssistantMessage(text2);
                DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change("MSG_TOP_S_ADVICE"), text2,
                    (Dialog diag, int res) =>
                    {
                        TutorialTapButton(TutorialTapCursor.COACH);
                    },false);
                m_tutorialseq = TutorialSeq.PLAYERDATA_COACH_SEL;
            }
            break;

        // コーチ指示選択中
        case TutorialSeq.PLAYERDATA_COACH_SEL:
            if (m_state != State.PLAYERDATA)
            {
                // ボタンマスク削除
                TutorialManager ins = TutorialManager.GetInstance();
                if (ins != null)
                {
                    ins.EndButton();
                }

                m_tutorialseq = TutorialSeq.COACHLIST;
            }
            break;

        // コーチ選択へ遷移
        case TutorialSeq.COACHLIST:
            if (m_state == State.COACHLIST)
            {
                // リストが表示されているのかチェック
                bool renderingcheck = true;
                // Continues only when the item reply produced a non-empty list. m_Items is always
                // set before the COACHLIST state is reached, because COACHLIST_GET waits for the
                // reply.
                if (m_Items != null && m_Items.Count > 0)
                {
                    renderingcheck = false;
                }

                // リストデータがない時はチュートリアル終了
                if (renderingcheck)
                {
                    // With no coach items the tutorial ends here and back is enabled again,
                    // because there is nothing to select.
                    MenuCommon.Instance.SetBackButtonEnable(true, false);
                    m_tutorialseq = TutorialSeq.END;
                    break;
                }

                string text2 = "MSG_TUTORIAL_S_SECRETARY00291";
                text2 = GameStateManager.GetAssistantMessage(text2);
                DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change("MSG_TOP_S_ADVICE"), text2,
                    (Dialog diag, int res) =>
                    {
                        TutorialManager ins = TutorialManager.GetInstance();
                        if (ins != null)
                        {
                            // リストエリアマスク
                            ins.SetMaskClear(- 530, 90, 98, 98);
                            GameObject ins0_2 = ins.SetMaskObject(e_TapCursor[(int)TutorialTapCursor.COACH_LIST]);
                            ins.SetMaskObject(MenuCommon.Instance.GetSkipButton());
                            ins0_2.SetActive(true);
                        }
                    },false);

                m_tutorialseq = TutorialSeq.COACHLIST_ITEM_SEL;
            }
            break;

        // コーチリスト選択中
        case TutorialSeq.COACHLIST_ITEM_SEL:
            // アイテムが選ばれているか
            if (e_CoachList.e_CoachSelectNum > 0 && e_CoachList.e_OKButton.mLocked == false)
            {
                // ボタンマスク削除
                TutorialManager ins = TutorialManager.GetInstance();
                if (ins != null)
                {
                    ins.EndMask();

                    e_TapCursor[(int)TutorialTapCursor.COACH_LIST].SetActive(false);
                    TutorialTapButton(TutorialTapCursor.COACH_OK);
                }

                m_tutorialseq = TutorialSeq.COACHLIST_OK_SEL;
            }
            break;

        // OK選択中
        case TutorialSeq.COACHLIST_OK_SEL:
            // Leaving COACHLIST through either OK or back completes this step.
            if (m_state != State.COACHLIST)
            {
                // ボタンマスク削除
                TutorialManager ins = TutorialManager.GetInstance();
                if (ins != null)
                {
                    ins.EndButton();
                }

                m_tutorialseq = TutorialSeq.PLAYERDATA_START;
            }
            break;

        // スタートボタンタップ選択へ
        case TutorialSeq.PLAYERDATA_START:
            if (m_state == State.PLAYERDATA)
            {
                // Highlights the start button once the detail screen has been rebuilt after the
                // coach list.
                TutorialTapButton(TutorialTapCursor.START);
                m_tutorialseq = TutorialSeq.PLAYERDATA_START_SEL;
            }
            break;

        // スタートボタンタップ中
        case TutorialSeq.PLAYERDATA_START_SEL:
            if (m_state != State.PLAYERDATA)
            {
                // ボタンマスク削除
                TutorialManager ins = TutorialManager.GetInstance();
                if (ins != null)
                {
                    ins.EndButton();
                }

                m_tutorialseq = TutorialSeq.PLAYERDATA_START_JUMP;
            }
            break;

        // スタートボタンタップ
        case TutorialSeq.PLAYERDATA_START_JUMP:
            // ネットワークへこちらからアクセスするタイミングではないのでここでチェックするしかない
            if( m_state >= State.COACHINGRESULT_INIT ) {
                m_tutorialseq = TutorialSeq.USE_COACH;
            }
            break;

        // コーチング使用結果
        case TutorialSeq.USE_COACH:
            // Waits for a successful use-coach reply, then saves the tutorial flag. When
            // Define.SERVER_SAVE is false, the save data is also sent individually.
            if (m_is_message_use_coach)
            {
                SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_USE_COACH");
                if( !Define.SERVER_SAVE ) {
                    // 個別保存
                    SaveDataManager.Data.m_TutorialEventData.SendUserSaveData();
                }
                m_tutorialseq = TutorialSeq.RESULT;
            }
            break;

        // 結果メッセージと表示
        case TutorialSeq.RESULT:
            // Waits until the report has been closed, which clears the flag, and the screen has
            // come back to PLAYERDATA through INIT.
            if (!m_is_message_use_coach)
            {
                if (m_state == State.PLAYERDATA)
                {
                    m_tutorialseq = TutorialSeq.PLAYERDATA_PROFILE_START;
                }
            }
            break;
        // Does nothing; the sequence ends up resting here, so ProcTutorial keeps being called
        // without further effect.
        case TutorialSeq.RESULT_MSGWAIT:
            break;

        // プロフィール
        case TutorialSeq.PLAYERDATA_PROFILE_START:
            // Highlights the profile button the next time the detail screen is active.
            if (m_state == State.PLAYERDATA)
            {
                TutorialTapButton(TutorialTapCursor.PROFILE);
                m_tutorialseq = TutorialSeq.PLAYERDATA_PROFILE;
            }
            break;
        case TutorialSeq.PLAYERDATA_PROFILE:
            // m_is_profile is raised when the profile window opens and cleared by its close
            // callback in ProcPlayerData, which drives this step and the next one.
            if (m_is_profile)
            {
                // ボタンマスク削除
                TutorialManager ins = TutorialManager.GetInstance();
                if (ins != null)
                {
                    ins.EndButton();
                }

                m_tutorialseq = TutorialSeq.PLAYERDATA_PROFILE_END;
            }
            break;
        case TutorialSeq.PLAYERDATA_PROFILE_END:
            if (!m_is_profile)
            {
                // Points at the back button once the profile window has closed; back itself was
                // re-enabled only where TutorialCheck or the COACHLIST step did it.
                MenuCommon.Instance.SetBackButtonTapCursor(true);

                m_tutorialseq = TutorialSeq.END;
                // The sequence comes to rest at RESULT_MSGWAIT, whose case does nothing, so
                // ProcTutorial keeps running each frame without further effect.
                m_tutorialseq = TutorialSeq.RESULT_MSGWAIT;
            }
            break;

        case TutorialSeq.END:
            break;
        }
    }

    /// <summary>
    /// タップボタンを配置
    /// </summary>
    private void TutorialTapButton(TutorialTapCursor type)
    {
        // Places a tap button on the point for the given cursor, passing true when that cursor
        // also exists, then clones the cursor and activates the clone. Both arrays are indexed by
        // the enum value and sized by NUM.
        TutorialManager ins = TutorialManager.GetInstance();
        if (ins != null)
        {
            int index = (int)type;

            // ボタンを配置
            if (e_TapPoint[index] != null)
            {
                bool mask = (e_TapCursor[index] != null);
                ins.SetButton(e_TapPoint[index], (mask == true));
            }

            // カーソルを配置
            if (e_TapCursor[index] != null)
            {
                GameObject ins0 = ins.CloneObject(e_TapCursor[index], true);
                ins0.SetActive(true);
            }
        }
    }

    #region 処理関数

    /// <summary>
    /// Dispatches one handler per state each frame. CHEAT_TOOL_CHECK_WAIT and END have no handler,
    /// so the scene stays in them until a dialog callback or OnEnable changes the state.
    /// </summary>
    public void Update()
    {
        switch (m_state)
        {
        case State.INIT:                        ProcInit();                 break;
        case State.PLAYERDATA_INIT:             ProcPlayerDataInit();       break;
        case State.PLAYERDATA:                  ProcPlayerData();           break;
        case State.CHEAT_TOOL_CHECK:            ProcCheatToolCheck();       break;
        case State.CHEAT_TOOL_CHECK_WAIT:       break;
        // Both master states share one handler, which sends the request in MASTER_CHECK and polls
        // the reply in MASTER_CHECK_WAIT.
        case State.MASTER_CHECK:
        case State.MASTER_CHECK_WAIT:
            ProcMasterVersionCheck();
            break;
        case State.COACHING_STARTCHECK:         ProcCoachingStartCheck();   break;
        case State.COACHINGRESULT_INIT:         ProcCoachingResultInit();   break;
        case State.COACHINGRESULT:              ProcCoachingResult();       break;
        case State.PLAYERLIST_INIT:             ProcPlayerListInit();       break;
        case State.PLAYERLIST:                  ProcPlayerList();           break;
        case State.COACHLIST_INIT:              ProcCoachListInit();        break;
        case State.COACHLIST_GET:               ProcCoachListGet();         break;
        case State.COACHLIST:                   ProcCoachList();            break;
        }

        // チュートリアル
        if (m_tutorialseq != TutorialSeq.NONE)
        {
            // Runs after the state step, so the tutorial reacts to state changes in the same
            // frame.
            ProcTutorial();
        }

        // The hardware back key is handled only in the three interactive states, so it is ignored
        // while requests, checks or rebuilds are in progress.
        switch (m_state)
        {
            case State.PLAYERLIST:
            case State.COACHLIST:
            case State.PLAYERDATA:
                // バックキーの処理
                BackButtonManager.Instance.BackButtonProc(gameObject);
                break;
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void ProcInit()
    {
        // 目的のシーンオブジェクト取得
        m_CanvasListObj.SetActive(false);
        // Hides all three canvases; PLAYERDATA_INIT then shows only the detail canvas on the next
        // frame.
        m_CanvasDetailObj.SetActive(false);
        m_CanvasCoachObj.SetActive(false);

        // Rebuilding the telop and checking the tutorial here means both run again every time
        // coaching finishes and the state returns to INIT.
        BuidCampaignList();

        // チュートリアルチェック
        TutorialCheck();


        // Clears both the list's own selection and the scene's slots, so each pass through INIT,
        // including the one after a coaching result, starts with no coaches selected.
        e_CoachList.ResetSelectedList();
        InitUseCoachItem();
        // 開始ボタンロック
        LockStartButton();
        // Passes through PLAYERDATA_INIT so the detail screen is rebuilt with the empty selection.
        m_state = State.PLAYERDATA_INIT;
    }

    /// <summary>
    /// 選手データ初期化
    /// </summary>
    void ProcPlayerDataInit()
    {
        m_CanvasListObj.SetActive(false);
        // Only the detail canvas is shown, and the menu return button goes back to its default
        // behaviour.
        m_CanvasDetailObj.SetActive(true);
        m_CanvasCoachObj.SetActive(false);

        MenuCommon.Instance.SetOnButtonClickReturnCallback( MenuCommon.Instance.DefaultOnButtonClickReturn );

		bool enable = false;

        // 選ばれている時
        if (e_PlayerId > 0)
        {
            // MAXLVチェック
            bool maxlv = false;
			// Searches the owned footballers for the selected id; finding one is what enables the
			// coach setting button.
			Dictionary<long, OwnedFootballerData> dictionary = GameStateManager.mOwnedFootballerData.mValue;

            foreach( OwnedFootballerData self in dictionary.Values )
            {
                if (self.id == e_PlayerId)
                {
                    enable = true;
                    {
                        // 最大値取得
                        int MaxLv = FootballerLevelDataManager.Instance.LevelMax[self.commonData.rarity_id];

                        if (self.level >= MaxLv)
                        {
                            maxlv = true;
                            // Stops the search only for a max-level match; an ordinary match lets
                            // the loop run through the remaining footballers.
                            break;
                        }
                    }
                }
            }

            // MAXLVならリセットして選択しなおし！ダイアログ！
            if (maxlv)
            {
                // 選択状態ではないようにした
                enable = false;


                // Shows the max-level dialog. Its OK callback clears the selected player and both
                // totals and refreshes the experience window, while the setting button stays
                // hidden because enable was cleared.
                string text2 = "MSG_COACHING_D_LVMAX";
                DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change(text2), BaseDialog.ButtonType.Ok, (Dialog diag, int res) =>
                {
                    e_PlayerId = 0;
                    m_PlayerData = null;

                    e_DataScript.SetNoPlayer();
                    m_UseCoach_Money = 0;
                    m_UseCoach_Exp = 0;
                    CoachExpSet();
                });
            }
            else
            {
                // Fills the detail panel from the player object that was picked in the list.
                e_DataScript.SetPlayerParams( m_PlayerData );
            }
        }
        else
        {
            // 選ばれていない時
            enable = false;

            e_DataScript.SetNoPlayer();
        }

        // The setting button is found by path under the detail canvas and shown only when a
        // selectable player was found.
        GameObject SelectSetting = m_CanvasDetailObj.transform.Find("CoachList/SettingButton").gameObject;

        SelectSetting.SetActive(enable);

        // 開始ボタンロック
        LockStartButton();

        // Pushes the current totals to the experience window after the panel has been refilled.
        CoachExpSet();

        // 選択されているコーチを画面反映
        SelectedCoachDisp();

        // Clears every input flag, so taps made on other screens or before the rebuild cannot act
        // once PLAYERDATA starts.
        m_is_message_use_coach = false;
        m_is_back = false;
        m_is_start = false;
        m_is_help = false;
        m_is_coach = false;
        m_is_maxlevel_dialog = false;

        m_state = State.PLAYERDATA;
    }

    /// <summary>
    /// 通常処理
    /// </summary>
    void ProcPlayerData()
    {

        // コーチングメッセージ
        if (m_is_maxlevel_dialog)
        {
            // While the max-level confirmation is open, all input on this screen is ignored.
            return;
        }

        // コーチング中
        if (m_is_message_use_coach)
        {
            // While a use-coach reply or its report is pending, input is ignored as well.
            return;
        }

        // コーチ指示が押された
        if (m_is_coach)
        {
            // Inputs are checked in this order: coach setting, start, help, player change,
            // profile. Only one of them is acted on per frame.
            m_is_coach = false;
            m_state = State.COACHLIST_INIT;
        }

        // 開始
        else if (m_is_start)
        {
            // A start without a player or without coaches is dropped by clearing the flag,
            // matching the locked start button.
            if (e_PlayerId > 0 && m_UseCoachNum > 0)
            {
                // A YesNoClose dialog asks for confirmation. Result 1 continues to the cheat check
                // and result 2 clears the flags and stays in PLAYERDATA.
                if (m_UseCoachMaxLevelFlag)
                {
                    string text2 = "MSG_COACHING_T_COACHLVMAX";
                    // ここで一旦ダイアログを出す
                    DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change(text2), BaseDialog.ButtonType.YesNoClose,
                    (Dialog diag, int res) =>
                    {
                        // YES 処理続行
                        if (res == 1)
                        {
                            // ネットワークアクセスカウンター有効
                            DialogManager.GetInstance().AddNetworkAccess();
                            m_state = State.CHEAT_TOOL_CHECK;
                        }
                        // NO リセット
                        else if (res == 2)
                        {
                            m_is_maxlevel_dialog = false;
                            m_is_start = false;
                            m_is_start = false;
                            m_is_help = false;
                            m_is_coach = false;

                            m_state = State.PLAYERDATA;
                        }
                    }, true, null, false);
                    m_is_maxlevel_dialog = true;
                }
                else
                {
                    // ネットワークアクセスカウンター有効
                    DialogManager.GetInstance().AddNetworkAccess();
                    // m_is_start is left raised here, because ProcCoachingStartCheck needs it to
                    // move on to the request.
                    m_state = State.CHEAT_TOOL_CHECK;
                }
            }
            else
            {
                m_is_start = false;
            }
        }

        // ヘルプ
        else if (m_is_help)
        {
            m_is_help = false;
        }

        // 交換
        else if (e_DataScript.GetSelectButton())
        {
            // The loading circle stays on until ProcPlayerListInit finds the team setup finished
            // and builds the list.
            GameStateManager.GetInstance().SetLoadingCircle(true);
            m_state = State.PLAYERLIST_INIT;
        }

        // プロフィール
        else if (e_DataScript.GetProfileButton())
        {
            if (e_PlayerId > 0)
            {
	            ProfileWindow profileWindow;
                // Raised before the window is created and cleared by the window's close callback,
                // which also deletes the window; the tutorial's profile steps watch this flag.
                m_is_profile = true;

                profileWindow = ProfileWindow.InstantiateProfileWindow();

                if (profileWindow != null)
                {
                    profileWindow.gameObject.SetActive(true);
                    profileWindow.Init(m_PlayerData, (Player _player) =>
                    {
                        ProfileWindow.DeleteProfileWindow(profileWindow);
                        m_is_profile = false;
                    }, ProfileWindow.Type.DEFAULT);
                }
            }
        }

        // 更新を一時中止
        if (m_state != State.PLAYERDATA)
        {
            // Disables the detail panel as soon as this frame's input leads to another state, so
            // it takes no further presses while the next screen is built.
            e_DataScript.SetDisable();
        }
    }

    /// <summary>
    /// チートツールチェック中
    /// </summary>
    private void ProcCheatToolCheck()
    {
        // If UpdateCheat returns true, the network count is released, the start is cancelled and
        // the scene moves to CHEAT_TOOL_CHECK_WAIT, which has no handler in Update. Otherwise the
        // scene moves on to start the request.
        if (CheatToolCheck.mInstance.UpdateCheat())
        {
            // ネットワークアクセスカウンター減算
            DialogManager.GetInstance().SubNetworkAccess();
            m_state = State.CHEAT_TOOL_CHECK_WAIT;
            m_is_start = false;
        }
        else
        {
            m_state = State.COACHING_STARTCHECK;
        }
    }

    /// <summary>
    /// Masterデータ処理
    /// </summary>
    private void ProcMasterVersionCheck()
    {
        // On the first frame, the count added by the mismatch callback is released and the master
        // request is sent. Later frames wait until the callback sets m_is_master_check.
        if( m_state == State.MASTER_CHECK ) {
            // ネットワークアクセスカウンター減算
            DialogManager.GetInstance().SubNetworkAccess();
            SendMessageMasterCheck();
            m_state = State.MASTER_CHECK_WAIT;
        }
        else if( m_is_master_check == true ) {
            // Without a version list there is nothing to set up, so coaching is retried at once
            // with m_is_start raised and the network count added again.
            if( m_is_master_setup == false ) {
                // ネットワークアクセスカウンター加算
                DialogManager.GetInstance().AddNetworkAccess();
                m_is_start = true;
                m_state = State.COACHING_STARTCHECK;
            }
            else {
                // MasterVersionデータが更新されたら
                if (GameTotalDataManager.mInstance.IsSetupSuccess()) {
                    m_is_master_setup = false;

                    // アプリマスターアップデート
                    if (GameTotalDataManager.mInstance.mIsDlAstMaster) {
                        DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_COMMON_D_VER_UP_02"), BaseDialog.ButtonType.Ok,
                        (Dialog diag, int res) => {
                            if (res == 0) {
                                // タイトル画面へ遷移
                                GameStateManager.GotoTitle(false, false);
                            }
                        }, true, null, false);

                        m_state = State.END;
                    }
                    // コーチングできないパターン
                    else if (m_is_master_check_after_not_match) {
                        m_is_master_check_after_not_match = false;
                        DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_MASTER_CHECK_COACH"), BaseDialog.ButtonType.Ok, (Dialog diag, int res) =>
                        {
                            e_PlayerId = 0;
                            m_state = State.INIT;
                            return;
                        }, true, null, false);
                        m_state = State.END;
                    }
                    // コーチング開始へ遷移
                    else {
                        // ネットワークアクセスカウンター加算
                        DialogManager.GetInstance().AddNetworkAccess();
                        // Otherwise coaching is retried with the refreshed master data; the
                        // network count added here is released in ProcCoachingResultInit.
                        m_is_start = true;
                        m_state = State.COACHING_STARTCHECK;
                    }
                }
            }
        }
    }

    /// <summary>
    /// スタートチェック中
    /// </summary>
    private void ProcCoachingStartCheck()
    {
        // コーチング送信
        if (m_is_start)
        {
            // Clears the start flag and the three request flags, so the request in
            // COACHINGRESULT_INIT is sent exactly once.
            m_is_start = false;
            // コーチング結果メッセージ
            m_is_message_use_coach = false;
            m_is_request_result_start = false;
            m_is_request_result_end = false;

            m_state = State.COACHINGRESULT_INIT;
        }
    }

    void ProcCoachingResultInit()
    {
        if (!m_is_request_result_start)
        {
            // 選手IDを取得して、もろもろのパラメータを入れて送ります。
            long PlayerId = m_PlayerData.mNumberInTheClub;

			// Builds one ticket per distinct item id, counting repeats. For example, slots {101,
			// 101, 205, 0, …} become [(101, 2), (205, 1)], and empty slots (0) are skipped.
			List<UserTicket> itemIds = new List<UserTicket>();

            for (int i=0; i<USE_COACH_ITEM_MAX; i++)
            {
                if(m_UseCoachItemList[i] != 0)
                {
                    // 重複してないか調べる
                    bool checkflag = false;
                    for (int j = 0; j < itemIds.Count; j++)
                    {
                        if (itemIds[j].item_id == m_UseCoachItemList[i])
                        {
                            itemIds[j].cnt += 1;
                            checkflag = true;
                            break;
                        }
                    }

                    if (!checkflag)
                    {
                        UserTicket inItemIds = new UserTicket(m_UseCoachItemList[i], 1);
                        itemIds.Add(inItemIds);
                    }

                }

            }

            // メッセージ送信
            // ネットワークアクセスカウンター減算
            DialogManager.GetInstance().SubNetworkAccess();
            // Releases the count added when start was accepted, then sends the request. The state
            // stays COACHINGRESULT_INIT until the reply callback or the report's close callback
            // changes it.
            SendMessageUseCoach((int)((long)PlayerId), itemIds);
            // Guards against sending a second request on later frames while the reply is pending.
            m_is_request_result_start = true;
        }
    }

    void ProcCoachingResult()
    {
        // When the result-end flag is set, writes the reply into the owned-footballer cache,
        // reloads the team parameters and returns to INIT.
        if( m_is_request_result_end ) {
            GameStateManager.OverwriteOwnedFootballerData(m_Result_OwnedFootballerData);
            // チームにもアップデート
            TeamManager.mInstance.ReloadPlayerTeamParameter();
            m_state = State.INIT;
        }
        return;
    }

    /// <summary>
    /// 選手リスト
    /// </summary>
    void ProcPlayerListInit()
    {
        // プレイヤーチームのセットアップが終わってなかったら
        if (!TeamManager.mInstance.mPlayerTeam.mTeamSetUp)
        {
            // リストが初期化されてない
            return;
        }

        /// これ以下で初期化処理をよろしください
        m_CanvasListObj.SetActive(true);
        // Reached only once the player team setup is finished. Until then the state stays
        // PLAYERLIST_INIT with the loading circle showing.
        m_CanvasDetailObj.SetActive(false);
        m_CanvasCoachObj.SetActive(false);

        // In the list, the menu return button raises m_is_back, which ProcPlayerList treats as a
        // return to the detail screen.
        MenuCommon.Instance.SetOnButtonClickReturnCallback( ClickBackButton );

        m_is_back = false;
        m_is_player_select = false;
        // The current id is remembered so ProcPlayerList can tell whether a different player was
        // picked.
        m_old_PlayerId = e_PlayerId;

        // リストの表示
        if (m_tutorialseq != TutorialSeq.NONE)
        {
            // During the tutorial, the list is built in its tutorial form instead of the normal
            // one.
            e_PlayerList.DispInitTutorial();
        }
        else
        {
            e_PlayerList.DispInit();
        }
        m_state = State.PLAYERLIST;

        GameStateManager.GetInstance().SetLoadingCircle(false);

    }

    /// <summary>
    /// 選手選択している時
    /// </summary>
    private void ProcPlayerList()
    {
        // 選択されたらPlayerIdを変えてシーン移動
        if (m_is_player_select)
        {
            // A pick with an id of zero is ignored and the list stays open. A pick of a different
            // player clears the coaches: if the old id is 12 and the new one is 34 the selection
            // is reset, while picking 12 again keeps it.
            if (e_PlayerId > 0)
            {
                if (e_PlayerId != m_old_PlayerId)
                {
                    // リセットしちゃう
                    e_CoachList.ResetSelectedList();
                    InitUseCoachItem();
                }
                // 選べたらここ行こうね
                m_state = State.PLAYERDATA_INIT;
            }
        }
        // 戻る
        else if (m_is_back)
        {
            // Going back keeps whichever player and coaches were selected before the list opened.
            m_state = State.PLAYERDATA_INIT;
        }

        // stateが変わったら選択できないようにしとく
        if (m_state != State.PLAYERLIST)
        {
            // Disables the list once a transition has been decided, so no second pick is taken
            // while the detail screen is rebuilt.
            e_PlayerList.SetDisable();
        }
    }

    void ProcCoachListInit()
    {
        // コーチリスト表示
        m_CanvasListObj.SetActive(false);
        m_CanvasDetailObj.SetActive(false);
        // Only the coach list canvas is shown, and the menu return button is routed to m_is_back
        // while it is open.
        m_CanvasCoachObj.SetActive(true);

        MenuCommon.Instance.SetOnButtonClickReturnCallback(ClickBackButton);
        
        // Clears the OK flag and both request flags so a fresh item request is sent on entry.
        m_is_coach_ok = false;
        m_is_request_item = false;
        m_is_message_get_user_itemstack = false;
        m_state = State.COACHLIST_GET;

    }

    void ProcCoachListGet()
    {
        // Sends the item request once, then returns on every frame until the reply raises
        // m_is_message_get_user_itemstack. A failed reply leaves the scene waiting here.
        if (!m_is_request_item)
        {
            SendMessageGetUserItemStacks();
            m_is_request_item = true;
        }

        // ユーザーアイテム取得した時
        if (!m_is_message_get_user_itemstack)
        {
            return;
        }
        // Drops any back or OK press made while the list was loading.
        m_is_back = false;
        m_is_coach_ok = false;
        m_state = State.COACHLIST;
    }

    /// <summary>
    /// コーチリスト
    /// </summary>
    void ProcCoachList()
    {
        bool changeScene = false;

        // Both OK and back lead to the same money check below. Back first restores the coach
        // list's backup selection.
        if (m_is_coach_ok)
        {
            m_is_coach_ok = false;
            changeScene = true;
        }
        else if (m_is_back)
        {
            e_CoachList.CoachRestoreBackupList();
            m_is_back = false;
            changeScene = true;
        }

        // シーン切替
        if (changeScene)
        {
            // お金判定
           

			long club_money = GameStateManager.mUserData.mValue.game_point;
            // When the total cost exceeds the club's game points, only a dialog is shown and the
            // state stays COACHLIST. m_UseCoach_Money is the selection's total, recalculated on
            // each change of the selection.
            if (m_UseCoach_Money > club_money){
                // Shows an OK dialog about the shortage; the callback does nothing, so the list
                // stays open for another choice.
                string Massage = "MSG_COMMON_D_SHORTAGE_MONEY";
                DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change(Massage), BaseDialog.ButtonType.Ok, (Dialog diag, int res) =>
                {
                });
            }
            else
            {
                // 選んだのをそのまま突っ込むだけ
                List<int> selectItemId = new List<int>();
                // 選択したやつを入れます
                e_CoachList.CoachOffestList2ItemList(selectItemId);

                // The slots have to be filled before CalcCoachExp runs, because the totals are
                // computed from m_UseCoachItemList.
                SetSelectedCoach(selectItemId);
                // コーチ経験値更新通知
                CalcCoachExp();

                // 状態変更
                e_CoachList.SetDisable();

                // The detail screen rebuild shows the new coaches and refreshes the lock state and
                // the experience window.
                m_state = State.PLAYERDATA_INIT;
            }
        }
    }

    #endregion

    /// <summary>
    /// 使用するコーチアイテムの初期化
    /// </summary>
    void InitUseCoachItem()
    {
        // Empties every slot and zeroes the count and both totals; m_UseCoachMaxLevelFlag is not
        // touched here.
        for (int i = 0; i < m_UseCoachItemList.Length; i++)
        {
            m_UseCoachItemList[i] = 0;
        }
        m_UseCoachNum = 0;

        m_UseCoach_Money = 0;
        m_UseCoach_Exp = 0;

    }


    /// <summary>
    /// 選択されているコーチのセット
    /// </summary>
    /// <param name="_coach_item_list"></param>
    public void SetSelectedCoach(List<int> _coach_item_list)
    {
        // Copies the first ids into the slots and zeroes the rest. With three ids and ten slots,
        // slots 0–2 are filled, 3–9 are zero and the count is 3. A list of twelve keeps only the
        // first ten. A null list leaves the slots unchanged but sets the count to 0.
        int itemnum = 0;
        if (_coach_item_list != null)
        {
            for (int i = 0; i < m_UseCoachItemList.Length; i++)
            {
                if (_coach_item_list.Count > i)
                {
                    m_UseCoachItemList[i] = _coach_item_list[i];
                    itemnum++;
                }
                else
                {
                    m_UseCoachItemList[i] = 0;
                }
            }
        }

        m_UseCoachNum = itemnum;
    }

    /// <summary>
    /// 選択されているコーチの表示
    /// </summary>
    private void SelectedCoachDisp()
    {
        // Slot windows are found by the names CoachWindow00 to CoachWindow09 under the menu area.
        // Each one shows the selected coach's icon, or its NoSelect cover when the slot is empty.
        GameObject obj = m_CanvasDetailObj.transform.Find("CoachList/MenuArea").gameObject;
        bool visibleCoachText = false;
        int coachnum = 0;
        for (int i = 0; i < USE_COACH_ITEM_MAX; i++)
        {
            string objname = StringUtility.Format("CoachWindow0{0}", i);
			GameObject objCoachList = obj.transform.Find( objname ).gameObject;
            if (objCoachList == null) continue;
            objCoachList.SetActive(true);

            GameObject objNoSelect = objCoachList.transform.Find("NoSelect").gameObject;

            if (m_UseCoachItemList[i] == 0)
            {
                if (objNoSelect != null)
                {
                    objNoSelect.SetActive(true);
                }
            }
            else
            {
                // The count includes every non-zero slot, even when no item data is found for it
                // and its NoSelect cover is shown instead of an icon.
                visibleCoachText = true;

                // 加算
                coachnum += 1;

                // テクスチャ
                int itemId = (int)m_UseCoachItemList[i];

                // 選択しているアイテム取得
                ItemData ItemData = ItemDataManager.Get(itemId);
                if (ItemData == null)
                {
                    if (objNoSelect != null)
                    {
                        objNoSelect.SetActive(true);
                    }
                    continue;
                }

                Texture SelectCoachTexture = ItemData.LoadIcon();

                // RawImageを持つGameObject
                GameObject objRawImage = objCoachList.transform.Find("RawImage").gameObject;

                RawImage image = objRawImage.GetComponent<RawImage>();
                if (image && SelectCoachTexture != null)
                {
                    // Carries the anisotropic level of the previously shown texture over to the
                    // new icon, using 0 when no texture was set.
                    int anis = 0;
                    if (image.texture != null)
                    {
                        anis = image.texture.anisoLevel;
                    }
                    image.texture = SelectCoachTexture;
                    image.texture.anisoLevel = anis;
                }

                if (objNoSelect != null)
                {
                    objNoSelect.SetActive(false);
                }
            }
        }
        // Overwrites m_UseCoachNum with this recount, which is what LockStartButton and the start
        // check read afterwards.
        m_UseCoachNum = coachnum;

        if (e_CoachNumText != null)
        {
            string text2 = "MSG_COACHING_T_COACH_SELECT_NUM";
            // The count is inserted into the localized format string from the text data.
            text2 = StringUtility.Format(TextDataManager.Change(text2), coachnum);
            e_CoachNumText.text = text2;
        }

        GameObject telop = m_CanvasDetailObj.transform.Find("CoachList/SettingButton/TelopBase").gameObject;
        GameObject coachselect = m_CanvasDetailObj.transform.Find("CoachList/SettingButton/CoachSelectText").gameObject;
        if (telop != null)
        {
            // The telop and the select prompt are shown only while no slot holds a coach.
            telop.SetActive(!visibleCoachText);
        }

        if (coachselect != null)
        {
            coachselect.SetActive(!visibleCoachText);
        }
    }

    /// <summary>
    /// コーチ情報の変更
    /// </summary>
    private void CoachExpSet()
    {
        if (e_ExpWindow != null)
        {
            // Sends the current player id and totals to the window without recomputing them; the
            // callers run CalcCoachExp or clear the totals first.
            e_ExpWindow.CoachExpSet(e_PlayerId, m_UseCoach_Money, m_UseCoach_Exp);
        }
    }

    /// <summary>
    /// コーチ経験値パラメータの取得
    /// </summary>
    public bool GetCoachExpParam(ref long playerid, ref int money, ref int exp)
    {
        // Recomputes the totals before writing them out, so callers always get values that match
        // the current slots; the return value is the max-level flag.
        CalcCoachExp();
        playerid = e_PlayerId;
        money = m_UseCoach_Money;
        exp = m_UseCoach_Exp;

        return m_UseCoachMaxLevelFlag;
    }

    /// <summary>
    /// 経験値計算
    /// </summary>
    public void CalcCoachExp()
    {
        // Totals are zeroed before the null-player return, so without a player both totals read 0.
        m_UseCoach_Money = 0;
        m_UseCoach_Exp = 0;

        // The constant is an integer in tenths: for example, 15 gives a factor of 1.5.
        int coeff = GameConstantDataManager.Get("COACH_POSITIONMATCH_POINT_RATIO").intValue;

        // 補正値
        float coef = (float)coeff / 10;

        if (m_PlayerData == null) return;

        // ポジション情報の取得
        int posId = m_PlayerData.mPositionCategory;

        for (int i = 0; i < m_UseCoachItemList.Length; i++)
        {
            if (m_UseCoachItemList[i] > 0)
            {
                int itemId2 = (int)m_UseCoachItemList[i];

                // コーチ情報の取得
                // itemから取るのではなくてコーチマスタから取る
                CoachesData coachparam = CoachesDataManager.GetCoachFromItemID(itemId2);
                // Slots whose item id has no coach entry add neither cost nor experience.
                if (coachparam == null) continue;

                // 金
                m_UseCoach_Money += (int)coachparam.club_money_cost;

                // 選手経験値
                int exp = (int)coachparam.footballer_exp;
                // Cost is added whatever the position, but experience is multiplied only for
                // coaches of position 0 or of the player's position category. With a factor of
                // 1.5, a 200-experience coach gives 300 on a match and 200 otherwise; fractions
                // are truncated by the int cast.
                if (coachparam.position_id == 0 || coachparam.position_id == posId)
                {
                    // ポジションが合っていれば補正値を掛ける
                    float fexp = exp * coef;
                    exp = (int)(fexp);
                }
                m_UseCoach_Exp += exp;
            }
        }
        // MAXLVチェック
        m_UseCoachMaxLevelFlag = CalcPlayerMaxLevel(m_UseCoach_Exp);
    }

    /// <summary>
    /// MaxLVチェック
    /// </summary>
    public bool CalcPlayerMaxLevel(int expval)
    {
        // Returns false for zero or negative experience, or when the selected id is not among the
        // owned footballers.
        bool maxlvflag = false;
        int Lv = 0;
        if (expval > 0 )
        {
			foreach( OwnedFootballerData self in GameStateManager.mOwnedFootballerData.mValue.Values )
            {
                if (self.id == e_PlayerId)
                {
                    // levelmax
                    int MaxLv = FootballerLevelDataManager.Instance.LevelMax[self.commonData.rarity_id];
                    int myLv = self.level;
                    int myNextValue = expval;
                    int myNowExp = self.level_experience;

                        int haveExp = 0;
                        // Walks up from the current level. Each level's table experience, minus
                        // the progress already made, is subtracted from the remaining experience,
                        // and progress resets to 0 after each level passed. For example, at level
                        // 8 of max 10 with progress 30, thresholds 100, 150 and 200 and 400
                        // experience: 400−70=330, 330−150=180, 180−200<0, so the walk stops at 10.
                        for (int i = myLv; i < MaxLv+1; i++)
                        {
                            // expを取ってくる データはlvで管理されているのでlvを指定
                            FootballerLevelData data = FootballerLevelDataManager.Get(self.commonData.rarity_id, i);

                            // 各レベルにしか達成できない経験値
                            haveExp = (int)data.experience;

                            // levelを取ってきている
                            Lv = i;

                            // 足りているかどうか念のため確認
                            int valAfter = myNextValue - (haveExp - myNowExp);

                            if( valAfter >= 0 )
                            {
                                    myNextValue = valAfter;
                                    myNowExp = 0;
                            }
                            else
                            {
                                    // こっちにこないとダメ
                                    break;
                            }
                        }

                    // Lv is set before each subtraction, so the flag becomes true once the walk
                    // reaches the MaxLv iteration, whether or not that level's threshold is also
                    // covered. A footballer already at MaxLv is always flagged.
                    if (Lv >= MaxLv)
                    {
                        maxlvflag = true;
                    }
                    break;
                }
            }

        }
        return maxlvflag;
    }

	//=======================================================================================
	//
	// 内部 class 定義
	//
	//=======================================================================================
	/// <summary>
	/// チュートリアル　動作シーケンス定数
	/// </summary>
	private enum TutorialSeq
	{
		/// <summary>
		/// ProcTutorial advances one step at a time along these values. NONE stops Update from
		/// calling it, while END and RESULT_MSGWAIT keep the call running without effect.
		/// </summary>
		NONE = 0,								// チュートリアル　動作なし
		INIT,									// チュートリアル　初期化
		PLAYERDATA_PLAYER_SEL,					// 選手画面へ遷移説明
		PLAYERLIST,								// 選手一覧画面へ遷移
		PLAYERLIST_SEL,							// 選手一覧画面へ遷移説明
		PLAYERDATA_COACH,						// セッティング説明
		PLAYERDATA_COACH_SEL,					// セッティング指示中
		COACHLIST,								// コーチ選択画面へ遷移
		COACHLIST_ITEM_SEL,						// コーチ選択画中
		COACHLIST_OK_SEL,						// ＯＫボタン選択中
		PLAYERDATA_START,						// スタート説明
		PLAYERDATA_START_SEL,					// スタート指示中
		PLAYERDATA_START_JUMP,					// スタートボタン押下
		USE_COACH,								// 終了報告
		RESULT,									// 結果報告
		RESULT_MSGWAIT,							// 結果メッセージ表示
		PLAYERDATA_PROFILE_START,				// プロフィール選択開始
		PLAYERDATA_PROFILE,						// プロフィール中
		PLAYERDATA_PROFILE_END,					// プロフィール後
		END,									// チュートリアル　終了
	};

	// タップボタンの定数
	private enum TutorialTapCursor
	{
		/// <summary>
		/// Values index e_TapPoint and e_TapCursor; NUM has to stay last because it sizes both
		/// arrays.
		/// </summary>
		PLAYER = 0,		// 選手ボタン
		COACH,			// コーチ選択ボタン
		START,			// スタートボタン
		PROFILE,		// プロフィールボタン
		PLAYER_LIST,	// プレイヤー一覧画面でのリストのセンター付近
		COACH_LIST,		// コーチ一覧画面でのリストのセンター付近
		COACH_OK,		// コーチ一覧画面でのOKボタン

		NUM
	}

    /// <summary>
    /// 状態
    /// </summary>
    enum State
    {
        /// <summary>
        /// Declaration order matters: the tutorial's PLAYERDATA_START_JUMP step compares states
        /// with &gt;= COACHINGRESULT_INIT, so inserting a state shifts which states pass that test.
        /// </summary>
        INIT = 0,
        PLAYERDATA_INIT,
        PLAYERDATA,                          // 画面表示
        CHEAT_TOOL_CHECK,
        CHEAT_TOOL_CHECK_WAIT,
        MASTER_CHECK,                           // マスタチェック
        MASTER_CHECK_WAIT,                      // レスポンスチェック中
        COACHING_STARTCHECK,
        COACHINGRESULT_INIT,
        COACHINGRESULT,
        PLAYERLIST_INIT,
        PLAYERLIST,
        COACHLIST_INIT,
        COACHLIST_GET,
        COACHLIST,
        END
    }

    //==============================================================
    // 現在コーチのitemidを入れておくようの
    //==============================================================
    private int[] m_UseCoachItemList = new int[USE_COACH_ITEM_MAX];
}
