using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using UnityEngine;

// data
[Serializable]
public class ExchangeMedalData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly string	name = default(string);		//name
	public readonly string	description = default(string);		//description
	public readonly int	exchange_type = 0;		//exchange_type: 0: no period; otherwise the period kind
	public readonly int	exchange_num = 0;		//exchange_num
	public readonly int	limit_number = 0;		//limit_number: 0: no number limit
	public readonly List<AwardItem>	exchange_item = default(List<AwardItem>);		//exchange_item: json list of award items
	public readonly string	image = default(string);		//image
	public readonly int	assetbundle_no = 0;		//assetbundle_no
	public readonly int	limit_level = 0;		//limit_level: 0: no level limit
	public readonly int	time_zone_type = 0;		//time_zone_type
	public readonly string	start_at = default(string);		//start_at
	public readonly string	end_at = default(string);		//end_at

	// "private" because only the manager creates rows.
	private ExchangeMedalData() { }

	protected ExchangeMedalData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	public static readonly string PERIOD_MESSAGE_ID = "MSG_EXCHANGE_T_PERIOD_{0}";

	// 交換回数がリセットされる期間の表示テキスト
	public string PeriodMessageId()
	{
		return TextDataManager.Change(string.Format(PERIOD_MESSAGE_ID, exchange_type));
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
