using System;
using System.Runtime.Serialization;
using UnityEngine;

// data
[Serializable]
public class BannerTypesData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	type = 0;		//type: AdvertiseBannerManager.EBANNER_TYPE
	public readonly int	seq = 0;		//seq
	public readonly int	campaign_type = 0;		//campaign_type
	public readonly int	campaign_target_value = 0;		//campaign_target_value
	public readonly string	scene_name = default(string);		//scene_name
	public readonly string	url = default(string);		//url
	public readonly string	image = default(string);		//image
	public readonly int	assetbundle_no = 0;		//assetbundle_no

	// "private" because only the manager creates rows.
	private BannerTypesData() { }

	protected BannerTypesData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	public static readonly string BANNER_BUNDLE_NAME = "banner{0}";

	/// <summary>
	/// Banner image from the banner bundle of assetbundle_no.
	/// </summary>
	public Texture LoadIcon()
	{
		Texture texture = null;
		AssetBundleLoader loader = AssetBundleLoader.mInstance;
		if (loader != null)
		{
			AssetBundle bundle = loader.LoadAssetBundleFromLocal(string.Format(BANNER_BUNDLE_NAME, assetbundle_no));
			if (bundle != null)
			{
				texture = bundle.LoadAsset(image, typeof(Texture)) as Texture;
			}
		}
		return texture;
	}
}
