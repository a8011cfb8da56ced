/*
 * A MonoBehaviour singleton, created on first access from a Resources prefab, that opens a support
 * menu and dispatches the chosen entry to ZendeskManager<BelleVoZendeskManager>. Awake keeps the
 * first instance, destroys duplicates, keeps it across scene loads and initialises the manager.
 * ShowChoiceDialog fills a choice window from a list filtered by scene and language, and the
 * window's selection callback runs the matching action. Update stops back-button handling once the
 * window closes and polls the purchase recovery started from the purchase-status entry, reporting
 * its outcome in a dialog. OnSuccess and OnError set the manager's shared initialised flag.
 */
using UnityEngine;

public class BelleVoZendeskBridge : MonoBehaviour
{
    /// <summary>
    /// Declaration order sets both menu order and the number passed to getListItem: HELP_CENTER is
    /// 0 and PARENT_CONTACT is 6. ENABLE_LENGTH (7) counts the entries and sizes the list array.
    /// </summary>
    private enum ButtonIndex
    {
        HELP_CENTER,
        TICKET_IAB,
        TICKET_MIGRATE,
        TICKET_OTHER,
        TICKET_LIST,
        PURCHASE_STATUS_CHECK,
        PARENT_CONTACT,

        ENABLE_LENGTH,
    }

    public CustomChoiceWindow e_choiceWindowPrefab;

    /// <summary>
    /// Pairs a button label with its action; a null action is skipped on selection.
    /// </summary>
    public struct stDialogButton
    {
        public stDialogButton(string message, System.Action action)
        {
            this.message = message;
            this.action = action;
        }

        public string message { get; private set; }
        public System.Action action { get; private set; }
    }

    private static BelleVoZendeskBridge s_instance = null;
    /// <summary>
    /// With no stored instance this returns the fresh prefab clone from SetUp; that clone's Awake
    /// is what stores it in s_instance.
    /// </summary>
    private static BelleVoZendeskBridge Instance
    {
        get
        {
            if (s_instance == null)
            {
                return SetUp();
            }

            return s_instance;
        }
    }

    private static void initialize()
    {
        ZendeskManager<BelleVoZendeskManager>.Instance.Initialize();
    }

    public static BelleVoZendeskBridge SetUp()
    {
        return Instantiate(Resources.Load<BelleVoZendeskBridge>("Common/Zendesk/BelleVoZendeskBridge"));
    }

