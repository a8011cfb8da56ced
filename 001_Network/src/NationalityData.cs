/*
 * Holds nationality rows and loads a flag icon from the bundle flag{assetbundle_no}, trying a
 * Sprite named image first and falling back to a plain Texture.
 */
using UnityEngine;
using System.Runtime.Serialization;

[System.Serializable]
public class NationalityData : DataBase.DataBasis
{
	public readonly int 		id;
	public readonly int			region_id;
	public readonly string	    image;
	public readonly int		    assetbundle_no;
	public readonly string      name;
	public readonly string      short_name;
	public readonly int			seq;
	public readonly string      home_uniform_image;
	public readonly string      away_uniform_image;
	public readonly int		    choice_flag;
	public readonly int		    sort_flag;
	
    private NationalityData() { }

	protected NationalityData(SerializationInfo info, StreamingContext context) {
		SerializeHelper.Constructor(this, info, context);
		return;
	}
	public static readonly string FLAG_BUNDLE_NAME = "flag{0}";
	public Texture	LoadIcon()
	{
		var bundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal (string.Format(FLAG_BUNDLE_NAME, assetbundle_no));
		Texture texture = null;
		if (bundle != null)
		{
			// On a Sprite hit its texture is kept and the Sprite asset is unloaded; otherwise the
			// name is loaded as a Texture. The result is null when the bundle or asset is missing.
			var tex = bundle.LoadAsset (image, typeof(Sprite)) as Sprite;
			if (tex) {
				texture = tex.texture;
				Resources.UnloadAsset (tex);
			} else {
				texture = bundle.LoadAsset (image, typeof(Texture)) as Texture;
			}
		}
		return texture;
	}
}
