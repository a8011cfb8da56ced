// manager
public class IapShopItemAdditionsDataManager : DataBase.ManagerBase<IapShopItemAdditionsDataManager, IapShopItemAdditionsData>
{
	public IapShopItemAdditionsDataManager() : base("iap_shop_item_additions", 1, false, false, false) { }

	/// <summary>
	/// The additions of a product that apply now: a row without end_at always applies, others only
	/// inside their window. Null when none applies.
	/// </summary>
	public static IapShopItemAdditionsData GetIapShopItemAdditionsData(int iap_shop_item_id)
	{
		foreach (var data in AllData)
		{
			if (data.iap_shop_item_id == iap_shop_item_id
				&& (string.IsNullOrEmpty(data.end_at) || GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at)))
			{
				return data;
			}
		}
		return null;
	}
}
