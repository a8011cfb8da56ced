using System;
using System.Runtime.Serialization;
using UnityEngine;

// data
[Serializable]
public class IapShopItemData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	target = 0;		//target: Target
	public readonly int	division_id = 0;		//division_id: 0 for every division
	public readonly int	seq = 0;		//seq
	public readonly string	product_type = default(string);		//product_type: store product id
	public readonly string	name = default(string);		//name
	public readonly string	description = default(string);		//description
	public readonly int	quantity = 0;		//quantity
	public readonly int	price = 0;		//price
	public readonly int	price_tier = 0;		//price_tier
	public string	price_str = default(string);		//price_str: replaced by the store listing's price at run time
	public readonly string	image = default(string);		//image
	public readonly int	assetbundle_no = 0;		//assetbundle_no

	// "private" because only the manager creates rows.
	private IapShopItemData() { }

	protected IapShopItemData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	// 課金先
	public enum Target
	{
		AppStore = 1,
		GooglePlay = 2,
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
}
