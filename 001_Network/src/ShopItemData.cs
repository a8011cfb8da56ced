using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// data
[Serializable]
public class ShopItemData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly string	name = default(string);		//name
	public readonly string	description = default(string);		//description
	public readonly ShopItemCategoryId	category_type = default(ShopItemCategoryId);		//category_type
	public readonly int	seq = 0;		//seq
	public readonly int	cost_type = 0;		//cost_type
	public readonly int	cost_value = 0;		//cost_value
	public readonly int	cost_sale_value = 0;		//cost_sale_value
	public readonly int	limit_level = 0;		//limit_level: 0: no level limit
	public readonly int	limit_number = 0;		//limit_number: 0: no number limit
	public readonly string	shop_item_contents = default(string);		//shop_item_contents: json list of award items
	public readonly string	image = default(string);		//image
	public readonly int	assetbundle_no = 0;		//assetbundle_no
	public readonly int	time_zone_type = 0;		//time_zone_type
	public readonly string	start_at = default(string);		//start_at
	public readonly string	end_at = default(string);		//end_at

	// "private" because only the manager creates rows.
	private ShopItemData() { }

	protected ShopItemData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	/// <summary>
	/// Sprite first, then Texture, from the item bundle of assetbundle_no, as ItemData.LoadIcon
	/// does for its default category.
	/// </summary>
	public Texture LoadIcon()
	{
		Texture texture = null;
		AssetBundleLoader loader = AssetBundleLoader.mInstance;
		if (loader != null)
		{
			AssetBundle bundle = loader.LoadAssetBundleFromLocal(string.Format(ItemData.ITEM_BUNDLE_NAME, assetbundle_no));
			if (bundle != null)
			{
				Sprite icon = bundle.LoadAsset(image, typeof(Sprite)) as Sprite;
				if (icon)
				{
					texture = icon.texture;
					Resources.UnloadAsset(icon);
				}
				else
				{
					texture = bundle.LoadAsset(image, typeof(Texture)) as Texture;
				}
			}
		}
		return texture;
	}

	/// <summary>
	/// shop_item_contents parsed into AwardItem entries (AfterSetup); entries that do not convert are skipped.
	/// </summary>
	[NonSerialized]
	public List<AwardItem> shop_item_contents_list;

	public override void AfterSetup()
	{
		base.AfterSetup();
		shop_item_contents_list = new List<AwardItem>();
		if (shop_item_contents != null)
		{
			IList json_list = MiniJSON.Json.Deserialize(shop_item_contents) as IList;
			if (json_list != null)
			{
				foreach (IDictionary json_info in json_list)
				{
					AwardItem work_data;
					if (json_info != null && JsonHelper.FromJson<AwardItem>(json_info, out work_data))
					{
						shop_item_contents_list.Add(work_data);
					}
				}
			}
		}
	}
}
