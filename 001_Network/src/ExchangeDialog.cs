/*
 * Runs a modal dialog that exchanges medals for a prize, either a footballer or an item. The user
 * picks a quantity with minus/plus buttons or an input field, and the dialog shows the cost, the
 * medals held, the balance after exchange and how many of the item are owned. The caller first
 * invokes SetParameterExchangeItem, which computes the quantity ceiling mInputNumberMax, shows the
 * buttons through SetButtonType and fills the labels through SetMessage. The button and input
 * handlers then change mInputNumber and call UpdateText, which recomputes the figures and the
 * button locks from that shared state. Update runs a small In/Normal/Out state machine, and a
 * Change or Close button press moves it to Out, where the chosen Result is passed to Finish.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


public class ExchangeDialog : Dialog {

// インスペクタ参照用.

	public enum ButtonType {
		/// <summary>
		/// Chooses which buttons SetButtonTypeProcess shows: ChangeClose shows exchange, close,
		/// minus and plus; Close shows only close; SystemNotSet and Kind fall through and leave
		/// everything hidden.
		/// </summary>
		SystemNotSet = -1 ,	//システム内部で利用する設定
		ChangeClose,		//交換閉じる	
		Close,				//閉じる

		Kind
	}

	private enum Status {
		/// <summary>
		/// Start sets In, the next Update moves to Normal, and SetResult moves to Out, where Update
		/// calls Finish on every frame the state stays Out.
		/// </summary>
		None = 0,
		In,
		Normal,
		Out,
	}

	public enum Result {
		Change = 0,
		Close,

		Kind
	}

	public GameObject eButtonChange;
	public LockLabelButton eLockButtonChange;

	public GameObject eButtonClose;

	public GameObject eButtonLeft;
	private LockLabelButton mLockButtonLeft;
	public Text eButtonLeftText;

	public GameObject eButtonRight;
	private LockLabelButton mLockButtonRight;
	public Text eButtonRightText;

	public GameObject eInputField;

	public Text eMessageItemText;
	public Text eTextTitle;
	public Text eTextConsumption;
	public Text eTextConsumptionNumber;
	public Text eTextPossession;
	public Text eTextPossessionNumber;
	public Text eTextAfterUse;
	public Text eTextAfterUseNumber;
	public Text eTextItems;
	public Text eTextItemsNumber;

	public Text eTextButton; //お伺い立てるボタンのテキスト

	// ボタン部アイテム表示用.
	public GameObject eBaseItems;
	public ButtonItem eButtonItem;

	////////////////////////////////
	//交換用パラメータ
	private ExchangeMedalData mExchangeMedalData;
	/// <summary>
	/// Fallback quantity used whenever a parsed or stepped value drops to zero or below.
	/// </summary>
	private static readonly int INIT_INPUT_NUM = 1;//入力値の初期値
	/// <summary>
	/// Quantity currently chosen; the minus/plus handlers and InputLimitText keep it within
	/// 1..mInputNumberMax.
	/// </summary>
	private int mInputNumber = INIT_INPUT_NUM;
	/// <summary>
	/// Upper bound set by SetParameterExchangeItem from stack room, affordable medals and the
	/// remaining exchange limit, then clamped to 1..999.
	/// </summary>
	private int mInputNumberMax = INIT_INPUT_NUM;
	/// <summary>
	/// Exchanges already done; added to mInputNumber when the preview button shows a running count.
	/// </summary>
	private int mNowExchangeCount;
	private InputField mInput;
	private Text mInputNumberText;

	//プレイヤー表示用
	public GameObject ePosition;
	public GameObject eRareStar;
	public GameObject eSpecialityIcon;
	public Text eName;
	public GameObject	eFlag;
	public Text eLv;
	public Text eLimit;
	public Text eTotalNum;
	////////////////////////////////

	// 時間表示用
	public GameObject e_TimeBase;
	public RemainingTime e_RemainTime;
	/// <summary>
	/// Owned stack of the prize item; once set, only a smaller stack replaces it, and -1 keeps the
	/// owned-count row blank.
	/// </summary>
	private long mItemNum = -1;//0未満は数を表示しない

	private bool m_isTimeLimit = false;
	private DateTime m_endTime = new DateTime();
	/// <summary>
	/// Seconds left before updateTimeLimit refreshes the countdown again; it is reset to
	/// UPDATE_TIME after each refresh.
	/// </summary>
	private float m_updateTime = 0;
	readonly private float UPDATE_TIME = 1.0f;
	////////////////////////////////
	private Status state;
	private ButtonType buttonType = ButtonType.SystemNotSet;

	/// <summary>
	/// Starts as Kind, which is neither Change nor Close, until SetResult stores the pressed
	/// button.
	/// </summary>
	private int mResult = (int)Result.Kind;

	////////////////////////////////
	// ダイアログ初期化.

	public override void Start() {
		base.Start();

		// ダイアログを中央に移動.
		Vector3 localPos = transform.localPosition;
		// Resets only x and y, so z keeps its value from the prefab.
		localPos.x = 0;
		localPos.y = 0;
		transform.localPosition = localPos;

		if (eButtonItem != null)
		{
			Button tButton = eButtonItem.gameObject.GetComponent<Button>();
			if (tButton != null)
			{
				// Disables the Button on the preview item so it serves as a display and does not
				// react to taps.
				tButton.enabled = false;
			}
		}

		if (eTextButton != null)
		{
			eTextButton.text = TextDataManager.Change("MSG_COMMON_B_EXCHANGE");
		}

		if (eButtonLeftText != null)
		{
			eButtonLeftText.text = TextDataManager.Change("MSG_COMMON_B_MINUS");
		}

		if (eButtonRightText != null)
		{
			eButtonRightText.text = TextDataManager.Change("MSG_COMMON_B_PLUS");
		}

		state = Status.In;
	}

	//-----------------------------------
	// 毎フレーム更新.
	void Update() {

		switch(state){
			case Status.None:
				break;
			case Status.In:
				// In lasts exactly one frame before back-button handling starts in Normal.
				state = Status.Normal;
				break;

			case Status.Normal:
				// Both button types map the back key to OnButtonClickClose, so back always ends
				// with Result.Close.
				BackButtonManager.Instance.BackButtonProc(this.gameObject,() =>
				{
					switch (buttonType) {
						case ButtonType.ChangeClose:
							OnButtonClickClose();
							break;
						case ButtonType.Close:
							OnButtonClickClose();
							break;
					}
				} );
				break;

			case Status.Out:
				// Uses the mResult stored by SetResult.
				Finish(mResult);
				break;
		}
	}

	//交換アイテム用
	public void SetMessage(string message_item, string consumption, long consumptionNum, string possession, long possessionNum, string afterUse, long afterUseNum, string itemsText, long itemsNum)
	{
		// If any caption is null, no label is touched, so the previous texts stay on screen.
		if( (message_item == null) || (consumption == null) || (possession == null) || (afterUse == null) || (itemsText == null) )
		{
			return ;
		}

		if(eMessageItemText != null)
		{
			eMessageItemText.text = StringUtility.Format(TextDataManager.Change("MSG_MEDAL_T_PRIZENFO"), message_item);
		}

		if(eTextConsumption != null)
		{
			eTextConsumption.text = consumption;
		}
		if(eTextConsumptionNumber != null)
		{
			// An empty caption blanks its number label, which is how callers hide a row; the same
			// rule applies to the rows below.
			if(consumption.Length > 0)
			{
				eTextConsumptionNumber.text = StringUtility.Format(TextDataManager.Change("MSG_MEDAL_T_EXCHANGERATE02"), consumptionNum.ToString());
			}
			else
			{
				eTextConsumptionNumber.text = "";
			}
		}


		if(eTextPossession != null)
		{
			eTextPossession.text = possession;
		}
		if(eTextPossessionNumber != null)
		{
			if(possession.Length > 0)
			{
				eTextPossessionNumber.text = StringUtility.Format(TextDataManager.Change("MSG_MEDAL_T_HAVE_MEDALS_02"), possessionNum.ToString());
			}
			else
			{
				eTextPossessionNumber.text = "";
			}
		}

		if(eTextAfterUse != null)
		{
			eTextAfterUse.text = afterUse;
		}
		if(eTextAfterUseNumber != null)
		{
			if(afterUse.Length > 0)
			{
				eTextAfterUseNumber.text = StringUtility.Format(TextDataManager.Change("MSG_MEDAL_T_HAVE_MEDALS_AFTER_02"), afterUseNum.ToString());
				// A negative balance is drawn in red: with 100 medals and a cost of 30 × 4 = 120,
				// the value -20 turns red.
				if(afterUseNum >= 0)
				{
					eTextAfterUseNumber.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				}
				else
				{
					eTextAfterUseNumber.color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
				}
			}
			else
			{
				eTextAfterUseNumber.text = "";
			}
		}

		if(eTextItems != null)
		{
			eTextItems.text = itemsText;
		}
		if(eTextItemsNumber != null)
		{
			if(itemsText != null && itemsText.Length > 0)
			{
				eTextItemsNumber.text = StringUtility.Format(TextDataManager.Change("MSG_MEDAL_T_EXCHANGERATE02"), itemsNum.ToString());
			}
			else
			{
				eTextItemsNumber.text = "";
			}
		}
	}

	//交換アイテム用
	public void SetParameterExchangeItem(ButtonType type, ExchangeMedalData exchangeMedalData, int now_exchange_count)
	{
		// Without exchange data nothing is shown or reset, and the earlier state of the dialog
		// stays.
		if (exchangeMedalData == null)
		{
			return;
		}

		string tMessageItem = string.Empty;
		string tConsumption = string.Empty;
		long tConsumptionNum = 0;
		string tPossession = string.Empty;
		long tPossessionNum = 0;
		string tAfterUse = string.Empty;
		long tAfterUseNum = 0;
		string tItemsText = string.Empty;
		// -1 keeps the owned-count row blank unless an item prize sets mItemNum.
		long tItemsNum = -1;
		mExchangeMedalData = exchangeMedalData;
		mNowExchangeCount = now_exchange_count;

		// The item panel and timer are hidden first and are shown again only for an item prize or
		// a time-limited offer.
		if (eBaseItems != null)
		{
			eBaseItems.SetActive(false);
		}

		if (e_TimeBase != null)
		{
			e_TimeBase.SetActive(false);
		}

		switch(type)
		{
			case ButtonType.ChangeClose :
				tMessageItem = mExchangeMedalData.description;
				// Footballer prizes leave this at 0, and the clamps below raise it to 1, so those
				// prizes are exchanged one at a time.
				mInputNumberMax = 0;

				// Only the first exchange item is examined, because the loop body ends with break.
				foreach(AwardItem mItem in mExchangeMedalData.exchange_item)
				{
					if(mItem.target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue)
					{
						tMessageItem = string.Empty;
						int tTarget_value = SubstituteFootballerDataManager.Substitute(mItem.target_value, true);
						OwnedFootballerData tOwnedFootballer = new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, tTarget_value);
						// A preview footballer is built at team level 1, which matches the level
						// passed to SetPlayerParam.
						tOwnedFootballer.SetupMyTeam(1);
						SetPlayerParam(tOwnedFootballer, 1);
						if(eTextTitle != null)
						{
							eTextTitle.text = TextDataManager.Change("MSG_MEDAL_T_CATEGORYPLAYER");
						}
					}
					else if(mItem.target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue)
					{
						//MAXfootballer設定
						if (MaxFootballerDataManager.Count == 0)
						{
							// Loads the max-footballer table on first use so the Get below can
							// find the entry.
							MaxFootballerDataManager.Instance.Load();
						}
						int tTarget_value = SubstituteFootballerDataManager.Substitute(mItem.target_value, true);
						MaxFootballerData tFootballerState = MaxFootballerDataManager.Get(tTarget_value);
						// If no entry matches, the player panel keeps its old contents but the
						// title still switches to the player category.
						if(tFootballerState != null)
						{
							OwnedFootballerData tOwnedFootballer = new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, tFootballerState.pc_footballer_id);
							tOwnedFootballer.SetupMaxFootballer(tFootballerState);
							SetPlayerParam(tOwnedFootballer, tFootballerState.level);
						}
						if(eTextTitle != null)
						{
							eTextTitle.text = TextDataManager.Change("MSG_MEDAL_T_CATEGORYPLAYER");
						}
						tMessageItem = string.Empty;
					}
					else if(mItem.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue)
					{
						int tTarget_value = mItem.target_value;
						int tSubstituteTarget_value = SubstituteItemDataManager.Substitute(tTarget_value, true);
						ItemData mItemData = ItemDataManager.Get(tSubstituteTarget_value) as ItemData;
						// The item description is used only when the exchange data's own
						// description was empty.
						if(string.IsNullOrEmpty(tMessageItem))
						{
							tMessageItem = mItemData.description;
						}

						int tHave_stack = GameStateManager.HaveItemStack(tSubstituteTarget_value);

						//持っている武具の中で最少枚数に合わせる
						if(mItemNum == -1)
						{
							mItemNum = tHave_stack;
							// Quantity limited by free stack room per exchange: max_stack 99,
							// owned 10, cnt 5 gives (99 - 10) / 5 = 17.
							mInputNumberMax = (mItemData.max_stack - tHave_stack) / mItem.cnt;
						}
						else if(mItemNum > tHave_stack)
						{
							mItemNum = tHave_stack;
							mInputNumberMax = (mItemData.max_stack - tHave_stack) / mItem.cnt;
						}

						if(eBaseItems != null)
						{
							eBaseItems.SetActive(true);
						}

						if (eTextTitle != null)
						{
							switch (mItemData.category)
							{
								case ItemCategoryId.AVATAR:
									eTextTitle.text = TextDataManager.Change("MSG_MEDAL_T_UNIFORM");
									break;
								case ItemCategoryId.EMBLEM:
									eTextTitle.text = TextDataManager.Change("MSG_MEDAL_T_EMBLEM");
									break;
								default:
									eTextTitle.text = TextDataManager.Change("MSG_MEDAL_T_ITEM");
									break;
							}
						}
					}

					break;
				}

				// Buttons are switched before the input field is read so its children are already
				// active.
				SetButtonType(ButtonType.ChangeClose);

// 各コンポーネントの設定
				if(mInput == null)
				{
					// The InputField and its child "Text" label are cached lazily; the same
					// pattern repeats in every handler.
					mInput = eInputField.GetComponent<InputField>();
				}
				if(mInputNumberText == null)
				{
					mInputNumberText = mInput.transform.Find ("Text").gameObject.GetComponent<Text>();
				}
				// Each call restarts the quantity at 1 and overwrites both the field and its
				// label.
				mInputNumber = INIT_INPUT_NUM;
				mInput.text = mInputNumber.ToString();
				mInputNumberText.text = mInputNumber.ToString();

				// Caps by affordable count using integer division: 250 medals at 30 each gives 8.
				if(mInputNumberMax > (GameStateManager.mUserData.mValue.medal / exchangeMedalData.exchange_num))
				{
					mInputNumberMax = (int)(GameStateManager.mUserData.mValue.medal / exchangeMedalData.exchange_num);
				}

				//交換上限を超えてしまうチェック
				if(exchangeMedalData.limit_number > 0 && mInputNumberMax > exchangeMedalData.limit_number - now_exchange_count)
				{
					mInputNumberMax = exchangeMedalData.limit_number - now_exchange_count;
				}

				// The ceiling is forced to at least 1 even when nothing is affordable, so
				// unaffordability is shown by locking the change button instead.
				if(mInputNumberMax <= 0)
				{
					mInputNumberMax = 1;
				}
				if(mInputNumberMax > 999)
				{
					mInputNumberMax = 999;
				}


				tConsumption = TextDataManager.Change("MSG_MEDAL_T_CHANGERATE");
				// Both operands are cast to long before multiplying, so the product is computed in
				// 64 bits.
				tConsumptionNum = (long)mExchangeMedalData.exchange_num * (long)mInputNumber;

				tPossession = TextDataManager.Change("MSG_MEDAL_T_MEDAL_POSSESSION");
				tPossessionNum = GameStateManager.mUserData.mValue.medal;

				tAfterUse = TextDataManager.Change("MSG_MEDAL_T_CHANGE_AFTER");
				// A negative result here locks the change button and turns the after-use figure
				// red in SetMessage.
				tAfterUseNum = tPossessionNum - tConsumptionNum;

				tItemsNum = mItemNum;
				if(mItemNum >= 0)
				{
					tItemsText = TextDataManager.Change("MSG_SHOP_T_ITEMNUM");
				}
				else
				{
					tItemsText = "";
				}


				if(eButtonItem != null)
				{
					eButtonItem.SetParamMedal(exchangeMedalData);
					// The preview shows the total count after this exchange, previous exchanges
					// included.
					eButtonItem.SetParamMedalExchangeCount( mInputNumber + mNowExchangeCount );
				}

				if(eLockButtonChange != null)
				{
					eLockButtonChange.mLocked = (tAfterUseNum < 0);
				}

				TimeSpan remainTime = new TimeSpan(0);
				// The timer is shown only if the offer is currently running and its remaining time
				// is within the limit window that GameStateManager.IsInLimitTime checks.
				if (GameStateManager.IsWithinTheTime(exchangeMedalData.time_zone_type, exchangeMedalData.start_at, exchangeMedalData.end_at, out remainTime) &&
					GameStateManager.IsInLimitTime(remainTime))
				{
					m_isTimeLimit = true;
					// Stores an absolute end time so later refreshes can subtract the current time
					// from it.
					m_endTime = GameStateManager.GetCurrentTime().Add(remainTime);

					if (eButtonItem != null)
					{
						eButtonItem.SetTimeIconActive(true);
					}

					if (e_TimeBase != null)
					{
						e_TimeBase.SetActive(true);
					}
					// Zeroing the countdown makes the next call refresh the timer display at once.
					m_updateTime = 0;
					updateTimeLimit();
				}

				break;

			// Close sets nothing here, so SetMessage below receives empty captions and blanks
			// every row.
			case ButtonType.Close :
				break;
		}



		//連打を回避してアイコンをグレーアウト＆ロック解除を出し難くする処理
		if(eButtonLeft != null)
		{
			// The lock components are read again on every call, because SetButtonTypeProcess may
			// have just reactivated these buttons.
			mLockButtonLeft = eButtonLeft.GetComponent<LockLabelButton>() as LockLabelButton;
		}
		if(eButtonRight != null)
		{
			mLockButtonRight = eButtonRight.GetComponent<LockLabelButton>() as LockLabelButton;
		}

		//上限、下限を超えてるかどうか
		if(mInputNumber <= 1)
		{
			if(mLockButtonLeft != null)
			{
				mLockButtonLeft.mLocked = true;
			}
		}
		else
		{
			if(mLockButtonLeft != null)
			{
				mLockButtonLeft.mLocked = false;
			}
		}

		if(mInputNumber >= mInputNumberMax)
		{
			if(mLockButtonRight != null)
			{
				mLockButtonRight.mLocked = true;
			}
		}
		else
		{
			if(mLockButtonRight != null)
			{
				mLockButtonRight.mLocked = false;
			}
		}

		SetMessage(tMessageItem, tConsumption, tConsumptionNum, tPossession, tPossessionNum, tAfterUse, tAfterUseNum, tItemsText, tItemsNum);
	}

	/// <summary>
	/// Stores the type and immediately rebuilds which buttons are visible.
	/// </summary>
	public void SetButtonType(ButtonType type) {
		buttonType = type;
		UpdateButtonType();
	}

	/// <summary>
	/// InputFieldを非活性化(SetActive(false)で無効化しているシーン向け)
	/// </summary>
	public void SetDisableInputField()
	{
		// Hides the quantity field for screens that do not use it.
		eInputField.SetActive(false);
	}

	private void UpdateButtonType() {
		ButtonType tButtonType = buttonType;
		SetButtonTypeProcess(tButtonType);
	}

	private void SetButtonTypeProcess(ButtonType type)
	{
		// Every button and the input field are hidden first, so each type starts from the same
		// blank state.
		if (eButtonClose != null)
		{
			GameStateManager.DeactivateChildren(eButtonClose.gameObject, false);
			eButtonClose.SetActive(false);
		}
		if (eButtonChange != null)
		{
			GameStateManager.DeactivateChildren(eButtonChange.gameObject, false);
			eButtonChange.SetActive(false);
		}
		if (eButtonLeft != null)
		{
			GameStateManager.DeactivateChildren(eButtonLeft.gameObject, false);
			eButtonLeft.SetActive(false);
		}
		if (eButtonRight != null)
		{
			GameStateManager.DeactivateChildren(eButtonRight.gameObject, false);
			eButtonRight.SetActive(false);
		}
		if (eInputField != null)
		{
			GameStateManager.DeactivateChildren(eInputField.gameObject, false);
			eInputField.SetActive(false);
		}

		switch (type)
		{
			default :
				break;

			case ButtonType.SystemNotSet :
				break;

			case ButtonType.ChangeClose :
				if (eButtonChange != null)
				{
					// Buttons are fetched through GetButton, which maps a Result to its
					// GameObject.
					GameStateManager.DeactivateChildren(GetButton(Result.Change).gameObject, true);
					GetButton(Result.Change).SetActive(true);
				}
				if (eButtonClose != null)
				{
					GameStateManager.DeactivateChildren(GetButton(Result.Close).gameObject, true);
					GetButton(Result.Close).SetActive(true);
				}
				if (eButtonLeft != null)
				{
					GameStateManager.DeactivateChildren(eButtonLeft.gameObject, true);
					eButtonLeft.SetActive(true);
				}
				if (eButtonRight != null)
				{
					GameStateManager.DeactivateChildren(eButtonRight.gameObject, true);
					eButtonRight.SetActive(true);
				}
				if (eInputField != null)
				{
					// Only the field's children are reactivated here; the field object stays
					// inactive unless SetInputFieldParam activates it.
					GameStateManager.DeactivateChildren(eInputField.gameObject, true);
				}
				break;
			case ButtonType.Close :
				if (eButtonClose != null)
				{
					GameStateManager.DeactivateChildren(GetButton(Result.Close).gameObject, true);
					GetButton(Result.Close).SetActive(true);
				}
				break;
		}
	}

	//-----------------------------------
	// ボタン取得.
	private GameObject GetButton(Result idnt) {
		// Any other value, including Kind, throws.
		switch (idnt) {
			case Result.Change: return eButtonChange;
			case Result.Close: return eButtonClose;
		}

		throw new Exception("wrong button idnt=" + idnt);
	}
	//-----------------------------------
	// 結果を登録.
	private void SetResult(int result) {
		// Finish is not called here; the next Update sees Out and calls it.
		mResult = result;
		state = Status.Out;
	}
	public void OnButtonClickChange() {
		Sound.PlayDecideSE();
		SetResult((int)Result.Change);
	}
	public void OnButtonClickClose() {
		Sound.PlayCancelSE();
		SetResult((int)Result.Close);
	}

	public void OnButtonClickLeft() {
		Sound.PlayDecideSE();
		// The quantity never goes below 1; a drop to 0 snaps back to INIT_INPUT_NUM.
		mInputNumber--;
		if(mInputNumber <= 0)
		{
			mInputNumber = INIT_INPUT_NUM;
		}
		if(mInput == null)
		{
			mInput = eInputField.GetComponent<InputField>();
		}
		if(mInputNumberText == null)
		{
			mInputNumberText = mInput.transform.Find ("Text").gameObject.GetComponent<Text>();
		}
		// The visible label uses a formatted exchange-count string, while the field itself holds
		// the bare number.
		mInputNumberText.text = StringUtility.Format(TextDataManager.Change("MSG_MEDAL_T_EXCHANGE_NUM"), mInputNumber.ToString());
		mInput.text = mInputNumber.ToString();

		// Recomputes the costs and the button locks for the new quantity.
		UpdateText();
	}

	public void OnButtonClickRight() {
		Sound.PlayDecideSE();
		mInputNumber++;
		// The quantity never exceeds the ceiling set in SetParameterExchangeItem.
		if(mInputNumber > mInputNumberMax)
		{
			mInputNumber = mInputNumberMax;
		}
		if(mInput == null)
		{
			mInput = eInputField.GetComponent<InputField>();
		}
		if(mInputNumberText == null)
		{
			mInputNumberText = mInput.transform.Find ("Text").gameObject.GetComponent<Text>();
		}
		mInputNumberText.text = StringUtility.Format(TextDataManager.Change("MSG_MEDAL_T_EXCHANGE_NUM"), mInputNumber.ToString());
		mInput.text = mInputNumber.ToString();

		UpdateText();
	}

	/// <summary>
	/// Requires SetParameterExchangeItem to have run first, since it reads mExchangeMedalData.
	/// </summary>
	public void OnButtonClickPlayerPanel()
	{
		int t_target_type = 0, t_target_value = 0, t_cnt = 0;

		// Takes the type, value and count of the first exchange item only; if the list is empty,
		// the zero defaults are passed on.
		foreach (AwardItem mItem in mExchangeMedalData.exchange_item)
		{
			t_target_type = mItem.target_type;
			t_target_value = mItem.target_value;
			t_cnt = mItem.cnt;

			break;
		}

		ProfileWindow profile_window = ProfileWindow.InstantiateProfileWindow();
		if (profile_window != null)
		{
			profile_window.gameObject.SetActive(true);
			// The callback deletes the profile window when it closes.
			profile_window.Init(t_target_type, t_target_value, t_cnt, (_player) =>
			{
				ProfileWindow.DeleteProfileWindow(profile_window);
			}, ProfileWindow.Type.MEDAL, false);
		}
	}

	public void SetInputFieldParam(string defaultParam, string placeHolder)
	{
		eInputField.SetActive(true);
		InputField tInput = eInputField.GetComponent<InputField>();
		tInput.text = defaultParam;
		tInput.transform.Find ("Placeholder").gameObject.GetComponent<Text>().text = placeHolder;

		// A non-numeric or non-positive default gives 1; the value is not checked against
		// mInputNumberMax here.
		if(!int.TryParse(defaultParam, out mInputNumber))
		{
			mInputNumber = INIT_INPUT_NUM;
		}

		//初期値は必ず1以上にする
		if(mInputNumber <= 0)
		{
			mInputNumber = INIT_INPUT_NUM;
		}

	}

	public string GetInputText()
	{
		InputField tInput = eInputField.GetComponent<InputField>();
		return tInput.text ;
	}

	public int GetInputValue()
	{
		return mInputNumber;
	}

	public void InputValueChange()
	{

	}


	/// <summary>
	/// Total medals for the chosen quantity: exchange_num 30 × 4 = 120.
	/// </summary>
	public int GetTotal()
	{
		return (mExchangeMedalData.exchange_num * mInputNumber);
	}

	public string GetName()
	{
		string name = string.Empty;
		name = mExchangeMedalData.name;
		return name;
	}



	/// <summary>
	/// The label is synced to the field's text first, then InputLimitText clamps the value and
	/// UpdateText refreshes the figures.
	/// </summary>
	public void InputEndEdit()
	{
		InputField mInputField = eInputField.GetComponent<InputField>();
		if(mInput == null)
		{
			mInput = eInputField.GetComponent<InputField>();
		}
		if(mInputNumberText == null)
		{
			mInputNumberText = mInput.transform.Find ("Text").gameObject.GetComponent<Text>();
		}

		if(mInputField.text != mInputNumberText.text)
		{
			mInputNumberText.text = mInput.text;
		}

		InputLimitText();
		UpdateText();
	}

	private void SetRareStar(int rare)
	{
		GameCommonManager.SetRareStarImage(eRareStar, rare);
	}

	/// <summary>
	/// Shows the level passed in by the caller, and the limit label is always cleared.
	/// </summary>
	private void SetPlayerParam(OwnedFootballerData playerData, int level)
	{
		GameCommonManager.SetPositionImage(ePosition, playerData.commonData.position_id);
		SetRareStar(playerData.commonData.rarity_id);
		GameCommonManager.SetRarityShortImage(eSpecialityIcon, playerData.commonData.other_pc_footballers_specialty_id);

		eName.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_PLAYERNAME"), playerData.commonData.name, playerData.commonData.playing_year);
		GameCommonManager.SetNationalityImage(eFlag, playerData.commonData.nationality_id);
		eLv.text = TextDataManager.Change("MSG_COMMON_T_LEVEL") + StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_LEVELNUM"), level.ToString());
		eLimit.text = string.Empty;
		eTotalNum.text = StringUtility.Format(TextDataManager.Change("MSG_MEDAL_T_PLAYERPOWER"), playerData.GetTotal());
	}


	/// <summary>
	/// Repeats the cost calculation from SetParameterExchangeItem for the current quantity, but
	/// leaves titles, mItemNum and mInputNumberMax unchanged.
	/// </summary>
	private void UpdateText()
	{
		//交換アイテム用
		switch(buttonType)
		{
			case ButtonType.ChangeClose:
				if(mExchangeMedalData != null)
				{
					string tMessageItem = string.Empty;
					string tConsumption = string.Empty;
					long tConsumptionNum = 0;
					string tPossession = string.Empty;
					long tPossessionNum = 0;
					string tAfterUse = string.Empty;
					long tAfterUseNum = 0;
					string tItemsText = string.Empty;
					long tItemsNum = -1;

					tMessageItem = mExchangeMedalData.description;

					foreach(AwardItem mItem in mExchangeMedalData.exchange_item)
					{
						if(mItem.target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue)
						{
							tMessageItem = string.Empty;
							int tTarget_value = SubstituteFootballerDataManager.Substitute(mItem.target_value, true);
							OwnedFootballerData tOwnedFootballer = new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, tTarget_value);
							tOwnedFootballer.SetupMyTeam(1);
							SetPlayerParam(tOwnedFootballer, 1);
						}
						else if(mItem.target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue)
						{
							//MAXfootballer設定
							if (MaxFootballerDataManager.Count == 0)
							{
								MaxFootballerDataManager.Instance.Load();
							}
							int tTarget_value = SubstituteFootballerDataManager.Substitute(mItem.target_value, true);
							MaxFootballerData tFootballerState = MaxFootballerDataManager.Get(tTarget_value);

							if(tFootballerState != null)
							{
								OwnedFootballerData tOwnedFootballer = new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, tFootballerState.pc_footballer_id);
								tOwnedFootballer.SetupMaxFootballer(tFootballerState);
								SetPlayerParam(tOwnedFootballer, tFootballerState.level);
							}
							tMessageItem = string.Empty;
						}
						else if(mItem.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue)
						{
							int tTarget_value = mItem.target_value;
							int tSubstituteTarget_value = SubstituteItemDataManager.Substitute(tTarget_value, true);
							ItemData mItemData = ItemDataManager.Get(tSubstituteTarget_value) as ItemData;

							// Starts from the exchange description, so the item description is
							// used only when that one is empty.
							if(string.IsNullOrEmpty(tMessageItem))
							{
								tMessageItem = mItemData.description;
							}
						}

						break;
					}

					tConsumption = TextDataManager.Change("MSG_MEDAL_T_CHANGERATE");
					// Recomputed from the current mInputNumber; the other figures are read again
					// from user data.
					tConsumptionNum = (long)mExchangeMedalData.exchange_num * (long)mInputNumber;

					tPossession = TextDataManager.Change("MSG_MEDAL_T_MEDAL_POSSESSION");
					tPossessionNum = GameStateManager.mUserData.mValue.medal;

					tAfterUse = TextDataManager.Change("MSG_MEDAL_T_CHANGE_AFTER");
					tAfterUseNum = tPossessionNum - tConsumptionNum;

					tItemsNum = mItemNum;
					if(mItemNum >= 0)
					{
						tItemsText = TextDataManager.Change("MSG_SHOP_T_ITEMNUM");
					}
					else
					{
						tItemsText = "";
					}

					if(eLockButtonChange != null)
					{
						eLockButtonChange.mLocked = (tAfterUseNum < 0);
					}

					SetMessage(tMessageItem, tConsumption, tConsumptionNum, tPossession, tPossessionNum, tAfterUse, tAfterUseNum, tItemsText, tItemsNum);

				}
				break;
		}

		//上限、下限を超えてるかどうか
		if(mInputNumber <= 1)
		{
			if(mLockButtonLeft != null)
			{
				mLockButtonLeft.mLocked = true;
			}
		}
		else
		{
			if(mLockButtonLeft != null)
			{
				mLockButtonLeft.mLocked = false;
			}
		}

		if(mInputNumber >= mInputNumberMax)
		{
			if(mLockButtonRight != null)
			{
				mLockButtonRight.mLocked = true;
			}
		}
		else
		{
			if(mLockButtonRight != null)
			{
				mLockButtonRight.mLocked = false;
			}
		}

		if(eButtonItem != null)
		{
			// Keeps the preview count equal to previous exchanges plus the current quantity.
			eButtonItem.SetParamMedalExchangeCount( mInputNumber + mNowExchangeCount );
		}

	}

	/// <summary>
	/// Turns any text into a value in 1..mInputNumberMax: "abc" becomes 1, "1500" with a ceiling of
	/// 999 becomes 999, and "-3" becomes 1.
	/// </summary>
	public void InputLimitText()
	{
		if(mInput == null)
		{
			mInput = eInputField.GetComponent<InputField>();
		}

		// On a parse failure TryParse sets mInputNumber to 0, so the fallback is applied and the
		// field is rewritten.
		if(!int.TryParse(mInput.text, out mInputNumber))
		{
			mInputNumber = INIT_INPUT_NUM;
			mInput.text = mInputNumber.ToString();
		}

		if(mInputNumberText == null)
		{
			mInputNumberText = mInput.transform.Find ("Text").gameObject.GetComponent<Text>();
		}
		// The ceiling is checked before the lower bound; since the ceiling is at least 1, the
		// final value always lands in range.
		if(mInputNumber > mInputNumberMax)
		{
			mInputNumber = mInputNumberMax;
			mInputNumberText.text = mInputNumber.ToString();
			mInput.text = mInputNumber.ToString();
		}
		if(mInputNumber <= 0 )
		{
			mInputNumber = INIT_INPUT_NUM;
			mInputNumberText.text = mInputNumber.ToString();
			mInput.text = mInputNumber.ToString();
		}

	}


	/// <summary>
	/// イベント時間の更新
	/// </summary>
	void updateTimeLimit()
	{
		// Refreshes at most once per UPDATE_TIME seconds of unscaled time; when called right after
		// m_updateTime is set to 0, the subtraction makes it non-positive, so the refresh runs at
		// once.
		if (m_isTimeLimit)
		{
			m_updateTime -= Time.unscaledDeltaTime;

			if (m_updateTime > 0)
			{
				return;
			}

			m_updateTime = UPDATE_TIME;
			DateTime tNow = GameStateManager.GetCurrentTime();
			// The remaining span is derived from the stored end time, so each refresh shows the
			// current time left.
			TimeSpan tRemainTimeSpan = m_endTime - tNow;

			if (e_RemainTime != null)
			{
				e_RemainTime.SetString(null, null, null, TextDataManager.Change("MSG_COMMON_DAYSLEFT_FOR_SHOP"));
				e_RemainTime.SetType(RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.HOUR_1);
				e_RemainTime.SetTimer(tRemainTimeSpan, true);
			}
		}
	}
}
