/*
 * Shows the ticket exchange screen: it asks the server for the user's exchange tickets, builds one
 * button per exchangeable entry plus a strip of owned ticket items, and lets the user filter the
 * buttons by ticket item and exchange a chosen amount. Init sends the first request, and
 * CallbackMessage stores the reply and moves mState to Init. Update then steps through Init,
 * SizeSet and BackupEnable on successive frames before settling in ExchangeTicket, where the back
 * button is handled. A confirmed exchange passes through the exchange dialog, a confirmation
 * dialog and a server request whose reply refreshes the lists and returns mState to Init. The
 * refine window sets a filter index that the RefineInit state applies by rebuilding the buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using A;
using DataBase;
using UnityEngine;
using UnityEngine.UI;
using uGUIHelper;
using ModelCommonData;
using Log;

/// <summary>
/// チケット交換ダイアログ.
/// </summary>
public class ExchangeTicketsDialog : ShopBase
{
    private static readonly string[] mCampaignTbl =
    {
    };

    /// <summary>
    /// Steps of the per-frame state machine in Update. Network waits for the server reply, Init and
    /// RefineInit build the button list, SizeSet waits one frame, BackupEnable turns the built
    /// buttons on, and ExchangeTicket is the resting state that handles the back button.
    /// </summary>
    private enum State
    {
        None = 0,
        Init,
        SizeSet,
        BackupEnable,
        Network,
        ExchangeTicket,
        RefineInit,
        RefineSizeSet,
    };
    /// <summary>
    /// Starts at None, so Update does nothing until Init sends the request; when Init returns early
    /// for club information it stays None.
    /// </summary>
    private State mState;
    
    // ダイアログ変数
    #region Variable
    /// <summary>所持チケットアイテムプレハブ.</summary>
    public GameObject e_TicketItemPrefab;
    /// <summary>精錬選択ウィンドウプレハブ.</summary>
    public GameObject e_SelectWindowPrefab;
    /// <summary>
    /// Refine selection window, created once in Init from e_SelectWindowPrefab as a sibling of this
    /// dialog and kept inactive until openRefineWindow; while it is null the refine button does
    /// nothing.
    /// </summary>
    private ChoiceOkWindow m_selectWindow;
    /// <summary>情報テキスト.</summary>
    public Text e_InfoText;
    
    /// <summary>
    /// Scroll view whose content receives the owned ticket items made by AddObjectTicktItem.
    /// </summary>
    public ScrollRect e_ticketScrollRect;

    /// <summary>
    /// Check image shown while a refine filter other than the first entry is selected.
    /// </summary>
    public Image e_refineImageCheck;

    /// <summary>精錬リストデータ.</summary>
    private enum RefineDataType
    {
        NAME = 0,   ///<名前.
        ITEM_ID,    ///<アイテムID.
        NUM,
    }

    /// <summary>チケットデータ.</summary>
    private ExchangeTicketsData m_exchangeTicketsData;
    /// <summary>チケットリスト.</summary>
    private List<ItemStack> m_ticketList;
    /// <summary>チケットリスト.</summary>
    private List<ItemData> m_itemDataList;

    /// <summary>精錬リストデータ.</summary>
    private Dictionary<RefineDataType, List<string>> m_refineSelectList;
    /// <summary>選択された精錬のオブジェクトインデックス.</summary>
    private int m_selectRefineIndex = 0;

    
    /// <summary>合計数入力.</summary>
    private int mTotalPurchase = 0;

    /// <summary>
    /// Amount entered in the exchange dialog; sent to the server as the exchange count and shown in
    /// the confirmation and completion messages.
    /// </summary>
    private int mPurchaseNum = 0;

    /// <summary>
    /// Name taken from the exchange dialog; it is the first format argument of the confirmation and
    /// completion messages.
    /// </summary>
    private string mSelectItemName = string.Empty;

    /// <summary>
    /// Item id from the exchange dialog's GetTicketId, looked up in ItemDataManager to get the
    /// ticket name for the confirmation and shortage messages.
    /// </summary>
    private int m_ticketId = 0;
    
    /// <summary>保持してる交換チケット一覧（サーバーから受け取る物）.</summary>
    public  List<UserExchangeTickets> m_UserExchangeTicketsList = null;

    /// <summary>
    /// Results from the last successful exchange reply; ItemPurchaseDialog reads them to choose the
    /// completion message.
    /// </summary>
    public List<ExchangeResult> mExchangeResults = null;


    #endregion // Variable

    /// <summary>
    /// 初期化.
    /// </summary>
    public override void Init ()
    {
        // Runs before the save and before the club information check, so the base setup happens in
        // both modes.
        base.Init();

        //チュートリアル時の利用フラグ更新処理
        SaveDataManager.Data.m_ExchangeTicketLastOpenedUtcTime = GameStateManager.GetCurrentTime();

        //データを保存する
        SaveDataManager.Save ();

        Sound.Play (Sound.BGM.ID_000, true);

        //クラブ情報
		if (GameStateManager.mIsClubInformation) {
			// In club information mode no request is sent and no selection window is made, so
			// mState stays None and Update does nothing.
			return;
		}

        //スクロールの初期化
        m_scrollInit = true;
        setGridLayoutGroup(true);

        CampaignInit();

        //交換TCket所持データ送信
        new Network.MessageGetUserExchangeTickets(CallbackMessage).Send();
        // In this state Update only calls arrowProc until CallbackMessage receives the ticket list
        // and sets Init.
        mState = State.Network;

        if (eTitleText != null)
        {
            eTitleText.text = TextDataManager.Change("MSG_TICKET_T_TLTLE");
        }

        //選択ウィンドウ.
        if (m_selectWindow == null)
        {
            GameObject obj = (GameObject)Instantiate(e_SelectWindowPrefab);
            // Parented to this dialog's parent rather than to the dialog, with worldPositionStays
            // false so it keeps its prefab layout.
            obj.transform.SetParent(transform.parent, false);
            // Stays hidden until openRefineWindow opens it.
            obj.SetActive(false);
            m_selectWindow = obj.GetComponent<ChoiceOkWindow>();
        }

    }

    /// <summary>UPDATE
    /// 
    /// </summary>
    public void Update()
    {
        switch (mState)
        {
            case State.None:
                break;
            case State.Init:
                {
                    // Paired with SubNetworkAccess in BackupEnable two frames later; both paths
                    // into SizeSet (Init and RefineInit) add once, so each add is matched by one
                    // sub.
                    DialogManager.GetInstance().AddNetworkAccess ();

                    // Builds the buttons from m_UserExchangeTicketsList, so Init is only entered
                    // after a successful ticket reply or from a dialog shown for an exchange
                    // reply.
                    SetParam();


                    mState = State.SizeSet;

                    arrowProc();
                }
                break;
            case State.SizeSet:
                // SizeSet holds for exactly one frame before BackupEnable runs.
                mState = State.BackupEnable;
                break;
            case State.BackupEnable:
                // Only buttons whose GameObject is active get their eButtonItem and
                // eParamBackUpper turned on; hidden buttons are left as they are.
                foreach (ButtonItem obj in m_buttonItemList)
                {
                    if (obj.gameObject.activeSelf)
                    {
                        if (obj.eButtonItem != null) obj.eButtonItem.SetActive(true);
                        if (obj.eParamBackUpper != null) obj.eParamBackUpper.enabled = true;
                    }
                }

                mState = State.ExchangeTicket;
                arrowProc();

                DialogManager.GetInstance().SubNetworkAccess();

                // The guide opens each time this state is reached, including after refine changes
                // and exchanges, until OpenSecretary's close callback sets the flag.
                bool checkFlag = SaveDataManager.Data.m_TutorialEventData.GetFirstFlag("exchange_ticket_guide_end");
                if (checkFlag == false)
                {
                    this.OpenSecretary();
                }
                break;

            case State.Network:
                arrowProc();
                break;

            case State.RefineInit:

                DialogManager.GetInstance().AddNetworkAccess();

                // Index 0 of the ITEM_ID list holds "-1", so the first entry parses to -1 and
                // shows every ticket; any other index filters by that ticket item id, e.g. index 2
                // passes the id of the second ticket item added in createSelectList.
                updateExchangeButtonItemList(int.Parse(m_refineSelectList[RefineDataType.ITEM_ID][m_selectRefineIndex]));

                mState = State.SizeSet;
                arrowProc();
                break;
            case State.ExchangeTicket:

                // Only this state hands the back button to BackButtonManager, so back presses are
                // not handled while loading or rebuilding.
                arrowProc();
                // Back_Start
                BackButtonManager.Instance.BackButtonProc(gameObject, OnButtonClickClose);
                // Back_End
                break; 
        }
    }

    /// <summary>
    /// Clears and restarts the campaign telop with the type table and the single localized campaign
    /// message, starting at index 0.
    /// </summary>
    protected void CampaignInit()
    {
        eCampaignTelopScroll.AllClear();
        eCampaignTelopScroll.AddType(mCampaignTbl);
        eCampaignTelopScroll.AddString(TextDataManager.Change("MSG_TICKET_T_CAMPAIGN"));
        eCampaignTelopScroll.startTelop(0);
    }

    //-------------------------------------------------------------.
    // funcs.
    //-------------------------------------------------------------.
    #region funcs
    /// <summary>
    /// 各リストボタンクリックイベント呼び出し.
    /// </summary>
    /// <param name="data">チケットデータ.</param>
    public void OnButtonClick(ExchangeTicketsData data)
    {
        // Kept for ItemPurchaseSelectDialog, which reads the ticket item id and exchange id from
        // it after both dialogs have closed.
        m_exchangeTicketsData = data;

        int exchange_count = 0;

        // Takes now_exchange_count from the user ticket with the same id; with no match it stays
        // 0, and with several matches the last one wins.
        foreach (UserExchangeTickets obj in m_UserExchangeTicketsList)
        {
            if (obj.exchange_ticket_id == m_exchangeTicketsData.id)
            {
                exchange_count = obj.now_exchange_count;
            }
        }

        // Only the Change result goes on to the confirmation; any other button closes with no
        // further effect.
        DialogManager.mInstance.CallExchangeTicketsDialog(ExchangeTicketsExchangeDialog.ButtonType.ChangeClose, m_exchangeTicketsData, exchange_count, (dialog, result) =>
        {
            // チェック交換処理.
            if (result == (int)ExchangeTicketsExchangeDialog.ButtonType.Change)
            {
                ExchangeTicketsExchangeDialog ticket_dialog = (ExchangeTicketsExchangeDialog)dialog;

                // Copied into fields because ItemPurchaseSelectDialog and the later completion
                // message read these values, not the dialog.
                mTotalPurchase  = ticket_dialog.GetTotal();
                mPurchaseNum    = ticket_dialog.GetInputValue();
                mSelectItemName = ticket_dialog.GetName();
                m_ticketId      = ticket_dialog.GetTicketId();

                ItemPurchaseSelectDialog();
            }
            return;
        });
    }
    
    public void OnButtonClickRefine()
    {
        openRefineWindow();
    }

    private void openRefineWindow()
    {
        if(m_selectWindow == null)
        {
            return;
        }

        // The list is rebuilt on every open from m_itemDataList, so it follows the owned ticket
        // strip last built by updateUserStackTicket.
        createSelectList();

        m_selectWindow.OpenWindow(OnCloseWindowRefine);
        m_selectWindow.Add(m_refineSelectList[RefineDataType.NAME]);
        m_selectWindow.SetTitle(ChoiceOkWindow.TitleType.REFINE);
        m_selectWindow.SetSubTitle(TextDataManager.Change("MSG_TICKET_T_TICKETLIST"));
        m_selectWindow.SetInfoText(TextDataManager.Change("MSG_TICKET_D_REFINE"));
        // Preselects the current filter, so reopening the window shows the last choice.
        m_selectWindow.Select(m_selectRefineIndex, false);
    }

    //「フィルター」リストを作成する
    private void createSelectList()
    {
        // The NAME and ITEM_ID lists are filled in step, so an index chosen in the window picks
        // the same entry in both.
        m_refineSelectList = new Dictionary<RefineDataType, List<string>>();

        List<string> dateIdList = new List<string>();
        List<string> nameIdList = new List<string>();


        // Entry 0 is the no-filter choice, paired with id "-1", which updateExchangeButtonItemList
        // treats as all tickets.
        nameIdList.Add(TextDataManager.Change("MSG_TICKET_B_REFINE01"));
        dateIdList.Add(string.Empty+-1);

        foreach (var item_data in m_itemDataList)
        {
            ItemData data = ItemDataManager.Get (item_data.id);
            // Ids with no master data are skipped in both lists, keeping their indexes aligned.
            if (data == null)
            {
                continue;
            }

            nameIdList.Add(data.name);
            dateIdList.Add(string.Empty + data.id);

        } 

        m_refineSelectList.Add(RefineDataType.NAME, nameIdList);
        m_refineSelectList.Add(RefineDataType.ITEM_ID, dateIdList);
    }

    public void OnCloseWindowRefine(ChoiceOkWindow.ButtonType button_type, int select_index)
    {
        switch (button_type)
        {
            case ChoiceOkWindow.ButtonType.OK:
            {
                // Only OK with a different index changes anything; cancelling or picking the
                // current entry leaves the list untouched.
                if (m_selectRefineIndex != select_index)
                {
                    m_selectRefineIndex = select_index;

                    // Index 0 is the no-filter entry, so the check image is hidden for it and
                    // shown for any ticket item filter.
                    if (m_selectRefineIndex != 0)
                    {
                        updateRefineState(true);
                    }
                    else
                    {
                        updateRefineState(false);
                    }

                    // Update rebuilds the buttons in RefineInit on the next frame.
                    mState = State.RefineInit;
                }
                break;
            }
        }
    }



    //------------------------------------------------.
    // ポップアップ呼び出し群
    //------------------------------------------------.

    /// <summary>
    /// チケット交換ダイアログ(確認).
    /// </summary>
    private void ItemPurchaseSelectDialog()
    {
        // An id with no master data leaves the ticket name empty in the messages below.
        ItemData itemData = ItemDataManager.Get(m_ticketId);

        string ticketName = string.Empty;
        if (itemData != null)
        {
            ticketName = itemData.name;
        }


        string confirmationMessage = "MSG_TICKET_D_CONFIRMATION";
        confirmationMessage = TextDataManager.Change(confirmationMessage);

        // Format arguments in order: item name, entered amount, total tickets needed, ticket name.
        confirmationMessage = StringUtility.Format(confirmationMessage, 
                                           mSelectItemName, mPurchaseNum, mTotalPurchase, ticketName);
        
        DialogManager.mInstance.CallAppliDialogBase(confirmationMessage, BaseDialog.ButtonType.YesNoClose,(dialog, result) =>
                                                    {
            if (result == (int)BaseDialog.Result.Yes)
            { 
                bool is_allkeel = true;
                int have_item_count = 0;
                // An item missing from the stack counts as 0 owned.
                if(GameStateManager.mItemStack.mValue.ContainsKey(m_exchangeTicketsData.exchange_ticket_item_id))
                {
                    have_item_count = GameStateManager.mItemStack.mValue[m_exchangeTicketsData.exchange_ticket_item_id].cnt;
                }
                //所持チケットが引き換え数より少ない場合
                if(have_item_count < mTotalPurchase)
                {
                    is_allkeel = false;
                }

                // Example: owning 3 tickets with a total of 5 shows the shortage dialog, while
                // owning 5 sends the request; the check uses mTotalPurchase, but the request sends
                // mPurchaseNum.
                if (is_allkeel == true)
                {
                    //サーバに送信する（交換）
                    new Network.MessageExchangeTicketItem(CallbackMessage, m_exchangeTicketsData.id, mPurchaseNum).Send();
                }
                else
                {
                    ItemLowTicketDialog(ticketName);
                }

                return;
            }
        },true);
                                                    
        return;
    }


    /// <summary>
    /// Values of exchange_result in the exchange reply, cast straight from the server's integer;
    /// ItemPurchaseDialog switches on them.
    /// </summary>
    private enum Exchange_Result
    {
        /// <summary>初期値.</summary>
        NONE = 0,
        PLAYER_RESERVE,
        PLAYER_STOCK_YARD,
        PLAYER_OVER_USER_BOX,
        PLAYER_USER_BOX,
        ITEM,
        ITEM_OVER_USER_BOX,
        OMAKE_USER_BOX,
        POINT_ADD,            //ポイント付与
    }
	
    //交換完了ダイアログ
    private void ItemPurchaseDialog()
    {
        // Default completion message, used when no result selects the other one.
        string text = "MSG_TICKET_D_COMPLETION02";

        if (mExchangeResults != null)
        {
            foreach (var exchange_results in mExchangeResults)
            {
                // A result of PLAYER_OVER_USER_BOX, PLAYER_USER_BOX, ITEM_OVER_USER_BOX or
                // OMAKE_USER_BOX switches to MSG_TICKET_D_COMPLETION, and later results never
                // switch it back; other values, including unknown numbers, leave it unchanged.
                switch((Exchange_Result)exchange_results.exchange_result)
                {
                    case Exchange_Result.PLAYER_RESERVE:
                        break;

                    case Exchange_Result.PLAYER_STOCK_YARD:
                        break;

                    case Exchange_Result.PLAYER_OVER_USER_BOX:
                        text = "MSG_TICKET_D_COMPLETION";
                        break;

                    case Exchange_Result.PLAYER_USER_BOX:
                        text = "MSG_TICKET_D_COMPLETION";
                        break;

                    case Exchange_Result.ITEM:
                        break;

                    case Exchange_Result.ITEM_OVER_USER_BOX:
                        text = "MSG_TICKET_D_COMPLETION";
                        break;

                    case Exchange_Result.OMAKE_USER_BOX:
                        text = "MSG_TICKET_D_COMPLETION";
                        break;

                    case Exchange_Result.POINT_ADD:
                        break;
                }
            }
        }
        text = TextDataManager.Change(text);
        // Formatted with the item name and entered amount only.
        text = StringUtility.Format(text, mSelectItemName, mPurchaseNum);

        DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok,(dialog, result) =>
                                                    {
            // Closing the message rebuilds through Init, where SetParam shows all tickets and
            // hides the refine check image while m_selectRefineIndex keeps its value.
            mState = State.Init;
            setGridLayoutGroup(true);
            return;
        }, true);
                                                    
        return;

    }

    /// <summary>交換券不足ダイアログ.</summary>
    private void ItemLowTicketDialog(string ticket_name)
    {
        // The shortage message takes the ticket name as its only format argument; closing it does
        // nothing else.
        string   text = string.Empty;
        text = "MSG_COMMON_D_SHORTAGE01";
        text = TextDataManager.Change(text);
        text = StringUtility.Format(text, ticket_name);

        
        DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok,(dialog, result) =>
                                                    {
            return;
        }, true);
        return;
    }
    #endregion // funcs

    /// <summary>
    /// 所持券交換リスト作成.
    /// </summary>
    private void SetParam()
    {
        // Master data is loaded when empty, since OnDestroy resets it when the dialog goes away.
        if (ExchangeTicketsDataManager.Count == 0)
        {
            ExchangeTicketsDataManager.Instance.Load(-1);
        }

        // Unlike updateExchangeButtonItemList, existing buttons are not destroyed here before
        // AddObjectItem adds new ones.
        AllHideObject();

        List<ExchangeTicketsData> exchange_tickets_data_list = new List<ExchangeTicketsData>();

        foreach (UserExchangeTickets obj in m_UserExchangeTicketsList)
        {
            // One entry per user ticket, with no refine filter applied.
            exchange_tickets_data_list.Add(ExchangeTicketsDataManager.Get(obj.exchange_ticket_id));
        }

        //SEQ順に並び変えます.
        exchange_tickets_data_list.Sort((a, b) =>
                                        {
            // Ascending by seq; e.g. seq 3 against seq 1 returns 2, so seq 1 comes first.
            return a.seq - b.seq;
        });

        foreach (ExchangeTicketsData data in exchange_tickets_data_list)
        {
            //レベル条件で表示条件が存在する場合
            if (data.limit_level > 0 && data.limit_level < GameStateManager.mUserData.mValue.level)
            {
                // Tickets with a positive limit_level are skipped once the user's level is above
                // it, and a limit_level of 0 or less never hides one; e.g. limit 10 hides the
                // ticket at level 11 and shows it at level 10.
                continue;
            }

            ExchangeButtonItem buttonItem = (ExchangeButtonItem)AddObjectItem();
            if (buttonItem != null)
            {
                buttonItem.SetParamTicketData(data);
                // The click hands the ticket data back to OnButtonClick, which opens the exchange
                // dialog.
                buttonItem.SetButtonClickCallBack((exchange_tickets_data) =>
                                                  {
                    OnButtonClick(exchange_tickets_data);
                });
                
                // Shows the exchange count of the matching user ticket; with several matches the
                // last one is set.
                foreach (UserExchangeTickets obj in m_UserExchangeTicketsList)
                {
                    if (obj.exchange_ticket_id == data.id)
                    {
                        buttonItem.SetParamExchangeCount(obj.now_exchange_count);
                    }
                }
            }
        }

        //持ち合わせの交換券
        updateUserStackTicket();
        // The list built here is unfiltered, so the refine check image is cleared.
        updateRefineState(false);

        if (e_InfoText != null)
        {
            // Counts the list before the level filter, so when every ticket is hidden by level the
            // info text still stays hidden.
            if (exchange_tickets_data_list.Count == 0)
            {
                e_InfoText.gameObject.SetActive(true);
            }
            else
            {
                e_InfoText.gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// 精錬アイテム表示更新.
    /// </summary>
    /// <param name="item_id"></param>
    private void updateExchangeButtonItemList(int item_id = -1)
    {
        AllHideObject();

        //既存のオブジェクト削除
        if (m_buttonItemList != null)
        {
            // Every button is destroyed and the list cleared, so the buttons below are all added
            // from an empty list; each element is cast to ExchangeButtonItem.
            foreach (ExchangeButtonItem obj in m_buttonItemList)
            {
                obj.gameObject.SetActive(false);
                Destroy(obj.gameObject);
            }

            m_buttonItemList.Clear();
        }


        List<ExchangeTicketsData> exchange_tickets_data_list = new List<ExchangeTicketsData>();

        foreach (UserExchangeTickets obj in m_UserExchangeTicketsList)
        {
            // -1 means no filter; otherwise only tickets whose exchange_ticket_item_id equals the
            // chosen item id are kept.
            if(item_id != -1)
            {
                ExchangeTicketsData ticket_data = ExchangeTicketsDataManager.Get(obj.exchange_ticket_id);
                if (item_id == ticket_data.exchange_ticket_item_id)
                {
                    exchange_tickets_data_list.Add(ticket_data);
                }
            }
            else
            {
                exchange_tickets_data_list.Add(ExchangeTicketsDataManager.Get(obj.exchange_ticket_id));
            }
            
        }

        //SEQ順に並び変えます.
        exchange_tickets_data_list.Sort((a, b) =>
                                        {
            return a.seq - b.seq;
        });

        foreach (ExchangeTicketsData data in exchange_tickets_data_list)
        {
            //レベル条件で表示条件が存在する場合
            if (data.limit_level > 0 && data.limit_level < GameStateManager.mUserData.mValue.level)
            {
                continue;
            }

            ExchangeButtonItem buttonItem = (ExchangeButtonItem)AddObjectItem();
            if (buttonItem != null)
            {
                buttonItem.SetParamTicketData(data);
                buttonItem.SetButtonClickCallBack((exchange_tickets_data) =>
                {
                    OnButtonClick(exchange_tickets_data);
                });

                foreach (UserExchangeTickets obj in m_UserExchangeTicketsList)
                {
                    if (obj.exchange_ticket_id == data.id)
                    {
                        buttonItem.SetParamExchangeCount(obj.now_exchange_count);
                    }
                }
            }
        }
        // Scrolls the button list back to its start after the rebuild.
        eScrollRect.horizontalNormalizedPosition = 0f;

    }

    private void updateRefineState(bool is_refine)
    {
        if(e_refineImageCheck == null)
        {
            return;
        }

        e_refineImageCheck.gameObject.SetActive(is_refine);
    }

    /// <summary>
    /// Owned ticket items shown in e_ticketScrollRect; rebuilt by updateUserStackTicket.
    /// </summary>
    protected List<PossessionExchangeTicketsItem> m_PossessionTicketItemList = new List<PossessionExchangeTicketsItem>();

    /// <summary>
    /// 持ち合わせの交換券表示更新.
    /// </summary>
    private void updateUserStackTicket()
    {
        //既存のオブジェクト削除
        if (m_PossessionTicketItemList.Count != 0)
        {
            foreach (PossessionExchangeTicketsItem obj in m_PossessionTicketItemList)
            {
                Destroy(obj.gameObject);
            }
        }
        // Cleared after destroying, and each item added below is active, so every
        // AddObjectTicktItem call in this method instantiates a new item.
        m_PossessionTicketItemList.Clear();


        // The exchange ticket category id comes from constant data and drives both the master item
        // count and the user's owned stacks.
        int ticket_category_id = GameConstantDataManager.GetConstantData("HEAL_ITEM_CATEGORY_EXCHANGE_TICKET").intValue;

        int ticket_count = ItemDataManager.GetItemCountFromCategoryID((ItemCategoryId)ticket_category_id);
        // With no master items in the category, m_ticketList and m_itemDataList keep their
        // previous values and no items are shown.
        if (ticket_count != 0)
        {
            m_ticketList = GameStateManager.GetHaveCategoryItemStack(ticket_category_id);
            
            m_itemDataList = new List<ItemData>();

            for (int i = 0; i < ticket_count; i++)
            {
                // Master items are fetched by index 0 to ticket_count-1 and then sorted by seq.
                ItemData item_data = ItemDataManager.GetItemFromCategoryID((ItemCategoryId)ticket_category_id, (int)i);
                m_itemDataList.Add(item_data);
            }

            //SEQ順に並び変えます.
            m_itemDataList.Sort((a,b) =>
            {
                return a.seq - b.seq;
            });

            foreach (ItemData obj in m_itemDataList)
            {
                PossessionExchangeTicketsItem ticket_item = AddObjectTicktItem();
                if(ticket_item != null)
                {
                    ItemStack haveItem = null;
                    if (m_ticketList != null)
                    {
                        // haveItem stays null when the user owns none of this ticket, and SetParam
                        // then receives null; if several stacks share the item id, the last one is
                        // used.
                        foreach (ItemStack ticket in m_ticketList)
                        {
                            if (ticket.item_id == obj.id)
                            {
                                haveItem = ticket;
                            }
                            
                        }
                    }
                    
                    ticket_item.SetParam(obj, haveItem);
                }
            }
        }
    }	

    /// <summary>オブジェクトの追加.
    /// </summary>
    private PossessionExchangeTicketsItem AddObjectTicktItem()
    {
        PossessionExchangeTicketsItem retFootballerCardItem = null;

        // Reuses the first inactive item in the list; otherwise it instantiates e_TicketItemPrefab
        // and adds the new item to the list.
        foreach (PossessionExchangeTicketsItem obj in m_PossessionTicketItemList)
        {
            if (obj.gameObject.activeSelf == false)
            {
                retFootballerCardItem = obj;
                retFootballerCardItem.gameObject.SetActive(true);
                break;
            }
        }
        if (retFootballerCardItem == null)
        {
            GameObject work = (GameObject)Instantiate(e_TicketItemPrefab);
            
            retFootballerCardItem = work.GetComponent<PossessionExchangeTicketsItem>();
            m_PossessionTicketItemList.Add(retFootballerCardItem);
            
            retFootballerCardItem.gameObject.SetActive(true);
        }
       
        // Both paths reparent under the scroll content with worldPositionStays false, so the item
        // takes the content's layout.
        retFootballerCardItem.gameObject.transform.SetParent(e_ticketScrollRect.content.transform, false);

        return retFootballerCardItem;
    }

    private void OpenSecretary()
    {
        // The flag is set only when this dialog closes, so BackupEnable keeps opening it until
        // then.
        DialogManager.mInstance.CallSecretaryDialogClear(
            TextDataManager.Change("MSG_TOP_S_ADVICE"),
            GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY94000"),
            (dialog, result) =>
            {
                SaveDataManager.Data.m_TutorialEventData.SetFirstFlag("exchange_ticket_guide_end");
            }
            , false
        );
    }

    private bool CallbackMessage(Core.NetworkMessage message)
    {
        // Returns true when the message was handled here; failed replies other than
        // LIMIT_ITEM_STACK return false.
        bool is_return = false;

        switch (message.Api)
        {
            case Common.ApiType.GetUserExchangeTickets:   //交換TCket所持データ送信
                Network.MessageGetUserExchangeTickets current_tickets = (Network.MessageGetUserExchangeTickets)message;
                if (current_tickets.IsSuccess)
                {
                    m_UserExchangeTicketsList = current_tickets.mUserExchangeTickets;
                    
                    List<ItemStack> itemStack = new List<ItemStack>();
                    foreach (ItemStack obj in current_tickets.mUserItemStacks)
                    {
                        // Each stack is copied into a new ItemStack and keyed by item_id;
                        // ToDictionary throws if the reply holds the same item_id twice.
                        ItemStack item = new ItemStack(obj.item_id, obj.category, obj.cnt);
                        itemStack.Add(item);
                    }
                    var itemDatas = itemStack.ToDictionary(data => data.item_id, data => data);
                    GameStateManager.mItemStack.UpdateData(itemDatas);

                    // Moves Update to Init, which builds the list from the stored tickets on the
                    // next frame.
                    mState = State.Init;
                    setGridLayoutGroup(true);
                    is_return = true;

                }
                break;
            case Common.ApiType.ExchangeTicketItem:   //選ばれたチケットを消耗して、選ばれたアイテムを付与する処理
                Network.MessageExchangeTicketItem exchagne_tickests = (Network.MessageExchangeTicketItem)message;
                if (exchagne_tickests.IsSuccess)
                {
                    //交換TCket更新.
                    m_UserExchangeTicketsList = exchagne_tickests.mUserExchangeTickets;
                    //交換結果.
                    mExchangeResults = exchagne_tickests.mExchangeResults;

  
                    // Footballers are only updated when the reply includes them; AddPlayerReserves
                    // then receives every owned footballer, not just the new ones.
                    List<OwnedFootballerData> useOwndPlayer = exchagne_tickests.mUserFootballers;
                    if(useOwndPlayer != null)
                    {
                        var datas    = useOwndPlayer.ToDictionary(data => data.id, data => data);
                        GameStateManager.mOwnedFootballerData.UpdateData(datas);
                        TeamManager.mInstance.AddPlayerReserves(GameStateManager.mOwnedFootballerData.mValue.Values.ToList());
                    }

                    // 所持オブジェクト保存.
                    GameStateManager.UpdateTeamData(exchagne_tickests.mUserTeams);
                    
                    List<ItemStack> exchangedItemStack = new List<ItemStack>();
                    foreach (ItemStack obj in exchagne_tickests.mUserItemStacks)
                    {
                        // Copied and keyed by item_id the same way as in the ticket reply, so
                        // duplicate ids throw here too.
                        ItemStack item = new ItemStack(obj.item_id, obj.category, obj.cnt);
                        exchangedItemStack.Add(item);
                    }
                    var exchangedItemDatas = exchangedItemStack.ToDictionary(data => data.item_id, data => data);
                    GameStateManager.mItemStack.UpdateData(exchangedItemDatas);

                    // Refreshes the owned ticket strip from the new stacks before the completion
                    // message; the button list is rebuilt only after that message is closed.
                    updateUserStackTicket();
                    ItemPurchaseDialog();

                    is_return = true;
                }
                else if(exchagne_tickests.Status == Network.StatusCode.LIMIT_ITEM_STACK)
                {
                    // An item stack limit error shows its own message and, once it is closed,
                    // rebuilds the list as a success does.
                    string confirmationMessage = string.Empty;
                    confirmationMessage = TextDataManager.Change("MSG_TICKET_D_ITEMOVER");
                    DialogManager.mInstance.CallAppliDialogError(confirmationMessage, BaseDialog.ButtonType.Ok ,(dialog, result) =>
                                                            {
                        mState = State.Init;
                        setGridLayoutGroup(true);
                        return;
                    }, exchagne_tickests.Status, true);

                    is_return = true;
                }
                break;
	    }

        return is_return;

    }

    private void OnDestroy()
    {
        //マスターデータの解放.
        if( ExchangeTicketsDataManager.IsExistInstance == true)
        {
            // Resets the shared master ticket data when the dialog is destroyed; SetParam loads it
            // again when its Count is 0.
            ExchangeTicketsDataManager.Instance.Reset();
        }
    }
}
