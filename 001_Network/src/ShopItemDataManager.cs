// manager
public class ShopItemDataManager : DataBase.ManagerBase<ShopItemDataManager, ShopItemData>
{
	public ShopItemDataManager() : base("shop_items", 1, false, false, true) { }

	// 期間中の商品のうちレベル制限のあるものがあるか（ユーザーのレベルで買えるもの）
	public static bool IsLimitLevel()
	{
		// When there is no user data, no row can match, so the method returns false.
		UserData user = GameStateManager.mUserData.mValue;
		foreach (var data in AllData)
		{
			// A row counts when the user is at or below its limit. For example, level 10 with
			// limit_level 15 counts, while limit_level 0 means no limit and is skipped.
			if (data.limit_level > 0 && user != null && user.level <= data.limit_level && IsOnSale(data))
			{
				return true;
			}
		}
		return false;
	}

	// 期間限定の商品が販売中か
	public static bool IsLimitTime()
	{
		foreach (var data in AllData)
		{
			// IsOnSale treats rows without end_at as always on sale, so this check keeps only the
			// rows with a time window.
			if (!string.IsNullOrEmpty(data.end_at) && IsOnSale(data))
			{
				return true;
			}
		}
		return false;
	}

	// 数量限定の商品が販売中か
	public static bool IsLimitNumber()
	{
		foreach (var data in AllData)
		{
			if (data.limit_number > 0 && IsOnSale(data))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A row without end_at is always on sale; otherwise its window must hold now.
	/// </summary>
	private static bool IsOnSale(ShopItemData data)
	{
		// An empty end_at skips the call, so start_at is never checked for such rows.
		return string.IsNullOrEmpty(data.end_at) || GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at);
	}
}
