using UnityEngine;
using System;

/// <summary>
/// 交換券交換のボタン．
/// Shows one ExchangeTicketsData entry of the exchange ticket list and hands it to the callback
/// when pressed.
/// </summary>
public class ExchangeButtonItem : ButtonItem
{
	private ExchangeTicketsData				m_ticketData;
	private int								m_exchangeCount;
	private Action<ExchangeTicketsData>		m_clickCallBack;

	/// <summary>
	/// Start: ButtonItem.Start hides the row's parts; the exchange's name set before it shows again.
	/// </summary>
	protected new void Start()
	{
		base.Start();
		if (eTextItemName != null)
		{
			eTextItemName.gameObject.SetActive(m_ticketData != null); // 名前表示
		}
	}

	/// <summary>
	/// パラメータ設定　交換券交換
	/// </summary>
	public void SetParamTicketData(ExchangeTicketsData data)
	{
		m_ticketData = data;
		m_exchangeCount = 0;
		if (eTextItemName != null)
		{
			eTextItemName.text = string.Format(TextDataManager.Change("MSG_MEDAL_T_PRIZE_ITEMNAME"), m_ticketData.name);
			eTextItemName.gameObject.SetActive(true); // 名前表示
		}
		if (e_BaseRemaining != null)
		{
			e_BaseRemaining.SetActive(false);
		}
	}

	/// <summary>
	/// パラメータ設定　交換済み回数
	/// </summary>
	public void SetParamExchangeCount(int exchange_count)
	{
		m_exchangeCount = exchange_count;
	}

	public void SetButtonClickCallBack(Action<ExchangeTicketsData> callback)
	{
		m_clickCallBack = callback;
	}

	/// <summary>
	/// ボタンを押されたとき：交換券データを通知
	/// </summary>
	public override void OnButtonClick()
	{
		Sound.PlayDecideSE();
		if (m_clickCallBack != null)
		{
			m_clickCallBack(m_ticketData);
		}
	}
}
