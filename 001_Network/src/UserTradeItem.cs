/// <summary>
/// トレードに出すアイテム (trade_type: GameConstant の TRADE_TYPE_*)
/// </summary>
[JsonSerializable]
public class UserTradeItem
{
	public int trade_type;		//送る側か受け取る側か
	public int item_id;			//アイテムID
	public int item_count;		//個数

	public UserTradeItem()
	{

	}
}
