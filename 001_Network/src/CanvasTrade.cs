/*
 * Drives a two-sided trade screen between the local user and another club, with one panel column
 * for what the user gives and one for what the other side gives. Open either starts a fresh
 * proposal that has no trade id, or loads an existing Trade and picks one of five modes from
 * whether the local user started it and whether it is still at the proposal step. The mode then
 * sets button labels and locks, and decides whether the lists may be edited. Button handlers and
 * dialog callbacks only set m_state, and Update runs one state step per frame, so every
 * confirmation dialog, network request and exit goes through that switch. A successful network
 * reply refreshes owned footballer data and shows a result dialog, whose OK sets EXIT to close the
 * window or return to the top scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Call one of the Open overloads before use, because Update does nothing but back-button handling
/// until Open sets m_state to TUTORIAL_CHECK. Every click handler returns at once unless m_state is
/// NONE, so only one dialog, window or request step runs at a time.
/// </summary>
public class CanvasTrade : MonoBehaviour {

    //--------------------------------------------------------------
    // 定数定義
    //--------------------------------------------------------------
    private enum State {
        /// <summary>
        /// NONE is the idle state. Update handles only the back button in this state, and it is the
        /// only state in which the click handlers react. Every step that opens a dialog or sends a
        /// request sets NONE again once it has started its work.
        /// </summary>
        NONE = 0,
        TUTORIAL_CHECK,
        TUTORIAL_WAIT,
        NOTIFY_CHECK,
        REQUEST_CHECK_DIALOG_OPEN,
        REQUEST_START,
        REPLY_CHECK_DIALOG_OPEN,
        REPLY_START,
        DECIDE_CHECK_DIALOG_OPEN,
        DECIDE_START,
        CANCEL_CHECK_DIALOG_OPEN,
        CANCEL_START,
        PLAYER_SELECT_WINDOW_OPEN,
        PLAYER_SELECT_WINDOW_WAIT,
        ITEM_SELECT_WINDOW_OPEN,
        ITEM_SELECT_WINDOW_WAIT,
        NOT_SELECT_PLAYER_DIALOG_OPEN,
        EXIT,
        NUM,
	};

    /// <summary>
    /// The FROM_USER modes apply when the local user proposed the trade, and the TO_USER modes when
    /// the local user received it. isCanSettingCondition allows editing only in FROM_USER_REQUEST
    /// and TO_USER_REPLY, and isFromUser picks the trade_type constant written into sent items and
    /// box entries.
    /// </summary>
    private enum Mode {
        FROM_USER_REQUEST = 0,
        FROM_USER_WAIT,
        FROM_USER_DECIDE,
        TO_USER_REPLY,
        TO_USER_WAIT,
        NUM,
    };
    

    //--------------------------------------------------------------
    // プロパティ
    //--------------------------------------------------------------
    public bool e_IsWindow;

    /// <summary>
    /// Instantiated at most once per Open by buildSelectWindow and destroyed by Close.
    /// statePlayerSelectWindowWait watches whether the instance is still active.
    /// </summary>
    [SerializeField] public GameObject e_PrefabPlayerSelect;

    [SerializeField] public Text e_TextTitle;
    /// <summary>
    /// updateInfoText writes the status message into e_TextInfo when e_IsWindow is true, and
    /// scrolls it through this telop otherwise.
    /// </summary>
    [SerializeField] public CampaignTelopScroll e_CampaignTelop;
    [SerializeField] public Text e_TextInfo;    

    /// <summary>
    /// updateTradeTicketNum fills this with the current send player count and m_tradeTicketNum.
    /// </summary>
    [SerializeField] public Text e_TextTicketNum;
    /// <summary>
    /// Shown by updateCautionText only in TO_USER_REPLY while the send and receive special player
    /// counts differ.
    /// </summary>
    [SerializeField] public Text e_TextCaution;

    /// <summary>
    /// Locked by updateYesButton in both wait modes, and in TO_USER_REPLY while the special player
    /// counts differ.
    /// </summary>
    [SerializeField] public LockButton e_LockYesButton;
    [SerializeField] public Text e_TextYesButton;

    [SerializeField] public LockButton e_LockNoButton;
    [SerializeField] public Text e_TextNoButton;

    [SerializeField] public LockButton e_LockAddPlayerButton;
    [SerializeField] public LockButton e_LockAddItemButton;
    
    /// <summary>
    /// A template that is cloned once for each entry on the user's side. Awake hides the template,
    /// and each clone is activated on its own.
    /// </summary>
    [SerializeField] public GameObject e_ObjMyTradeConditionPanel;    
    [SerializeField] public GameObject e_ObjMyFlag;
    [SerializeField] public GameObject e_ObjMyEmblem;
    [SerializeField] public Text e_TextMyClubName;
    [SerializeField] public Text e_TextMyChatName;
    [SerializeField] public Text e_TextMyClubLv;
    [SerializeField] public Text e_TextMyListTitle;
    [SerializeField] public GameObject e_ObjMyScrollArea;
    /// <summary>
    /// The cell size, spacing and padding of this grid, together with the mask height, give the
    /// scroll area height computed in updateMyScrollArea.
    /// </summary>
    [SerializeField] public GridLayoutGroup e_LayoutMyScrollArea;
    [SerializeField] public RectTransform e_RectTransMyScrollArea;
    [SerializeField] public RectTransform e_RectTransMyScrollMask;
    [SerializeField] public ScrollRect e_ScrollRectMyArea;
    [SerializeField] public GameObject e_ObjMyScrollBar;
    
    /// <summary>
    /// A template for entries on the other side. It is cloned the same way as the user's template,
    /// but its clones never get a cancel button setting.
    /// </summary>
    [SerializeField] public GameObject e_ObjOtherTradeConditionPanel;
    [SerializeField] public GameObject e_ObjOtherFlag;
    [SerializeField] public GameObject e_ObjOtherEmblem;
    [SerializeField] public Text e_TextOtherClubName;
    [SerializeField] public Text e_TextOtherChatName;
    [SerializeField] public Text e_TextOtherClubLv;
    [SerializeField] public Text e_TextOtherListTitle;
    [SerializeField] public GameObject e_ObjOtherScrollArea;
    [SerializeField] public GridLayoutGroup e_LayoutOtherScrollArea;
    [SerializeField] public RectTransform e_RectTransOtherScrollArea;
    [SerializeField] public RectTransform e_RectTransOtherScrollMask;
    [SerializeField] public ScrollRect e_ScrollRectOtherArea;
    [SerializeField] public GameObject e_ObjOtherScrollBar;

	//--------------------------------------------------------------
	// パブリックメソッド
	//--------------------------------------------------------------
	#region MonoBehaviour
    private void Awake()
    {
        // The templates stay inactive so that only the clones made by addMyConditionPanel and
        // addOtherConditionPanel are shown in the lists.
        if(e_ObjMyTradeConditionPanel != null)
        {
            e_ObjMyTradeConditionPanel.SetActive(false);
        }
        if(e_ObjOtherTradeConditionPanel != null)
        {
            e_ObjOtherTradeConditionPanel.SetActive(false);
        }
    }

    void OnEnable()
    {
        if (e_TextTitle != null)
        {
            // The fixed labels are set on each enable, so a window that is shown again picks up
            // the current text data.
            e_TextTitle.text = TextDataManager.Change("MSG_TRADE_T_TITLE_PLAYER");
        }
        if(e_TextNoButton != null)
        {
            e_TextNoButton.text = TextDataManager.Change("MSG_TRADE_B_TRADECANCEL");
        }

        if (e_TextMyListTitle != null)
        {
            e_TextMyListTitle.text = TextDataManager.Change("MSG_TRADE_T_MYSELF");
        }
        if (e_TextOtherListTitle != null)
        {
            e_TextOtherListTitle.text = TextDataManager.Change("MSG_TRADE_T_OPPONENT");
        }

        if (e_TextCaution != null)
        {
            e_TextCaution.text = TextDataManager.Change("MSG_TRADE_T_SPPLAYER");
        }

        // The object is registered for back-button handling on every enable. SetActive removes it
        // again only when the object goes from active to inactive.
        BackButtonManager.Instance.AddList(gameObject, false);
    }

    protected virtual void OnDestroy()
    {
        // Only the flag and emblem references are cleared here; the other serialized fields keep
        // their values.
        e_ObjMyFlag = null;
        e_ObjMyEmblem = null;
        e_ObjOtherFlag = null;
        e_ObjOtherEmblem = null;
    }
    #endregion

    //--------------------------------------------------------------
    /// <summary>
    /// アクティブ状態を設定
    /// </summary>
    //--------------------------------------------------------------
    public void SetActive(bool active)
    {
        // The previous activeSelf value is read before it changes, so the check below sees the
        // real transition.
        bool prev = gameObject.activeSelf;
        this.gameObject.SetActive(active);
        // DeleteList runs only on an active to inactive change. Calling SetActive(false) on an
        // object that is already hidden leaves the back-button list as it was.
        if(active == false && prev == true)
        {
            BackButtonManager.Instance.DeleteList(gameObject);
        }
    }

    //--------------------------------------------------------------
    /// <summary>
    /// オープン
    /// </summary>
    //--------------------------------------------------------------
    public void Open(int ticket_num, TradeNotify trade_notify, OtherUser other_user)
    {
        // Starts a new proposal to other_user. There is no server trade yet, so m_tradeId is 0 and
        // the mode is FROM_USER_REQUEST, which lets the user add both players and items.
        buildSelectWindow();

        // The object is activated before the lists are cleared, so OnEnable has already set the
        // fixed labels by the time the update methods below run.
        SetActive(true);

        // Panels and lists left from an earlier Open are cleared first, so entries never carry
        // over between trades.
        clearMyConditionPanelList();
        clearOtherConditionPanelList();
        m_sendPlayerList.Clear();
        m_sendItemList.Clear();
        m_receivePlayerList.Clear();

        // In this overload the ticket count is taken as given. The loading overload adds the
        // players already offered to it.
        m_tradeTicketNum = ticket_num;
        m_tradeNotify = trade_notify;
        m_otherUser = other_user;
        m_tradeId = 0;

        m_mode = Mode.FROM_USER_REQUEST;

        updateMyClubInfo();
        updateOtherClubInfo();
        updateYesButton();
        updateAddPlayerButton();
        updateAddItemButton();
        updateInfoText();
        updateTradeTicketNum();
        updateCautionText();

        // TUTORIAL_CHECK makes the next Update show the first-time guide if needed, then the
        // notify, and then the state settles at NONE.
        m_state = State.TUTORIAL_CHECK;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// オープン
    /// </summary>
    //--------------------------------------------------------------
    public void Open(int ticket_num, TradeNotify trade_notify, Trade trade_info)
    {
        // With a null trade the method returns before SetActive, so the window keeps whatever
        // state it had before.
        if (trade_info == null)
        {
            return;
        }
        // Loads an existing trade. The side the local user is on and the trade's advance value
        // choose the mode, and then both panel columns are rebuilt from the trade data.
        buildSelectWindow();
        SetActive(true);

        clearMyConditionPanelList();
        clearOtherConditionPanelList();
        m_sendPlayerList.Clear();
        m_sendItemList.Clear();
        m_receivePlayerList.Clear();

        m_tradeNotify = trade_notify;
        m_tradeId = trade_info.id;
        m_otherUser = trade_info.other_user;

        // Up to three nullable footballer ids are collected for the receive side. Slots without a
        // value are skipped later, so a trade with ids (7, null, null) adds a single received
        // player.
        List<int?> receive_player_ids = new List<int?>();
        List<UserBoxTradeFootballer> receive_box_player_list = null;
        List<UserBoxTradeFootballer> send_box_player_list = null;
        List<UserTradeItem> receive_item_list = null;
        List<UserTradeItem> send_item_list = null;

        // The local user counts as the proposer when the stored user_id equals from_user_id. Every
        // list and id below is then taken from the matching side of trade_info.
        if (GameStateManager.mUserData.mValue.user_id == trade_info.from_user_id)
        {
            receive_player_ids.Add(trade_info.to_pc_footballer_id1);
            receive_player_ids.Add(trade_info.to_pc_footballer_id2);
            receive_player_ids.Add(trade_info.to_pc_footballer_id3);
            receive_box_player_list = trade_info.from_user_box_trade_footballers;
            send_box_player_list = trade_info.to_user_box_trade_footballers;
            receive_item_list = trade_info.from_user_trade_items;
            send_item_list = trade_info.to_user_trade_items;

            // At the proposal step the proposer can only wait (FROM_USER_WAIT). At any other
            // advance value the proposer gets FROM_USER_DECIDE, where the trade can be finished.
            if (trade_info.advance == GameConstantDataManager.Get("TRADE_ADVANCE_PROPOSE").intValue)
            {
                m_mode = Mode.FROM_USER_WAIT;
            }
            else
            {
                m_mode = Mode.FROM_USER_DECIDE;
            }
        }
        else
        {
            receive_player_ids.Add(trade_info.from_pc_footballer_id1);
            receive_player_ids.Add(trade_info.from_pc_footballer_id2);
            receive_player_ids.Add(trade_info.from_pc_footballer_id3);
            receive_box_player_list = trade_info.to_user_box_trade_footballers;
            send_box_player_list = trade_info.from_user_box_trade_footballers;
            receive_item_list = trade_info.to_user_trade_items;
            send_item_list = trade_info.from_user_trade_items;

            // At the proposal step the receiver gets TO_USER_REPLY and can edit the offer and
            // reply. At any other advance value the receiver gets TO_USER_WAIT.
            if (trade_info.advance == GameConstantDataManager.Get("TRADE_ADVANCE_PROPOSE").intValue)
            {
                m_mode = Mode.TO_USER_REPLY;
            }
            else
            {
                m_mode = Mode.TO_USER_WAIT;
            }
        }

        // 送る選手リストセットアップ
        if (trade_info.user_footballers != null) {
			for (int i = 0; i < trade_info.user_footballers.Count; ++i) {
				AddSendPlayer(new TradePlayerInfo(trade_info.user_footballers[i]));
			}
		}
		// The entries in receive_box_player_list are added to the send side here, each one turned
		// into footballer data with no owner passed.
		if (receive_box_player_list != null) {
            for (int i = 0; i < receive_box_player_list.Count; i++) {
                UserBoxTradeFootballer _user_box_trade_footballers = receive_box_player_list[i];

                // Box entries that TradeUtil cannot turn into footballer data come back as null
                // and are skipped. The ones that are added get other_can_trade set to 1.
                OwnedFootballerData owned_footballer = TradeUtil.CreateOwnedFootballerData(_user_box_trade_footballers, null);
                if (owned_footballer != null)
                {
                    owned_footballer.other_can_trade = 1;
                    AddSendPlayer(new TradePlayerInfo(owned_footballer));
                }
            }
        }

        // 送るアイテムリストセットアップ
        if (receive_item_list != null) {
            for (int i = 0; i < receive_item_list.Count; i++) {
                AddSendItem(receive_item_list[i]);
            }
        }
        
        // 受け取る選手リストセットアップ
        for (int i = 0; i < receive_player_ids.Count; i++) {
            if (receive_player_ids[i].HasValue) {
                int pc_footballer_id = receive_player_ids[i].GetValueOrDefault();
                OwnedFootballerData owned_footballer = new OwnedFootballerData(0, m_otherUser.user_id, OwnedFootballerType.Pc, pc_footballer_id);
                owned_footballer.level = 1;
                owned_footballer.SetupOtherTeam(0);
                owned_footballer.other_can_trade = 1;
                AddReceivePlayer(new TradePlayerInfo(owned_footballer));
            }
        }

        // The entries in send_box_player_list are added to the receive side. Unlike the send side,
        // m_otherUser is passed to TradeUtil as the owner.
        if (send_box_player_list != null) {
            for (int i = 0; i < send_box_player_list.Count; i++) {
                UserBoxTradeFootballer _user_box_trade_footballers = send_box_player_list[i];

                OwnedFootballerData owned_footballer = TradeUtil.CreateOwnedFootballerData(_user_box_trade_footballers, m_otherUser);
                if (owned_footballer != null)
                {
                    owned_footballer.other_can_trade = 1;
                    AddReceivePlayer(new TradePlayerInfo(owned_footballer));
                }
            }
        }
        
        // 受け取るアイテムリストセットアップ
        if (send_item_list != null) {
            for (int i = 0; i < send_item_list.Count; i++) {
                AddReceiveItem(send_item_list[i]);
            }
        }

        // The players already offered are added back to the ticket count. For example, ticket_num
        // 4 with two send players gives m_tradeTicketNum 6, so the ticket text is built from 2 and
        // 6.
        m_tradeTicketNum = ticket_num + getSendPlayerNum();

        // The mode, lists and other user are all set before this point, because every update
        // method below reads them.
        updateMyClubInfo();
        updateOtherClubInfo();
        updateYesButton();
        updateAddPlayerButton();
        updateAddItemButton();
        updateInfoText();
        updateTradeTicketNum();
        updateCautionText();

        m_state = State.TUTORIAL_CHECK;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// 終了
    /// </summary>
    //--------------------------------------------------------------
    public void Close()
    {
        // Clears the trade data, the panels and the select window before hiding, so the next Open
        // starts from empty lists. SetActive(false) also removes the back-button entry.
        m_tradeNotify = null;
        m_otherUser = null;
        m_tradeId = 0;
        m_sendPlayerList.Clear();
        m_sendItemList.Clear();
        m_receivePlayerList.Clear();

        clearMyConditionPanelList();
        clearOtherConditionPanelList();
        // The player select window is destroyed here, and buildSelectWindow makes a new one on the
        // next Open.
        destroySelectWindow();

        SetActive(false);
    }

    //--------------------------------------------------------------
    /// <summary>
    /// 送る選手リストを返す
    /// </summary>
    //--------------------------------------------------------------
    public List<OwnedFootballerData> GetSendUserPlayerList()
    {
        // Only entries backed by owned footballer data are returned, in send order. Box entries
        // are left for GetSendBoxPlayerList. The order matters because the request steps map index
        // 0 to 2 onto the three footballer id parameters.
        List<OwnedFootballerData> user_player_list = new List<OwnedFootballerData>();
        user_player_list.Clear();

        for(int i = 0; i < m_sendPlayerList.Count; i++)
        {
            if(m_sendPlayerList[i].IsOwnedFootballer() == true)
            {
                user_player_list.Add(m_sendPlayerList[i].GetOwnedFootballerData());
            }
        }

        return user_player_list;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// 送るボックス選手リストを返す
    /// </summary>
    //--------------------------------------------------------------
    public List<UserBoxTradeFootballer> GetSendBoxPlayerList()
    {
        // The trade_type defaults to the TO_USER constant and switches to FROM_USER in the three
        // proposer modes.
        int trade_type = GameConstantDataManager.Get("TRADE_TYPE_ID_TO_USER").intValue;
        if (isFromUser() == true) {
            trade_type = GameConstantDataManager.Get("TRADE_TYPE_ID_FROM_USER").intValue;
        }

        List<UserBoxTradeFootballer> box_player_list = new List<UserBoxTradeFootballer>();
        box_player_list.Clear();
        
        // A new UserBoxTradeFootballer is built for each box entry in the send list, copying the
        // box id, target type, target value and count from its UserBox and adding the mode's
        // trade_type.
        for (int i = 0; i < m_sendPlayerList.Count; ++i) {
            if (m_sendPlayerList[i].IsUserBox()) {
                UserBox _user_box = m_sendPlayerList[i].GetUserBox();

                UserBoxTradeFootballer user_box_trade_footballer = new UserBoxTradeFootballer();
                user_box_trade_footballer.trade_type = trade_type;
                user_box_trade_footballer.user_box_id = _user_box.id;
                user_box_trade_footballer.target_type = _user_box.target_type;
                user_box_trade_footballer.target_value = _user_box.target_value;
                user_box_trade_footballer.cnt = _user_box.cnt;

                box_player_list.Add(user_box_trade_footballer);
            }
        }

        return box_player_list;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// 送る選手を追加する
    /// </summary>
    //--------------------------------------------------------------
    public void AddSendPlayer(TradePlayerInfo player)
    {
        // A null player is ignored. Otherwise the player is recorded and shown, and then the add
        // button lock, the caution, the ticket text and the Yes lock are refreshed, because all of
        // them depend on the send player list.
        if(player != null)
        {
            m_sendPlayerList.Add(player);
            addMyConditionPanel(player);
            updateAddPlayerButton();
            updateCautionText();
            updateTradeTicketNum();
            updateYesButton();
        }
    }

    //--------------------------------------------------------------
    /// <summary>
    /// 送るアイテムを追加する
    /// </summary>
    //--------------------------------------------------------------
    public void AddSendItem(UserTradeItem item)
    {
        // Items only get recorded and shown. None of the update methods read m_sendItemList, so
        // nothing else needs refreshing here.
        if(item != null)
        {
            m_sendItemList.Add(item);
            addMyConditionPanel(item);
        }
    }

    //--------------------------------------------------------------
    /// <summary>
    /// 送る選手/アイテムを削除する
    /// </summary>
    //--------------------------------------------------------------
    public void RemoveMyCondition(TradeConditionPanel panel)
    {
        // The panel may hold a player or an item. Each non-null one is removed from its list by
        // the first equal match, and then the panel is destroyed and the same widgets as in
        // AddSendPlayer are refreshed.
        if(panel != null)
        {
            TradePlayerInfo player = panel.GetTradePlayer();
            if(player != null)
            {
                m_sendPlayerList.Remove(player);
            }

            UserTradeItem item = panel.GetTradeItem();
            if (item != null)
            {
                m_sendItemList.Remove(item);
            }
            
            removeMyConditionPanel(panel);
            updateAddPlayerButton();
            updateCautionText();
            updateTradeTicketNum();
            updateYesButton();
        }
    }

    //--------------------------------------------------------------
    /// <summary>
    /// 受け取る選手を追加する
    /// </summary>
    //--------------------------------------------------------------
    public void AddReceivePlayer(TradePlayerInfo player)
    {
        // Receive players are stored so that getReceiveSpPlayerNum can count special players for
        // the reply lock and caution.
        if(player != null)
        {
            m_receivePlayerList.Add(player);
            addOtherConditionPanel(player);
        }
    }

    //--------------------------------------------------------------
    /// <summary>
    /// 受け取るアイテムを追加する
    /// </summary>
    //--------------------------------------------------------------
    public void AddReceiveItem(UserTradeItem item)
    {
        // The item is shown as a panel only, and no list keeps it.
        if (item != null)
        {
            addOtherConditionPanel(item);
        }
    }

    //--------------------------------------------------------------
    /// <summary>
    /// 更新
    /// </summary>
    //--------------------------------------------------------------
    private void Update()
    {
        // Runs one step per frame for the current state. Most steps start a dialog or request and
        // set NONE right away; the callbacks then set the next state.
        switch (m_state)
        {
            case State.TUTORIAL_CHECK:      stateTutorialCheck();               break;
            case State.TUTORIAL_WAIT:       stateTutorialWait();                break;
            case State.NOTIFY_CHECK:        stateNotifyCheck();                 break;
            case State.REQUEST_CHECK_DIALOG_OPEN:stateRequestCheckDialogOpen(); break;
            case State.REQUEST_START:       stateRequestStart();                break;
            case State.REPLY_CHECK_DIALOG_OPEN:  stateReplyCheckDialogOpen();   break;
            case State.REPLY_START:         stateReplyStart();                  break;
            case State.DECIDE_CHECK_DIALOG_OPEN:  stateDecideCheckDialogOpen(); break;
            case State.DECIDE_START:        stateDecideStart();                 break;
            case State.CANCEL_CHECK_DIALOG_OPEN: stateCancelCheckDialogOpen();  break;
            case State.CANCEL_START:        stateCancelStart();                 break;
            case State.PLAYER_SELECT_WINDOW_OPEN: statePlayerSelectWindowOpen();break;
            case State.PLAYER_SELECT_WINDOW_WAIT: statePlayerSelectWindowWait();break;
            case State.ITEM_SELECT_WINDOW_OPEN: stateItemSelectWindowOpen();    break;
            case State.ITEM_SELECT_WINDOW_WAIT: stateItemSelectWindowWait();    break;
            case State.NOT_SELECT_PLAYER_DIALOG_OPEN: stateNotSelectPlayerDialogOpen(); break;
            case State.EXIT:                stateExit();                        break;
	        // The default case covers NONE (and NUM). In window mode the back button is routed to
	        // OnClickCloseButton; otherwise BackButtonManager is called without a handler.
	        default:
                if (e_IsWindow)
                {
                    BackButtonManager.Instance.BackButtonProc(gameObject, OnClickCloseButton);
                }
                else
                {
                    BackButtonManager.Instance.BackButtonProc(gameObject);
                }
                break;
	    }
    }

    //--------------------------------------------------------------
    /// \defgroup CanvasTrade_State 通信状態ワーク
    /// 
    /// \{

    //--------------------------------------------------------------
    /// <summary>
    /// チュートリアルチェック
    /// </summary>
    //--------------------------------------------------------------
    private void stateTutorialCheck()
    {
        // The guide counts as pending until the "trade_guide_end" first flag is set.
        bool is_tutorial = !(SaveDataManager.Data.m_TutorialEventData.GetFirstFlag("trade_guide_end"));
        if (is_tutorial)
        {
            // The dialog callback sets the flag, so the guide shows only once, and then moves on
            // to NOTIFY_CHECK.
            DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change("MSG_TOP_S_ADVICE"), GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY89000"), (Dialog dialog, int result) =>
            {
                SaveDataManager.Data.m_TutorialEventData.SetFirstFlag("trade_guide_end");

                m_state = State.NOTIFY_CHECK;
            }, false);
            // The wait state is set after the dialog call, and stateTutorialWait does nothing, so
            // the screen stays in TUTORIAL_WAIT until the dialog callback sets NOTIFY_CHECK.
            m_state = State.TUTORIAL_WAIT;

        }
        else
        {
            m_state = State.NOTIFY_CHECK;
        }
    }

    //--------------------------------------------------------------
    /// <summary>
    /// チュートリアルチェック待ち
    /// </summary>
    //--------------------------------------------------------------
    private void stateTutorialWait()
    {
        // nop
    }

    //--------------------------------------------------------------
    /// <summary>
    /// 通知チェック
    /// </summary>
    //--------------------------------------------------------------
    private void stateNotifyCheck()
    {
        // The notify passed to Open is handed to TradeUtil.DispNotify once and then cleared, so a
        // later pass through this state would pass null.
        TradeUtil.DispNotify(m_tradeNotify);
        m_tradeNotify = null;

        m_state = State.NONE;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// リクエストチェックダイアログをオープン
    /// </summary>
    //--------------------------------------------------------------
    private void stateRequestCheckDialogOpen()
    {
        // A Yes/No/Close confirmation is shown before a proposal is sent. The state returns to
        // NONE now, and callbackRequestCheckDialog moves it on only for Yes.
        string text = TextDataManager.Change("MSG_TRADE_D_TRADESTART");
        DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.YesNoClose, callbackRequestCheckDialog, true, null, false);

        m_state = State.NONE;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// リクエストチェックダイアログ
    /// </summary>
    //--------------------------------------------------------------
    private void callbackRequestCheckDialog(Dialog dialog, int result)
    {
        // Only Yes goes on. With zero send players the not-selected dialog opens instead of a
        // request, so a proposal always offers at least one player.
        if(result == (int)BaseDialog.Result.Yes)
        {
            if(getSendPlayerNum() > 0)
            {
                m_state = State.REQUEST_START;
            }
            else
            {
                m_state = State.NOT_SELECT_PLAYER_DIALOG_OPEN;                
            }
        }
    }

    //--------------------------------------------------------------
    /// <summary>
    /// リクエスト開始
    /// </summary>
    //--------------------------------------------------------------
    private void stateRequestStart()
    {
        // If there is no other user, 0 is sent as the target id.
        int other_user_id = 0;
        if(m_otherUser != null)
        {
            other_user_id = m_otherUser.user_id;
        }
        List<OwnedFootballerData> first_user_footballers = GetSendUserPlayerList();
        // The first three owned players become separate nullable ids, and any missing slot is
        // null. For example, two owned players give (idA, idB, null).
        int? user_footballer_id1 = (first_user_footballers.Count > 0) ? (int?)first_user_footballers[0].id : null;
        int? user_footballer_id2 = (first_user_footballers.Count > 1) ? (int?)first_user_footballers[1].id : null;
        int? user_footballer_id3 = (first_user_footballers.Count > 2) ? (int?)first_user_footballers[2].id : null;
        List<UserBoxTradeFootballer> first_user_box_footballers = GetSendBoxPlayerList();

        // The items and box entries travel as lists, next to the three owned footballer ids.
        new Network.MessageProposeTrade(callbackRequest, other_user_id, user_footballer_id1, user_footballer_id2, user_footballer_id3, m_sendItemList, first_user_box_footballers).Send();

        // The state goes back to NONE right after sending, and the result is handled in
        // callbackRequest.
        m_state = State.NONE;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// リクエストコールバック
    /// </summary>
    //--------------------------------------------------------------
    private bool callbackRequest(Core.NetworkMessage message)
    {
        // Handles the proposal reply. It returns false only for failure statuses not listed below;
        // success and the listed failures return true.
        Network.MessageProposeTrade request = message as Network.MessageProposeTrade;
        bool retron = true;

        string text = string.Empty;

        if (request.IsSuccess)
        {
            // On success, owned footballer data is rebuilt from the reply. The result dialog's OK
            // then leads to EXIT through callbackResultDialog.
            GameStateManager.OwnedFootballerDataReSetup(request.mUserFootballers);

            text = StringUtility.Format(TextDataManager.Change("MSG_TRADE_D_TRADEAPPLYCOMPLETION"), m_otherUser.club_name);
            DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackResultDialog, true);
        }
        else
        {
            switch (request.Status)
            {
            // For these two statuses, an error dialog shows the formatted status code, and its
            // callback closes ClubInformation and changes to the TOP scene.
            case Network.StatusCode.INCONSISTENT:
                text = StringUtility.Format(TextDataManager.Change("MSG_ERROR_46"), (int)request.Status);
                DialogManager.mInstance.CallAppliDialogError(text, BaseDialog.ButtonType.Ok, (Dialog dialog, int ret) =>
                {
                    ClubInformation.Close();
                    SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TOP, true);
                }, request.Status, true);
                break;
            case Network.StatusCode.PUBLISHER_NOT_MATCH:
                text = StringUtility.Format(TextDataManager.Change("MSG_ERROR_81"), (int)request.Status);
                DialogManager.mInstance.CallAppliDialogError(text, BaseDialog.ButtonType.Ok, (Dialog dialog, int ret) =>
                {
                    ClubInformation.Close();
                    SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TOP, true);
                }, request.Status, true);
                break;
			// This status returns true with no dialog and no state change.
			case Network.StatusCode.USER_FOOTBALLER_NOT_FOUND:
				break;
            default:
                retron = false;
                break;

			}
        }

        return retron;
    }
    //--------------------------------------------------------------
    /// <summary>
    /// リプライチェックダイアログをオープン
    /// </summary>
    //--------------------------------------------------------------
    private void stateReplyCheckDialogOpen()
    {
        // A confirmation dialog is shown before a reply is sent. callbackReplyCheckDialog decides
        // the next state.
        string text = TextDataManager.Change("MSG_TRADE_D_TRADEREPLY");
        DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.YesNoClose, callbackReplyCheckDialog, true, null, false);

        m_state = State.NONE;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// リプライチェックダイアログ
    /// </summary>
    //--------------------------------------------------------------
    private void callbackReplyCheckDialog(Dialog dialog, int result)
    {
        // This uses the same rule as a proposal: Yes with at least one send player starts the
        // reply, and Yes with none opens the not-selected dialog.
        if (result == (int)BaseDialog.Result.Yes)
        {
            if (getSendPlayerNum() > 0)
            {
                m_state = State.REPLY_START;
            }
            else
            {
                m_state = State.NOT_SELECT_PLAYER_DIALOG_OPEN;
            }
        }
    }

    //--------------------------------------------------------------
    /// <summary>
    /// リプライ開始
    /// </summary>
    //--------------------------------------------------------------
    private void stateReplyStart()
    {
        // The id mapping is the same as in stateRequestStart, but the message goes to the existing
        // m_tradeId instead of a user id.
        List<OwnedFootballerData> player_list = GetSendUserPlayerList();
        int? user_footballer_id1 = (player_list.Count > 0) ? (int?)player_list[0].id : null;
        int? user_footballer_id2 = (player_list.Count > 1) ? (int?)player_list[1].id : null;
        int? user_footballer_id3 = (player_list.Count > 2) ? (int?)player_list[2].id : null;
        List<UserBoxTradeFootballer> box_player_list = GetSendBoxPlayerList();

        new Network.MessageAcceptTrade(callbackReply, m_tradeId, user_footballer_id1, user_footballer_id2, user_footballer_id3, m_sendItemList, box_player_list).Send();

        m_state = State.NONE;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// リプライコールバック
    /// </summary>
    //--------------------------------------------------------------
    private bool callbackReply(Core.NetworkMessage message)
    {
        // Handles the reply result. Success returns true, and any failure returns false with no
        // dialog.
        Network.MessageAcceptTrade reply = message as Network.MessageAcceptTrade;
        bool retron = true;

        if (reply.IsSuccess)
        {
            // 交換対象になっているリリース選手をリリース対象から外す
            List<long> release_users = new List<long>();
            // Collects the ids of the user's current footballers that also appear in the reply.
            // This runs before OwnedFootballerDataReSetup, because the loop compares against the
            // owned data as it is before the reset.
            foreach (OwnedFootballerData player in GameStateManager.mOwnedFootballerData.mValue.Values)
            {
                foreach (OwnedFootballerData release_user in reply.mUserFootballers.Values)
                {
                    if (player.id == release_user.id)
                    {
                        release_users.Add(player.id);
                        break;
                    }
                }
            }

            if (release_users.Count > 0)
            {
                // The matching players are removed from the reserves. The call is skipped when no
                // id matched.
                TeamManager.mInstance.RemovePlayerReserves(release_users.ToArray());
            }

            GameStateManager.OwnedFootballerDataReSetup(reply.mUserFootballers);

            // The result text includes the other club's name. OK on the dialog leads to EXIT.
            string text = StringUtility.Format(TextDataManager.Change("MSG_TRADE_D_TRADEREPLYCOMPLETION"), m_otherUser.club_name);
            DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackResultDialog, true, null, false);
        }
        else
        {
            retron = false;
        }

        return retron;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// 交渉完了チェックダイアログをオープン
    /// </summary>
    //--------------------------------------------------------------
    private void stateDecideCheckDialogOpen()
    {
        // This confirmation is shown only in FROM_USER_DECIDE. Yes goes straight to DECIDE_START
        // with no player-count check.
        string text = TextDataManager.Change("MSG_TRADE_D_TRADE");
        DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.YesNoClose, callbackDecideCheckDialog, true, null, false);

        m_state = State.NONE;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// 交渉完了チェックダイアログ
    /// </summary>
    //--------------------------------------------------------------
    private void callbackDecideCheckDialog(Dialog dialog, int result)
    {
        if (result == (int)BaseDialog.Result.Yes)
        {
            m_state = State.DECIDE_START;
        }
    }

    //--------------------------------------------------------------
    /// <summary>
    /// 交渉完了開始
    /// </summary>
    //--------------------------------------------------------------
    private void stateDecideStart()
    {
        // The same accept message is sent with only the trade id. All footballer, item and box
        // arguments are null because the conditions are already fixed.
        new Network.MessageAcceptTrade(callbackDecide, m_tradeId, null, null, null, null, null).Send();

        m_state = State.NONE;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// 交渉完了コールバック
    /// </summary>
    //--------------------------------------------------------------
    private bool callbackDecide(Core.NetworkMessage message)
    {
        // Handles the final accept. Success follows the same reserve removal and data reset as
        // callbackReply. USER_FOOTBALLER_NOT_FOUND and every other failure return false.
        Network.MessageAcceptTrade close = message as Network.MessageAcceptTrade;
        bool retron = true;

        if (close.IsSuccess)
        {
            // 交換対象になっているリリース選手をリリース対象から外す
            List<long> release_users = new List<long>();
            foreach (OwnedFootballerData player in GameStateManager.mOwnedFootballerData.mValue.Values)
            {
                foreach (OwnedFootballerData release_user in close.mUserFootballers.Values)
                {
                    if (player.id == release_user.id)
                    {
                        release_users.Add(player.id);
                        break;
                    }
                }
            }

            if (release_users.Count > 0)
            {
                TeamManager.mInstance.RemovePlayerReserves(release_users.ToArray());
            }

            GameStateManager.OwnedFootballerDataReSetup(close.mUserFootballers);

            string text = StringUtility.Format(TextDataManager.Change("MSG_TRADE_D_TRADECOMPLETION"), m_otherUser.club_name);
            DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackResultDialog, true, null, false);
        }
        else
        {
            switch (close.Status)
			{
            case Network.StatusCode.USER_FOOTBALLER_NOT_FOUND:
                retron = false;
                break;
            default:
                retron = false;
                break;
            }
        }

        return retron;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// キャンセルチェックダイアログをオープン
    /// </summary>
    //--------------------------------------------------------------
    private void stateCancelCheckDialogOpen()
    {
        // The cancel confirmation includes the other club's name, so m_otherUser is read here.
        string text = StringUtility.Format(TextDataManager.Change("MSG_TRADE_D_TRADECANCEL"), m_otherUser.club_name);
        DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.YesNoClose, callbackCancelCheckDialog, true, null, false);

        m_state = State.NONE;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// キャンセルチェックダイアログ
    /// </summary>
    //--------------------------------------------------------------
    private void callbackCancelCheckDialog(Dialog dialog, int result)
    {
        // In FROM_USER_REQUEST nothing exists on the server yet, so Yes just exits. In every other
        // mode Yes sends a cancel for m_tradeId.
        if (result == (int)BaseDialog.Result.Yes)
        {
            if (m_mode == Mode.FROM_USER_REQUEST)
            {
                m_state = State.EXIT;
            }
            else
            {
                m_state = State.CANCEL_START;
            }
        }
    }

    //--------------------------------------------------------------
    /// <summary>
    /// キャンセル開始
    /// </summary>
    //--------------------------------------------------------------
    private void stateCancelStart()
    {
        // The cancel message carries only the trade id. The result is handled in callbackCancel.
        new Network.MessageCancelTrade(callbackCancel, m_tradeId).Send();

        m_state = State.NONE;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// キャンセルコールバック
    /// </summary>
    //--------------------------------------------------------------
    private bool callbackCancel(Core.NetworkMessage message)
    {
        Network.MessageCancelTrade cancel = message as Network.MessageCancelTrade;
        bool retron = true;

        if (cancel.IsSuccess)
        {
            // On success, owned data is reset from the reply and a report dialog is shown, whose
            // OK leads to EXIT. Any failure returns false.
            GameStateManager.OwnedFootballerDataReSetup(cancel.mUserFootballers);

            string text = StringUtility.Format(TextDataManager.Change("MSG_TRADE_D_TRADECANCELREPORT2"), m_otherUser.club_name);
            DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackResultDialog, true);
        }
        else
        {
            retron = false;
        }

        return retron;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// 選手選択ウィンドウオープン
    /// </summary>
    //--------------------------------------------------------------
    private void statePlayerSelectWindowOpen()
    {
        // The window receives this canvas. If the window was never built, the state still moves to
        // the wait step.
        if (m_playerSelectWindow != null)
        {
            m_playerSelectWindow.Open(this);
        }

        m_state = State.PLAYER_SELECT_WINDOW_WAIT;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// 選手選択ウィンドウ待ち
    /// </summary>
    //--------------------------------------------------------------
    private void statePlayerSelectWindowWait()
    {
        // The state stays here while the select window is active. If the window is missing or
        // hidden, it returns to NONE at once.
        if (m_playerSelectWindow != null)
        {
            if (m_playerSelectWindow.gameObject.activeSelf == true)
            {
                return;
            }
        }
        
        m_state = State.NONE;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// アイテム選択ウィンドウをオープン
    /// </summary>
    //--------------------------------------------------------------
    private void stateItemSelectWindowOpen()
    {
        // The item dialog is already open from OnClickAddItemButton. This step only moves to the
        // wait state, and the dialog's callback sets NONE.
        m_state = State.ITEM_SELECT_WINDOW_WAIT;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// アイテム選択ウィンドウ待ち
    /// </summary>
    //--------------------------------------------------------------
    private void stateItemSelectWindowWait()
    {
        // nop
    }

    //--------------------------------------------------------------
    /// <summary>
    /// 選手が選択されていないエラーダイアログをオープン
    /// </summary>
    //--------------------------------------------------------------
    private void stateNotSelectPlayerDialogOpen()
    {
        // Shown when Yes is chosen with no send players. It has no callback because the state is
        // already NONE.
        string text = StringUtility.Format(TextDataManager.Change("MSG_TRADE_D_TRADESETTINGNOT"));
        DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, null, true, null, false);

        m_state = State.NONE;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// 終了
    /// </summary>
    //--------------------------------------------------------------
    private void stateExit()
    {
		// In window mode the screen closes itself. Otherwise the game changes to the TOP scene.
		if (e_IsWindow) {
			Close ();
		} else {
			SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TOP, true);
		}

        m_state = State.NONE;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// 結果ダイアログのコールバック
    /// </summary>
    //--------------------------------------------------------------
    private void callbackResultDialog(Dialog dialog, int result)
    {
        // Only an Ok result leads to EXIT.
        if (result == (int)BaseDialog.Result.Ok)
        {
            m_state = State.EXIT;
        }
    }

    /// \}
    //--------------------------------------------------------------

    //--------------------------------------------------------------
    // ボタン
    //--------------------------------------------------------------
    /// <summary>
    /// 閉じるボタンクリック時
    /// </summary>
    public void OnClickCloseButton()
    {
        // Clicks are ignored while any state step is running. Otherwise Close hides the window
        // with no confirmation.
        if (m_state != State.NONE) { return; }
        
        Sound.PlayCancelSE();
        Close();
    }

    /// <summary>
    /// Yesボタンクリック時
    /// </summary>
    public void OnClickYesButton()
    {
        // The mode picks the confirmation to open. Neither wait mode has a case, so in those modes
        // the sound plays and the state stays NONE.
        if (m_state != State.NONE) { return; }

        Sound.PlayDecideSE();

        switch (m_mode)
        {
            case Mode.FROM_USER_REQUEST: m_state = State.REQUEST_CHECK_DIALOG_OPEN; break;
            case Mode.FROM_USER_DECIDE:  m_state = State.DECIDE_CHECK_DIALOG_OPEN; break;
            case Mode.TO_USER_REPLY:     m_state = State.REPLY_CHECK_DIALOG_OPEN; break;
        }
	}

    /// <summary>
    /// Noボタンクリック時
    /// </summary>
    public void OnClickNoButton()
    {
        if (m_state != State.NONE) { return; }

        Sound.PlayDecideSE();

        // The cancel confirmation opens in every mode. callbackCancelCheckDialog then decides
        // whether a server cancel is needed.
        m_state = State.CANCEL_CHECK_DIALOG_OPEN;
    }

    /// <summary>
    /// 選手のトレード追加ボタンクリック時
    /// </summary>
    public void OnClickAddPlayerButton()
    {
        if (m_state != State.NONE) { return; }

        Sound.PlayDecideSE();

        // The next Update opens the player select window and then waits until it is hidden.
        m_state = State.PLAYER_SELECT_WINDOW_OPEN;
	}

    /// <summary>
    /// アイテムのトレード追加ボタンクリック時
    /// </summary>
    public void OnClickAddItemButton()
    {
        if (m_state != State.NONE) { return; }

        Sound.PlayDecideSE();
        // The items already chosen are passed to the dialog as an array. The callback builds a
        // UserTradeItem from the selection and always returns the state to NONE.
        DialogManager.mInstance.CallItemTradeListDialog(m_sendItemList.ToArray(), ItemCategoryId.NONE, (Dialog dialog, int result) =>
        {
            TradeWindowDialog trade_dialog = dialog as TradeWindowDialog;
            
            // An item id of 0 counts as no selection, so nothing is added. Otherwise the item gets
            // the mode's trade_type and the selected id and count.
            if (trade_dialog.GetItemId() != 0)
            {
                int trade_type = GameConstantDataManager.Get("TRADE_TYPE_ID_TO_USER").intValue;
                if (isFromUser() == true)
                {
                    trade_type = GameConstantDataManager.Get("TRADE_TYPE_ID_FROM_USER").intValue;
                }

                UserTradeItem user_trade_item = new UserTradeItem();
                user_trade_item.trade_type = trade_type;
                user_trade_item.item_id = trade_dialog.GetItemId();
                user_trade_item.item_count = trade_dialog.GetItemNum();

                AddSendItem(user_trade_item);
            }
                        
            m_state = State.NONE;
        });

        // This is set after the dialog is opened, so Update sits in ITEM_SELECT_WINDOW_WAIT until
        // the dialog callback sets NONE.
        m_state = State.ITEM_SELECT_WINDOW_OPEN;
    }

    //--------------------------------------------------------------
    // UI更新
    //--------------------------------------------------------------
#region UI更新
    private void updateMyClubInfo()
    {
        // Fills the user's header from the stored user data. Null nationality and emblem ids
        // become 0 through GetValueOrDefault.
        UserData my_user = GameStateManager.mUserData.mValue;
        if (my_user != null)
        {
            if (e_ObjMyFlag != null)
            {
                GameCommonManager.SetNationalityImage(e_ObjMyFlag, my_user.nationality_id.GetValueOrDefault());
            }
            if(e_ObjMyEmblem != null)
            {
                GameCommonManager.SetEmblemItemImage(e_ObjMyEmblem, my_user.emblem_item_id.GetValueOrDefault());
            }
            if (e_TextMyClubName != null)
            {
                e_TextMyClubName.text = StringUtility.Format(TextDataManager.Change("MSG_FRIENDSHIP_T_CLUBNAME"), my_user.club_name);
            }
            if (e_TextMyChatName != null)
            {
                e_TextMyChatName.text = StringUtility.Format(TextDataManager.Change("MSG_FRIEND_T_CHATNAME"), my_user.short_club_name);
            }
            if (e_TextMyClubLv != null)
            {
                e_TextMyClubLv.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_LEVELNUM"), my_user.level);
            }
        }
    }
    private void updateOtherClubInfo()
    {
        // With no other user, the other side's header keeps whatever it showed before.
        if (m_otherUser != null)
        {
            if (e_ObjOtherFlag != null)
            {
                GameCommonManager.SetNationalityImage(e_ObjOtherFlag, m_otherUser.nationality_id);
            }
            if(e_ObjOtherEmblem != null)
            {
                GameCommonManager.SetEmblemItemImage(e_ObjOtherEmblem, m_otherUser.emblem_item_id);
            }
            if (e_TextOtherClubName != null)
            {
                e_TextOtherClubName.text = StringUtility.Format(TextDataManager.Change("MSG_FRIENDSHIP_T_CLUBNAME_OTHER"), m_otherUser.club_name);
            }
            if (e_TextOtherChatName != null)
            {
                e_TextOtherChatName.text = StringUtility.Format(TextDataManager.Change("MSG_FRIEND_T_CHATNAME"), m_otherUser.short_club_name);
            }
            if (e_TextOtherClubLv != null)
            {
                e_TextOtherClubLv.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_LEVELNUM"), m_otherUser.level);
            }
        }
    }

    /// <summary>
    /// Sets the Yes label and lock from the mode. OnClickYesButton still checks the mode itself, so
    /// the lock controls the button's look and behaviour only through LockButton.
    /// </summary>
    private void updateYesButton()
    {
        string text = string.Empty;
        bool lock_button = false;

        switch (m_mode)
        {
            case Mode.FROM_USER_REQUEST: text = TextDataManager.Change("MSG_COMMON_B_REQUEST_TRADE"); break;
            case Mode.FROM_USER_WAIT: text = TextDataManager.Change("MSG_COMMON_B_REQUEST_TRADE"); lock_button = true; break;
            case Mode.FROM_USER_DECIDE: text = TextDataManager.Change("MSG_COMMON_B_TRADE"); break;
            case Mode.TO_USER_REPLY:
                text = TextDataManager.Change("MSG_TRADE_B_TRADEREPLY");

                // A reply stays locked until both sides offer the same number of special players.
                // For example, sending 1 and receiving 2 locks it, and sending 0 and receiving 0
                // leaves it open.
                if (getSendSpPlayerNum() != getReceiveSpPlayerNum())
                {
                    lock_button = true;
                }
                break;
            case Mode.TO_USER_WAIT: text = TextDataManager.Change("MSG_TRADE_B_TRADEREPLY"); lock_button = true; break;
        }

        if (e_TextYesButton != null)
        {
            e_TextYesButton.text = text;
        }
        if(e_LockYesButton != null)
        {
            e_LockYesButton.mLocked = lock_button;
        }
    }

    private void updateAddPlayerButton()
    {
        bool active = false;
        bool locked = false;

        // The add button is shown only in the two editable modes and is hidden in every other
        // mode.
        if (isCanSettingCondition())
        {
            active = true;
            // Locked once the send count reaches TradeUtil.GetTradeFootballerMax(). For example,
            // with a maximum of 3, the button locks at the third player and unlocks again after a
            // removal.
            locked = (getSendPlayerNum() >= TradeUtil.GetTradeFootballerMax());
        }

        if (e_LockAddPlayerButton != null)
        {
            e_LockAddPlayerButton.gameObject.SetActive(active);
            e_LockAddPlayerButton.mLocked = locked;
        }
    }

    private void updateAddItemButton()
    {
        bool active = false;
        bool locked = false;

        // The item button is only shown or hidden by mode, and locked stays false.
        if (isCanSettingCondition())
        {
            active = true;
            // 現在上限は無し
        }

        if (e_LockAddItemButton != null)
        {
            e_LockAddItemButton.gameObject.SetActive(active);
            e_LockAddItemButton.mLocked = locked;
        }
    }

    private void updateInfoText()
    {
        string text = string.Empty;

        // Both wait modes share one status message.
        switch (m_mode)
        {
            case Mode.FROM_USER_REQUEST:    text = TextDataManager.Change("MSG_TRADE_T_TRADESTATUS1"); break;
            case Mode.TO_USER_REPLY:        text = TextDataManager.Change("MSG_TRADE_T_TRADESTATUS2"); break;
            case Mode.FROM_USER_WAIT:       
            case Mode.TO_USER_WAIT:         text = TextDataManager.Change("MSG_TRADE_T_TRADESTATUS3"); break;
            case Mode.FROM_USER_DECIDE:     text = TextDataManager.Change("MSG_TRADE_T_TRADESTATUS4"); break;
        }

		if (e_IsWindow) {
			if (e_TextInfo != null) {
				e_TextInfo.text = text;
			}
		} else {
			// The telop is cleared before the new text is added, so only the current status
			// scrolls.
			if (e_CampaignTelop != null) {
				e_CampaignTelop.AllClear ();
				e_CampaignTelop.AddString (text);
				e_CampaignTelop.startTelop (0);
			}
		}
    }

    private void updateTradeTicketNum()
    {
        if (e_TextTicketNum != null)
        {
            // The send player count and m_tradeTicketNum fill the format's two arguments.
            e_TextTicketNum.text = StringUtility.Format(TextDataManager.Change("MSG_TRADE_T_TICKETNUM"), getSendPlayerNum(), m_tradeTicketNum);
        }
    }

    private void updateCautionText()
    {
        bool active = false;

        // The caution is hidden in every mode except TO_USER_REPLY, so it matches the Yes lock
        // rule for replies.
        if (m_mode == Mode.TO_USER_REPLY)
        {
            if (getSendSpPlayerNum() != getReceiveSpPlayerNum())
            {
                active = true;
            }
        }

        if(e_TextCaution != null)
        {
            e_TextCaution.gameObject.SetActive(active);
        }
    }
#endregion

    //--------------------------------------------------------------
    // ゲッター関数
    //--------------------------------------------------------------
#region ゲッター
    private int getSendPlayerNum()
    {
        return m_sendPlayerList.Count;
    }

    /// <summary>
    /// Counts send entries whose common data has a non-zero other_pc_footballers_specialty_id. Box
    /// entries are turned into temporary footballer data for the check, and entries that are
    /// neither owned nor box are not counted.
    /// </summary>
    private int getSendSpPlayerNum()
    {
        int sp_player_num = 0;
        for(int i = 0; i < m_sendPlayerList.Count; i++)
        {
            OwnedFootballerData owned_footballer = null;
            if (m_sendPlayerList[i].IsOwnedFootballer())
            {
                owned_footballer = m_sendPlayerList[i].GetOwnedFootballerData();
            }
            else if (m_sendPlayerList[i].IsUserBox())
            {
                owned_footballer = TradeUtil.CreateOwnedFootballerData(m_sendPlayerList[i].GetUserBox(), null);
            }

            if (owned_footballer != null)
            {
                if (owned_footballer.commonData.other_pc_footballers_specialty_id != 0)
                {
                    // 特別選手だった
                    sp_player_num++;
                }
            }
        }

        return sp_player_num;
    }

    private int getReceivePlayerNum()
    {
        return m_receivePlayerList.Count;
    }

    /// <summary>
    /// Counts special players on the receive side by the same rule, also building box data with no
    /// owner passed.
    /// </summary>
    private int getReceiveSpPlayerNum()
    {
        int sp_player_num = 0;
        for (int i = 0; i < m_receivePlayerList.Count; i++)
        {
            OwnedFootballerData owned_footballer = null;
            if (m_receivePlayerList[i].IsOwnedFootballer())
            {
                owned_footballer = m_receivePlayerList[i].GetOwnedFootballerData();
            }
            else if (m_receivePlayerList[i].IsUserBox())
            {
                owned_footballer = TradeUtil.CreateOwnedFootballerData(m_receivePlayerList[i].GetUserBox(), null);
            }

            if (owned_footballer != null)
            {
                if (owned_footballer.commonData.other_pc_footballers_specialty_id != 0)
                {
                    // 特別選手だった
                    sp_player_num++;
                }
            }
        }

        return sp_player_num;
    }
#endregion

    //--------------------------------------------------------------
    // 条件選手リスト管理関数
    //--------------------------------------------------------------
#region 条件選手リスト
    private void addMyConditionPanel(TradePlayerInfo trade_player)
    {
        // 複製
        GameObject created_obj = GameObject.Instantiate(e_ObjMyTradeConditionPanel);
        // Passing false to SetParent keeps the clone's local layout values, so the grid places it
        // like the template.
        created_obj.transform.SetParent(e_ObjMyScrollArea.transform, false);
        created_obj.SetActive(true);

        TradeConditionPanel panel = created_obj.GetComponent<TradeConditionPanel>();
        panel.SetCanvasTrade(this);
        panel.SetTradeCondition(trade_player, null);
        // The cancel button on a panel is shown only in the editable modes, so panels built while
        // waiting cannot be removed.
        panel.SetVisibleCancelButton(isCanSettingCondition());
        // The panel list mirrors the clones. Its count sets the scroll area height, so every add
        // and remove goes through these methods.
        m_myConditionPanelList.Add(panel);

        updateMyScrollArea();
    }

    private void addMyConditionPanel(UserTradeItem trade_item)
    {
        // 複製
        GameObject created_obj = GameObject.Instantiate(e_ObjMyTradeConditionPanel);
        created_obj.transform.SetParent(e_ObjMyScrollArea.transform, false);
        created_obj.SetActive(true);

        TradeConditionPanel panel = created_obj.GetComponent<TradeConditionPanel>();
        panel.SetCanvasTrade(this);
        panel.SetTradeCondition(trade_item);
        panel.SetVisibleCancelButton(isCanSettingCondition());
        m_myConditionPanelList.Add(panel);

        updateMyScrollArea();
    }

    private void removeMyConditionPanel(TradeConditionPanel panel)
    {
        if(panel != null)
        {
            // The panel is dropped from the list before it is destroyed, and then the area is
            // resized to the new count.
            m_myConditionPanelList.Remove(panel);
            Destroy(panel.gameObject);

            updateMyScrollArea();
        }
    }

    private void clearMyConditionPanelList()
    {
        // Only children named exactly "TradeWindow(Clone)" are destroyed. Other children of the
        // scroll area, including the hidden template if it lives there, are left in place.
        foreach (Transform child in e_ObjMyScrollArea.transform)
        {
            if(child.name == "TradeWindow(Clone)")
            {
                Destroy(child.gameObject);
            }
        }
        // The list is cleared whether or not any child matched, and the area then shrinks to the
        // mask height.
        m_myConditionPanelList.Clear();

        updateMyScrollArea();
    }

    private void updateMyScrollArea()
    {
        bool active = true;

        // Height is count times (cell height plus spacing), minus one spacing, plus the top and
        // bottom padding. With 3 panels, cell 100, spacing 10 and padding 5+5, that is 3*110-10+10
        // = 330.
        float new_value = (float)(m_myConditionPanelList.Count * (e_LayoutMyScrollArea.cellSize.y + e_LayoutMyScrollArea.spacing.y) - e_LayoutMyScrollArea.spacing.y);
        new_value += e_LayoutMyScrollArea.padding.top + e_LayoutMyScrollArea.padding.bottom;

        // When the content fits in the mask, the area is set to the mask height and the scrollbar
        // is hidden. With 0 panels the formula gives -spacing+padding, which also ends up here.
        if (new_value <= e_RectTransMyScrollMask.sizeDelta.y)
        {
            active = false;
            new_value = e_RectTransMyScrollMask.sizeDelta.y;
        }
        e_RectTransMyScrollArea.sizeDelta = new Vector2(e_RectTransMyScrollArea.sizeDelta.x, new_value);

        setEnableMyScroll(active);
        // After every change the view snaps back to the top.
        e_ScrollRectMyArea.verticalNormalizedPosition = 1.0f;
    }

    private void setEnableMyScroll(bool enable)
    {
        e_ObjMyScrollBar.SetActive(enable);
    }

    /// <summary>
    /// Panels on the other side get no SetVisibleCancelButton call, so RemoveMyCondition is reached
    /// only from panels on the user's side.
    /// </summary>
    private void addOtherConditionPanel(TradePlayerInfo trade_player)
    {
        // 複製
        GameObject created_obj = GameObject.Instantiate(e_ObjOtherTradeConditionPanel);
        created_obj.transform.SetParent(e_ObjOtherScrollArea.transform, false);
        created_obj.SetActive(true);

        TradeConditionPanel panel = created_obj.GetComponent<TradeConditionPanel>();
        panel.SetCanvasTrade(this);
        panel.SetTradeCondition(trade_player, null);
        m_otherConditionPanelList.Add(panel);

        updateOtherScrollArea();
    }

    private void addOtherConditionPanel(UserTradeItem trade_item)
    {
        // 複製
        GameObject created_obj = GameObject.Instantiate(e_ObjOtherTradeConditionPanel);
        created_obj.transform.SetParent(e_ObjOtherScrollArea.transform, false);
        created_obj.SetActive(true);

        TradeConditionPanel panel = created_obj.GetComponent<TradeConditionPanel>();
        panel.SetCanvasTrade(this);
        panel.SetTradeCondition(trade_item);
        m_otherConditionPanelList.Add(panel);

        updateOtherScrollArea();
    }

    private void clearOtherConditionPanelList()
    {
        foreach (Transform child in e_ObjOtherScrollArea.transform)
        {
            if (child.name == "TradeWindow(Clone)")
            {
                Destroy(child.gameObject);
            }
        }
        m_otherConditionPanelList.Clear();

        updateOtherScrollArea();
    }

    private void updateOtherScrollArea()
    {
        bool active = true;

        // This uses the same height rule as updateMyScrollArea, with the other side's grid, mask
        // and scrollbar.
        float new_value = (float)(m_otherConditionPanelList.Count * (e_LayoutOtherScrollArea.cellSize.y + e_LayoutOtherScrollArea.spacing.y) - e_LayoutOtherScrollArea.spacing.y);
        new_value += e_LayoutOtherScrollArea.padding.top + e_LayoutOtherScrollArea.padding.bottom;

        if (new_value <= e_RectTransOtherScrollMask.sizeDelta.y)
        {
            active = false;
            new_value = e_RectTransOtherScrollMask.sizeDelta.y;
        }
		e_RectTransOtherScrollArea.sizeDelta = new Vector2(e_RectTransOtherScrollArea.sizeDelta.x, new_value);

		setEnableOtherScroll(active);
		e_ScrollRectOtherArea.verticalNormalizedPosition = 1.0f;
	}

	private void setEnableOtherScroll(bool enable)
	{
		e_ObjOtherScrollBar.SetActive(enable);
	}
#endregion

    //--------------------------------------------------------------
    // ビルド/デストロイ
    //--------------------------------------------------------------
#region ビルド/デストロイ
    private void buildSelectWindow()
    {
        // Builds the window once per Open cycle. The instance starts hidden, and
        // statePlayerSelectWindowOpen shows it through its Open.
        if (m_playerSelectWindow == null && e_PrefabPlayerSelect != null)
        {
            GameObject created_window = GameObject.Instantiate(e_PrefabPlayerSelect);
            created_window.SetActive(false);
            m_playerSelectWindow = created_window.GetComponent<CanvasTradePlayerSelect>();
        }
    }

    private void destroySelectWindow()
    {
        if (m_playerSelectWindow != null)
        {
            Destroy(m_playerSelectWindow.gameObject);
            m_playerSelectWindow = null;
        }
    }
#endregion

    //--------------------------------------------------------------
    // 判定関数
    //--------------------------------------------------------------
    private bool isFromUser()
    {
        // True in the three FROM_USER modes. It picks the trade_type for sent box entries and
        // items.
        bool ret = false;
        switch(m_mode)
        {
            case Mode.FROM_USER_REQUEST:
            case Mode.FROM_USER_WAIT:
            case Mode.FROM_USER_DECIDE:
                ret = true;
                break;
        }

        return ret;
    }

    private bool isCanSettingCondition()
    {
        // Conditions may change only while composing a proposal or a reply. The add buttons and
        // the panel cancel buttons follow this rule.
        return m_mode == Mode.FROM_USER_REQUEST || m_mode == Mode.TO_USER_REPLY;
    }

    //--------------------------------------------------------------
    //フィールド
    //--------------------------------------------------------------
    private Mode m_mode;                                                //!< 送り手と受け手の状態 
    private State m_state;                                              //!< 状態
    private int m_tradeTicketNum;                                       //!< トレードチケット枚数

    private List<TradePlayerInfo> m_sendPlayerList = new List<TradePlayerInfo>();                        //!< 選手のトレード送信リスト
    private List<UserTradeItem> m_sendItemList = new List<UserTradeItem>();                              //!< アイテムのトレード送信リスト
    private List<TradePlayerInfo> m_receivePlayerList = new List<TradePlayerInfo>();                     //!< 選手のトレード受信リスト
    private TradeNotify m_tradeNotify;                                  //!< 通知
    private OtherUser m_otherUser;                                      //!< 取引先
    private int m_tradeId;                                              //!< トレードID
    /// <summary>
    /// Null until buildSelectWindow runs, and set back to null by destroySelectWindow.
    /// </summary>
    private CanvasTradePlayerSelect m_playerSelectWindow;               //!< 選手選択ウィンドウ
    /// <summary>
    /// Panels on the user's side, in the order they were added. The scroll sizing uses its count.
    /// </summary>
    private List<TradeConditionPanel> m_myConditionPanelList = new List<TradeConditionPanel>();
    /// <summary>
    /// Panels on the other side. clearOtherConditionPanelList empties it on each Open and on Close.
    /// </summary>
    private List<TradeConditionPanel> m_otherConditionPanelList = new List<TradeConditionPanel>();
}