    public void Awake()
    {
        // A second copy destroys itself and returns before initialize, so the manager is
        // initialised only by the kept instance.
        if (s_instance != null && s_instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        s_instance = this;
        DontDestroyOnLoad(this);

        initialize();
        gameObject.name = "ZendeskBridge";
    }

    private void Update()
    {
        // Recovery polling runs whether or not the menu is open, but only while DialogManager
        // reports network access, which the purchase-status confirmation switched on.
        if (m_isRecovery)
        {
            if (DialogManager.mInstance.IsNetworkAccess)
            {
                recoveryProc();
            }
        }
        if (!m_activeWindow)
        {
            return;
        }

        // A destroyed or hidden window ends the menu session and removes this object from the
        // back-button list; while it stays open, the back button is routed to close it.
        if (m_choiceWindow == null || !m_choiceWindow.gameObject.activeInHierarchy)
        {
            m_activeWindow = false;
            SetActive(false);
        }
        else
        {
            BackButtonProc();
        }
    }

    /// <summary>
    /// Static because the confirmation callback that sets it is static and has no instance.
    /// </summary>
    private static bool m_isRecovery = false;

    private void recoveryProc()
    {
        // Any recovery state other than DONE, NOTHING or ERROR leaves isFinish false, so polling
        // repeats next frame.
        bool isFinish = false;
        string mess = string.Empty;
        switch (InAppPurchaseManager.GetInstance().GetRecoveryState())
        {
            case InAppPurchaseManager.RecoveryState.DONE:
                isFinish = true;
                mess = "MSG_BILLING_RESTORE_03";
                mess = TextDataManager.Change(mess);
                break;

            case InAppPurchaseManager.RecoveryState.NOTHING:
                isFinish = true;
                mess = "MSG_BILLING_RESTORE_02";
                mess = TextDataManager.Change(mess);
                break;

            case InAppPurchaseManager.RecoveryState.ERROR:
                isFinish = true;
                mess = "MSG_ERROR_89";
                mess = TextDataManager.Change(mess);
                // The ERROR text is a format string filled with the purchase status code.
                mess = string.Format(mess, InAppPurchaseManager.GetInstance().GetStatusCode());
                break;
        }

        if (isFinish)
        {
            // Clearing the flag first stops the next Update from reporting again; SubNetworkAccess
            // balances the AddNetworkAccess made when recovery started.
            m_isRecovery = false;
            DialogManager.GetInstance().SubNetworkAccess();
            DialogManager.mInstance.CallAppliDialogError(
                mess, 
                BaseDialog.ButtonType.Ok, 
                null, 
                (Network.StatusCode)InAppPurchaseManager.GetInstance().GetStatusCode(),
                true
                );
            InAppPurchaseManager.GetInstance().FinishRecovery();

            // Purchase handling is finished only outside the item shop scene.
            if (SceneChanger.Instance.GetNowScene() != SceneChanger.SceneName.ITEM_SHOP)
            {
                InAppPurchaseManager.GetInstance().Finish();
            }
        }
    }

    /// <summary>
    /// Setting the flag lets later Open* calls skip Initialize, then the user identity is sent.
    /// </summary>
    public void OnSuccess(string str)
    {
        ZendeskManager<BelleVoZendeskManager>.s_Initialized = true;
        // 成功したら認証の設定
        ZendeskManager<BelleVoZendeskManager>.Instance.InitUser();
    }

    public void OnError(string str)
    {
        // With the flag false, the next Open* call on the manager runs Initialize again.
        ZendeskManager<BelleVoZendeskManager>.s_Initialized = false;
    }

    /// <summary>
    /// Reparents the singleton under the caller; it is enabled only if a parent is then set.
    /// </summary>
    public static BelleVoZendeskBridge GetInstance(MonoBehaviour parent)
    {
        Instance.transform.SetParent(parent.transform);

        if (Instance.transform.parent)
        {	// 親がいる場合は有効化
            Instance.gameObject.SetActive(true);
        }
        else
        {	// 親がいない場合は無効化
            Instance.gameObject.SetActive(false);
        }
        return Instance;
    }

    private static void onButtonClickCreateTicket(BelleVoZendeskManager.TicketType type)
    {
        ZendeskManager<BelleVoZendeskManager>.Instance.CreateTicket(type);
    }

    private static void onButtonClickOpenHelpDesk()
    {
        ZendeskManager<BelleVoZendeskManager>.Instance.OpenHelpCenter();
    }

    private static void onButtonClickOpenTicketWindow()
    {
        ZendeskManager<BelleVoZendeskManager>.Instance.OpenTicketWindow();
    }

    private static void onButtonClickPurchaseStatusCheck()
    {
        // Shop item data is loaded only when none is held yet.
        if (DataBase.ManagerBase<IapShopItemDataManager, IapShopItemData>.Count == 0)
        {
            DataBase.ManagerBase<IapShopItemDataManager, IapShopItemData>.Instance.Load(-1);
        }
        
        DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_BILLING_RESTORE_01"),BaseDialog.ButtonType.YesNo,TextDataManager.Change("MSG_ZENDESK_07"),(Dialog dialog, int result) => { 
            // Only a Yes answer starts recovery, and only when the purchase manager initialises;
            // otherwise nothing further happens.
            if(result == (int)BaseDialog.Result.Yes)
            {
                if (InAppPurchaseManager.GetInstance().Initialize() == true)
                {
                    InAppPurchaseManager.GetInstance().StartRecovery();
                    DialogManager.GetInstance().AddNetworkAccess();
                    m_isRecovery = true;
                }
            }
        });

