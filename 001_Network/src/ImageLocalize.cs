/*
 * Replaces the picture on this object's Image and RawImage with a Texture2D read from a local
 * asset bundle, either at Start or whenever LoadTexture is called. LoadTexture builds the bundle
 * name and checks through AssetBundleLoader that the bundle exists. It then loads the bundle,
 * picks a texture name for each of the two components and swaps in the loaded texture. Nothing
 * happens when no AssetBundleLoader instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Imageのローカライズ
/// </summary>
public class ImageLocalize : MonoBehaviour {

//#####################################################################
/// Public
//#####################################################################
	/// <summary>
	/// 画像ファイル名 
	/// </summary>
	public string e_AssetTextureFileName;
	/// <summary>
	/// ローカライズ中の場合に参照するアセットバンドルファイル名 
	/// </summary>
	public string eLocalizeImageAssetBundleFileName = "campaign";
	/// <summary>
	/// 起動時に画像をロードするかどうか 
	/// </summary>
	public bool e_IsStartLoadTexture = true;

//#####################################################################
/// Private
//#####################################################################
	/// <summary>
	/// Sprite(UI)生成時のPixel Per Unit デフォルト値 
	/// </summary>
	private static float DEFAULT_PIXELS_PER_UNIT = 100.0f;

	// Use this for initialization
	void Start ()
	{
		// ローカライズ画像
		if ((this.e_IsStartLoadTexture)) {
			// Called with no arguments, so the texture name comes from the current sprite or
			// texture, or else from e_AssetTextureFileName.
			LoadTexture ();
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// RawImageに画像を表示する
	/// </summary>
	/// <param name="texture_name">表示するアセット画像名. </param>
	/// <param name="asset_bundle_no">アセットバンドル番号. </param>
	public bool LoadTexture(string texture_name = null, int? asset_bundle_no = null)
	{
		bool is_load_success = false;

		if(AssetBundleLoader.mInstance)
		{
			string asset_bundle_path = string.Empty;

			if(!string.IsNullOrEmpty(this.eLocalizeImageAssetBundleFileName))
			{
				asset_bundle_path = this.eLocalizeImageAssetBundleFileName;
			}

			if(asset_bundle_no != null)
			{
				// The number is appended as text: with the default "campaign" and asset_bundle_no
				// 2 the path becomes "campaign2".
				asset_bundle_path += asset_bundle_no.ToString();
			}

			if(AssetBundleLoader.mInstance.IsExistFile(asset_bundle_path))
			{
				AssetBundle xAssetBundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(asset_bundle_path);
				if(xAssetBundle != null)
				{
					RectTransform rectTransform = this.GetComponent<RectTransform>();
					Image image = this.GetComponent<Image>();
					string asset_texture_path = string.Empty;

					if(image)
					{
						// Name priority is the explicit argument, then the current sprite's name,
						// then e_AssetTextureFileName; if none applies the path stays empty.
						if(!(string.IsNullOrEmpty(texture_name)))
						{
							asset_texture_path = texture_name;
						}
						else if(image.sprite != null)
						{
							asset_texture_path = image.sprite.name;
						}
						else if(!string.IsNullOrEmpty(this.e_AssetTextureFileName))
						{
							asset_texture_path = this.e_AssetTextureFileName;
						}

						Texture2D xTexture = xAssetBundle.LoadAsset(asset_texture_path, typeof(Texture2D)) as Texture2D;
						if ( xTexture != null )
						{
							float texturePixelsPerUnit = DEFAULT_PIXELS_PER_UNIT;
							// The new sprite takes over the old sprite's aniso level and pixels
							// per unit so it keeps the same scale; with no old sprite, 100 pixels
							// per unit is used.
							if( image.sprite != null ) {
								xTexture.anisoLevel = image.sprite.texture.anisoLevel;
								texturePixelsPerUnit = image.sprite.pixelsPerUnit;
							}
							// The sprite spans the whole texture and uses the RectTransform's
							// pivot, so this GameObject needs a RectTransform.
							image.sprite = Sprite.Create(xTexture,
								                            new Rect(0,0,xTexture.width,xTexture.height),
								                            rectTransform.pivot,
								                            texturePixelsPerUnit
							);

							is_load_success = true;
						}
					}


					// Handled separately from the Image branch, so an object with both components
					// gets both updated, and either success makes the method return true.
					RawImage rawImage = this.GetComponent<RawImage>();
					if(rawImage)
					{
						if(!(string.IsNullOrEmpty(texture_name)))
						{
							asset_texture_path = texture_name;
						}
						else if(rawImage.texture != null)
						{
							asset_texture_path = rawImage.texture.name;
						}
						else if(!string.IsNullOrEmpty(this.e_AssetTextureFileName))
						{
							asset_texture_path = this.e_AssetTextureFileName;
						}
						
						// The aniso level is read before the load and put back afterwards. Without
						// an existing texture, the loaded texture keeps its own aniso level.
						bool hasTexture = rawImage.texture != null;
						int anisoLevel = hasTexture ? rawImage.texture.anisoLevel : 0;
						Texture2D xTexture = xAssetBundle.LoadAsset(asset_texture_path, typeof(Texture2D)) as Texture2D;
						if ( xTexture != null )
						{
							rawImage.texture = xTexture;

							is_load_success = true;
						}
						if(hasTexture)
						{
							rawImage.texture.anisoLevel = anisoLevel;
						}
					}
				}
			}
		}

		return (is_load_success);
	}
}
