/*
 * Holds one row of pc_footballer_specialties and loads its three icon textures. Each loader builds
 * the local asset bundle name from assetbundle_no through SPECIALTY_BUNDLE_NAME. It then loads the
 * asset named by icon_image, short_icon_image or full_icon_image. A missing loader instance, a
 * bundle not found locally, or an asset that is not a Texture gives null, so callers must handle
 * that.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

// data
[Serializable]
public class PcFootballerSpecialtiesData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly string	name = default(string);		//name
	public readonly int	seq = 0;		//seq
	/// <summary>
	/// PcFootballerSpecialtiesDataManager.ComparePriority compares by this value, and a specialty
	/// id with no row counts as 0.
	/// </summary>
	public readonly int	priority = 0;		//priority: order among equal rarities
	public readonly string	icon_image = default(string);		//icon_image
	public readonly string	short_icon_image = default(string);		//short_icon_image
	public readonly string	full_icon_image = default(string);		//full_icon_image
	public readonly int	assetbundle_no = 0;		//assetbundle_no

	// "private" because only the manager creates rows.
	private PcFootballerSpecialtiesData() { }

	protected PcFootballerSpecialtiesData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	/// <summary>
	/// Example: assetbundle_no 3 gives the bundle name specialty3.
	/// </summary>
	public static readonly string SPECIALTY_BUNDLE_NAME = "specialty{0}";

	/// <summary>
	/// Specialty icon.
	/// </summary>
	public Texture LoadIcon()
	{
		Texture texture = null;
		AssetBundleLoader loader = AssetBundleLoader.mInstance;
		if (loader != null)
		{
			// When the local lookup yields no bundle, the texture stays null and is returned as
			// such.
			AssetBundle bundle = loader.LoadAssetBundleFromLocal(string.Format(SPECIALTY_BUNDLE_NAME, assetbundle_no));
			if (bundle != null)
			{
				texture = bundle.LoadAsset(icon_image, typeof(Texture)) as Texture;
			}
		}
		return texture;
	}

	/// <summary>
	/// Short specialty label.
	/// </summary>
	public Texture LoadShortIcon()
	{
		Texture texture = null;
		AssetBundleLoader loader = AssetBundleLoader.mInstance;
		if (loader != null)
		{
			// This is the same bundle as LoadIcon uses; only the asset name differs.
			AssetBundle bundle = loader.LoadAssetBundleFromLocal(string.Format(SPECIALTY_BUNDLE_NAME, assetbundle_no));
			if (bundle != null)
			{
				texture = bundle.LoadAsset(short_icon_image, typeof(Texture)) as Texture;
			}
		}
		return texture;
	}

	/// <summary>
	/// Full specialty label.
	/// </summary>
	public Texture LoadFullIcon()
	{
		Texture texture = null;
		AssetBundleLoader loader = AssetBundleLoader.mInstance;
		if (loader != null)
		{
			AssetBundle bundle = loader.LoadAssetBundleFromLocal(string.Format(SPECIALTY_BUNDLE_NAME, assetbundle_no));
			if (bundle != null)
			{
				texture = bundle.LoadAsset(full_icon_image, typeof(Texture)) as Texture;
			}
		}
		return texture;
	}
}