        // The menu closes as soon as the confirmation is shown, without waiting for the answer.
        Instance.m_choiceWindow.ForceClose();
    }

    private static void onButtonClickParentsContact()
    {
		string text = "https://inquiry.example/sp-inq/A00003/1";
		Application.OpenURL(text);
    }

    private CustomChoiceWindow m_choiceWindow;
    private stDialogButton[] m_buttonData;
    /// <summary>
    /// True from ShowChoiceDialog until Update sees the window gone; gates the window checks in
    /// Update.
    /// </summary>
    private bool m_activeWindow = false;

    public void ShowChoiceDialog(bool isTitleScene)
    {
        // The window is created once, parented to this object and reused on later calls.
        if (m_choiceWindow == null)
        {
            m_choiceWindow = Instantiate(e_choiceWindowPrefab); //プレハブ生成   
            m_choiceWindow.transform.SetParent(transform);
        }

        m_activeWindow = true;
        SetActive(m_activeWindow);

        m_choiceWindow.SetForceCloseEnabled(false);
        // The selected position indexes the filtered m_buttonData, not ButtonIndex: in the title
        // scene with Japanese language, PARENT_CONTACT (6) sits at position 5 because the purchase
        // entry is skipped.
        m_choiceWindow.SetSelectIndexCallback((index) =>
        {
            int action_index = m_choiceWindow.GetSelectedIndex();

            // 決定時に呼ばれる処理
            stDialogButton data = m_buttonData[action_index];
            if(data.action != null)
            {
                data.action();
            }
        });
        m_choiceWindow.OpenWindow();

        m_choiceWindow.SetTitle(ChoiceWindow.TitleType.ZENDESK_MENU);

        m_choiceWindow.SetSubTitle(string.Empty);

        // Buttons are added in array order, so window position i always matches m_buttonData[i].
        m_buttonData = getListItems(isTitleScene);

        // ボタン生成
        foreach (stDialogButton buttonData in m_buttonData)
        {
            m_choiceWindow.Add(buttonData.message);
        }

        string state = isTitleScene ? "Title" : "Game Menu";

        // The stored state string appears as the first line of ticket user info.
        BelleVoZendeskManager.SetDiaplayState(state);
    }

    private stDialogButton getListItem(int index)
    {
        switch ((ButtonIndex)index)
        {
            case ButtonIndex.HELP_CENTER:
                return new stDialogButton(TextDataManager.Change("MSG_ZENDESK_02"), onButtonClickOpenHelpDesk);
            case ButtonIndex.TICKET_IAB:
                return new stDialogButton(TextDataManager.Change("MSG_ZENDESK_03"), () => { onButtonClickCreateTicket(BelleVoZendeskManager.TicketType.IAP); });
            case ButtonIndex.TICKET_MIGRATE:
                return new stDialogButton(TextDataManager.Change("MSG_ZENDESK_04"), () => { onButtonClickCreateTicket(BelleVoZendeskManager.TicketType.MIGRATE); });
            case ButtonIndex.TICKET_OTHER:
                return new stDialogButton(TextDataManager.Change("MSG_ZENDESK_05"), () => { onButtonClickCreateTicket(BelleVoZendeskManager.TicketType.OTHER); });
            case ButtonIndex.TICKET_LIST:
                return new stDialogButton(TextDataManager.Change("MSG_ZENDESK_06"), onButtonClickOpenTicketWindow);
            case ButtonIndex.PARENT_CONTACT:
                return new stDialogButton(TextDataManager.Change("MSG_ZENDESK_08"), onButtonClickParentsContact);
            // Among values 0 to 6, only PURCHASE_STATUS_CHECK (5) falls through to here.
            default:
                return new stDialogButton(TextDataManager.Change("MSG_ZENDESK_07"), onButtonClickPurchaseStatusCheck);
        }
    }

    private void BackButtonProc()
    {
        // Closing through OnClickCloseBtn hides the window, and the next Update then ends the
        // session.
        BackButtonManager.Instance.BackButtonProc(this.gameObject, () => { m_choiceWindow.OnClickCloseBtn(); });
    }

    private void SetActive(bool active)
    {
        if (active)
        {
            BackButtonManager.Instance.AddList(gameObject, false);
        }
        else
        {
            BackButtonManager.Instance.DeleteList(gameObject);
        }
    }

    private stDialogButton[] getListItems(bool isTitleScene)
    {
        // The array is sized for every entry, then trimmed to the entries actually filled, so
        // skipped entries leave no trailing default slots.
        stDialogButton[] tmp = new stDialogButton[(int)ButtonIndex.ENABLE_LENGTH];

        int index = 0;

        for (int i = 0; i < tmp.Length; i++)
        {
            // タイトルからは「現在の報酬状態を確認」デートさせない
            if (isTitleScene && i == (int)ButtonIndex.PURCHASE_STATUS_CHECK)
            {
                continue;
            }

            // The parent contact entry is kept only for Japanese. Title scene plus Japanese gives
            // 6 entries; title scene plus another language gives 5; the game menu plus another
            // language gives 6 (values 0 to 5).
            if (i == (int)ButtonIndex.PARENT_CONTACT &&
                SaveDataManager.Data.m_LanguageID != DataBase.Language.JA)
            {
                continue;
            }


            tmp[index] = getListItem(i);

            index++;
        }

        System.Array.Resize(ref tmp, index);
        return tmp;
    }
}
