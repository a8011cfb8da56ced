// manager
public class AdvertiseDemoDataManager : DataBase.ManagerBase<AdvertiseDemoDataManager, AdvertiseDemoData>
{
	public AdvertiseDemoDataManager() : base("advertise_demos", 1, false, false, false) { }

	/// <summary>
	/// Dresses a demo footballer: the player type and the five uniform item ids of the entry.
	/// </summary>
	public static void SettingUniformAvatarInfomation(ref UniformAvatarInfomation info, DataBase.Footballers player, PlayerAvatarType type)
	{
		info.player_type = type;
		info.shirt_id = player.shirt_item_id;
		info.pants_id = player.pants_item_id;
		info.socks_id = player.socks_item_id;
		info.shoes_id = player.shoes_item_id;
		info.gloves_id = player.gloves_item_id;
	}
}
