/// <summary>
/// ショップの購入履歴 (shop_histories)
/// MessageGetShopHistories only collects the entries; no caller reads a field of them.
/// </summary>
[JsonSerializable]
public class ShopHistory
{
	public ShopHistory()
	{

	}
}
