using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// トレード条件の1行（選手またはアイテム）．
/// Shows what one side offers; the cancel button takes the condition out of the trade.
/// </summary>
public class TradeConditionPanel : MonoBehaviour
{
	public Text			e_TextName;
	public Text			e_TextCount;
	public GameObject	e_ObjItemImage;
	public GameObject	e_ObjCancelButton;

	private CanvasTrade		m_canvasTrade = null;
	private TradePlayerInfo	m_tradePlayer = null;
	private UserTradeItem	m_tradeItem = null;

	public void SetCanvasTrade(CanvasTrade canvas_trade)
	{
		m_canvasTrade = canvas_trade;
	}

	/// <summary>
	/// 選手の条件．The footballer is the one owned or the one waiting in the present box;
	/// box_footballer stands in for the latter's data when the caller has made it.
	/// </summary>
	public void SetTradeCondition(TradePlayerInfo trade_player, OwnedFootballerData box_footballer)
	{
		m_tradePlayer = trade_player;
		m_tradeItem = null;

		OwnedFootballerData footballer = trade_player.IsOwnedFootballer() ? trade_player.GetOwnedFootballerData() : box_footballer;
		if (footballer != null && footballer.pcData != null)
		{
			e_TextName.text = footballer.pcData.name;
		}
		else if (trade_player.IsUserBox())
		{
			PcFootballerData pc_data = PcFootballerDataManager.Get(trade_player.GetUserBox().target_value);
			e_TextName.text = (pc_data != null) ? pc_data.name : string.Empty;
		}
		e_TextCount.gameObject.SetActive(false);
		e_ObjItemImage.SetActive(false);
	}

	/// <summary>
	/// アイテムの条件
	/// </summary>
	public void SetTradeCondition(UserTradeItem trade_item)
	{
		m_tradePlayer = null;
		m_tradeItem = trade_item;

		e_TextName.text = GameCommonManager.GetItemName(trade_item.item_id);
		e_TextCount.gameObject.SetActive(true);
		e_TextCount.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_NUM"), trade_item.item_count);
		e_ObjItemImage.SetActive(true);
		GameCommonManager.SetItemImage(e_ObjItemImage, trade_item.item_id);
	}

	public void SetVisibleCancelButton(bool visible)
	{
		e_ObjCancelButton.SetActive(visible);
	}

	public TradePlayerInfo GetTradePlayer()
	{
		return m_tradePlayer;
	}

	public UserTradeItem GetTradeItem()
	{
		return m_tradeItem;
	}

	/// <summary>
	/// 取り消しボタン
	/// </summary>
	public void OnClickCancel()
	{
		Sound.PlayCancelSE();
		m_canvasTrade.RemoveMyCondition(this);
	}
}
