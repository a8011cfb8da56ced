using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// トレードに出すアイテムの選択．
/// The item list of ItemBaseScene as a dialog: tapping an item asks for the number to send
/// (ItemDialog in select mode), then the dialog closes; GetItemId is 0 when nothing was chosen.
/// Items already in the trade can be chosen again up to what is left of them.
/// </summary>
public class TradeWindowDialog : ItemBaseScene
{
	private UserTradeItem[]	m_tradeItems = null;
	private int				m_itemId = 0;
	private int				m_itemNum = 0;

	public TradeWindowDialog()
		:base()
	{
	}

	/** 初期化 */
	public void Init( ItemCategoryId category, UserTradeItem[] trade_items )
	{
		mIsDialog = true;
		m_tradeItems = trade_items;
		m_itemId = 0;
		m_itemNum = 0;

		Init( category );

		if( this.eTitleText != null )
		{
			this.eTitleText.text = TextDataManager.Change("MSG_TRADE_T_ITEMSELECT");
		}
		this.mDrawType = ItemBaseScene.DrawType.Item;
	}

	/** 選んだアイテム（0 で選択なし） */
	public int GetItemId()
	{
		return m_itemId;
	}

	/** 選んだ個数 */
	public int GetItemNum()
	{
		return m_itemNum;
	}

	/** アイテムを押した：個数を選んで閉じる */
	public override void OnButtonClick( ItemStack data )
	{
		ItemStack rest = new ItemStack( data.item_id, data.category, data.cnt - getTradeCount( data.item_id ) );
		if( rest.cnt <= 0 )
		{
			return;
		}
		DialogManager.mInstance.CallItemUseSell(
			ItemDialog.ButtonType.SelectClose,
			rest,
			( Dialog dialog, int res ) => {
				// The select button is the present button relabelled: it answers Present.
				if( res == (int)ItemDialog.Result.Present )
				{
					ItemDialog itemDialog = dialog as ItemDialog;
					m_itemId = data.item_id;
					m_itemNum = itemDialog.GetInputValue();
					AllHideObject();
					Finish( (int)Result.Kind );
				}
			});
	}

	// すでにトレードに入れている個数
	private int getTradeCount( int item_id )
	{
		int count = 0;
		if( m_tradeItems != null )
		{
			foreach( UserTradeItem item in m_tradeItems )
			{
				if( item.item_id == item_id )
				{
					count += item.item_count;
				}
			}
		}
		return count;
	}
}
