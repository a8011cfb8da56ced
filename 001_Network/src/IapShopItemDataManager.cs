using System.Collections.Generic;

// manager
public class IapShopItemDataManager : DataBase.ManagerBase<IapShopItemDataManager, IapShopItemData>
{
	public IapShopItemDataManager() : base("iap_shop_items", 1, false, false, true) { }

	/// <summary>
	/// Products of one store (IapShopItemData.Target) for the division, in seq order.
	/// </summary>
	public static IapShopItemData[] MakeList(int target, int division_id)
	{
		List<IapShopItemData> list = new List<IapShopItemData>();
		foreach (var data in AllData)
		{
			if (data.target == target && (data.division_id == 0 || data.division_id == division_id))
			{
				list.Add(data);
			}
		}
		list.Sort((a, b) => a.seq - b.seq);
		return list.ToArray();
	}
}
