/*
 * Drives the medal exchange list through a small state machine. Init records the open time, asks
 * the server for exchange counts and item stacks, and waits in Network. The reply fills
 * m_userExchanges and the item stack and sets Init, after which Update builds the buttons, sizes
 * them on the next frame and settles in Normal. Only Normal accepts taps; a confirmed exchange
 * goes back to Network, and its reply always requests the counts again, so the list is rebuilt
 * from fresh data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// メダル交換（ショップ形式）．
/// Lists the medal exchanges open now (ExchangeMedalData, in table order) as shop buttons, with
/// the user's exchange counts and item stacks read from the server; a tap opens the exchange
/// dialog and a confirmed exchange is sent to the server, after which the list is read and built
/// again.
/// </summary>
public class MedalTradeDialog : ShopBase
{
	private static readonly string[] CAMPAIGN_TBL = new string[] { };

	private enum State
	{
		None,
		Init,		// 一覧作成
		SizeSet,
		Normal,
		Network,	// 通信中（交換回数の取得、交換の送信）
	}

	public Text	eTextEmpty;

	/// <summary>
	/// Update acts only on Init, SizeSet and Normal; None and Network do nothing until a server
	/// callback sets Init.
	/// </summary>
	private State	m_state = State.None;
	//! 交換ごとの交換回数
	private List<UserExchanges>	m_userExchanges = new List<UserExchanges>();

	public override void Init()
	{
		base.Init();
		// The open time is stored and saved before the request is sent, so it is recorded even
		// when the request fails.
		SaveDataManager.Data.m_MedalTradeLastOpenedUtcTime = GameStateManager.GetCurrentTime();
		SaveDataManager.Save();

		if (eTitleText != null)
		{
			eTitleText.text = TextDataManager.Change("MSG_MEDAL_T_TITLE");
		}
		eCampaignTelopScroll.AllClear();
		eCampaignTelopScroll.AddType(CAMPAIGN_TBL);
		m_scrollInit = true;
		setGridLayoutGroup(true);
		new Network.MessageGetUserExchanges(callbackUserExchanges).Send();
		m_state = State.Network;
	}

	private void Update()
	{
		switch (m_state)
		{
			case State.Init:
				makeList();
				m_state = State.SizeSet;
				break;
			// Runs one frame after the buttons are made, and Normal follows on the next frame.
			case State.SizeSet:
				setGridLayoutGroup(false);
				setGridLayoutGroup(true);
				sizeSet();
				m_state = State.Normal;
				break;
			case State.Normal:
				setGridLayoutGroup(false);
				arrowProc();
				panelAlphaProc();
				if (mIsDialog)
				{
					BackButtonManager.Instance.BackButtonProc(gameObject, OnButtonClickClose);
				}
				else
				{
					BackButtonManager.Instance.BackButtonProc(gameObject);
				}
				break;
		}
	}

	/// <summary>
	/// 交換するボタン：交換ダイアログを開き、交換を送る
	/// </summary>
	public void OnButtonClick(ExchangeMedalData data)
	{
		// Taps made while the list is loading or an exchange is being sent are dropped.
		if (m_state != State.Normal)
		{
			return;
		}
		DialogManager.mInstance.CallExchangeMedalDialog(ExchangeDialog.ButtonType.ChangeClose, data, getExchangeCount(data.id), (Dialog dialog, int result) =>
		{
			if (result != (int)ExchangeDialog.Result.Change)
			{
				return;
			}
			ExchangeDialog exchange_dialog = (ExchangeDialog)dialog;
			new Network.MessageExchangeMedalItem(callbackExchange, data.id, exchange_dialog.GetInputValue()).Send();
			m_state = State.Network;
		});
	}

	/// <summary>
	/// 交換できないボタン：理由を表示
	/// </summary>
	public void OnButtonClickLock(string message_id)
	{
		Sound.PlayCancelSE();
		DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change(message_id), BaseDialog.ButtonType.Ok, null);
	}

	private bool callbackExchange(Core.NetworkMessage message)
	{
		if (message.IsSuccess)
		{
			DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_MEDAL_D_EXCHANGECOMPLETE"), BaseDialog.ButtonType.Ok, null);
		}
		// The counts are requested again whether or not the exchange succeeded, so a failed
		// exchange also ends in a rebuilt list.
		new Network.MessageGetUserExchanges(callbackUserExchanges).Send();
		return true;
	}

	// 交換回数と所持アイテム：一覧を作り直す
	private bool callbackUserExchanges(Core.NetworkMessage message)
	{
		if (!message.IsSuccess)
		{
			// On failure the state stays Network, so Update does not rebuild the list and taps
			// stay ignored.
			return false;
		}
		Network.MessageGetUserExchanges reply = (Network.MessageGetUserExchanges)message;
		m_userExchanges = reply.mUserExchanges;
		// ToDictionary throws if an item_id is repeated.
		GameStateManager.mItemStack.UpdateData(reply.mUserItemStacks.ToDictionary(stack => stack.item_id, stack => stack));
		m_state = State.Init;
		setGridLayoutGroup(true);
		return true;
	}

	// 交換した回数（なければ0）
	private int getExchangeCount(int exchange_medal_id)
	{
		UserExchanges exchange = m_userExchanges.Find(user_exchange => user_exchange.exchange_medal_id == exchange_medal_id);
		// An exchange with no user record yet counts as 0.
		return exchange == null ? 0 : exchange.now_exchange_count;
	}

	// 交換の一覧を作る
	private void makeList()
	{
		AllHideObject();

		List<ExchangeMedalData> list = new List<ExchangeMedalData>();
		foreach (ExchangeMedalData data in ExchangeMedalDataManager.AllData)
		{
			if (!GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at))
			{
				continue;
			}
			// A positive limit_level hides the exchange from users above that level: a limit of 10
			// shows it at level 10 and hides it at level 11. A limit of 0 means no limit.
			if (data.limit_level > 0 && data.limit_level < GameStateManager.mUserData.mValue.level)
			{
				continue;
			}
			list.Add(data);
		}
		foreach (ExchangeMedalData data in list)
		{
			ButtonItem item = AddObjectItem();
			item.SetMedalScene(this);
			item.SetParamMedal(data);
			item.SetParamMedalExchangeCount(getExchangeCount(data.id));
		}
		if (eTextEmpty != null)
		{
			eTextEmpty.gameObject.SetActive(list.Count == 0);
		}
	}
}
