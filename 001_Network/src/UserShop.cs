/// <summary>
/// ショップ商品ごとの購入回数 (user_shops)
/// </summary>
[JsonSerializable]
public class UserShop
{
	public int shop_item_id;	//ショップ商品ID
	public int buy_count;		//購入回数

	public UserShop()
	{

	}
}
