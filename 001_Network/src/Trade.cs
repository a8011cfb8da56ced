using System.Collections.Generic;

/// <summary>
/// トレード (trade)
/// The from_* side is the user who proposed the trade and the to_* side the one who received it.
/// </summary>
[JsonSerializable]
public class Trade
{
	public int id;							//トレードID
	public int from_user_id;				//申請したユーザー
	public OtherUser other_user;			//相手ユーザー
	public int advance;						//進行状態 (GameConstant の TRADE_ADVANCE_*)
	public int? from_pc_footballer_id1;		//申請した側が出す選手
	public int? from_pc_footballer_id2;
	public int? from_pc_footballer_id3;
	public int? to_pc_footballer_id1;		//申請された側が出す選手
	public int? to_pc_footballer_id2;
	public int? to_pc_footballer_id3;
	public List<OwnedFootballerData> user_footballers;					//トレードに出された選手
	public List<UserBoxTradeFootballer> from_user_box_trade_footballers;	//申請した側のプレゼントボックスの選手
	public List<UserBoxTradeFootballer> to_user_box_trade_footballers;
	public List<UserTradeItem> from_user_trade_items;					//申請した側のアイテム
	public List<UserTradeItem> to_user_trade_items;

	public Trade()
	{

	}
}
