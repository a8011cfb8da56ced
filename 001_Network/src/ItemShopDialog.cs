/*
 * Runs the in-game shop, either as a full screen or as a dialog. It has four tabs: one sells packs
 * bought through the platform store, and three sell items, uniforms and emblems for in-game
 * balances. Init sends a request for the user's shop records, and callbackMessage stores the reply
 * in mUserShops and sets m_state. Update then drives a per-frame state machine that builds buttons
 * in setParam, sizes the grid and enables input. A button press goes to OnButtonClick, which opens
 * quantity and confirm dialogs, checks balances, and either sends a purchase request or starts a
 * store purchase that Update polls. Failures lead back to store recovery, a master-data refresh, a
 * redraw or another scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miladex.Bfb.InAppPurchase;
using UnityEngine;
using UnityEngine.UI;

public class ItemShopDialog : ShopBase
{
	public GameObject eButtonItem;

	public GameObject eCanvasUseSellItem;

	/// <summary>
	/// Tab toggles, indexed in ToggleType order. Index 0 is the BELLEVO_POINT tab and 1 to 3 are
	/// item, uniform and emblem. setToggleType and the tab handlers depend on this order.
	/// </summary>
	public Toggle[] eToggle = new Toggle[4];

	/// <summary>
	/// Labels paired with eToggle by index. Init fills their text from keys in the same order.
	/// </summary>
	public LabelToggle[] eLabelToggle = new LabelToggle[4];

	/// <summary>
	/// Entries picked in OnButtonClick. Later steps (purchaseCheckProc, moneyProc, the purchase
	/// request, the error dialogs) read them, so they must be set before any purchase step runs.
	/// </summary>
	private ShopItemData m_shopItemData;

	private IapShopItemData m_iapShopItemData;

	/// <summary>
	/// Copied from the quantity dialog. It is the total cost that purchaseCheckProc and
	/// buyItemListDialog compare against the balance that m_purchaseType selects.
	/// </summary>
	private int m_totalPurchase;

	/// <summary>
	/// Selects the balance and the purchase route. 1, 2 and 3 check game_point, free plus paid
	/// money, and medal, then send a server request. 4 starts a store purchase through moneyProc.
	/// </summary>
	private int m_purchaseType;

	private int m_purchaseNum;

	/// <summary>
	/// Shown in the confirm dialog and the result dialog.
	/// </summary>
	private string m_shopItemName = string.Empty;

	/// <summary>
	/// Filled by buyItemListDialog and shown again by buyAfterItemListDialog after the purchase
	/// succeeds.
	/// </summary>
	private string m_shopItemListName = string.Empty;

	/// <summary>
	/// Pack quantity from the quantity dialog, shown by buyAfterIapShopItemDialog.
	/// </summary>
	private int m_addQuantity;

	/// <summary>
	/// One-time scroll target by shop item id. It can come from GameStateManager in Init, and
	/// BACKUP_ENABLE clears it after use on the item tabs.
	/// </summary>
	private int m_shopItemId;

	/// <summary>
	/// One-time scroll target by contained item id, passed to Init and cleared the same way as
	/// m_shopItemId.
	/// </summary>
	private int m_itemId;

	/// <summary>
	/// Campaign type keys that campaignInit hands to the campaign ticker.
	/// </summary>
	private static readonly string[] CAMPAIGN_TBL = new string[] { "CAMPAIGN_TYPE_SHOP_SALE", "CAMPAIGN_TYPE_SHOP_TELOP" };

	public Text eTokuteiButtonText;

	public Text eTextEmpty;

	/// <summary>
	/// Campaign ids read once in Init and sent with every purchase request.
	/// </summary>
	private List<int> m_campaignList;

	/// <summary>
	/// Per-user shop records from the server. It is null until the first GetUserShops reply, and
	/// setParam builds no item, uniform or emblem buttons while it is null. Purchase replies
	/// replace it.
	/// </summary>
	public List<UserShop> mUserShops;

	private ItemShopDialog.State m_state;

    public GameObject eButtonTokuteiSyou;

	/// <summary>
	/// Tab whose content setParam builds. BACKUP_ENABLE also uses it to pick the display state to
	/// enter.
	/// </summary>
	private ItemShopDialog.DrawType m_drawType;

	/// <summary>
	/// Set once a master refresh has started. While it is true, masterSetupUpdateProc keeps the
	/// rest of Update from running.
	/// </summary>
	private bool m_isSetupMaster;

	/// <summary>
	/// Makes InAppPurchaseManager.Initialize run once per screen. ExitProc calls Finish only when
	/// this is set.
	/// </summary>
	private bool m_isPurchaseInit;

	/// <summary>
	/// Set once store recovery has run. Later switches to the BELLEVO_POINT tab then go straight to
	/// INIT.
	/// </summary>
	private bool m_isRecovery;

	/// <summary>
	/// Region group that shows eButtonTokuteiSyou.
	/// </summary>
	private readonly int TOKUTEI_REGION_GROUP_ID = 1001;

	private static HelpDefine.HelpID TOKUTEI_HELP_ID_ANDROID;

	/// <summary>
	/// Prepares the screen and sends the first server request; drawing starts in Update after the
	/// reply. draw_type picks the starting tab. When item_id is above zero, BACKUP_ENABLE scrolls
	/// to the button holding that item.
	/// </summary>
	public void Init(ItemShopDialog.DrawType draw_type = ItemShopDialog.DrawType.BELLEVO_POINT, int item_id = 0)
	{
		base.Init();
		this.m_isPurchaseInit = false;
		this.m_isRecovery = false;
		this.m_campaignList = CampaignSchedulesDataManager.GetShopCampaignSheduleIDs();
		this.m_shopItemId = 0;
		// Full-screen mode only. It plays the shop BGM and returns before any further setup while
		// club information is flagged. It also takes a pending tab and shop item id left in
		// GameStateManager, then resets them to INVALID and 0 so the request applies once and
		// overrides draw_type.
		if (!this.mIsDialog)
		{
			Sound.Play(Sound.BGM.ID_000, true);
			if (GameStateManager.mIsClubInformation)
			{
				return;
			}
			if (GameStateManager.mShopDrawType != ItemShopDialog.DrawType.INVALID)
			{
				draw_type = GameStateManager.mShopDrawType;
				this.m_shopItemId = GameStateManager.mShopItemId;
				GameStateManager.mShopDrawType = ItemShopDialog.DrawType.INVALID;
				GameStateManager.mShopItemId = 0;
			}
		}
		this.m_itemId = item_id;
		// Label keys in ToggleType order.
		string[] array = new string[]
		{
			"MSG_SHOP_B_CATEGORY_COIN",
			"MSG_SHOP_B_CATEGORY_ITEM",
			"MSG_SHOP_B_CATEGORY_UNIFORM",
			"MSG_SHOP_B_CATEGORY_EMBLEM"
		};
		for (int i = 0; i < 4; i++)
		{
			if (this.eLabelToggle[i] != null)
			{
				this.eLabelToggle[i].view.text = TextDataManager.Change(array[i]);
			}
		}
		this.eTokuteiButtonText.text = TextDataManager.Change("MSG_SHOP_B_LAW");
		// INVALID matches no case, so no tab toggle is selected.
		switch (draw_type)
		{
		case ItemShopDialog.DrawType.BELLEVO_POINT:
			this.setToggleType(ItemShopDialog.ToggleType.BELLEVO_POINT);
			break;
		case ItemShopDialog.DrawType.ITEM:
			this.setToggleType(ItemShopDialog.ToggleType.ITEM);
			break;
		case ItemShopDialog.DrawType.UNIFORM:
			this.setToggleType(ItemShopDialog.ToggleType.UNIFORM);
			break;
		case ItemShopDialog.DrawType.EMBLEM:
			this.setToggleType(ItemShopDialog.ToggleType.EMBLEM);
			break;
		}
		if (this.eButtonItem != null)
		{
			this.eButtonItem.SetActive(false);
		}
		if (this.eCanvasUseSellItem != null)
		{
			this.eCanvasUseSellItem.SetActive(false);
		}
		// The Tokutei button shows only if one of the groups returned for the player's region
		// equals TOKUTEI_REGION_GROUP_ID. A null lookup hides it.
		int region_id = GameStateManager.mUserData.mValue.region_id;
		RegionGroupData[] fromRegionId = RegionGroupDataManager.GetFromRegionId(region_id);
		bool flag = false;
		if (fromRegionId != null)
		{
			for (int i = 0; i < fromRegionId.Length; i++)
			{
				if (fromRegionId[i].region_group == this.TOKUTEI_REGION_GROUP_ID)
				{
					flag = true;
				}
			}
		}
		if (flag)
		{
			if (this.eButtonTokuteiSyou != null)
			{
				this.eButtonTokuteiSyou.SetActive(true);
				
			}
		}
		else if (this.eButtonTokuteiSyou != null)
		{
			this.eButtonTokuteiSyou.SetActive(false);
		}
		
		if (this.eTextEmpty != null)
		{
			this.eTextEmpty.text = TextDataManager.Change("MSG_SHOP_T_SOLDOUT");
		}
		this.m_drawType = draw_type;
		this.m_scrollInit = true;
		// setGridLayoutGroup(true) is undone every frame in the display states, so the layout is
		// only on while the screen is being rebuilt.
		this.setGridLayoutGroup(true);
		this.campaignInit();
		// Loads the store-pack masters if they are empty. setParam repeats the same check, and
		// ExitProc resets them.
		if (DataBase.ManagerBase<IapShopItemDataManager, IapShopItemData>.Count == 0L)
		{
			IapShopItemDataManager.Instance.Load(-1);
		}
		if (DataBase.ManagerBase<IapShopItemAdditionsDataManager, IapShopItemAdditionsData>.Count == 0L)
		{
			IapShopItemAdditionsDataManager.Instance.Load(-1);
		}
		// The reply reaches callbackMessage, which moves m_state from NETWORK to RECOVERY or INIT.
		new Network.MessageGetUserShops(new Core.NetworkMessage.MessageCallback(this.callbackMessage)).Send();
		this.m_state = ItemShopDialog.State.NETWORK;
	}

	/// <summary>
	/// Per-frame state machine. Network access counts come in pairs: INIT adds one and
	/// BACKUP_ENABLE removes it, and RECOVERY adds one and INVENTORY_STATE_END_WAIT removes it. The
	/// loading indicator tracked by DialogManager therefore spans each of these sequences.
	/// </summary>
	private void Update()
	{
		// While a master refresh is pending, no other state runs.
		if (this.masterSetupUpdateProc())
		{
			return;
		}
		BackButtonManager instance = BackButtonManager.Instance;
		switch (this.m_state)
		{
		case ItemShopDialog.State.INIT:
			// Builds the buttons for m_drawType, then lets one frame pass in SIZE_SET before
			// sizing.
			DialogManager.GetInstance().AddNetworkAccess();
			this.setParam();
			this.m_state = ItemShopDialog.State.SIZE_SET;
			this.arrowProc();
			break;
		case ItemShopDialog.State.SIZE_SET:
			// Switches the grid layout off and on again with the new buttons in place before
			// sizeSet runs.
			this.setGridLayoutGroup(false);
			this.setGridLayoutGroup(true);
			this.sizeSet();
			this.m_state = ItemShopDialog.State.BACKUP_ENABLE;
			break;
		case ItemShopDialog.State.BACKUP_ENABLE:
			// Activates the inner object and the eParamBackUpper component of each visible button.
			foreach (ButtonItem current in this.m_buttonItemList)
			{
				if (current.gameObject.activeSelf)
				{
					if (current.eButtonItem != null)
					{
						current.eButtonItem.SetActive(true);
					}
					if (current.eParamBackUpper != null)
					{
						current.eParamBackUpper.enabled = true;
					}
					if (current.e_LockImage != null && current.e_LockImage.mLocked)
					{
						current.e_LockImage.mLocked = false;
						current.e_LockImage.mLocked = true;
					}
				}
			}
			// One-time focus, applied on the item tabs only. It finds the first visible button
			// whose shop item id equals m_shopItemId, or whose contents hold an item that equals
			// m_itemId after SubstituteItemDataManager.Substitute. It then scrolls the content so
			// that button's GetFocusPosX lands at x = 0; for example, a focus position of 640
			// moves the content to -640. Both ids are cleared afterwards, so later rebuilds keep
			// the user's scroll position.
			if (this.m_itemId > 0 || this.m_shopItemId > 0)
			{
				if (this.m_drawType != ItemShopDialog.DrawType.BELLEVO_POINT)
				{
					foreach (ButtonItem current2 in this.m_buttonItemList)
					{
						if (!current2.gameObject.activeSelf)
						{
							continue;
						}
						int shopItemId = current2.GetShopItemId();
						if (shopItemId <= 0)
						{
							continue;
						}
						ShopItemData shopItemData = ShopItemDataManager.Get(shopItemId);
						if (shopItemData == null)
						{
							continue;
						}
						bool isSkip = false;
						if (shopItemId == this.m_shopItemId)
						{
							isSkip = true;
						}
						else
						{
							foreach (AwardItem current3 in shopItemData.shop_item_contents_list)
							{
								if (current3.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue)
								{
									int num = SubstituteItemDataManager.Substitute(current3.target_value, true);
									if (num == this.m_itemId)
									{
										isSkip = true;
										break;
									}
								}
							}
						}
						if (isSkip)
						{
							this.eScrollRect.content.anchoredPosition3D = new Vector3(-current2.GetFocusPosX(), 0f, 0f);
							break;
						}
					}
					this.m_itemId = 0;
					this.m_shopItemId = 0;
				}
			}
			// Enters the display state that matches the current tab.
			switch (this.m_drawType)
			{
			case ItemShopDialog.DrawType.BELLEVO_POINT:
				this.m_state = ItemShopDialog.State.BELLEVO_POINT;
				break;
			case ItemShopDialog.DrawType.ITEM:
				this.m_state = ItemShopDialog.State.ITEM;
				break;
			case ItemShopDialog.DrawType.UNIFORM:
				this.m_state = ItemShopDialog.State.UNIFORM;
				break;
			case ItemShopDialog.DrawType.EMBLEM:
				this.m_state = ItemShopDialog.State.EMBLEM;
				break;
			}

			this.arrowProc();
			DialogManager.GetInstance().SubNetworkAccess();
			// On the first full-screen visit the guide opens. openSecretary sets the flag when it
			// closes, so the guide shows only once.
			if (!this.mIsDialog)
			{
                if (!SaveDataManager.Data.m_TutorialEventData.GetFirstFlag("shop_guide_end"))
				{
					this.openSecretary();
				}
			}
			break;
		// Waiting for callbackMessage to change the state.
		case ItemShopDialog.State.NETWORK:
			this.arrowProc();
			break;
		// All four display states do the same work each frame. They keep the grid layout off,
		// update the arrows and panel alpha, and handle the back button. In dialog mode the back
		// button closes the dialog; otherwise it uses the manager's default.
		case ItemShopDialog.State.BELLEVO_POINT:
			this.setGridLayoutGroup(false);
			this.arrowProc();
			this.panelAlphaProc();
			if (this.mIsDialog)
			{
				instance.BackButtonProc(base.gameObject, delegate
				{
					this.OnButtonClickClose();
				});
			}
			else
			{
				instance.BackButtonProc(base.gameObject);
			}
			break;
		case ItemShopDialog.State.ITEM:
			this.setGridLayoutGroup(false);
			this.arrowProc();
			this.panelAlphaProc();
			if (this.mIsDialog)
			{
				instance.BackButtonProc(base.gameObject, delegate
				{
					this.OnButtonClickClose();
				});
			}
			else
			{
				instance.BackButtonProc(base.gameObject);
			}
			break;
		case ItemShopDialog.State.UNIFORM:
			this.setGridLayoutGroup(false);
			this.arrowProc();
			this.panelAlphaProc();
			if (this.mIsDialog)
			{
				instance.BackButtonProc(base.gameObject, delegate
				{
					this.OnButtonClickClose();
				});
			}
			else
			{
				instance.BackButtonProc(base.gameObject);
			}
			break;
		case ItemShopDialog.State.EMBLEM:
			this.setGridLayoutGroup(false);
			this.arrowProc();
			this.panelAlphaProc();
			if (this.mIsDialog)
			{
				instance.BackButtonProc(base.gameObject, delegate
				{
					this.OnButtonClickClose();
				});
			}
			else
			{
				instance.BackButtonProc(base.gameObject);
			}
			break;
		// Store recovery runs before the BELLEVO_POINT tab is drawn. The purchase manager is
		// initialised at most once per screen.
		case ItemShopDialog.State.RECOVERY:
			if (!this.m_isPurchaseInit)
			{
				InAppPurchaseManager.GetInstance().Initialize();
				this.m_isPurchaseInit = true;
			}
			this.m_isRecovery = true;
			InAppPurchaseManager.GetInstance().StartRecovery();
			DialogManager.GetInstance().AddNetworkAccess();
			this.m_state = ItemShopDialog.State.RECOVERY_WAIT;
			break;
		case ItemShopDialog.State.RECOVERY_WAIT:
			// Waits until recovery stops running, then ends it.
			if (!InAppPurchaseManager.GetInstance().IsRecovery())
			{
				InAppPurchaseManager.GetInstance().FinishRecovery();
				this.m_state = ItemShopDialog.State.INVENTORY_STATE_END_WAIT;
			}
			break;
		case ItemShopDialog.State.INVENTORY_STATE_END_WAIT:
			// Goes to INIT once the Google Play manager reports that its inventory query has
			// ended. If payments cannot be made, it goes to INIT at once.
			if (InAppPurchaseManager.GetInstance().CanMakePayments())
			{
				AndroidGooglePlayIapManager androidGooglePlayIapManager = Miladex.Bfb.InAppPurchase.IapManager.Instance as AndroidGooglePlayIapManager;
				if (androidGooglePlayIapManager != null && androidGooglePlayIapManager.IsInventoryStateEnd())
				{
					this.m_state = ItemShopDialog.State.INIT;
					DialogManager.GetInstance().SubNetworkAccess();
				}
			}
			else
			{
				this.m_state = ItemShopDialog.State.INIT;
				DialogManager.GetInstance().SubNetworkAccess();
			}
			break;
		case ItemShopDialog.State.IAP_WAIT:
			// Polls the store purchase that moneyProc started. On E_OK it shows the after-purchase
			// dialog; otherwise it shows the error text with the status code.
			if (!InAppPurchaseManager.GetInstance().IsExecute())
			{
				InAppPurchaseManager.ERROR_TYPE error = InAppPurchaseManager.GetInstance().GetError();
				if (error == InAppPurchaseManager.ERROR_TYPE.E_OK)
				{
					this.itemPurchaseDialog();
				}
				else
				{
					string errorString = InAppPurchaseManager.GetInstance().GetErrorString();
					int statusCode = InAppPurchaseManager.GetInstance().GetStatusCode();
					this.itemPurchaseFailedDialog(errorString, statusCode);
				}
				// IAP_RESULT does nothing on its own; the callback of the dialog just opened sets
				// the next state.
				this.m_state = ItemShopDialog.State.IAP_RESULT;
			}
			break;
		case ItemShopDialog.State.IAP_RESULT:
			break;
		}
	}

	/// <summary>
	/// Refills the campaign ticker with the CAMPAIGN_TBL types and the no-sale text, then starts it
	/// from index 0.
	/// </summary>
	protected void campaignInit()
	{
		this.eCampaignTelopScroll.AllClear();
		this.eCampaignTelopScroll.AddType(ItemShopDialog.CAMPAIGN_TBL);
		this.eCampaignTelopScroll.AddString(TextDataManager.Change("MSG_SHOP_T_NOSALE"));
		this.eCampaignTelopScroll.startTelop(0);
	}

	/// <summary>
	/// Selects one tab. Its toggle is turned on and made non-interactable so it cannot be clicked
	/// off, while the other three are turned off and left clickable. The cast from the loop index
	/// assumes ToggleType values 0 to 3 match eToggle positions.
	/// </summary>
	private void setToggleType(ItemShopDialog.ToggleType type)
	{
		for (int i = 0; i < 4; i++)
		{
			if ((ItemShopDialog.ToggleType)i == type)
			{
				this.eToggle[i].isOn = true;
				this.eToggle[i].interactable = false;
			}
			else
			{
				this.eToggle[i].isOn = false;
				this.eToggle[i].interactable = true;
			}
			this.eLabelToggle[i].UpdateView();
		}
	}

    /// <summary>
    /// Runs callback at once in three cases: the saved data marks the user as adult, both age and
    /// parent confirmation exist, or the language is not Japanese (&amp;&amp; binds before ||).
    /// Otherwise it opens the young-protection dialog, and YoungProtectCallbacks.OnDialogResult
    /// runs callback on result 1 or failCallback on any other result.
    /// </summary>
    public static void ShowYoungProtectIfNeed(ItemShopDialog.CompleteYoungProtectCallback callback, ItemShopDialog.CompleteYoungProtectCallback failCallback = null)
    {
        ItemShopDialog.YoungProtectCallbacks locals = new ItemShopDialog.YoungProtectCallbacks();
        locals.callback = callback;
        locals.failCallback = failCallback;
        SaveData.YoungProtect mYoungProtect = SaveDataManager.Data.mYoungProtect;
        if (mYoungProtect.mIsAdault || mYoungProtect.mHasAgeConfirm && mYoungProtect.mHasParentConfirm || SaveDataManager.Data.m_LanguageID != DataBase.Language.JA)
        {
            locals.callback();
            return;
        }
        DialogManager.mInstance.CallYoungProtect(new Dialog.Callback(locals.OnDialogResult));
    }

	/// <summary>
	/// Each tab handler returns unless its own toggle is on. A call for a toggle being switched off
	/// therefore does nothing.
	/// </summary>
	public void OnButtonClickToggleBelleVoPoint()
	{
		if (!this.eToggle[0].isOn)
		{
			return;
		}
		// The tab changes only after the young-protection check passes. The first switch runs
		// store recovery, and later switches go straight to INIT.
		ItemShopDialog.ShowYoungProtectIfNeed(delegate
		{
			this.setToggleType(ItemShopDialog.ToggleType.BELLEVO_POINT);
			this.m_drawType = ItemShopDialog.DrawType.BELLEVO_POINT;
			this.m_scrollInit = true;
			if (!this.m_isRecovery)
			{
				this.m_state = ItemShopDialog.State.RECOVERY;
			}
			else
			{
				this.m_state = ItemShopDialog.State.INIT;
			}
			this.setGridLayoutGroup(true);
			Sound.PlayDecideSE();
		}, delegate
		{
			// On refusal, turns toggle 0 back off and re-selects the first other toggle that is
			// still on. If no other toggle is on, it calls OnButtonClickToggleItem, which acts
			// only when toggle 1 is on.
			bool flag = false;
			for (int i = 0; i < 4; i++)
			{
				if (this.eToggle[i].isOn && i != 0)
				{
					this.eToggle[0].isOn = false;
					this.eToggle[i].isOn = true;
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				this.OnButtonClickToggleItem();
			}
		});
	}

	/// <summary>
	/// The item, uniform and emblem tabs go straight to INIT, without recovery or the age check.
	/// </summary>
	public void OnButtonClickToggleItem()
	{
		if (!this.eToggle[1].isOn)
		{
			return;
		}
		this.setToggleType(ItemShopDialog.ToggleType.ITEM);
		this.m_drawType = ItemShopDialog.DrawType.ITEM;
		this.m_scrollInit = true;
		this.m_state = ItemShopDialog.State.INIT;
		this.setGridLayoutGroup(true);
		Sound.PlayDecideSE();
	}

	public void OnButtonClickToggleUniform()
	{
		if (!this.eToggle[2].isOn)
		{
			return;
		}
		this.setToggleType(ItemShopDialog.ToggleType.UNIFORM);
		this.m_drawType = ItemShopDialog.DrawType.UNIFORM;
		this.m_scrollInit = true;
		this.m_state = ItemShopDialog.State.INIT;
		this.setGridLayoutGroup(true);
		Sound.PlayDecideSE();
	}

	public void OnButtonClickToggleEmblem()
	{
		if (!this.eToggle[3].isOn)
		{
			return;
		}
		this.setToggleType(ItemShopDialog.ToggleType.EMBLEM);
		this.m_drawType = ItemShopDialog.DrawType.EMBLEM;
		this.m_scrollInit = true;
		this.m_state = ItemShopDialog.State.INIT;
		this.setGridLayoutGroup(true);
		Sound.PlayDecideSE();
	}

	public void OnButtonClickTokutei()
	{
		HelpDefine.HelpID helpID = HelpDefine.HelpID.top;
		helpID = HelpDefine.HelpID.help_161;
		// Opens the help_161 page through the help window coroutine.
		base.StartCoroutine(HelpWindowManager.mInstance.Open(helpID));
	}

	/// <summary>
	/// A locked entry: shows why it cannot be bought.
	/// </summary>
	public void OnButtonClickLock(string message_id)
	{
		Sound.PlayCancelSE();
		// message_id is a text key, resolved here before display.
		DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change(message_id), BaseDialog.ButtonType.Ok, null);
	}

	/// <summary>
	/// Ignored outside the four display states, so clicks during loading, recovery or a purchase do
	/// nothing. It stores the chosen entry and opens the quantity dialog, and only result 2
	/// continues.
	/// </summary>
	public void OnButtonClick(ShopItemData data, IapShopItemData iap_shop_item_data)
	{
		switch (this.m_state)
		{
		case ItemShopDialog.State.BELLEVO_POINT:
		case ItemShopDialog.State.ITEM:
		case ItemShopDialog.State.UNIFORM:
		case ItemShopDialog.State.EMBLEM:
			this.m_shopItemData = data;
			this.m_iapShopItemData = iap_shop_item_data;
			switch (this.m_drawType)
			{
			case ItemShopDialog.DrawType.BELLEVO_POINT:
			{
				// Store packs are bought one at a time. The price string was filled in by
				// setParam.
				int itemNum = 1;
				DialogManager.mInstance.CallItemShop(ItemDialog.ButtonType.PurchaseClose, 0, this.m_iapShopItemData.id, itemNum, this.m_iapShopItemData.price_str, null, delegate(Dialog dialog, int result)
					{
						if (result == 2)
						{
							ItemDialog itemDialog = (ItemDialog)dialog;
							this.m_totalPurchase = itemDialog.GetTotalPurchase();
							this.m_purchaseType = itemDialog.GetPurchaseType();
							this.m_purchaseNum = itemDialog.GetInputValue();
							this.m_shopItemName = itemDialog.GetShopItemName();
							this.m_addQuantity = itemDialog.GetQuantity();
							// Stops the purchase when the pack would push the total balance over
							// MAX_MONEY.
							if (this.getAddMoney(this.m_iapShopItemData.id))
							{
								this.dialogProcMoneyOver();
							}
							else
							{
								this.itemPurchaseSelectDialog();
							}
						}
					});
				break;
			}
			case ItemShopDialog.DrawType.ITEM:
			case ItemShopDialog.DrawType.UNIFORM:
			case ItemShopDialog.DrawType.EMBLEM:
			{
				UserShop userShop = null;
				// The remaining count when the entry has a limit and a user record. Otherwise it
				// is -1. For example, limit_number 5 with buy_count 2 gives 3.
				int itemNum = -1;
				foreach (UserShop userShop2 in this.mUserShops)
				{
					ShopItemData shopItemData = ShopItemDataManager.Get(userShop2.shop_item_id);
					if (this.m_shopItemData.id == shopItemData.id)
					{
						userShop = userShop2;
						if (this.m_shopItemData.limit_number > 0)
						{
							itemNum = this.m_shopItemData.limit_number - userShop2.buy_count;
						}
						break;
					}
				}
				DialogManager.mInstance.CallItemShop(ItemDialog.ButtonType.PurchaseClose, this.m_shopItemData.id, 0, itemNum, null, userShop, delegate(Dialog dialog, int result)
					{
						if (result == 2)
						{
							ItemDialog itemDialog = (ItemDialog)dialog;
							this.m_totalPurchase = itemDialog.GetTotalPurchase();
							this.m_purchaseType = itemDialog.GetPurchaseType();
							this.m_purchaseNum = itemDialog.GetInputValue();
							this.m_shopItemName = itemDialog.GetShopItemName();
							this.buyItemListDialog();
						}
					});
				break;
			}
			}
			break;
		}
	}

	/// <summary>
	/// Returns true when the total goes over MAX_MONEY. The total is paid plus free money, plus the
	/// pack's quantity, plus every bonus in its additions that grants the FREE_MONEY_ITEM_ID item.
	/// For example, a balance of 9,000, quantity 1,000 and bonus 200 against a cap of 10,000 give
	/// 10,200, so the result is true. A missing pack row or additions row counts as 0, and the sums
	/// are done in long.
	/// </summary>
	private bool getAddMoney(int iap_shop_item_id)
	{
		bool result = false;
		UserData value = GameStateManager.mUserData.mValue;
		long num = value.toll_money + (long)value.free_money;
		IapShopItemData iapShopItemData = IapShopItemDataManager.Get(iap_shop_item_id);
		long num2 = 0L;
		if (iapShopItemData != null)
		{
			num2 = iapShopItemData.quantity;
		}
		long num3 = 0L;
		IapShopItemAdditionsData iapShopItemAdditionsData = IapShopItemAdditionsDataManager.GetIapShopItemAdditionsData(iap_shop_item_id);
		if (iapShopItemAdditionsData != null)
		{
			foreach (AwardItem current in iapShopItemAdditionsData.shop_addition_items_list)
			{
				if (current.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue && current.target_value == GameConstantDataManager.Get("FREE_MONEY_ITEM_ID").intValue)
				{
					num3 += (long)current.cnt;
				}
			}
		}
		if (num + num2 + num3 > GameConstantDataManager.Get("MAX_MONEY").longValue)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Shows the over-limit message. Closing it does nothing more, so the purchase stops here.
	/// </summary>
	private void dialogProcMoneyOver()
	{
		string text = "MSG_ERROR_79";
		text = TextDataManager.Change(text);
		DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result)
		{
        }, true, null, false);
	}

	/// <summary>
	/// Store packs go straight to purchaseCheckProc. The other tabs ask for confirmation and
	/// continue only on result 1.
	/// </summary>
	private void itemPurchaseSelectDialog()
	{
		switch (this.m_drawType)
		{
		case ItemShopDialog.DrawType.BELLEVO_POINT:
			this.purchaseCheckProc();
			return;
		case ItemShopDialog.DrawType.ITEM:
		case ItemShopDialog.DrawType.UNIFORM:
		case ItemShopDialog.DrawType.EMBLEM:
		{
			string text = string.Empty;
			text = "MSG_SHOP_D_BUY";
			text = TextDataManager.Change(text);
			text = string.Format(text, this.m_shopItemName, this.m_purchaseNum, this.m_totalPurchase);
			DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.YesNo, delegate(Dialog dialog, int result)
			{
				if (result == 1)
				{
					this.purchaseCheckProc();
				}
			}, true, null, false);
			return;
		}
		default:
			return;
		}
	}

	/// <summary>
	/// Checks the balance that m_purchaseType selects; type 4 has no balance check. When the
	/// balance is enough, types 1 to 3 send MessagePurchaseShopItem with the current master
	/// versions and campaign ids, and the reply reaches callbackMessage; type 4 starts a store
	/// purchase. When it is short, itemLowMoneyDialog explains.
	/// </summary>
	private void purchaseCheckProc()
	{
		bool flag = true;
		switch (this.m_purchaseType)
		{
		case 1:
			if (GameStateManager.mUserData.mValue.game_point < this.m_totalPurchase)
			{
				flag = false;
			}
			break;
		case 2:
		{
			int num = GameStateManager.mUserData.mValue.free_money + (int)GameStateManager.mUserData.mValue.toll_money;
			if (num < this.m_totalPurchase)
			{
				flag = false;
			}
			break;
		}
		case 3:
			if (GameStateManager.mUserData.mValue.medal < this.m_totalPurchase)
			{
				flag = false;
			}
			break;
		}
		if (flag)
		{
			int purchaseType = this.m_purchaseType;
			if (purchaseType != 1)
			{
				if (purchaseType != 2)
				{
					if (purchaseType == 3)
					{
						new Network.MessagePurchaseShopItem(new Core.NetworkMessage.MessageCallback(this.callbackMessage), this.m_shopItemData.id, this.m_purchaseNum, this.m_purchaseType, this.getMasterVersionList(), this.getCampaignList(), SceneDefine.m_MasterCheckList[13]).Send();
					}
					else if (purchaseType == 4)
					{
						this.moneyProc();
					}
				}
				else
				{
					new Network.MessagePurchaseShopItem(new Core.NetworkMessage.MessageCallback(this.callbackMessage), this.m_shopItemData.id, this.m_purchaseNum, this.m_purchaseType, this.getMasterVersionList(), this.getCampaignList(), SceneDefine.m_MasterCheckList[13]).Send();
				}
			}
			else
			{
				new Network.MessagePurchaseShopItem(new Core.NetworkMessage.MessageCallback(this.callbackMessage), this.m_shopItemData.id, this.m_purchaseNum, this.m_purchaseType, this.getMasterVersionList(), this.getCampaignList(), SceneDefine.m_MasterCheckList[13]).Send();
			}
		}
		else
		{
			this.itemLowMoneyDialog();
		}
	}

	/// <summary>
	/// Runs after a successful purchase, from IAP_WAIT or from the PurchaseShopItem reply. It picks
	/// the result dialog by tab.
	/// </summary>
	private void itemPurchaseDialog()
	{
		switch (this.m_drawType)
		{
		case ItemShopDialog.DrawType.BELLEVO_POINT:
			this.buyAfterIapShopItemDialog();
			return;
		case ItemShopDialog.DrawType.ITEM:
		case ItemShopDialog.DrawType.UNIFORM:
		case ItemShopDialog.DrawType.EMBLEM:
			this.buyAfterItemListDialog();
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// After the error dialog, the screen runs store recovery again before redrawing.
	/// </summary>
	private void itemPurchaseFailedDialog(string str, int status_code)
	{
		DialogManager.mInstance.CallAppliDialogError(str, BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result)
		{
			this.m_state = ItemShopDialog.State.RECOVERY;
			this.setGridLayoutGroup(true);
		}, (Network.StatusCode)status_code, true, null);
	}

	/// <summary>
	/// Adds up the bonus free money in the finished purchase's additions. It records a billing
	/// event from the pack's price and tier in JPY, then shows the bought quantity and the bonus.
	/// Closing the dialog redraws through INIT.
	/// </summary>
	private void buyAfterIapShopItemDialog()
	{
		int num = 0;
		List<IapShopItemAddition> additions = InAppPurchaseManager.GetInstance().GetAdditions();
		if (additions != null)
		{
			foreach (IapShopItemAddition current in additions)
			{
				if (current.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue && current.target_value == GameConstantDataManager.Get("FREE_MONEY_ITEM_ID").intValue)
				{
					num += current.cnt;
				}
			}
		}
		TrackingServices.TrackingManager.sInstance.TrackEventBilling(this.m_iapShopItemData.price, this.m_iapShopItemData.price_tier, "JPY");
		DialogManager.mInstance.CallBfbCoinBuyDialog(this.m_shopItemName, this.m_addQuantity.ToString(), num.ToString(), delegate(Dialog dialog, int result)
		{
			this.m_state = ItemShopDialog.State.INIT;
			this.setGridLayoutGroup(true);
		});
	}

	/// <summary>
	/// Starts a store purchase for m_iapShopItemData, which Update polls in IAP_WAIT. If
	/// StartPurchase returns false, the state stays in IAP_RESULT.
	/// </summary>
	private void moneyProc()
	{
		if (!this.m_isPurchaseInit)
		{
			InAppPurchaseManager.GetInstance().Initialize();
			this.m_isPurchaseInit = true;
		}
		if (InAppPurchaseManager.GetInstance().StartPurchase(this.m_iapShopItemData.id))
		{
			this.m_state = ItemShopDialog.State.IAP_WAIT;
		}
		else
		{
			this.m_state = ItemShopDialog.State.IAP_RESULT;
		}
	}

	/// <summary>
	/// Type 1 offers to move to the player sell list scene on result 1. Type 2 goes on to
	/// purchaseMoneySelectDialog after its message closes. Other types show nothing.
	/// </summary>
	private void itemLowMoneyDialog()
	{
		string text = string.Empty;
		switch (this.m_purchaseType)
		{
		case 1:
			text = "MSG_SHOP_D_GAMEPOINTSHORT";
			text = TextDataManager.Change(text);
			DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.YesNo, delegate(Dialog dialog, int result)
			{
				if (result == 1)
				{
					SceneChanger.Instance.SceneChange(SceneChanger.SceneName.PLAYER_SELL_LIST, true);
				}
			}, true, null, false);
			break;
		case 2:
			text = "MSG_COMMON_D_SHORTAGE_COIN";
			text = TextDataManager.Change(text);
			DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result)
			{
				this.purchaseMoneySelectDialog();
			}, true, null, false);
			break;
		case 3:
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// On result 1, once the young-protection check passes, switches the tab toggles to index 0 and
	/// turns the others off.
	/// </summary>
	private void purchaseMoneySelectDialog()
	{
		string text = string.Empty;
		text = "MSG_COMMON_D_BUYMONEY";
		text = TextDataManager.Change(text);
		DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.YesNo, delegate(Dialog dialog, int result)
		{
			if (result == 1)
			{
				ItemShopDialog.ShowYoungProtectIfNeed(delegate
				{
					this.eToggle[0].isOn = true;
					this.eToggle[1].isOn = false;
					this.eToggle[2].isOn = false;
					this.eToggle[3].isOn = false;
				});
			}
		}, true, null, false);
	}

	/// <summary>
	/// Returns true if any item in the chosen entry's contents, after substitution, has a nonzero
	/// substitute_item_id.
	/// </summary>
	private bool isMyItemIn()
	{
		bool result = false;
		foreach (AwardItem current in this.m_shopItemData.shop_item_contents_list)
		{
			if (current.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue)
			{
				int itemId = SubstituteItemDataManager.Substitute(current.target_value, true);
				ItemData itemData = ItemDataManager.Get(itemId);
				if (itemData != null && itemData.substitute_item_id != 0)
				{
					result = true;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Builds the confirmation list. The unit price is m_totalPurchase / m_purchaseNum, and the
	/// count is the total divided by that price. For example, a total of 300 for 3 gives 100, and
	/// 300 / 100 = 3; with integer division, 310 for 3 gives 103 and still 3. Each item line shows
	/// cnt times that count, so cnt 2 gives 6. Lines are joined by newlines, with one newline added
	/// at each end.
	/// </summary>
	private void buyItemListDialog()
	{
		string text = string.Empty;
		text = "MSG_SHOP_D_BUY";
		text = TextDataManager.Change(text);
		text = string.Format(text, this.m_shopItemName, this.m_purchaseNum);
		int num = this.m_totalPurchase / this.m_purchaseNum;
		int num2 = this.m_totalPurchase / num;
		if (num2 < 0)
		{
			num2 = 0;
		}
		this.m_shopItemListName = string.Empty;
		foreach (AwardItem current in this.m_shopItemData.shop_item_contents_list)
		{
			if (current.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue)
			{
				int itemId = SubstituteItemDataManager.Substitute(current.target_value, true);
				ItemData itemData = ItemDataManager.Get(itemId);
				if (itemData != null)
				{
					int num3 = num2;
					if (num3 > 0)
					{
						if (this.m_shopItemListName.Length > 0)
						{
							this.m_shopItemListName += "\n";
						}
						// Only items whose master row exists and a positive count produce a line.
						this.m_shopItemListName += string.Format(TextDataManager.Change("MSG_AREA_T_AWARDITEM1"), itemData.name, current.cnt * num3);
					}
				}
			}
		}
		this.m_shopItemListName = "\n" + this.m_shopItemListName + "\n";
		// The result 0 button rechecks the balance and takes the same routes as purchaseCheckProc.
		// Any other result closes without buying.
		DialogManager.mInstance.CallItemBuyDialog(text, TextDataManager.Change("MSG_SHOP_T_GETITEM01"), this.m_shopItemListName, this.m_totalPurchase, this.m_purchaseType, ItemBuyDialog.BUTTON_TYPE.YesNoClose, delegate(Dialog dialog, int result)
		{
			if (result == 0)
			{
				bool flag = true;
				switch (this.m_purchaseType)
				{
				case 1:
					if (GameStateManager.mUserData.mValue.game_point < this.m_totalPurchase)
					{
						flag = false;
					}
					break;
				case 2:
				{
					int num4 = GameStateManager.mUserData.mValue.free_money + (int)GameStateManager.mUserData.mValue.toll_money;
					if (num4 < this.m_totalPurchase)
					{
						flag = false;
					}
					break;
				}
				case 3:
					if (GameStateManager.mUserData.mValue.medal < this.m_totalPurchase)
					{
						flag = false;
					}
					break;
				}
				if (flag)
				{
					int purchaseType = this.m_purchaseType;
					if (purchaseType != 1)
					{
						if (purchaseType != 2)
						{
							if (purchaseType == 3)
							{
								new Network.MessagePurchaseShopItem(new Core.NetworkMessage.MessageCallback(this.callbackMessage), this.m_shopItemData.id, this.m_purchaseNum, this.m_purchaseType, this.getMasterVersionList(), this.getCampaignList(), SceneDefine.m_MasterCheckList[13]).Send();
							}
							else if (purchaseType == 4)
							{
								this.moneyProc();
							}
						}
						else
						{
							new Network.MessagePurchaseShopItem(new Core.NetworkMessage.MessageCallback(this.callbackMessage), this.m_shopItemData.id, this.m_purchaseNum, this.m_purchaseType, this.getMasterVersionList(), this.getCampaignList(), SceneDefine.m_MasterCheckList[13]).Send();
						}
					}
					else
					{
						new Network.MessagePurchaseShopItem(new Core.NetworkMessage.MessageCallback(this.callbackMessage), this.m_shopItemData.id, this.m_purchaseNum, this.m_purchaseType, this.getMasterVersionList(), this.getCampaignList(), SceneDefine.m_MasterCheckList[13]).Send();
					}
				}
				else
				{
					this.itemLowMoneyDialog();
				}
			}
		});
	}

	/// <summary>
	/// Shows what was received, using the list saved by buyItemListDialog. On close, a dialog-mode
	/// shop finishes with result 0; otherwise the full screen redraws through INIT.
	/// </summary>
	private void buyAfterItemListDialog()
	{
		string text = string.Empty;
		text = "MSG_COMMON_D_BUYITEM02";
		text = TextDataManager.Change(text);
		text = string.Format(text, this.m_shopItemName, this.m_purchaseNum);
		DialogManager.mInstance.CallItemBuyDialog(text, TextDataManager.Change("MSG_SHOP_T_GETITEM01"), this.m_shopItemListName, this.m_totalPurchase, this.m_purchaseType, ItemBuyDialog.BUTTON_TYPE.Ok, delegate(Dialog dialog, int result)
		{
			if (this.mIsDialog)
			{
				this.AllHideObject();
				this.m_result = 0;
				this.Finish(this.m_result);
			}
			else
			{
				this.m_state = ItemShopDialog.State.INIT;
				this.setGridLayoutGroup(true);
			}
		});
	}

	/// <summary>
	/// Only acts while GameStateManager.IsDisableRematch is set. It then hides entries holding an
	/// item, after substitution, whose category equals HEAL_ITEM_CATEGORY_REVENGE_TICKET. Otherwise
	/// it returns false.
	/// </summary>
	private bool isSkipItem(ShopItemData shop_item_data)
	{
		bool result = false;
		if (GameStateManager.IsDisableRematch)
		{
			foreach (AwardItem current in shop_item_data.shop_item_contents_list)
			{
				if (current.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue)
				{
					int itemId = SubstituteItemDataManager.Substitute(current.target_value, true);
					ItemData itemData = ItemDataManager.Get(itemId);
					if (itemData != null)
					{
						if ((int)itemData.category == GameConstantDataManager.Get("HEAL_ITEM_CATEGORY_REVENGE_TICKET").intValue)
						{
							result = true;
							break;
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Clears the current buttons and adds one per entry for the tab. flag starts true and becomes
	/// false once any button is added. It then sets eTextEmpty's visibility, so an empty tab shows
	/// the sold-out text.
	/// </summary>
	private void setParam()
	{
		bool flag = true;
		if (DataBase.ManagerBase<ShopItemDataManager, ShopItemData>.Count == 0L)
		{
			ShopItemDataManager.Instance.Load(-1);
		}
		if (DataBase.ManagerBase<IapShopItemDataManager, IapShopItemData>.Count == 0L)
		{
			IapShopItemDataManager.Instance.Load(-1);
		}
		if (DataBase.ManagerBase<IapShopItemAdditionsDataManager, IapShopItemAdditionsData>.Count == 0L)
		{
			IapShopItemAdditionsDataManager.Instance.Load(-1);
		}
		switch (this.m_drawType)
		{
		case ItemShopDialog.DrawType.BELLEVO_POINT:
		{
			this.AllHideObject();
			// Store packs come from the master list for the player's division, not from
			// mUserShops. With the Google Play manager, the shown price is that store's SKU price
			// for product_type.
			IapShopItemData[] array = IapShopItemDataManager.MakeList(2, GameStateManager.mUserData.mValue.division_id);
			IapShopItemData[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
				IapShopItemData iapShopItemData = array2[i];
				ButtonItem buttonItem = this.AddObjectItem();
				try
				{
					IapManager instance = Miladex.Bfb.InAppPurchase.IapManager.Instance;
					AndroidGooglePlayIapManager androidGooglePlayIapManager = instance as AndroidGooglePlayIapManager;
					if (androidGooglePlayIapManager != null)
					{
						iapShopItemData.price_str = androidGooglePlayIapManager.GetSkuPrice(iapShopItemData.product_type);
					}
				}
				catch (InvalidCastException)
				{
					iapShopItemData.price_str = string.Empty;
				}
				if (buttonItem != null)
				{
					buttonItem.SetShopScene(this);
					buttonItem.SetParamIapShopItem(iapShopItemData, ButtonItem.Type.Buy);
					flag = false;
				}
			}
			break;
		}
		case ItemShopDialog.DrawType.ITEM:
			this.AllHideObject();
			// These tabs list only entries from mUserShops. Each one is paired with its own
			// record, or null when none matches.
			if (this.mUserShops != null)
			{
				List<ShopItemData> shopItemDataList = this.getShopItemDataList();
				foreach (ShopItemData current in shopItemDataList)
				{
					UserShop userShop = null;
					foreach (UserShop current2 in this.mUserShops)
					{
						if (current2.shop_item_id == current.id)
						{
							userShop = current2;
							break;
						}
					}
					// The item tab keeps only ITEM entries that isSkipItem does not filter out.
					// The other tabs filter by category alone.
					if (current.category_type == ShopItemCategoryId.ITEM)
					{
						if (!this.isSkipItem(current))
						{
							ButtonItem buttonItem = this.AddObjectItem();
							if (buttonItem != null)
							{
								buttonItem.SetShopScene(this);
								buttonItem.SetParamShopItem(current, userShop, ButtonItem.Type.Buy);
								flag = false;
							}
						}
					}
				}
			}
			break;
		case ItemShopDialog.DrawType.UNIFORM:
			this.AllHideObject();
			if (this.mUserShops != null)
			{
				List<ShopItemData> shopItemDataList2 = this.getShopItemDataList();
				foreach (ShopItemData current3 in shopItemDataList2)
				{
					UserShop userShop = null;
					foreach (UserShop current4 in this.mUserShops)
					{
						if (current4.shop_item_id == current3.id)
						{
							userShop = current4;
							break;
						}
					}
					if (current3.category_type == ShopItemCategoryId.AVATAR_SET)
					{
						ButtonItem buttonItem = this.AddObjectItem();
						if (buttonItem != null)
						{
							buttonItem.SetShopScene(this);
							buttonItem.SetParamShopItem(current3, userShop, ButtonItem.Type.Buy);
							flag = false;
						}
					}
				}
			}
			break;
		case ItemShopDialog.DrawType.EMBLEM:
			this.AllHideObject();
			if (this.mUserShops != null)
			{
				List<ShopItemData> shopItemDataList3 = this.getShopItemDataList();
				foreach (ShopItemData current5 in shopItemDataList3)
				{
					UserShop userShop = null;
					foreach (UserShop current6 in this.mUserShops)
					{
						if (current6.shop_item_id == current5.id)
						{
							userShop = current6;
							break;
						}
					}
					if (current5.category_type == ShopItemCategoryId.EMBLEM)
					{
						ButtonItem buttonItem = this.AddObjectItem();
						if (buttonItem != null)
						{
							buttonItem.SetShopScene(this);
							buttonItem.SetParamShopItem(current5, userShop, ButtonItem.Type.Buy);
							flag = false;
						}
					}
				}
			}
			break;
		}
		if (this.eTextEmpty != null)
		{
			this.eTextEmpty.gameObject.SetActive(flag);
		}
	}

	/// <summary>
	/// Turns mUserShops into master rows sorted by seq in ascending order. An entry is dropped when
	/// its limit_level is above 0 and below the player's level. For example, limit_level 10 is
	/// dropped at level 12 but kept at level 10.
	/// </summary>
	private List<ShopItemData> getShopItemDataList()
	{
		List<ShopItemData> list = new List<ShopItemData>();
		foreach (UserShop current in this.mUserShops)
		{
			ShopItemData shopItemData = ShopItemDataManager.Get(current.shop_item_id);
			if (shopItemData != null && shopItemData.limit_level > 0 && shopItemData.limit_level < GameStateManager.mUserData.mValue.level)
			{
			}
			else
			{
				list.Add(shopItemData);
			}
		}
		list.Sort((ShopItemData lhs, ShopItemData rhs) => lhs.seq - rhs.seq);
		return list;
	}

	/// <summary>
	/// Shows the shop guide and, on close, records that it has been seen.
	/// </summary>
	private void openSecretary()
	{
		DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change("MSG_TOP_S_ADVICE"), GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY88000"), delegate(Dialog dialog, int result)
		{
            SaveDataManager.Data.m_TutorialEventData.SetFirstFlag("shop_guide_end");
        }, false);
	}

	/// <summary>
	/// Handles the replies to every request this screen sends. It returns true when it handled a
	/// reply, and false for failed replies of the first two types, for unlisted APIs and for
	/// unlisted error statuses.
	/// </summary>
	private bool callbackMessage(Core.NetworkMessage message)
	{
		bool handled = false;
		switch (message.Api)
		{
		case Common.ApiType.GetUserItemStacks:
			{
				Network.MessageGetUserItemStacks messageGetUserItemStacks = (Network.MessageGetUserItemStacks)message;
				if (messageGetUserItemStacks.IsSuccess)
				{
					List<ItemStack> source = messageGetUserItemStacks.mItems;
					// ToDictionary throws if two stacks share an item_id.
					Dictionary<int, ItemStack> value = source.ToDictionary((ItemStack data) => data.item_id, (ItemStack data) => data);
					GameStateManager.mItemStack.UpdateData(value);
					// After updating the stacks, it fetches the shop records again.
					new Network.MessageGetUserShops(new Core.NetworkMessage.MessageCallback(this.callbackMessage)).Send();
					this.m_state = ItemShopDialog.State.NETWORK;
					handled = true;
				}
				break;
			}
		case Common.ApiType.GetUserShops:
			{
				Network.MessageGetUserShops messageGetUserShops = (Network.MessageGetUserShops)message;
				if (messageGetUserShops.IsSuccess)
				{
					this.mUserShops = messageGetUserShops.mUserShops;
					List<ItemStack> list = new List<ItemStack>();
					foreach (ItemStack current in messageGetUserShops.mUserItemStacks)
					{
						ItemStack item = new ItemStack(current.item_id, current.category, current.cnt);
						list.Add(item);
					}
					Dictionary<int, ItemStack> value2 = list.ToDictionary((ItemStack data) => data.item_id, (ItemStack data) => data);
					GameStateManager.mItemStack.UpdateData(value2);
					// The BELLEVO_POINT tab needs store recovery before drawing; the other tabs
					// redraw directly.
					if (this.m_drawType == ItemShopDialog.DrawType.BELLEVO_POINT)
					{
						this.m_state = ItemShopDialog.State.RECOVERY;
					}
					else
					{
						this.m_state = ItemShopDialog.State.INIT;
					}
					this.setGridLayoutGroup(true);
					handled = true;
				}
				break;
			}
		case Common.ApiType.PurchaseShopItem:
			{
				Network.MessagePurchaseShopItem messagePurchaseShopItem = (Network.MessagePurchaseShopItem)message;
				if (messagePurchaseShopItem.IsSuccess)
				{
					// A successful purchase updates the records and stacks from the reply, then
					// shows the result dialog.
					this.mUserShops = messagePurchaseShopItem.mUserShops;
					List<ItemStack> list2 = new List<ItemStack>();
					foreach (ItemStack current2 in messagePurchaseShopItem.mUserItemStacks)
					{
						ItemStack item2 = new ItemStack(current2.item_id, current2.category, current2.cnt);
						list2.Add(item2);
					}
					Dictionary<int, ItemStack> value3 = list2.ToDictionary((ItemStack data) => data.item_id, (ItemStack data) => data);
					GameStateManager.mItemStack.UpdateData(value3);
					this.itemPurchaseDialog();
					handled = true;
				}
				else
				{
					string text = string.Empty;
					// Each listed status has its own dialog. TOO_MANY_ITEM_STACK only informs.
					// NOT_ENOUGH_GAME_POINT can go to the sell list, and NOT_ENOUGH_MONEY can
					// switch to the store tab. SHOP_EXPIRED and CAMPAIGN_EXPIRED return to the top
					// scene, LIMIT_ITEM_STACK redraws, and SHOP_MASTER_NOT_MATCH fetches master
					// data again.
					if (messagePurchaseShopItem.Status == Network.StatusCode.TOO_MANY_ITEM_STACK)
					{
						text = TextDataManager.Change("MSG_SHOP_D_ITEMOVER");
						text = string.Format(text, this.m_shopItemData.name);
						DialogManager.mInstance.CallAppliDialogError(text, BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result)
						{
						}, messagePurchaseShopItem.Status, true, null);
						handled = true;
					}
					else if (messagePurchaseShopItem.Status == Network.StatusCode.NOT_ENOUGH_GAME_POINT)
					{
						text = TextDataManager.Change("MSG_SHOP_D_GAMEPOINTSHORT");
						DialogManager.mInstance.CallAppliDialogError(text, BaseDialog.ButtonType.YesNo, delegate(Dialog dialog, int result)
						{
							if (result == 1)
							{
								SceneChanger.Instance.SceneChange(SceneChanger.SceneName.PLAYER_SELL_LIST, true);
								if (this.mIsDialog)
								{
									this.OnButtonClickClose();
								}
							}
						}, messagePurchaseShopItem.Status, true, null);
						handled = true;
					}
					else if (messagePurchaseShopItem.Status == Network.StatusCode.NOT_ENOUGH_MONEY)
					{
						text = TextDataManager.Change("MSG_GACHA_D_CHECK02");
						DialogManager.mInstance.CallAppliDialogError(text, BaseDialog.ButtonType.YesNo, delegate(Dialog dialog, int result)
						{
							if (result == 1)
							{
								// Turning toggle 0 on first lets OnButtonClickToggleBelleVoPoint
								// pass its guard.
								this.eToggle[0].isOn = true;
								this.OnButtonClickToggleBelleVoPoint();
							}
						}, messagePurchaseShopItem.Status, true, null);
						handled = true;
					}
					else if (messagePurchaseShopItem.Status == Network.StatusCode.SHOP_EXPIRED)
					{
						text = TextDataManager.Change("MSG_ERROR_70");
						DialogManager.mInstance.CallAppliDialogError(text, BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result)
						{
							if (this.mIsDialog)
							{
								this.OnButtonClickClose();
							}
							SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TOP, true);
						}, messagePurchaseShopItem.Status, true, null);
						handled = true;
					}
					else if (messagePurchaseShopItem.Status == Network.StatusCode.LIMIT_ITEM_STACK)
					{
						text = TextDataManager.Change("MSG_ERROR_73");
						DialogManager.mInstance.CallAppliDialogError(text, BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result)
						{
							this.m_state = ItemShopDialog.State.INIT;
							this.setGridLayoutGroup(true);
						}, messagePurchaseShopItem.Status, true, null);
						handled = true;
					}
					else if (messagePurchaseShopItem.Status == Network.StatusCode.SHOP_MASTER_NOT_MATCH)
					{
						text = TextDataManager.Change("MSG_MASTER_CHECK_SHOP");
						DialogManager.mInstance.CallAppliDialogError(text, BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result)
						{
							// The reply reaches CallbackMessageMasterCheck.
							new Network.MessageGetMaster(new Core.NetworkMessage.MessageCallback(this.CallbackMessageMasterCheck), SceneDefine.m_MasterCheckList[13]).Send();
						}, messagePurchaseShopItem.Status, true, null);
						handled = true;
					}
					else if (messagePurchaseShopItem.Status == Network.StatusCode.CAMPAIGN_EXPIRED)
					{
						text = TextDataManager.Change("MSG_ERROR_08");
						DialogManager.mInstance.CallAppliDialogError(text, BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result)
						{
							if (this.mIsDialog)
							{
								this.OnButtonClickClose();
							}
							SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TOP, true);
						}, messagePurchaseShopItem.Status, true, null);
						handled = true;
					}
				}
				break;
			}
		}
		return handled;
	}

	/// <summary>
	/// On success, a version list starts a full master setup that masterSetupUpdateProc then waits
	/// on. Without a list, the screen redraws at once. A failed reply returns false.
	/// </summary>
	private bool CallbackMessageMasterCheck(Core.NetworkMessage message)
	{
		Network.MessageGetMaster messageCheck = (Network.MessageGetMaster)message;
		if (messageCheck.IsSuccess)
		{
			if (messageCheck.VersionList != null)
			{
				GameTotalDataManager.mInstance.SetupAll(messageCheck.VersionList, true, null);
				this.m_isSetupMaster = true;
			}
			else
			{
				this.m_state = ItemShopDialog.State.INIT;
				this.setGridLayoutGroup(true);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true every frame while setup is pending, which pauses the rest of Update. When setup
	/// succeeds and mIsDlAstMaster is set, it shows a message; on result 0 it closes a dialog-mode
	/// shop and goes to the title. Otherwise it redraws through INIT.
	/// </summary>
	private bool masterSetupUpdateProc()
	{
		if (this.m_isSetupMaster)
		{
			if (GameTotalDataManager.mInstance.IsSetupSuccess())
			{
				this.m_isSetupMaster = false;
				if (GameTotalDataManager.mInstance.mIsDlAstMaster)
				{
					string text = TextDataManager.Change("MSG_COMMON_D_VER_UP_02");
					DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result)
					{
						if (result == 0)
						{
							if (this.mIsDialog)
							{
								this.AllHideObject();
								this.m_result = 0;
								this.Finish(this.m_result);
							}
							GameStateManager.GotoTitle(false, false);
						}
					}, true, null, false);
				}
				else
				{
					this.m_state = ItemShopDialog.State.INIT;
					this.setGridLayoutGroup(true);
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Resets the store-pack masters that this screen loaded. It ends the purchase manager only if
	/// this screen initialised it.
	/// </summary>
	public override void ExitProc()
	{
		if (DataBase.ManagerBase<IapShopItemDataManager, IapShopItemData>.IsExistInstance)
		{
			IapShopItemDataManager.Instance.Reset();
		}
		if (DataBase.ManagerBase<IapShopItemAdditionsDataManager, IapShopItemAdditionsData>.IsExistInstance)
		{
			IapShopItemAdditionsDataManager.Instance.Reset();
		}
		if (this.m_isPurchaseInit)
		{
			InAppPurchaseManager.GetInstance().Finish();
			this.m_isPurchaseInit = false;
		}
	}

	private List<MasterVersion> getMasterVersionList()
	{
		return SceneDefine.GetItemShopSceneMasterVersions();
	}

	private List<int> getCampaignList()
	{
		return this.m_campaignList;
	}

	/// <summary>
	/// Values 0 to 3 index eToggle and eLabelToggle.
	/// </summary>
	private enum ToggleType
	{
		BELLEVO_POINT,
		ITEM,
		UNIFORM,
		EMBLEM,
		NUM
	}

	/// <summary>
	/// INVALID marks that no tab request is pending in GameStateManager.mShopDrawType.
	/// </summary>
	public enum DrawType
	{
		BELLEVO_POINT,
		ITEM,
		UNIFORM,
		EMBLEM,
		INVALID
	}

	/// <summary>
	/// INIT, SIZE_SET and BACKUP_ENABLE rebuild a tab. The four tab states are the idle display
	/// states, and the RECOVERY and IAP states cover store work.
	/// </summary>
	private enum State
	{
		NONE,
		INIT,
		SIZE_SET,
		BACKUP_ENABLE,
		NETWORK,
		BELLEVO_POINT,
		ITEM,
		UNIFORM,
		EMBLEM,
		IAP_WAIT,
		IAP_RESULT,
		RECOVERY,
		RECOVERY_WAIT,
		INVENTORY_STATE_END_WAIT
	}

	public delegate void CompleteYoungProtectCallback();

    /// <summary>
    /// Holds both callbacks so the dialog's result delegate can reach them after
    /// ShowYoungProtectIfNeed returns.
    /// </summary>
    private sealed class YoungProtectCallbacks
    {
        internal ItemShopDialog.CompleteYoungProtectCallback callback;

        internal ItemShopDialog.CompleteYoungProtectCallback failCallback;

        public YoungProtectCallbacks()
        {
        }

        /// <summary>
        /// Result 1 runs callback and any other result runs failCallback; a null delegate is
        /// skipped.
        /// </summary>
        internal void OnDialogResult(Dialog dialog, int result)
        {
            if (result == 1)
            {
                if (this.callback == null)
                {
                    return;
                }
                this.callback();
                return;
            }
            else
            {
                if (this.failCallback != null)
                {
                    this.failCallback();
                    return;
                }
                return;
            }
        }
    }
}
