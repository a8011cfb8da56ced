/*
 * Item detail dialog that shows one inventory item or one shop entry: a description, up to four
 * value rows (cost, balance, balance after, held count), a quantity picker and action buttons. A
 * caller first runs SetParameterUserItem or SetParameterShopItem. These pick a ButtonType through
 * SetButtonType, which rebuilds the visible buttons, then compute the rows and pass them to
 * SetMessage and SetMessageColor. Arrow clicks and typed input keep mInputNumber inside
 * 1..mInputNumberMax, and UpdateText recomputes the rows for the new quantity. Update moves from
 * In to Normal on the first frame; a click stores a Result in mResult and moves to Out, where
 * Update hands it to Finish.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ItemDialog : Dialog
{
	/// <summary>
	/// Lifecycle of the dialog as driven by Update: In lasts one frame, Normal accepts input, Out
	/// reports the result.
	/// </summary>
	private enum Status
	{
		None = 0,
		In,
		Normal,
		Out,
	}

	/// <summary>
	/// Button layout to show. SetButtonTypeProcess maps each value to a set of visible buttons, and
	/// the back-button handler in Update maps it to a close or OK action.
	/// </summary>
	public enum ButtonType
	{
		SystemNotSet = -1,
		UseClose = 0,
		SellClose,
		PurchaseClose,
		PresentClose,
		SelectClose,
		Ok,
		Close,
		Kind,
	};
	
	/// <summary>
	/// Value stored in mResult (as int) and passed to Finish; Kind is only the initial value before
	/// any click.
	/// </summary>
	public enum Result
	{
		Use = 0,
		Sell,
		Purchase,
		Present,
		Select,
		Ok,
		Close,
		Kind,
	};

    /// <summary>
    /// Values match the numeric cost_type cases 1, 2 and 3 handled in SetParameterShopItem and
    /// UpdateText; GetPurchaseType returns Tier for the in-app purchase path.
    /// </summary>
    public enum CostType
    {
        ClubMoney = 1,	//!< クラブ資金
        BfbCoin = 2,	//!< 浜風コイン 
        Medal = 3,	//!< メダル
        Tier = 4,	//!< ティア    info:チケットの事
    };

	public GameObject eButtonUse;
	public GameObject eButtonSell;
	public GameObject eButtonPurchase;
	public GameObject eButtonPresent;
	public GameObject eButtonOk;
	public GameObject eButtonClose;
	public Text eTitleText;

	/// <summary>
	/// Advanced only by Start, Update and SetResult; every OnButtonClick handler ignores clicks
	/// unless this is Normal.
	/// </summary>
	private Status state;
	private static Callback dbk;

	public GameObject e_TimeBase;
	public RemainingTime e_RemainTime;
	/// <summary>
	/// Seconds between refreshes of the remaining-time label in updateTimeLimit.
	/// </summary>
	private readonly float UPDATE_TIME = 1.0f;
	/// <summary>
	/// Set by SetParameterShopItem when an in-app purchase offer ends within the limit; while true,
	/// Update refreshes the countdown each second.
	/// </summary>
	private bool m_isTimeLimit = false;
	/// <summary>
	/// Absolute end of the limited offer, computed as current time plus the remaining span so the
	/// countdown can be recomputed later.
	/// </summary>
	private DateTime m_endTime = new DateTime();
	/// <summary>
	/// Seconds left until the next countdown refresh; reset to zero to force an immediate refresh.
	/// </summary>
	private float m_updateTime = 0.0f;
	/// <summary>
	/// Offers with this many days or more left are treated as not time-limited, so no countdown is
	/// shown.
	/// </summary>
	private readonly int LIMIT_SHOP_ITEM_DAY = 90;

	/// <summary>
	/// Centres the dialog on its parent, fills button labels with localized text and enters the In
	/// state.
	/// </summary>
	public override void Start()
	{
		base.Start();

		// Only x and y are zeroed; z and the parent stay as placed by the creator.
		Vector3 pos = transform.localPosition;
		pos.x = 0.0f;
		pos.y = 0.0f;
		transform.localPosition = pos;

		// ボタン管理
		if(eButtonItem != null)
		{
			// The item icon is display-only here, so its Button component is turned off to stop it
			// taking clicks.
			Button tempButton = eButtonItem.gameObject.GetComponent<Button>();
			tempButton.enabled = false;
		}
		if(eUseText != null)
		{
			eUseText.text = TextDataManager.Change("MSG_ITEM_B_USE");
		}
		if(eSellText != null)
		{
			eSellText.text = TextDataManager.Change("MSG_ITEM_B_SELL");
		}
		if(ePurchaseText != null)
		{
			ePurchaseText.text = TextDataManager.Change("MSG_COMMON_B_BUY");
		}
		if(eButtonLeftText != null)
		{
			eButtonLeftText.text = TextDataManager.Change("MSG_COMMON_B_MINUS");
		}
		if(eButtonRightText != null)
		{
			eButtonRightText.text = TextDataManager.Change("MSG_COMMON_B_PLUS");
		}
		if(eOkText != null)
		{
			eOkText.text = TextDataManager.Change("MSG_COMMON_B_OK");
		}

		// Update switches to Normal on the next frame, so clicks in the very first frame are
		// ignored.
		state = Status.In;
	}

	private void Update()
	{
		// Out is kept until Finish acts; Update calls Finish each frame while the state stays Out.
		switch(state)
		{
			case Status.None:
				break;
			case Status.In:
				state = Status.Normal;
				break;
			case Status.Normal:
				{
					// Runs before the back-button handling so the countdown keeps ticking as long
					// as the dialog is in Normal.
					updateTimeLimit();
					// With mIsDialog set, the back key behaves like the visible dismiss button: Ok
					// layouts confirm, every other handled layout closes.
					if (mIsDialog == true)
					{
						BackButtonManager.Instance.BackButtonProc(gameObject, delegate ()
						{
							switch (m_buttonType)
							{
								case ButtonType.UseClose:
									OnButtonClickClose();
									break;
								case ButtonType.SellClose:
									OnButtonClickClose();
									break;
								case ButtonType.PurchaseClose:
									OnButtonClickClose();
									break;
								case ButtonType.PresentClose:
									OnButtonClickClose();
									break;
								// select：[選択]ボタン。
								case ButtonType.SelectClose:
									OnButtonClickClose();
									break;
								// ok----[ＯＫ]ボタン
								case ButtonType.Ok:
									OnButtonClickOk();
									break;
								case ButtonType.Close:
									OnButtonClickClose();
									break;
							}
						});
					}
					else
					{
						// Without the flag, BackButtonProc receives only the game object and no
						// action delegate.
						BackButtonManager.Instance.BackButtonProc(gameObject);
					}

					break;
				}
			case Status.Out:
				Finish(mResult);
				break;
		}
	}
	
	/// <summary>
	/// Fills the message and the four value rows. Any null among the eight row strings aborts the
	/// whole update; message_item is not checked. A row and its base object are shown only when its
	/// label string is non-empty, so callers hide a row by passing string.Empty as its label.
	/// </summary>
	public void SetMessage(string message_item, string consumption, string consumptionNum, string possession, string possessionNum, string afterUse, string afterUseNum, string itemsText, string itemsNum)
	{
		if(consumption == null){ return; }
		if(consumptionNum == null){ return; }
		if(possession == null){ return; }
		if(possessionNum == null){ return; }
		if(afterUse == null){ return; }
		if(afterUseNum == null){ return; }
		if(itemsText == null){ return; }
		if(itemsNum == null){ return; }
		

		// メッセージ管理
		if(m_messageText != null)
		{
			eMessageItemText.gameObject.SetActive(true);
			// The item description is placed into a localized template through
			// StringUtility.Format.
			m_messageText.text = StringUtility.Format(TextDataManager.Change("MSG_FRIENDSHIP_T_ITEMINFO"), message_item);
		}
		// Of the two message texts, the one not chosen as m_messageText is hidden, so only the
		// left-aligned or the centred message is visible.
		if(eMessageItemText != null && eMessageItemText != m_messageText)
		{
			eMessageItemText.gameObject.SetActive(false);
		}
		if(eMessageItemCenterText != null && eMessageItemCenterText != m_messageText)
		{
			eMessageItemCenterText.gameObject.SetActive(false);
		}
		if(eTextConsumption != null)
		{
			eTextConsumption.text = consumption;
		}
		// Consumption, possession and after-use numbers are wrapped in localized templates, while
		// the held-count number at the end is shown as passed.
		if(eTextConsumptionNumber != null && consumption.Length > 0)
		{
			eTextConsumptionNumber.text = StringUtility.Format(TextDataManager.Change("MSG_SHOP_T_PURCHASE2_CLUBMONEY"), consumptionNum);
		}
		else
		{
			eTextConsumptionNumber.text = string.Empty;
		}
		if(eBaseConsumption != null)
		{
			if(consumption.Length > 0)
			{
				eBaseConsumption.SetActive(true);
			}
			else
			{
				eBaseConsumption.SetActive(false);
			}
		}
		if(eTextPossession != null)
		{
			eTextPossession.text = possession;
		}
		if(eTextPossessionNumber != null && possession.Length > 0)
		{
			eTextPossessionNumber.text = StringUtility.Format(TextDataManager.Change("MSG_SHOP_T_PURCHASE4_BFBCOIN"), possessionNum);
		}
		else
		{
			eTextPossessionNumber.text = string.Empty;
		}
		if(eBasePossession != null)
		{
			if(possession.Length > 0)
			{
				eBasePossession.SetActive(true);
			}
			else
			{
				eBasePossession.SetActive(false);
			}
		}
		if(eTextAfterUse != null)
		{
			eTextAfterUse.text = afterUse;
		}
		if(eTextAfterUseNumber != null && afterUse.Length > 0)
		{
			eTextAfterUseNumber.text = StringUtility.Format(TextDataManager.Change("MSG_SHOP_T_PURCHASE6_CLUBMONEY"), afterUseNum);
		}
		else
		{
			eTextAfterUseNumber.text = string.Empty;
		}
		if(eBaseAfterUse != null)
		{
			if(afterUse.Length > 0)
			{
				eBaseAfterUse.SetActive(true);
			}
			else
			{
				eBaseAfterUse.SetActive(false);
			}
		}
		if(eTextItems != null)
		{
			eTextItems.text = itemsText;
		}
		// Held count: when itemsText is empty the count (often "-1" from callers) is cleared
		// instead of shown.
		if(eTextItemsNumber != null && itemsText.Length > 0)
		{
			eTextItemsNumber.text = itemsNum;
		}
		else if(eTextItemsNumber != null)
		{
			eTextItemsNumber.text = string.Empty;
		}
		if(eBaseItems != null)
		{
			if(itemsText.Length > 0)
			{
				eBaseItems.SetActive(true);
			}
			else
			{
				eBaseItems.SetActive(false);
			}
		}
	}	
	
	/// <summary>
	/// Shared colours for the value numbers; red marks a value that is below zero in the callers.
	/// </summary>
	public static readonly Color TEXT_COLOR_RED = new Color( 1f, 0f, 0f, 1f );
	public static readonly Color TEXT_COLOR_WHITE = new Color( 1f, 1f, 1f, 1f );
	/// <summary>
	/// Colours the three number texts independently; each true flag turns its text red, each false
	/// flag resets it to white so colour from an earlier call does not remain.
	/// </summary>
	public void SetMessageColor( bool is_red_con, bool is_red_pos, bool is_red_aft )
	{
		if( eTextConsumptionNumber != null )
		{
			if( is_red_con == false )
				eTextConsumptionNumber.color = TEXT_COLOR_WHITE;
			else
				eTextConsumptionNumber.color = TEXT_COLOR_RED;
		}
		if( eTextPossessionNumber != null )
		{
			if( is_red_pos == false )
				eTextPossessionNumber.color = TEXT_COLOR_WHITE;
			else
				eTextPossessionNumber.color = TEXT_COLOR_RED;
		}
		if( eTextAfterUseNumber != null )
		{
			if( is_red_aft == false )
				eTextAfterUseNumber.color = TEXT_COLOR_WHITE;
			else
				eTextAfterUseNumber.color = TEXT_COLOR_RED;
		}
	}	

	// メッセージのタイトル設定
	public void SetTitle(string title)
	{
		if(eTitleText != null)
		{
			eTitleText.text = title;
		}
	}    
    
	#region ユーザーアイテム
	// ユーザーアイテムからのダイアログ
    public void SetParameterUserItem(ButtonType type, ItemStack itemStack)
    {
		if(itemStack == null)
            return;

		string message_item = string.Empty;
		string consumption = string.Empty;
		long consumptionNum = 0;
		string possession = string.Empty;
		long possessionNum = 0;
		bool is_red_pos = false;
		string afterUse = string.Empty;
		long afterUseNum = 0;
		bool is_red_aft = false;
		string itemsText = string.Empty;
		// -1 is the "no held count" marker; with itemsText empty, SetMessage hides that row.
		long itemsNum = -1;

		// Clearing the shop ids marks this as an inventory dialog for the getters and UpdateText,
		// which test mShopItemID and mItemStack.
		mItemStack = itemStack;
		mShopItemID = 0;
		mIapShopItemID = 0;
		// Inventory layouts use the left-aligned message; the Ok and Close cases switch to the
		// centred one.
		m_messageText = eMessageItemText;
		
        switch (type)
        {
		case ButtonType.UseClose:
			// カテゴリによってボタンの有効無効を処理
			int item_id = itemStack.item_id;
			ItemData item = DataBase.ManagerBase<ItemDataManager, ItemData>.Get(item_id);
			switch (item.category)
			{
				case ItemCategoryId.AVATAR:
					SetTitle(TextDataManager.Change("MSG_ITEM_T_ITEMINFOTITLE_UNIFORM"));
					break;
				case ItemCategoryId.EMBLEM:
					SetTitle(TextDataManager.Change("MSG_ITEM_T_ITEMINFOTITLE_UNIFORMEMBLEM"));
					break;
				default:
					SetTitle(TextDataManager.Change("MSG_ITEM_T_ITEMINFOTITLE_ITEM"));
					break;
			}
			// Only the categories listed below can be used from this dialog; others get a
			// Close-only layout.
			bool is_can_use = false;
            // 使えるかどうか。
			if (item.category == ItemCategoryId.FOR_TRAINING
                || item.category == ItemCategoryId.FOR_MATCH
                || item.category == ItemCategoryId.STATUS_RESET
                || item.category == ItemCategoryId.STATUS_RESET6
                || item.category == ItemCategoryId.STATUS_RESET5
                || item.category == ItemCategoryId.STATUS_RESET4
                || item.category == ItemCategoryId.SKILL_EEASER
                || item.category == ItemCategoryId.SKILL_SPOIT
                || item.category == ItemCategoryId.SKILL_BALL    //info:スキルボール
                || item.category == ItemCategoryId.EXP_UP_TICKET //info:PowerBlock
                ) 
            {
				is_can_use = true;
			}

			if (is_can_use == true)
			{
				SetButtonType(ButtonType.UseClose);
				
				// Use always consumes exactly one item. Example: cnt 3 gives use 1, remaining 2,
				// held 3; cnt 0 would give -1, clamped to 0.
				int useNum = 1;
				int resultNum = itemStack.cnt - useNum;
				if (resultNum < 0)
				{
					resultNum = 0;
				}
                // [使う]
				consumption = TextDataManager.Change("MSG_ITEM_T_USE1");
				consumptionNum = 1;
                // [残り]
				possession = TextDataManager.Change("MSG_ITEM_T_USE5");
				possessionNum = (long)resultNum;
				afterUse = string.Empty;
				
				if(possessionNum < 0)
				{
					is_red_pos = true;
				}
                // [持ち数]
				itemsNum = mItemNum = itemStack.cnt;
                if( mItemNum >= 0 )
                    itemsText = TextDataManager.Change( "MSG_SHOP_T_ITEMNUM" );
                else
                    itemsText = string.Empty;
			}
			else
			{
				SetButtonType(ButtonType.Close);
			}

			message_item = item.description;
			
			if (eButtonItem != null)
			{
				eButtonItem.InitObjectActive();
				eButtonItem.SetParamItemStack(itemStack, ButtonItem.Type.Select );
			}
			
			// Use has no quantity choice: the input field and its editing are off and the number
			// label shows the held count instead.
			eInputField.SetActive(false);
			if(mInput == null)
				mInput = eInputField.GetComponent<InputField>();
			if(mInputNumberText == null)
				mInputNumberText = ((mInput.transform.Find("Text")).gameObject).GetComponent<Text>();
			mInput.enabled = false;
			mInputNumberText.gameObject.SetActive(true);
			mInputNumberText.text = itemStack.cnt.ToString();
			break;
		case ButtonType.SellClose:
			// カテゴリによってボタンの有効無効を処理
			int item_sell_id = itemStack.item_id;
			ItemData item_sell = DataBase.ManagerBase<ItemDataManager, ItemData>.Get(item_sell_id);
			switch (item_sell.category)
			{
				case ItemCategoryId.AVATAR:
					SetTitle(TextDataManager.Change("MSG_ITEM_T_ITEMINFOTITLE_UNIFORM"));
					break;
				case ItemCategoryId.EMBLEM:
					SetTitle(TextDataManager.Change("MSG_ITEM_T_ITEMINFOTITLE_UNIFORMEMBLEM"));
					break;
				default:
					SetTitle(TextDataManager.Change("MSG_ITEM_T_ITEMINFOTITLE_SELL"));
					break;
			}
			// Selling starts at quantity 1, capped by the stack size set in mInputNumberMax.
			mInputNumber = INIT_INPUT_NUM;
			bool is_can_sell = false;
			if (item_sell.can_sell > 0)
			{
				is_can_sell = true;
			}
			if (is_can_sell == true)
			{
				SetButtonType(ButtonType.SellClose);
				mInputNumberMax = mItemStack.cnt;
				// Must run after SetButtonType, because SetButtonTypeProcess hides the input field
				// and this call reactivates it and resets mInputNumber from the text "1".
				SetInputFieldParam(INIT_INPUT_NUM.ToString(), string.Empty);

				UserData data = (GameStateManager.mUserData.mValue);
				// The balance after selling is capped at the MAX_GAME_POINT constant. Example:
				// balance 1000, sell_price 50, quantity 1 gives 1050 unless the cap is lower.
				long GamePointMax = GameConstantDataManager.Get("MAX_GAME_POINT").longValue; // 残金の上限
				long game_point = data.game_point + item_sell.sell_price * mInputNumber;
				if(game_point > GamePointMax)
				{
					game_point = GamePointMax; // 残金＋査定後の金額の方が多かったら下限まで
				}

				consumption = TextDataManager.Change("MSG_ITEM_T_SELL1");
				consumptionNum = (long)item_sell.sell_price * mInputNumber;
				possession = TextDataManager.Change("MSG_ITEM_T_SELL3");
				possessionNum = data.game_point;
				afterUse = TextDataManager.Change("MSG_ITEM_T_SELL5");
				afterUseNum = game_point;
				if(afterUseNum < 0)
				{
					is_red_aft = true;
				}

				itemsNum = mItemNum = mItemStack.cnt;
				// For avatar and emblem items the displayed held count is one higher than cnt.
				// Example: cnt 2 is shown as 3.
				if (item_sell.category == ItemCategoryId.AVATAR || item_sell.category == ItemCategoryId.EMBLEM)
				{
					// 制服、エンブレムは装備を外すことで持ち数に－１しない
					itemsNum = ++mItemNum;
				}
				if(mItemNum >= 0)
				{
					itemsText = TextDataManager.Change("MSG_SHOP_T_ITEMNUM");
				}
				else
				{
					itemsText = string.Empty;
				}
			}
			else
			{
				SetButtonType(ButtonType.Close);
			}
			message_item = item_sell.description;
			
			if (eButtonItem != null)
			{
				eButtonItem.InitObjectActive();
				eButtonItem.SetParamItemStack(itemStack, ButtonItem.Type.Select );
			}
			break;
		// Inventory items cannot be bought here; this type leaves every row empty and the buttons
		// unchanged.
		case ButtonType.PurchaseClose:
			break;
		case ButtonType.PresentClose:
			int isPresent = itemStack.item_id;
			ItemData itemPresent = DataBase.ManagerBase<ItemDataManager, ItemData>.Get(isPresent);
			// The present button object is reused; its label is set here because SelectClose
			// changes the same text to a select label.
			Text txtPresent = eButtonPresent.transform.Find("Text").GetComponent<Text>();
			if (txtPresent != null)
			{
				txtPresent.text = TextDataManager.Change("MSG_COMMON_B_PRESENT");
			}
			switch (itemPresent.category)
			{
				case ItemCategoryId.AVATAR:
					SetTitle(TextDataManager.Change("MSG_COMMON_T_CATEGORY2"));
					break;
				case ItemCategoryId.EMBLEM:
					SetTitle(TextDataManager.Change("MSG_COMMON_T_CATEGORY3"));
					break;
				default:
					SetTitle(TextDataManager.Change("MSG_FRIENDSHIP_T_ITEM"));
					break;
			}
			
			mInputNumber = INIT_INPUT_NUM;
			itemsNum = mItemNum = mItemStack.cnt;
			if (itemPresent.category == ItemCategoryId.AVATAR || itemPresent.category == ItemCategoryId.EMBLEM)
			{
				// 制服、エンブレムは装備を外すことで持ち数に－１しない
				itemsNum = ++mItemNum;
			}
			if(mItemNum >= 0)
			{
				itemsText = TextDataManager.Change("MSG_SHOP_T_ITEMNUM");
			}
			else
			{
				itemsText = string.Empty;
			}
			
			bool is_can_present = false;
			// Presenting is allowed only when other_can_present is positive; the quantity picker
			// then ranges from 1 to the stack size.
			if (itemPresent.other_can_present > 0)
			{
				is_can_present = true;
			}
			if (is_can_present == true)
			{
				SetButtonType(ButtonType.PresentClose);
				mInputNumberMax = mItemStack.cnt;
				SetInputFieldParam(INIT_INPUT_NUM.ToString(), string.Empty);
			}
			else
			{
				SetButtonType(ButtonType.Close);
			}
			message_item = itemPresent.description;
			
			if (eButtonItem != null)
			{
				eButtonItem.InitObjectActive();
				eButtonItem.SetParamItemStack(itemStack, ButtonItem.Type.Select );
			}
			break;
		case ButtonType.SelectClose:
			// Select mirrors Present but checks other_can_trade and uses the present button with a
			// select label.
			int idSelect = itemStack.item_id;
			ItemData itemSelect = DataBase.ManagerBase<ItemDataManager, ItemData>.Get(idSelect);
			Text txtSelect = eButtonPresent.transform.Find("Text").GetComponent<Text>();
			if (txtSelect != null)
			{
				txtSelect.text = TextDataManager.Change("MSG_COMMON_B_SELECT");
			}
			switch (itemSelect.category)
			{
				case ItemCategoryId.AVATAR:
					SetTitle(TextDataManager.Change("MSG_COMMON_T_CATEGORY2"));
					break;
				case ItemCategoryId.EMBLEM:
					SetTitle(TextDataManager.Change("MSG_COMMON_T_CATEGORY3"));
					break;
				default:
					SetTitle(TextDataManager.Change("MSG_COMMON_T_CATEGORY1"));
					break;
			}
			
			mInputNumber = INIT_INPUT_NUM;
			itemsNum = mItemNum = mItemStack.cnt;
			if (itemSelect.category == ItemCategoryId.AVATAR || itemSelect.category == ItemCategoryId.EMBLEM)
			{
				// 制服、エンブレムは装備を外すことで持ち数に－１しない
				itemsNum = ++mItemNum;
			}
			if(mItemNum >= 0)
			{
				itemsText = TextDataManager.Change("MSG_SHOP_T_ITEMNUM");
			}
			else
			{
				itemsText = string.Empty;
			}
			
			bool is_can_selest = false;
			if (itemSelect.other_can_trade > 0)
			{
				is_can_selest = true;
			}
			if (is_can_selest == true)
			{
				SetButtonType(ButtonType.SelectClose);
				mInputNumberMax = mItemStack.cnt;
				SetInputFieldParam(INIT_INPUT_NUM.ToString(), string.Empty);
			}
			else
			{
				SetButtonType(ButtonType.Close);
			}
			message_item = itemSelect.description;
			
			if (eButtonItem != null)
			{
				eButtonItem.InitObjectActive();
				eButtonItem.SetParamItemStack(itemStack, ButtonItem.Type.Select );
			}
			break;
		// Read-only view: only an OK button, centred text and no quantity display.
		case ButtonType.Ok:
			m_messageText = eMessageItemCenterText;
			int item_note_id = itemStack.item_id;
			ItemData item_note = DataBase.ManagerBase<ItemDataManager, ItemData>.Get(item_note_id);
			switch (item_note.category)
			{
				case ItemCategoryId.AVATAR:
					SetTitle(TextDataManager.Change("MSG_ITEM_T_ITEMINFOTITLE_UNIFORM"));
					break;
				case ItemCategoryId.EMBLEM:
					SetTitle(TextDataManager.Change("MSG_ITEM_T_ITEMINFOTITLE_UNIFORMEMBLEM"));
					break;
				default:
					SetTitle(TextDataManager.Change("MSG_ITEM_T_ITEMINFOTITLE_ITEM"));
					break;
			}
			SetButtonType(ButtonType.Ok);
			message_item = item_note.description;
			
			if (eButtonItem != null)
			{
				eButtonItem.InitObjectActive();
				eButtonItem.SetParamItemStack(itemStack, ButtonItem.Type.Select );
			}
						
			eInputField.SetActive(false);
			if(mInput == null)
				mInput = eInputField.GetComponent<InputField>();
			if(mInputNumberText == null)
				mInputNumberText = ((mInput.transform.Find("Text")).gameObject).GetComponent<Text>();
			mInput.enabled = false;
			mInputNumberText.gameObject.SetActive(false);
			break;
		// Same as Ok but with a Close button, so the result is Result.Close.
		case ButtonType.Close:
			m_messageText = eMessageItemCenterText;
			int itemId = itemStack.item_id;
			ItemData itemCloes = DataBase.ManagerBase<ItemDataManager, ItemData>.Get(itemId);
			switch (itemCloes.category)
			{
				case ItemCategoryId.AVATAR:
					SetTitle(TextDataManager.Change("MSG_ITEM_T_ITEMINFOTITLE_UNIFORM"));
					break;
				case ItemCategoryId.EMBLEM:
					SetTitle(TextDataManager.Change("MSG_ITEM_T_ITEMINFOTITLE_UNIFORMEMBLEM"));
					break;
				default:
					SetTitle(TextDataManager.Change("MSG_ITEM_T_ITEMINFOTITLE_ITEM"));
					break;
			}
			SetButtonType(ButtonType.Close);
			message_item = itemCloes.description;
			
			if (eButtonItem != null)
			{
				eButtonItem.InitObjectActive();
				eButtonItem.SetParamItemStack(itemStack, ButtonItem.Type.Select );
			}
						
			eInputField.SetActive(false);
			if(mInput == null)
				mInput = eInputField.GetComponent<InputField>();
			if(mInputNumberText == null)
				mInputNumberText = ((mInput.transform.Find("Text")).gameObject).GetComponent<Text>();
			mInput.enabled = false;
			mInputNumberText.gameObject.SetActive(false);
			break;
        }

        // Reads the arrow lock components and sets their locked state from mInputNumber and
        // mInputNumberMax chosen above.
        ButtonInit();
		if (eButtonItem != null)
		{
			eButtonItem.SetBuyNumLimit(mInputNumber);
		}

		// Numbers are turned into strings here; unused rows still pass "0" or "-1", but their
		// empty labels keep them hidden.
		SetMessage( message_item, consumption, consumptionNum.ToString(), possession, possessionNum.ToString(), afterUse, afterUseNum.ToString(), itemsText, itemsNum.ToString() );
		// The consumption number is always white here; possession and after-use take the flags
		// computed in the case.
		SetMessageColor( false, is_red_pos, is_red_aft );
	}
	#endregion

	#region ショップアイテム
	// ショップアイテムからのダイアログ
	public void SetParameterShopItem( ButtonType type, int id, int iap_id, int limit, string price_str, UserShop user_shop_data )
	{
		string message_item = string.Empty;
		string consumption = string.Empty;
		long consumptionNum = 0;
		string possession = string.Empty;
		long possessionNum = 0;
		string afterUse = string.Empty;
		long afterUseNum = 0;
		string afterUseNumStr = string.Empty;
		bool is_red_aft = false;
		string itemsText = string.Empty;
		long itemsNum = -1;

		// No inventory stack: GetTotalSell and the Sell and Present branches of UpdateText need
		// mItemStack and so are not usable after this call.
		mItemStack = null;
		mShopItemID = id;
		mIapShopItemID = iap_id;
		m_messageText = eMessageItemText;

		if( price_str != null )
			m_iapPrice = price_str;
		else
			m_iapPrice = string.Empty;

		// The countdown icon and panel start hidden and are shown again only for a time-limited
		// in-app offer below.
		if(eButtonItem != null)
		{
			eButtonItem.SetTimeIconActive(false);
		}
		
		if(e_TimeBase != null)
		{
			e_TimeBase.SetActive(false);
		}

		switch (type)
		{
		case ButtonType.UseClose:
			break;
		case ButtonType.SellClose:
			break;
		case ButtonType.PurchaseClose:
			// Must precede ItemCheck and HaveItemStack, which return -1 unless m_buttonType is
			// already PurchaseClose.
			SetButtonType(ButtonType.PurchaseClose);
			// When true the quantity picker is used and cost scales with quantity; when false the
			// picker is hidden and the cost is the single price.
			bool AutoMax = true;
			int costValue = 0;
			if( mShopItemID > 0 ) // アイテムショップ
			{
				ShopItemData ShopItem = DataBase.ManagerBase<ShopItemDataManager,ShopItemData>.Get( id );

				switch( ShopItem.category_type )
				{
				case ShopItemCategoryId.AVATAR_SET:
					SetTitle(TextDataManager.Change("MSG_SHOP_T_BUYTITLE_UNIFORM"));
					break;
				case ShopItemCategoryId.EMBLEM:
					SetTitle(TextDataManager.Change("MSG_SHOP_T_BUYTITLE_EMBLEM"));
					break;
				default:
					SetTitle(TextDataManager.Change("MSG_SHOP_T_BUYTITLE_ITEM"));
					break;
				}

				//info://個数購入を許可する場合はAutoMax自体をfalseにし、かつ SetDisableInputField();をしない
				if( ShopItem.category_type == ShopItemCategoryId.BFB_COIN )
				{
					AutoMax = false;
				}

				// A running sale campaign for this shop id replaces the normal cost with
				// cost_sale_value.
				costValue = ShopItem.cost_value;

				bool isSaleItem = false;
				if (CampaignSchedulesDataManager.IsSaleItemId(ShopItem.id))
				{
					isSaleItem = true;				//info:同ショップID
				}
				if (isSaleItem)
				{
					costValue = ShopItem.cost_sale_value;
				}

				UserData data = (GameStateManager.mUserData.mValue);
				// The cost type picks which balance is shown: club money, the sum of free and paid
				// coins, or medals. Any other value leaves the labels empty so those rows stay
				// hidden.
				switch( ShopItem.cost_type)
				{
				case 1:
					possessionNum = data.game_point;
					consumption = TextDataManager.Change( "MSG_SHOP_T_ITEMINFO_PRICE_CLUBMONEY" );
                    possession = TextDataManager.Change("MSG_SHOP_T_PURCHASE3_CLUBMONEY");
					afterUse = TextDataManager.Change("MSG_SHOP_T_PURCHASE5_CLUBMONEY");
					break;
				case 2:
					possessionNum = data.free_money + data.toll_money;
                    consumption = TextDataManager.Change("MSG_SHOP_T_ITEMINFO_PRICE_BFBCOIN");
                    possession = TextDataManager.Change("MSG_SHOP_T_PURCHASE3_BFBCOIN");
					afterUse = TextDataManager.Change("MSG_SHOP_T_PURCHASE5_BFBCOIN");
					break;
				case 3:
					possessionNum = data.medal;
					consumption = TextDataManager.Change("MSG_MEDAL_T_CHANGERATE");
					possession = TextDataManager.Change("MSG_MEDAL_T_MEDAL_POSSESSIONY");
					afterUse = TextDataManager.Change("MSG_MEDAL_T_CHANGE_AFTER");
					break;
				}
				message_item = ShopItem.description;
				// With no shop description, the first content entry of the item target type whose
				// substituted item exists supplies the description.
				if( string.IsNullOrEmpty( message_item ) && ShopItem.shop_item_contents_list != null )
				{
					for( int i = 0; i < ShopItem.shop_item_contents_list.Count; ++i )
					{
						if( ShopItem.shop_item_contents_list[ i ].target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue )
						{
							int item_id = SubstituteItemDataManager.Substitute( ShopItem.shop_item_contents_list[ i ].target_value, true );
							ItemData target_item = DataBase.ManagerBase<ItemDataManager,ItemData>.Get( item_id );
							if( target_item != null )
							{
								message_item = target_item.description;
								break;
							}
						}
					}
				}
				
				mInputNumber = INIT_INPUT_NUM;
				// Maximum buyable count from stack room. Example: ItemCheck 5 with limit 3 gives
				// 3; ItemCheck 0 or -1 gives 1 so the picker always has one valid value.
				mInputNumberMax = ItemCheck(id);

				if (limit >= 0 && mInputNumberMax > limit)
				{
					mInputNumberMax = limit;
				}

				if (mInputNumberMax <= 0)
				{
					mInputNumberMax = INIT_INPUT_NUM;
				}

				if (mInputNumber > mInputNumberMax)
				{
					mInputNumber = mInputNumberMax;
				}

				if (eButtonItem != null)
				{
					eButtonItem.InitObjectActive();
					eButtonItem.SetParamShopItem( ShopItem, user_shop_data, ButtonItem.Type.Select );
				}
				
				// Smallest held count among the contents, or -1 when none can be computed, in
				// which case the held row is hidden.
				itemsNum = mItemNum = HaveItemStack(id);
				if(mItemNum >= 0)
				{
					itemsText = TextDataManager.Change("MSG_SHOP_T_ITEMNUM");
				}
				else
				{
					itemsText = string.Empty;
				}
				
				if ( AutoMax == true )
				{
					SetInputFieldParam(mInputNumber.ToString(), string.Empty);
					consumptionNum = (long)costValue * mInputNumber;
				}
				else
				{
					// Called after SetButtonType, since SetButtonTypeProcess would otherwise turn
					// the arrows back on.
					SetDisableInputField();
					consumptionNum = (long)costValue;
				}

				// Example: balance 100, cost 30, quantity 4 gives consumption 120 and
				// after-purchase -20, shown in red.
				afterUseNum = possessionNum - consumptionNum;
				if(afterUseNum < 0)
				{
					is_red_aft = true;
				}
				afterUseNumStr = afterUseNum.ToString();
			}
			else // クラブポイント購入処理
			{
				// In-app purchase path: a fixed pack with no quantity choice, showing the pack
				// quantity, the bonus free currency and the store price.
				IapShopItemData item = DataBase.ManagerBase<IapShopItemDataManager,IapShopItemData>.Get(mIapShopItemID);
				AutoMax = false;
				mInputNumber = INIT_INPUT_NUM;

				message_item = item.description;
				SetTitle(TextDataManager.Change("MSG_SHOP_T_BUYTITLE_BFBCOIN"));

				if (eButtonItem != null)
				{
					eButtonItem.InitObjectActive();
					eButtonItem.SetParamIapShopItem( item, ButtonItem.Type.Select );
				}

				// 現在クラブポイントがUIになくなったのでBfbコインのメッセージにしとく。
				consumption = TextDataManager.Change("MSG_CLUBINFO_T_SPOINTS1");
				possession = TextDataManager.Change("MSG_CLUBINFO_T_SPOINTS2");
				afterUse = TextDataManager.Change( "MSG_SHOP_T_ITEMINFO_PRICE" );

				SetDisableInputField();
				
				long iTotalFreeMoney = 0;
				// ショップ追加をチェック
				IapShopItemAdditionsData buy_add = IapShopItemAdditionsDataManager.GetIapShopItemAdditionsData( mIapShopItemID );
				if( buy_add != null)
				{
					foreach ( AwardItem sai in buy_add.shop_addition_items_list )
					{
						if ( sai.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue && sai.target_value == GameConstantDataManager.Get("FREE_MONEY_ITEM_ID").intValue )
						{
							iTotalFreeMoney += sai.cnt;
						}
					}
				}
				consumptionNum = item.quantity;		// 購入後のクラブポイント
										
				possessionNum = iTotalFreeMoney;

				// The after-use row shows the store price text as passed in, not a computed
				// number.
				afterUseNumStr = m_iapPrice; // info:Appleが定義した課金するまで判らない金額
				IapShopItemAdditionsData add = IapShopItemAdditionsDataManager.GetIapShopItemAdditionsData( mIapShopItemID );
				if (add != null)
				{
					TimeSpan timeOfLimitShop = new TimeSpan(0); // 限定終了まで残り時間

					//info:時間を取得
					if (GameStateManager.IsWithinTheTime(add.time_zone_type, add.start_at, add.end_at, out timeOfLimitShop)
						&& timeOfLimitShop.Days < LIMIT_SHOP_ITEM_DAY)
					{
						m_isTimeLimit = true;
						m_endTime = GameStateManager.GetCurrentTime().Add(timeOfLimitShop);
						if(eButtonItem != null)
						{
							eButtonItem.SetTimeIconActive(true);
						}
						
						if(e_TimeBase != null)
						{
							e_TimeBase.SetActive(true);
						}
						// Zero makes updateTimeLimit refresh at once instead of waiting for the
						// next one-second tick.
						m_updateTime = 0.0f;
						updateTimeLimit();
					}
				}
			}
			break;
		case ButtonType.PresentClose:
			break;
		case ButtonType.Close:
			break;
		}
		ButtonInit();
		if (eButtonItem != null)
		{
			eButtonItem.SetBuyNumLimit(mInputNumber);
		}

		// afterUseNumStr stays empty unless the purchase branch set it.
		SetMessage( message_item, consumption, consumptionNum.ToString(), possession, possessionNum.ToString(), afterUse, afterUseNumStr, itemsText, itemsNum.ToString() );
		// Only the after-purchase number can turn red on this path.
		SetMessageColor( false, false, is_red_aft );
	}
	#endregion

	#region ボタン処理関連
	// 左右ボタンの状態更新
	public void ButtonInit()
	{
		if (eButtonLeft != null)
		{
			mLockButtonLeft = eButtonLeft.GetComponent<LockLabelButton>();
		}
		if (eButtonRight != null)
		{
			mLockButtonRight = eButtonRight.GetComponent<LockLabelButton>();
		}

		ButtonUpdate();
	}

	/// <summary>
	/// Locks the minus arrow at quantity 1 or less and the plus arrow at the maximum. Example: max
	/// 1 and quantity 1 locks both.
	/// </summary>
	public void ButtonUpdate()
	{
		if (mInputNumber <= (1))
		{
			if (mLockButtonLeft != null)
			{
				mLockButtonLeft.mLocked = true;
			}
		}
		else
		{
			if (mLockButtonLeft != null)
			{
				mLockButtonLeft.mLocked = false;
			}
		}

		if (mInputNumber >= mInputNumberMax)
		{
			if (mLockButtonRight != null)
			{
				mLockButtonRight.mLocked = true;
			}
		}
		else
		{
			if (mLockButtonRight != null)
			{
				mLockButtonRight.mLocked = false;
			}
		}
	}
	#endregion

	#region ダイアログ表示状態更新
	/// <summary>
	/// Quantity every picker starts at and falls back to when input is empty, invalid or not
	/// positive.
	/// </summary>
	private static readonly int INIT_INPUT_NUM = 1;
	/// <summary>
	/// Stores the layout first because the back-button handler, the arrow labels and UpdateText all
	/// read m_buttonType later.
	/// </summary>
	public void SetButtonType(ButtonType type)
	{
		m_buttonType = type;
		UpdateButtonType();
	}

	/// <summary>
	/// Hides the quantity input and both arrows; callers run it after SetButtonType so the layout
	/// does not show them again.
	/// </summary>
	public void SetDisableInputField()
	{
		eInputField.SetActive(false);
		eButtonRight.SetActive(false);
		eButtonLeft.SetActive(false);
	}

	private void UpdateButtonType()
	{
		ButtonType type = m_buttonType;
		SetButtonTypeProcess(type);
	}

    /// <summary>
    /// Hides every action button, both arrows and the input field, then shows the set belonging to
    /// the type, so each call fully replaces the previous layout.
    /// </summary>
    private void SetButtonTypeProcess(ButtonType type)
    {
		if(eButtonClose != null)
		{
			GameStateManager.DeactivateChildren(eButtonClose.gameObject, false);
			eButtonClose.gameObject.SetActive(false);
		}

		if(eButtonUse != null)
		{
			GameStateManager.DeactivateChildren(eButtonUse.gameObject, false);
			eButtonUse.gameObject.SetActive(false);
		}

		if(eButtonSell != null)
		{
			GameStateManager.DeactivateChildren(eButtonSell.gameObject, false);
			eButtonSell.gameObject.SetActive(false);
		}

		if(eButtonPurchase != null)
		{
			GameStateManager.DeactivateChildren(eButtonPurchase.gameObject, false);
			eButtonPurchase.gameObject.SetActive(false);
		}

		if(eButtonPresent != null)
		{
			GameStateManager.DeactivateChildren(eButtonPresent.gameObject, false);
			eButtonPresent.gameObject.SetActive(false);
		}

		if(eButtonOk != null)
		{
			GameStateManager.DeactivateChildren(eButtonOk.gameObject, false);
			eButtonOk.gameObject.SetActive(false);
		}

		if(eButtonLeft != null)
		{
			GameStateManager.DeactivateChildren(eButtonLeft.gameObject, false);
			eButtonLeft.gameObject.SetActive(false);
		}

		if(eButtonRight != null)
		{
			GameStateManager.DeactivateChildren(eButtonRight.gameObject, false);
			eButtonRight.gameObject.SetActive(false);
		}

		// The input field object itself stays inactive even in picker layouts below; only its
		// children are reactivated, and SetInputFieldParam activates the object.
		if(eInputField != null)
		{
			GameStateManager.DeactivateChildren(eInputField.gameObject, false);
			eInputField.gameObject.SetActive(false);
		}

		switch (type)
		{
			// SystemNotSet and unknown values leave everything hidden.
			case ButtonType.SystemNotSet:
				break;
			// 使う、閉じるボタン配置
			case ButtonType.UseClose:
				if (eButtonUse != null)
				{
					GameStateManager.DeactivateChildren(GetButton(Result.Use).gameObject, true);
					GetButton(Result.Use).gameObject.SetActive(true);
				}
				if(eButtonClose != null)
				{
					GameStateManager.DeactivateChildren(GetButton(Result.Close).gameObject, true);
					GetButton(Result.Close).gameObject.SetActive(true);
				}
				break;
			case ButtonType.SellClose:
				if (eButtonSell != null)
				{
					GameStateManager.DeactivateChildren(GetButton(Result.Sell).gameObject, true);
					GetButton(Result.Sell).gameObject.SetActive(true);
				}
				if(eButtonClose != null)
				{
					GameStateManager.DeactivateChildren(GetButton(Result.Close).gameObject, true);
					GetButton(Result.Close).gameObject.SetActive(true);
				}

				if(eButtonLeft != null)
				{
					GameStateManager.DeactivateChildren(eButtonLeft.gameObject, true);
					eButtonLeft.gameObject.SetActive(true);
				}

				if(eButtonRight != null)
				{
					GameStateManager.DeactivateChildren(eButtonRight.gameObject, true);
					eButtonRight.gameObject.SetActive(true);
				}

				if(eInputField != null)
				{
					GameStateManager.DeactivateChildren(eInputField.gameObject, true);
				}				
				break;
			case ButtonType.PurchaseClose:
				if (eButtonPurchase != null)
				{
					GameStateManager.DeactivateChildren(GetButton(Result.Purchase).gameObject, true);
					GetButton(Result.Purchase).gameObject.SetActive(true);
				}

				if(eButtonClose != null)
				{
					GameStateManager.DeactivateChildren(GetButton(Result.Close).gameObject, true);
					GetButton(Result.Close).gameObject.SetActive(true);
				}

				if(eButtonLeft != null)
				{
					GameStateManager.DeactivateChildren(eButtonLeft.gameObject, true);
					eButtonLeft.gameObject.SetActive(true);
				}

				if(eButtonRight != null)
				{
					GameStateManager.DeactivateChildren(eButtonRight.gameObject, true);
					eButtonRight.gameObject.SetActive(true);
				}

				if(eInputField != null)
				{
					GameStateManager.DeactivateChildren(eInputField.gameObject, true);
				}
				break;
			case ButtonType.PresentClose:
				if (eButtonPresent != null)
				{
					GameStateManager.DeactivateChildren(GetButton(Result.Present).gameObject, true);
					GetButton(Result.Present).gameObject.SetActive(true);
				}

				if(eButtonClose != null)
				{
					GameStateManager.DeactivateChildren(GetButton(Result.Close).gameObject, true);
					GetButton(Result.Close).gameObject.SetActive(true);
				}
				
				if(eButtonLeft != null)
				{
					GameStateManager.DeactivateChildren(eButtonLeft.gameObject, true);
					eButtonLeft.gameObject.SetActive(true);
				}
				
				if(eButtonRight != null)
				{
					GameStateManager.DeactivateChildren(eButtonRight.gameObject, true);
					eButtonRight.gameObject.SetActive(true);
				}
				
				if(eInputField != null)
				{
					GameStateManager.DeactivateChildren(eInputField.gameObject, true);
				}
				break;
			// Select has no button of its own and reuses the present button, relabelled in
			// SetParameterUserItem.
			case ButtonType.SelectClose:
				if (eButtonPresent != null)
				{
					GameStateManager.DeactivateChildren(GetButton(Result.Present).gameObject, true);
					GetButton(Result.Present).gameObject.SetActive(true);
				}

				if(eButtonClose != null)
				{
					GameStateManager.DeactivateChildren(GetButton(Result.Close).gameObject, true);
					GetButton(Result.Close).gameObject.SetActive(true);
				}
				
				if(eButtonLeft != null)
				{
					GameStateManager.DeactivateChildren(eButtonLeft.gameObject, true);
					eButtonLeft.gameObject.SetActive(true);
				}
				
				if(eButtonRight != null)
				{
					GameStateManager.DeactivateChildren(eButtonRight.gameObject, true);
					eButtonRight.gameObject.SetActive(true);
				}
				
				if(eInputField != null)
				{
					GameStateManager.DeactivateChildren(eInputField.gameObject, true);
				}
				break;
			case ButtonType.Ok:
				if (eButtonOk != null)
				{
					GameStateManager.DeactivateChildren(GetButton(Result.Ok).gameObject, true);
					GetButton(Result.Ok).gameObject.SetActive(true);
				}
				break;
			case ButtonType.Close:
				if (eButtonClose != null)
				{
					GameStateManager.DeactivateChildren(GetButton(Result.Close).gameObject, true);
					GetButton(Result.Close).gameObject.SetActive(true);
				}
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Maps a Result to its button object; Select and Kind have none and throw.
	/// </summary>
	private GameObject GetButton(Result idnt)
	{
		switch (idnt)
		{
		case Result.Use:
			return eButtonUse;
		case Result.Sell:
			return eButtonSell;
		case Result.Purchase:
			return eButtonPurchase;
		case Result.Present:
			return eButtonPresent;
		case Result.Ok:
			return eButtonOk;
		case Result.Close:
			return eButtonClose;
		default:
			throw new Exception("wrong button idnt=" + idnt);
		}
	}
	#endregion

	#region ダイアログリザルト
	/// <summary>
	/// Records the outcome and moves to Out, so the next Update calls Finish with it.
	/// </summary>
	private void SetResult(int result)
	{		
		mResult = result;
		state = Status.Out;
	}
	
	public void OnButtonClickUse()
	{
		if(state != Status.Normal)
		{
			return;
		}
        Sound.PlayDecideSE();
		SetResult((int)Result.Use);
	}

	public void OnButtonClickSell()
	{
		if(state != Status.Normal)
		{
			return;
		}
        Sound.PlayDecideSE();
		SetResult((int)Result.Sell);
	}

	public void OnButtonClickPurchase()
	{
		if(state != Status.Normal)
		{
			return;
		}
        Sound.PlayDecideSE();

		// In the item shop, a quantity above the allowed maximum closes the dialog with Close and
		// opens an over-limit notice instead of buying.
		if(mShopItemID > 0)
		{
			if (mInputNumberMax < mInputNumber)
			{
				SetResult((int)Result.Close);
				string str = "MSG_SHOP_D_ITEMOVER";
				DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change(str), BaseDialog.ButtonType.Ok, delegate( Dialog dialog, int result ) { }, true);
			}
			else
			{
				SetResult((int)Result.Purchase);
			}
		}
		else
		{
			SetResult((int)Result.Purchase);
		}
	}

	/// <summary>
	/// Unlike the other handlers, no decide sound is played here.
	/// </summary>
	public void OnButtonClickPresent()
	{
		if(state != Status.Normal)
		{
			return;
		}

		SetResult( (int) Result.Present );
	}

	public void OnButtonClickOk()
	{
		if(state != Status.Normal)
		{
			return;
		}
        Sound.PlayDecideSE();
		SetResult( (int) Result.Ok );
	}

	public void OnButtonClickClose()
	{
		if(state != Status.Normal)
		{
			return;
		}
        Sound.PlayCancelSE();
		SetResult((int)Result.Close);
	}

	/// <summary>
	/// Lowers the quantity by one with a floor of 1, then updates both the label and the input text
	/// before recomputing rows.
	/// </summary>
	public void OnButtonClickLeft()
	{
		if(state != Status.Normal)
		{
			return;
		}
        Sound.PlayDecideSE();
		--mInputNumber;
		if (mInputNumber <= 0)
		{
			mInputNumber = INIT_INPUT_NUM;
		}
		if(mInput == null)
			mInput = eInputField.GetComponent<InputField>();
		if(mInputNumberText == null)
			mInputNumberText = ((mInput.transform.Find("Text")).gameObject).GetComponent<Text>();

		// Present and Select use a selection-count template; all other layouts show a
		// purchase-count template.
		switch (m_buttonType)
		{
			case ButtonType.PresentClose:
			case ButtonType.SelectClose:
				mInputNumberText.text = StringUtility.Format(TextDataManager.Change("MSG_FRIENDSHIP_T_NUMSELECT"), mInputNumber.ToString());
				break;
			default:
				mInputNumberText.text = StringUtility.Format(TextDataManager.Change("MSG_SHOP_T_BUYNUM"), mInputNumber.ToString());
				break;
		}
		mInput.text = mInputNumber.ToString();
		UpdateText();
	}

	/// <summary>
	/// Raises the quantity by one up to mInputNumberMax. Example: max 3 and quantity 3 stays 3.
	/// </summary>
	public void OnButtonClickRight()
	{
		if(state != Status.Normal)
		{
			return;
		}
        Sound.PlayDecideSE();
		++mInputNumber;
		if (mInputNumber > mInputNumberMax)
		{
			mInputNumber = mInputNumberMax;
		}
		if(mInput == null)
			mInput = eInputField.GetComponent<InputField>();
		if(mInputNumberText == null)
			mInputNumberText = ((mInput.transform.Find("Text")).gameObject).GetComponent<Text>();

		switch (m_buttonType)
		{
			case ButtonType.PresentClose:
			case ButtonType.SelectClose:
				mInputNumberText.text = StringUtility.Format(TextDataManager.Change("MSG_FRIENDSHIP_T_NUMSELECT"), mInputNumber.ToString());
				break;
			default:
				mInputNumberText.text = StringUtility.Format(TextDataManager.Change("MSG_SHOP_T_BUYNUM"), mInputNumber.ToString());
				break;
		}
		mInput.text = mInputNumber.ToString();
		UpdateText();
	}

	/// <summary>
	/// Shows the input field with the given text and placeholder and loads mInputNumber from that
	/// text. Example: "abc" or "0" both leave the quantity at 1.
	/// </summary>
	public void SetInputFieldParam(string defaultParam, string placeHolder)
	{
		eInputField.SetActive(true);
		InputField text = eInputField.GetComponent<InputField>();
		text.text = defaultParam;
		Text place = ((text.transform.Find("Placeholder")).gameObject).GetComponent<Text>();
		place.text = placeHolder;
		if (!int.TryParse(defaultParam, out mInputNumber))
		{
			mInputNumber = INIT_INPUT_NUM;
		}
		if (mInputNumber <= 0)
		{
			mInputNumber = INIT_INPUT_NUM;
		}
	}

	/// <summary>
	/// Returns the raw text from the input field, which may differ from mInputNumber until
	/// InputEndEdit runs.
	/// </summary>
	public string GetInputText()
	{
		InputField input = eInputField.GetComponent<InputField>();
		return input.text;
	}

	/// <summary>
	/// Quantity chosen by the player, kept within 1..mInputNumberMax by the click and edit
	/// handlers.
	/// </summary>
	public int GetInputValue()
	{
		return mInputNumber;
	}

	public void InputValueChange()
	{
	}

	/// <summary>
	/// Total sale value for the chosen quantity, computed in long. Needs mItemStack, so only valid
	/// after SetParameterUserItem.
	/// </summary>
	public long GetTotalSell()
	{
		int item_id = mItemStack.item_id;
		ItemData item = DataBase.ManagerBase<ItemDataManager, ItemData>.Get(item_id);
		return (long)item.sell_price * (long)mInputNumber;
	}

	/// <summary>
	/// Total price for the chosen quantity, using the sale price during a campaign; the in-app path
	/// uses item.price. The product is computed in int.
	/// </summary>
	public int GetTotalPurchase()
	{
		int price = 0;
		if( mShopItemID > 0 ) // アイテムショップ
		{
			ShopItemData ShopItem = DataBase.ManagerBase<ShopItemDataManager,ShopItemData>.Get( mShopItemID );
			price = ShopItem.cost_value;

			bool isSaleItem = false;
			if (CampaignSchedulesDataManager.IsSaleItemId(ShopItem.id))
			{
				isSaleItem = true;				//info:同ショップID
			}
			if (isSaleItem)
			{
				price = ShopItem.cost_sale_value;
			}
		}
		else // クラブポイント購入処理
		{
			IapShopItemData item = DataBase.ManagerBase<IapShopItemDataManager,IapShopItemData>.Get(mIapShopItemID);
			price = item.price;
		}

		return price * mInputNumber;
	}

	/// <summary>
	/// Pack quantity of the in-app entry selected by mIapShopItemID.
	/// </summary>
	public int GetQuantity()
	{
		int quantity = 0; // 増える数
		IapShopItemData item = DataBase.ManagerBase<IapShopItemDataManager,IapShopItemData>.Get(mIapShopItemID);
		quantity = item.quantity;
		return quantity;
	}

	/// <summary>
	/// Returns the shop item's numeric cost_type for the item shop, or CostType.Tier for the in-app
	/// purchase path.
	/// </summary>
	public int GetPurchaseType()
	{
		int costType = (int)CostType.ClubMoney;
		if( mShopItemID > 0 ) // アイテムショップ
		{
			ShopItemData ShopItem = DataBase.ManagerBase<ShopItemDataManager,ShopItemData>.Get( mShopItemID );
			costType = ShopItem.cost_type;
		}
		else // クラブポイント購入処理
		{
			costType = (int)CostType.Tier;
		}
		return costType;
	}

	/// <summary>
	/// Name from whichever data table the dialog was opened with, chosen by mShopItemID.
	/// </summary>
	public string GetShopItemName()
	{
		string name =string.Empty;
		if( mShopItemID > 0 ) // アイテムショップ
		{
			ShopItemData ShopItem = DataBase.ManagerBase<ShopItemDataManager,ShopItemData>.Get( mShopItemID );
			name = ShopItem.name;
		}
		else // クラブポイント購入処理
		{
			IapShopItemData item = DataBase.ManagerBase<IapShopItemDataManager,IapShopItemData>.Get( mIapShopItemID );
			name = item.name;
		}
		return name;
	}

	/// <summary>
	/// Runs when editing ends: copies the typed text to the number label, clamps the value with
	/// InputLimitText and refreshes rows and arrow locks.
	/// </summary>
	public void InputEndEdit()
	{
		InputField text = eInputField.GetComponent<InputField>();
		if(mInput == null)
			mInput = eInputField.GetComponent<InputField>();
		if(mInputNumberText == null)
			mInputNumberText = ((mInput.transform.Find("Text")).gameObject).GetComponent<Text>();
		if(text.text != mInputNumberText.text)
		{
			mInputNumberText.text = mInput.text;
		}
		// 購入上限の値を超えないように
		InputLimitText();
		UpdateText();
	}

	/// <summary>
	/// Recomputes the rows after the quantity changes, using the same formulas as the setup
	/// methods, then refreshes arrow locks and the item button's count limit. Layouts other than
	/// Sell, Purchase and Present only get the lock refresh.
	/// </summary>
	private void UpdateText()
	{
		switch( m_buttonType )
		{
		case ButtonType.SellClose:
		{
			// Nothing is redrawn without an inventory stack or when the item cannot be sold.
			if(mItemStack != null)
			{
				string message_item = string.Empty;
				string consumption = string.Empty;
				long consumptionNum = 0;
				string possession = string.Empty;
				long possessionNum = 0;
				string afterUse = string.Empty;
				long afterUseNum = 0;
				bool is_red_aft = false;
				string itemsText = string.Empty;
				long itemsNum = -1;

				int item_id = mItemStack.item_id;
				ItemData item = DataBase.ManagerBase<ItemDataManager,ItemData>.Get(item_id);
				bool is_can_sell = false;
				if(item.can_sell > 0)
				{
					is_can_sell = true;
				}
				if(is_can_sell == true)
				{
					message_item = item.description;
					
					UserData data = (GameStateManager.mUserData.mValue);
					long GamePointMax = GameConstantDataManager.Get("MAX_GAME_POINT").longValue; // 残金の上限
					long game_point = data.game_point + item.sell_price * mInputNumber;
					if(game_point > GamePointMax)
					{
						game_point = GamePointMax; // 残金＋査定後の金額の方が多かったら下限まで
					}
					
					consumption = TextDataManager.Change("MSG_ITEM_T_SELL1");
					consumptionNum = (long)item.sell_price * (long)mInputNumber;
					possession = TextDataManager.Change("MSG_ITEM_T_SELL3");
					possessionNum = data.game_point;
					afterUse = TextDataManager.Change("MSG_ITEM_T_SELL5");
					afterUseNum = game_point;
					if(afterUseNum < 0)
					{
						is_red_aft = true;
					}
					
					// Uses the stored mItemNum, which already includes the +1 for avatar and
					// emblem items from setup.
					itemsNum = mItemNum;
					if(mItemNum >= 0)
					{
						itemsText = TextDataManager.Change("MSG_SHOP_T_ITEMNUM");
					}
					else
					{
						itemsText = string.Empty;
					}
					
					SetMessage( message_item, consumption, consumptionNum.ToString(), possession, possessionNum.ToString(), afterUse, afterUseNum.ToString(), itemsText, itemsNum.ToString() );
					SetMessageColor( false, false, is_red_aft );
				}
			}
			break;
		}
		case ButtonType.PurchaseClose:
		{
			string message_item = string.Empty;
			string consumption = string.Empty;
			long consumptionNum = 0;
			string consumptionNumStr = string.Empty;
			string possession = string.Empty;
			long possessionNum = 0;
			string afterUse = string.Empty;
			long afterUseNum = 0;
			bool is_red_aft = false;
			string itemsText = string.Empty;
			long itemsNum = -1;

			//info://クラブ管理_クラブ資金部分実装処理5_購入時の処理２
			bool AutoMax = true;
			int costValue = 0;

			if( mShopItemID > 0 ) // アイテムショップ
			{
				ShopItemData ShopItem = DataBase.ManagerBase<ShopItemDataManager,ShopItemData>.Get( mShopItemID );

				costValue = ShopItem.cost_value;

				bool isSaleItem = false;
				if (CampaignSchedulesDataManager.IsSaleItemId(ShopItem.id))
				{
					isSaleItem = true;				//info:同ショップID
				}
				if (isSaleItem)
				{
					costValue = ShopItem.cost_sale_value;
				}

				UserData data = (GameStateManager.mUserData.mValue);
				switch( ShopItem.cost_type)
				{
				case 1:
					possessionNum = data.game_point;
					consumption = TextDataManager.Change( "MSG_SHOP_T_ITEMINFO_PRICE_CLUBMONEY" );
					possession = TextDataManager.Change("MSG_SHOP_T_PURCHASE3_CLUBMONEY");
					afterUse = TextDataManager.Change("MSG_SHOP_T_PURCHASE5_CLUBMONEY");
					break;
				case 2:
					possessionNum = data.free_money + data.toll_money;
					consumption = TextDataManager.Change("MSG_SHOP_T_ITEMINFO_PRICE_BFBCOIN");
					possession = TextDataManager.Change("MSG_SHOP_T_PURCHASE3_BFBCOIN");
					afterUse = TextDataManager.Change("MSG_SHOP_T_PURCHASE5_BFBCOIN");
					break;
				case 3:
					possessionNum = data.medal;
					consumption = TextDataManager.Change("MSG_MEDAL_T_CHANGERATE");
					possession = TextDataManager.Change("MSG_ITEM_T_SELL3");
					afterUse = TextDataManager.Change("MSG_ITEM_T_SELL5");
					break;
				}
				message_item = ShopItem.description;
				if( string.IsNullOrEmpty( message_item ) && ShopItem.shop_item_contents_list != null )
				{
					for( int i = 0; i < ShopItem.shop_item_contents_list.Count; ++i )
					{
						if( ShopItem.shop_item_contents_list[ i ].target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue )
						{
							int item_id = SubstituteItemDataManager.Substitute( ShopItem.shop_item_contents_list[ i ].target_value, true );
							ItemData target_item = DataBase.ManagerBase<ItemDataManager,ItemData>.Get( item_id );
							if( target_item != null )
							{
								message_item = target_item.description;
								break;
							}
						}
					}
				}
				
				// AutoMax is never cleared on this branch, so the cost here always scales with
				// quantity.
				if ( AutoMax == true )
				{
					consumptionNum = (long)costValue * mInputNumber;
				}
				else
				{
					consumptionNum = costValue;
				}
				consumptionNumStr = consumptionNum.ToString();
			}
			else // クラブポイント購入処理
			{
				// In-app path: every row label is left empty, so SetMessage hides the value rows,
				// and the price text only replaces the consumption number.
				AutoMax = false;

				consumptionNum = 0;
				consumptionNumStr = m_iapPrice;
				possession = string.Empty;
				afterUse = string.Empty;
			}
			
			afterUseNum = possessionNum - consumptionNum;
			if(afterUseNum < 0)
			{
				is_red_aft = true;
			}
			itemsNum = mItemNum;
			if(mItemNum >= 0)
			{
				itemsText = TextDataManager.Change("MSG_SHOP_T_ITEMNUM");
			}
			else
			{
				itemsText = string.Empty;
			}
			
			SetMessage( message_item, consumption, consumptionNumStr, possession, possessionNum.ToString(), afterUse, afterUseNum.ToString(), itemsText, itemsNum.ToString() );
			SetMessageColor( false, false, is_red_aft );
			break;
		}
		case ButtonType.PresentClose:
		{
			string message_item = string.Empty;
			string consumption = string.Empty;
			long consumptionNum = 0;
			string possession = string.Empty;
			long possessionNum = 0;
			string afterUse = string.Empty;
			long afterUseNum = 0;
			bool is_red_aft = false;
			string itemsText = string.Empty;
			long itemsNum = -1;
			
			itemsNum = mItemNum;
			if(mItemNum >= 0)
			{
				itemsText = TextDataManager.Change("MSG_SHOP_T_ITEMNUM");
			}
			else
			{
				itemsText = string.Empty;
			}
			
			// Reads mItemStack without a check, so this branch expects the dialog to have been
			// opened with SetParameterUserItem.
			int item_id = mItemStack.item_id;
			ItemData item = DataBase.ManagerBase<ItemDataManager,ItemData>.Get(item_id);
			message_item = item.description;
			
			SetMessage( message_item, consumption, consumptionNum.ToString(), possession, possessionNum.ToString(), afterUse, afterUseNum.ToString(), itemsText, itemsNum.ToString() );
			SetMessageColor( false, false, is_red_aft );
			break;
		}
		}
		ButtonUpdate();
		if (eButtonItem != null)
		{
			eButtonItem.SetBuyNumLimit(mInputNumber);
		}
	}

	/// <summary>
	/// Highest count of this shop entry that still fits within each content item's max_stack, as
	/// the minimum over contents with integer division. Example: max_stack 99, held 90, cnt 5 gives
	/// 9/5 = 1; not held gives 99/5 = 19. Returns -1 outside PurchaseClose or when no content item
	/// exists.
	/// </summary>
	private int ItemCheck(int id)
	{
		int count = -1;
		if (m_buttonType == ButtonType.PurchaseClose)
		{
			ShopItemData ShopItem = DataBase.ManagerBase< ShopItemDataManager, ShopItemData >.Get(id);
			foreach (AwardItem sic in ShopItem.shop_item_contents_list)
			{
				int itemId = SubstituteItemDataManager.Substitute(sic.target_value, true);
				int haveNum = GameStateManager.HaveItemStack(itemId);
				ItemData item = DataBase.ManagerBase< ItemDataManager, ItemData >.Get(itemId);
				if (item != null)
				{
					if (haveNum > 0)
					{
						if (count == -1)
						{
							// The first limit is clamped to 0 when the player already holds more
							// than max_stack.
							count = (item.max_stack - haveNum) / sic.cnt;
							if (count < 0)
							{
								count = 0;
							}
						}
						else if (count > (item.max_stack - haveNum) / sic.cnt)
						{
							count = (item.max_stack - haveNum) / sic.cnt;
						}
						
					}
					else if (count == -1)
					{
						count = item.max_stack / sic.cnt;
					}
					else if (count > item.max_stack / sic.cnt)
					{
						count = item.max_stack / sic.cnt;
					}
				}
			}
		}
		
		return count;
	}
	
	/// <summary>
	/// Smallest held count across the entry's contents. Example: held 3 and 7 gives 3; any content
	/// not held gives 0 at once. Returns -1 outside PurchaseClose or with an empty list.
	/// </summary>
	private int HaveItemStack(int id)
	{
		int count = -1;
		if (m_buttonType == ButtonType.PurchaseClose)
		{
			ShopItemData ShopItem = DataBase.ManagerBase< ShopItemDataManager, ShopItemData >.Get(id);
			foreach (AwardItem sic in ShopItem.shop_item_contents_list)
			{
				int itemId = SubstituteItemDataManager.Substitute(sic.target_value, true);
				int haveNum = GameStateManager.HaveItemStack(itemId);
				if (haveNum > 0)
				{
					if (count == -1)
					{
						count = haveNum;
					}
					else if (count > haveNum)
					{
						count = haveNum;
					}
				}
				else
				{
					count = 0;
					break;
				}
			}
		}
		
		return count;
	}
	
	/// <summary>
	/// Parses the typed text into mInputNumber and clamps it. Example with max 5: "12" becomes 5,
	/// "-3" becomes 1, "x" becomes 1. Invalid, over-max and non-positive values are also written
	/// back to the input text.
	/// </summary>
	public void InputLimitText()
	{
		if(mInput == null)
			mInput = eInputField.GetComponent<InputField>();
		if (!int.TryParse(mInput.text, out mInputNumber))
		{
			mInputNumber = INIT_INPUT_NUM;
			mInput.text = mInputNumber.ToString();
		}
		if(mInputNumberText == null)
			mInputNumberText = ((mInput.transform.Find("Text")).gameObject).GetComponent<Text>();
		// The upper bound is applied before the lower one, so a result of at least 1 is kept even
		// when mInputNumberMax is 0 or less.
		if (mInputNumber > mInputNumberMax) // 購入上限ボタンの場合の制限
		{
			mInputNumber = mInputNumberMax;
			mInputNumberText.text = mInputNumber.ToString();
			mInput.text = mInputNumber.ToString();
		}
		if (mInputNumber <= 0)
		{
			mInputNumber = INIT_INPUT_NUM;
			mInputNumberText.text = mInputNumber.ToString();
			mInput.text = mInputNumber.ToString();
		}
	}

	// 期間限定の残り時間更新
	private void updateTimeLimit()
	{
		if(m_isTimeLimit)
		{
			m_updateTime -= Time.unscaledDeltaTime;
			if(m_updateTime > 0.0f)
			{
				return;
			}
			m_updateTime = UPDATE_TIME;
			DateTime now = GameStateManager.GetCurrentTime();
			// Remaining time is recomputed from the stored end time and the game's current time,
			// not counted down locally, so it stays correct across skipped frames.
			TimeSpan remain = m_endTime - now;
			if(e_RemainTime != null)
			{
				e_RemainTime.SetType(RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.HOUR_1);
				e_RemainTime.SetTimer(remain, true);
			}
		}
	}
	#endregion

	#region メンバ
	public Text eUseText;
	public Text eSellText;
	public Text ePurchaseText;
	public Text eOkText;

	public GameObject eButtonLeft;
	private LockLabelButton mLockButtonLeft;
	public Text eButtonLeftText;
	public GameObject eButtonRight;
	private LockLabelButton mLockButtonRight;
	public Text eButtonRightText;
	public GameObject eInputField;

	public Text eMessageItemText;
	public Text eMessageItemCenterText;
	/// <summary>
	/// Points at eMessageItemText or eMessageItemCenterText, chosen per layout in the setup
	/// methods; SetMessage writes through it.
	/// </summary>
	private Text m_messageText; // 共通

	public Text eTextConsumption;
	public Text eTextConsumptionNumber;
	public GameObject eBaseConsumption;

	public Text eTextPossession;
	public Text eTextPossessionNumber;
	public GameObject eBasePossession;

	public Text eTextAfterUse;
	public Text eTextAfterUseNumber;
	public GameObject eBaseAfterUse;

	public Text eTextItems;
	public Text eTextItemsNumber;
	public GameObject eBaseItems;

	public ButtonItem eButtonItem;
	
	private ItemStack mItemStack;
	private int mShopItemID;
	private int mIapShopItemID;
	private InputField mInput;
	private Text mInputNumberText;
	/// <summary>
	/// Chooses the back-button behaviour in Update: true runs the dismiss or OK action for the
	/// current layout.
	/// </summary>
	[HideInInspector]public bool mIsDialog = false;
	private int mInputNumber = INIT_INPUT_NUM;
	private int mInputNumberMax = INIT_INPUT_NUM;
	private string m_iapPrice = string.Empty;
	/// <summary>
	/// Held count shown in the items row; -1 means unknown and hides the row.
	/// </summary>
	private long mItemNum = -1;
	
	private ButtonType m_buttonType = ButtonType.SystemNotSet;
	/// <summary>
	/// Stays Kind until a click calls SetResult.
	/// </summary>
	private int mResult = (int)Result.Kind;
	#endregion
}
