using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// 交換券の交換ダイアログ．
/// The ticket counterpart of the medal ExchangeDialog: the prize of one exchange, how many tickets
/// it costs, how many the player has and would have after, and the number of exchanges (left and
/// right buttons, at least 1, at most what the tickets and the remaining limit allow). Change ends
/// with (int)ButtonType.Change, close with (int)ButtonType.Close.
/// </summary>
public class ExchangeTicketsExchangeDialog : Dialog
{
	public enum ButtonType
	{
		SystemNotSet = -1,	//システム内部で利用する設定
		Change,				//交換（結果）
		ChangeClose,		//交換閉じる
		Close,				//閉じる（結果）
	}

	private enum Status
	{
		None = 0,
		In,
		Normal,
		Out,
	}

	private const int INIT_INPUT_NUM = 1;

	public GameObject		eButtonChange;
	public LockLabelButton	eLockButtonChange;
	public GameObject		eButtonClose;
	public GameObject		eButtonLeft;
	public GameObject		eButtonRight;

	public Text eMessageItemText;		// 交換する物
	public Text eTextTitle;
	public Text eTextConsumptionNumber;	// 使う交換券
	public Text eTextPossessionNumber;	// 持っている交換券
	public Text eTextAfterUseNumber;	// 交換後の交換券
	public Text eTextInputNumber;		// 交換する回数

	private ExchangeTicketsData	mExchangeTicketsData;
	private int					mNowExchangeCount;
	private int					mInputNumber = INIT_INPUT_NUM;
	private int					mInputNumberMax = 0;
	private int					mResult = (int)ButtonType.Close;
	private Status				state = Status.None;

	public override void Start()
	{
		base.Start();

		Vector3 vector = this.transform.localPosition;
		vector.x = 0.0f;
		vector.y = 0.0f;
		this.transform.localPosition = vector;

		state = Status.In;
	}

	private void Update()
	{
		switch (state)
		{
			case Status.None:
				break;
			case Status.In:
				state = Status.Normal;
				break;
			case Status.Normal:
				BackButtonManager.Instance.BackButtonProc(this.gameObject, OnButtonClickClose);
				break;
			case Status.Out:
				Finish(mResult);
				break;
		}
	}

	/// <summary>
	/// 交換内容をセット：ChangeClose は交換できる、Close は見るだけ
	/// </summary>
	public void SetParameterExchangeItem(ButtonType type, ExchangeTicketsData exchange_tickets_data, int now_exchange_count)
	{
		mExchangeTicketsData = exchange_tickets_data;
		mNowExchangeCount = now_exchange_count;
		mInputNumber = INIT_INPUT_NUM;

		if (eTextTitle != null)
		{
			eTextTitle.text = mExchangeTicketsData.name;
		}
		if (eMessageItemText != null)
		{
			eMessageItemText.text = mExchangeTicketsData.description;
		}

		// The number of exchanges is limited by the tickets held and, when the entry has a limit,
		// by the exchanges left.
		int cost = Math.Max(mExchangeTicketsData.exchange_num, 1);
		mInputNumberMax = GameStateManager.HaveItemStack(mExchangeTicketsData.exchange_ticket_item_id) / cost;
		if (mExchangeTicketsData.limit_number > 0)
		{
			mInputNumberMax = Math.Min(mInputNumberMax, mExchangeTicketsData.limit_number - mNowExchangeCount);
		}

		bool is_change = (type == ButtonType.ChangeClose);
		eButtonChange.SetActive(is_change);
		eButtonLeft.SetActive(is_change);
		eButtonRight.SetActive(is_change);
		eButtonClose.SetActive(true);
		if (eLockButtonChange != null)
		{
			eLockButtonChange.mLocked = (mInputNumberMax < INIT_INPUT_NUM);
		}
		UpdateText();
	}

	public int GetInputValue()
	{
		return mInputNumber;
	}

	/// <summary>
	/// 使う交換券の合計
	/// </summary>
	public int GetTotal()
	{
		return mExchangeTicketsData.exchange_num * mInputNumber;
	}

	public string GetName()
	{
		return mExchangeTicketsData.name;
	}

	/// <summary>The item id of the ticket the exchange takes.</summary>
	public int GetTicketId()
	{
		return mExchangeTicketsData.exchange_ticket_item_id;
	}

	private void UpdateText()
	{
		int have = GameStateManager.HaveItemStack(mExchangeTicketsData.exchange_ticket_item_id);
		if (eTextConsumptionNumber != null)
		{
			eTextConsumptionNumber.text = GetTotal().ToString();
		}
		if (eTextPossessionNumber != null)
		{
			eTextPossessionNumber.text = have.ToString();
		}
		if (eTextAfterUseNumber != null)
		{
			eTextAfterUseNumber.text = (have - GetTotal()).ToString();
		}
		if (eTextInputNumber != null)
		{
			eTextInputNumber.text = StringUtility.Format(TextDataManager.Change("MSG_MEDAL_T_EXCHANGE_NUM"), mInputNumber.ToString());
		}
	}

	private void SetResult(int result)
	{
		mResult = result;
		state = Status.Out;
	}

	public void OnButtonClickChange()
	{
		if (state != Status.Normal || mInputNumberMax < INIT_INPUT_NUM)
		{
			return;
		}
		Sound.PlayDecideSE();
		SetResult((int)ButtonType.Change);
	}

	public void OnButtonClickClose()
	{
		if (state != Status.Normal)
		{
			return;
		}
		Sound.PlayCancelSE();
		SetResult((int)ButtonType.Close);
	}

	public void OnButtonClickLeft()
	{
		Sound.PlayDecideSE();
		mInputNumber = Math.Max(mInputNumber - 1, INIT_INPUT_NUM);
		UpdateText();
	}

	public void OnButtonClickRight()
	{
		Sound.PlayDecideSE();
		mInputNumber = Math.Max(Math.Min(mInputNumber + 1, mInputNumberMax), INIT_INPUT_NUM);
		UpdateText();
	}
}
