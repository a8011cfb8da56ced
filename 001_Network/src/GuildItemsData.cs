using System;
using System.Runtime.Serialization;
using UnityEngine;

// data
[Serializable]
public class GuildItemsData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	seq = 0;		//seq
	public readonly string	image = default(string);		//image: emblem image
	public readonly int	assetbundle_no = 0;		//assetbundle_no
	public readonly string	texture_name = default(string);		//texture_name: uniform texture
	public readonly int	texture_assetbundle_no = 0;		//texture_assetbundle_no

	// "private" because only the manager creates rows.
	private GuildItemsData() { }

	protected GuildItemsData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	public static readonly string GUILD_ITEM_BUNDLE_NAME = "guild_item{0}";

	/// <summary>
	/// Emblem image of the guild item.
	/// </summary>
	public Texture LoadImage()
	{
		Texture texture = null;
		AssetBundleLoader loader = AssetBundleLoader.mInstance;
		if (loader != null)
		{
			AssetBundle bundle = loader.LoadAssetBundleFromLocal(string.Format(GUILD_ITEM_BUNDLE_NAME, assetbundle_no));
			if (bundle != null)
			{
				texture = bundle.LoadAsset(image, typeof(Texture)) as Texture;
			}
		}
		return texture;
	}

	/// <summary>
	/// Uniform texture of the guild item, from the avatar texture bundles as ItemData.LoadTexture.
	/// </summary>
	public Texture LoadTexture()
	{
		Texture texture = null;
		AssetBundleLoader loader = AssetBundleLoader.mInstance;
		if (loader != null)
		{
			AssetBundle bundle = loader.LoadAssetBundleFromLocal(string.Format(ItemData.AVATAR_TEXTURE_BUNDLE_NAME, texture_assetbundle_no));
			if (bundle != null)
			{
				texture = bundle.LoadAsset(texture_name, typeof(Texture)) as Texture;
			}
		}
		return texture;
	}
}
