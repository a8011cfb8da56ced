/*
 * Manages the items table through static queries that scan ItemDataManager.AllData in order. Two
 * checks walk every item and build a numbered line of text for each item whose icon (through
 * ItemData.LoadIcon) or avatar texture (from Resources) fails to load. The category helpers count,
 * index, filter or list the items of one category. GetAvatarItemData finds the avatar item for a
 * body part, player type, design and color.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemDataManager : DataBase.ManagerBase<ItemDataManager, ItemData> {
	public ItemDataManager() : base("items", 1, false, false, true) {
	}

	public override void AfterSetup()
	{
	}

	/// <summary>
	/// Loads every item's icon, which can open many bundles, and appends a numbered line with id,
	/// name and image file for each one that comes back null.
	/// </summary>
	public static void CheckIconData()
	{
		int errCount = 0;
		string errorStr = string.Empty;

		foreach (ItemData data in ItemDataManager.AllData)
		{
			Texture texData = data.LoadIcon();
			if (texData == null)
			{
				errorStr += errCount + " No IconData id:" + data.id + " item name: " + data.name + " file name: " + data.image + "\n";

				++errCount;
			}
		}

		if (errCount > 0)
		{
		}
	}

	public static void CheckTextureData()
	{
		int errCount = 0;
		string errorStr = string.Empty;

		foreach (ItemData data in ItemDataManager.AllData)
		{
			// Only avatar items are checked; the file name comes from the part's name format
			// filled with the design id and the color id.
			if ((data.category == ItemCategoryId.AVATAR) || (data.category == ItemCategoryId.SCOUT_AVATAR))
			{
				string filename = string.Empty;
				switch (data.avatar_part_type)
				{
				case ItemAvatarPartType.SHIRT:
					// avatar_player_type is cast to PlayerAvatar.PlayerType, so the two enums must
					// share numeric values.
					filename = string.Format(PlayerAvatar.PlayerAttributeExtensions.GetNameFormat(PlayerAvatar.BodyPart.Shirt, (PlayerAvatar.PlayerType)data.avatar_player_type), data.avatar_shirt_id, data.avatar_shirt_color_id);
					break;
				case ItemAvatarPartType.TROUSERS:
					filename = string.Format(PlayerAvatar.PlayerAttributeExtensions.GetNameFormat(PlayerAvatar.BodyPart.Pants, (PlayerAvatar.PlayerType)data.avatar_player_type), data.avatar_pants_id, data.avatar_pants_color_id);
					break;
				case ItemAvatarPartType.SOCKS:
					filename = string.Format(PlayerAvatar.PlayerAttributeExtensions.GetNameFormat(PlayerAvatar.BodyPart.Socks, (PlayerAvatar.PlayerType)data.avatar_player_type), data.avatar_socks_id, data.avatar_socks_color_id);
					break;
				case ItemAvatarPartType.SHOES:
					filename = string.Format(PlayerAvatar.PlayerAttributeExtensions.GetNameFormat(PlayerAvatar.BodyPart.Shoes, (PlayerAvatar.PlayerType)data.avatar_player_type), data.avatar_shoes_id, data.avatar_shoes_color_id);
					break;
				case ItemAvatarPartType.GLOVE:
					filename = string.Format(PlayerAvatar.PlayerAttributeExtensions.GetNameFormat(PlayerAvatar.BodyPart.Gloves, (PlayerAvatar.PlayerType)data.avatar_player_type), data.avatar_gloves_id, data.avatar_gloves_color_id);
					break;
				}
				// A part type outside the five cases leaves filename empty, and the item is
				// skipped.
				if (!string.IsNullOrEmpty(filename))
				{
					// These textures are looked up under Resources at Character/Textures/ rather
					// than in asset bundles.
					Texture2D texData = Resources.Load("Character/Textures/" + filename) as Texture2D;
					if (texData == null)
					{
						errorStr += errCount + " No TextureData id:" + data.id + " item name: " + data.name + " file name: " + filename + "\n";

						++errCount;
					}
				}
			}
		}

		if (errCount > 0)
		{
		}
	}

	public static int GetItemCountFromCategoryID(ItemCategoryId eItemCategoryID)
	{
		int nCount = 0;
		foreach (ItemData data in ItemDataManager.AllData)
		{
			if (data.category == eItemCategoryID)
			{
				nCount++;
			}
		}

		return nCount;
	}

	/// <summary>
	/// nIndex is zero-based among the items of the category in AllData order, so 1 gives the second
	/// match; a negative or too large index returns null. It pairs with GetItemCountFromCategoryID
	/// for iteration, and each call rescans all items.
	/// </summary>
	public static ItemData GetItemFromCategoryID(ItemCategoryId eItemCategoryID,int nIndex)
	{
		int nCnt = 0;
		foreach (ItemData data in ItemDataManager.AllData)
		{
			if (data.category == eItemCategoryID)
			{
				if(nCnt == nIndex)
				{
					return data;
				}
				nCnt++;
			}
		}

		return null;
	}

	public static ItemData GetItemFromCategoryID(ItemCategoryId eItemCategoryID, bool is_my_gacha_ticket)
	{
		// The bool is compared as 1 or 0, so a stored is_my_gacha_ticket of any other value never
		// matches; the first item found is returned.
		int flag = is_my_gacha_ticket ? 1 : 0;
		foreach (var data in ItemDataManager.AllData)
		{
			if (data.category == eItemCategoryID && data.is_my_gacha_ticket == flag)
			{
				return data;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns an empty list, not null, when nothing matches; null entries in AllData are skipped.
	/// </summary>
	public static List<ItemData> GetItemListFromCategoryID(ItemCategoryId eItemCategoryID)
	{
		List<ItemData> list = new List<ItemData>();
		if (list != null)
		{
			foreach (ItemData data in ItemDataManager.AllData)
			{
				if (data != null)
				{
					if(data.category == eItemCategoryID)
					{
						list.Add(data);
					}
				}
			}
		}
		return list;
	}


	/// <summary>
	/// Matches part and player type by casting the item's enums to PlayerAvatar's, then compares
	/// the design and color ids of that part; the first full match wins.
	/// </summary>
	public static ItemData GetAvatarItemData(PlayerAvatar.BodyPart _part, PlayerAvatar.PlayerType _playerType, int _design_id, int _color_id)
	{
		foreach (ItemData data in ItemDataManager.AllData)
		{
			if ((_part == (PlayerAvatar.BodyPart)data.avatar_part_type) && (_playerType == (PlayerAvatar.PlayerType)data.avatar_player_type))
			{
				if (_part == PlayerAvatar.BodyPart.Shirt)
				{
					if((_design_id == data.avatar_shirt_id) && (_color_id == data.avatar_shirt_color_id))
					{
						return data;
					}
				}
				else if (_part == PlayerAvatar.BodyPart.Pants)
				{
					if ((_design_id == data.avatar_pants_id) && (_color_id == data.avatar_pants_color_id))
					{
						return data;
					}
				}
				else if (_part == PlayerAvatar.BodyPart.Socks)
				{
					if ((_design_id == data.avatar_socks_id) && (_color_id == data.avatar_socks_color_id))
					{
						return data;
					}
				}
				else if (_part == PlayerAvatar.BodyPart.Shoes)
				{
					if ((_design_id == data.avatar_shoes_id) && (_color_id == data.avatar_shoes_color_id))
					{
						return data;
					}
				}
				else if (_part == PlayerAvatar.BodyPart.Gloves)
				{
					if ((_design_id == data.avatar_gloves_id) && (_color_id == data.avatar_gloves_color_id))
					{
						return data;
					}
				}
				else
				{
					// A part outside the five handled ones ends the search with null at the first
					// item whose part and player type match.
					return null;
				}
			}
		}

		return null;
	}
}
