/*
 * Builds a generic background player model. It loads a prefab from a scout asset bundle and pastes
 * the user's field kit pixels and a number texture onto the first skinned mesh's body texture. An
 * animator controller is then loaded by eAnimationName. init runs on OnEnable and does nothing
 * while a model exists. Init therefore clears first, stores the rare-shoes choice, and either
 * calls init at once (avatar_create) or leaves it to the next enable. SetActive(false) and Clear
 * destroy the model, and CopyModel clones a model instead of building one.
 */
using System;
using System.Text;
using UnityEngine;
using DataType;
using DataTable;
using PlayerAvatar;

namespace Scout
{
	[RequireComponent (typeof(Animator))]
	public class MobPlayer : ScoutBase 
	{
		public string eAnimationName;
		public Animator eAnimator;

		// テクスチャ座標関連
		private readonly int[] TEX_LENGTH = new int[] { 256, 64 };
		/// <summary>
		/// Entries are paired by index: entry 0 places the 256-wide body pixels at (0, 0), and
		/// entry 1 places the 64-wide number pixels at (45, 142) on the 256-wide skin texture.
		/// </summary>
		private readonly int[] TEX_POS_X = new int[] { 0, 45 };
		private readonly int[] TEX_POS_Y = new int[] { 0, 142 };

		// 仮プレハブ生成
		private readonly string PREFAB_NAME = "MobModel";
		/// <summary>
		/// Inserted into the scout PREFAB bundle name format to get the file to load.
		/// </summary>
		private readonly int PREFAB_ASSETBUNDLE_NO = 1;

		private static int TEXTURE_INDEX_BODY = 0;
		private static int TEXTURE_INDEX_NUMBER;
		private static int TEXTURE_INDEX_NUM;

		// 座標
		private static int BODY_TEX_POS_X = 0;
		private static int BODY_TEX_POS_Y = 0;

		// フィールドプレイヤー側
		// シューズ
		public enum SHOES_TEX
		{
			NORMAL = 0,
			RARE,				//希少
			SPECIAL,			//特別
			NUM
		}
		private static readonly int[] UNIFORM_SHOES_ITEM_ID = new int[(int)SHOES_TEX.NUM]
		{
			131, 132, 133
		};
		//仮で背番号を作る
		private static readonly int UNIFORM_NUMBER = 10;

		private GameObject m_model;

		// 希少シューズにするか
		private bool m_rarityShoes = false;
		// 希少シューズの色
		private SHOES_TEX m_shoesTexture = SHOES_TEX.NORMAL;

		/// <summary>
		/// Rebuilds the model on enable; the guard in init keeps an existing model.
		/// </summary>
		void OnEnable()
		{
			init();
		}

		public override void SetActive(bool active)
		{
			base.SetActive(active);
			
			// 消去
			if (!active)
			{
				if (m_model != null)
				{
					GameObject.Destroy(m_model);
					m_model = null;
				}
			}
		}

		/// <summary>
		/// Unlike SetActive(false), this also drops the animator controller.
		/// </summary>
		public void Clear()
		{
			// 消去
			if (m_model != null)
			{
				GameObject.Destroy(m_model);
				m_model = null;
			}

			if (this.eAnimator != null)
			{
				this.eAnimator.runtimeAnimatorController = null;
			}
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void Init(bool rarity_shoes = false, SHOES_TEX shoes = 0, bool avatar_create = false)
		{
			//------------------------------------------------------------
			// 一度クリアしないとダメ
			Clear();
			//------------------------------------------------------------

			// レアシューズか
			m_rarityShoes = rarity_shoes;
			// The stored choice is only read by init when the next model is built.
			m_shoesTexture = shoes;

			if (avatar_create)
			{
				init();
			}
		}
		public void init()
		{
			// Returns early while a model exists, so repeated OnEnable calls never stack models.
			if (m_model != null)
			{
				return;
			}

			Color32[] body_textures = null;
			Texture skinTexture = null;
			Texture numberTexture = null;


			UserData user = GameStateManager.mUserData.mValue;
			UniformAvatarInfomation uni = new UniformAvatarInfomation();
			// Without user data, body_textures stays null, createAtlasBodyTexture returns null and
			// the prefab keeps its own texture.
			if (user != null)
			{
				uni.CopyFrom(user.field_uniform);
				uni.shirt_id = user.field_uniform_items.shirt_item_id;
				uni.pants_id = user.field_uniform_items.pants_item_id;
				uni.socks_id = user.field_uniform_items.socks_item_id;
				uni.shoes_id = user.field_uniform_items.shoes_item_id;
				uni.gloves_id = user.field_uniform_items.gloves_item_id;

				if (m_rarityShoes)
				{
					// For example, with m_shoesTexture SPECIAL the kit gets shoe item 133.
					uni.shoes_id = UNIFORM_SHOES_ITEM_ID[(int)m_shoesTexture];
				}

				body_textures = loadUniformTextureCommon(uni);
			}
			//--------------------------------------------
			// ID作成
			int num = UNIFORM_NUMBER;
			// The number texture name is formatted from the kit's number_id, given twice, and the
			// fixed shirt number 10.
			string name = StringUtility.Format(PlayerAttributeExtensions.GetNameFormat(BodyPart.Number, PlayerType.FieldPlayer), uni.number_id, uni.number_id, num);
			numberTexture = loadTexture(ref name);

			string asset_name = AssetBundleData.GetScoutAssetFileName(AssetBundleData.SCOUT.PREFAB);
			string file_name = StringUtility.Format(asset_name, PREFAB_ASSETBUNDLE_NO);
			if (!string.IsNullOrEmpty(file_name))
			{
				if (AssetBundleLoader.mInstance.IsExistFile(file_name))
				{
					if (!string.IsNullOrEmpty(PREFAB_NAME))
					{
						AssetBundle assetBundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(file_name);
						if (assetBundle != null)
						{
							UnityEngine.Object effectObject = assetBundle.LoadAsset(PREFAB_NAME, typeof(UnityEngine.Object));
							if (effectObject != null)
							{
								// The cast yields null if the asset is not a GameObject, which
								// leaves m_model null.
								m_model = Instantiate(effectObject) as GameObject;
								effectObject = null;
							}
						}
						assetBundle = null;
					}
				}
			}
			if (m_model != null)
			{
				m_model.transform.SetParent(transform, false);
			}

			// Retexturing is skipped when the number texture is missing, but the model stays.
			if (m_model != null && numberTexture != null)
			{
				// ここに現在のモデルのマテリアル張り替え処理を入れる
				SkinnedMeshRenderer[] rendere = m_model.GetComponentsInChildren<SkinnedMeshRenderer>();
				if (rendere != null && rendere.Length > 0)
				{
					if (rendere[0] != null)
					{
						SkinnedMeshRenderer body = rendere[0];

						if (body != null && body.materials.Length > 0 && body.materials[0] != null)
						{
							// The prefab's own texture is the base that the kit and number pixels
							// are pasted onto.
							skinTexture	= body.materials[0].mainTexture;
							Texture2D atlas = createAtlasBodyTexture(body_textures, skinTexture, numberTexture);
							if (atlas != null)
							{
								body.materials[0].mainTexture = atlas;
							}
						}
						body = null;
					}
					rendere = null;
				}
			}
			asset_name = AssetBundleData.GetScoutAssetFileName(AssetBundleData.SCOUT.ANIMATOR);
			if (!string.IsNullOrEmpty(asset_name))
			{
				if (AssetBundleLoader.mInstance.IsExistFile(asset_name))
				{
					if (!string.IsNullOrEmpty(this.eAnimationName))
					{
						AssetBundle ab = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(asset_name);
						if (ab != null)
						{
							RuntimeAnimatorController anim_ctrl = ab.LoadAsset(this.eAnimationName, typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
							if (anim_ctrl != null && this.eAnimator != null)
							{
								this.eAnimator.runtimeAnimatorController = anim_ctrl;
								this.eAnimator.Rebind();
							}
							anim_ctrl = null;
						}
						ab = null;
					}
				}
			}



			if (body_textures != null)
			{
				body_textures = null;
			}
			skinTexture = null;
			numberTexture = null;

			//バトル側のデータから作るかユーザーデータから作るかの処理を見えなくする
			if (user != null)
				user = null;

			uni = null;
		}

		Color32[] loadUniformTextureCommon(UniformAvatarInfomation uniform)
		{
			// The ids are passed in pants, shirt, socks, shoes order, with -1 in the last slot.
			int[] loadIDs = new int[] { uniform.pants_id, uniform.shirt_id, uniform.socks_id, uniform.shoes_id, -1 };
			//共通箇所
			return GameStateManager.AtlasBodyTex (loadIDs, null );
		}

		Texture2D createAtlasBodyTexture(Color32[] _body_textures, Texture _skin_tex, Texture _number_tex)
		{
			// テクスチャ情報をチェック
			if (_body_textures == null || _skin_tex == null || _number_tex == null)
			{
				return null;
			}

			// A texture that is not a Texture2D makes the cast null, and the model keeps its
			// original texture.
			Texture2D skin_texture		= _skin_tex as Texture2D;
			Texture2D number_texture	= _number_tex as Texture2D;
			if (skin_texture == null || number_texture == null)
			{
				return null;
			}


			// 各テクスチャの幅を設定
			int tex_width = 256;

			// テクスチャの大きさを決定
			Color32[] skin_colors = skin_texture.GetPixels32();
			
			{
				// テクスチャをピクセル単位で合成
				Color32[][] textures = new Color32[][] { _body_textures, number_texture.GetPixels32() };
				for (int i = 0; i < textures.Length; ++i)
				{
					// テクスチャ差分が無ければ飛ばす
					if (textures[i] == null)
					{
						continue;
					}

					Color32[] colors = textures[i];

					int tex_y			= TEX_POS_Y[i];
					int tex_x			= TEX_POS_X[i];
					int tex_length		= TEX_LENGTH[i];

					// Rows are counted from the top and flipped into bottom-up pixel order. For
					// example, the number's first pixel (x 45, y 142) reads index 64*63+0 = 4032
					// and writes skin index 256*113+45 = 28973.
					for (int y = tex_y; y < (tex_y + tex_length); y++)
					{
						for (int x = tex_x; x < (tex_x + tex_length); x++)
						{
							int pos_x			= x - tex_x;
							int pos_y			= y - tex_y;
							int attach_index	= (tex_length * (tex_length - pos_y - 1)) + pos_x;
							int skin_index		= (tex_width * (tex_width - y - 1)) + x;
							// Pixels with zero alpha are skipped, so the skin shows through
							// transparent parts of the kit and number.
							if (colors[attach_index].a != 0)
							{
								skin_colors[skin_index] = colors[attach_index];
							}
						}
					}						
				}
			}

			// テクスチャ作成
			Texture2D atlas_texture = new Texture2D(tex_width, tex_width);
			atlas_texture.SetPixels32(skin_colors);
			atlas_texture.Apply();

			return atlas_texture;
		}

		Texture loadTexture(ref string name)
		{
			//テクスチャロード

			//あらかじめ読み込む
			StringBuilder builder = new StringBuilder();
			builder.Append(AvatarDefine.RESOURCE_TEXTURE_PATH);
			builder.Append(name);
            // Loads from Resources under RESOURCE_TEXTURE_PATH; the result is null when nothing is
            // found or the asset is not a Texture.
            UnityEngine.Texture t = UnityEngine.Resources.Load(builder.ToString()) as UnityEngine.Texture;
			
			return t;
		}

		public GameObject GetModel()
		{
			return m_model;
		}

		/// <summary>
		/// The clone carries its textures with it, so only the animator controller is loaded again.
		/// </summary>
		public void CopyModel(GameObject model)
		{
			if (m_model != null)
			{
				Destroy(m_model);
				m_model = null;
			}

			m_model = Instantiate(model);
			m_model.transform.SetParent(transform, false);

			string asset_name = AssetBundleData.GetScoutAssetFileName(AssetBundleData.SCOUT.ANIMATOR);
			if (!string.IsNullOrEmpty(asset_name))
			{
				if (AssetBundleLoader.mInstance.IsExistFile(asset_name))
				{
					if (!string.IsNullOrEmpty(this.eAnimationName))
					{
						AssetBundle ab = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(asset_name);
						if (ab != null)
						{
							RuntimeAnimatorController anim_ctrl = ab.LoadAsset(this.eAnimationName, typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
							if (anim_ctrl != null && this.eAnimator != null)
							{
								this.eAnimator.runtimeAnimatorController = anim_ctrl;
								this.eAnimator.Rebind();
							}
							anim_ctrl = null;
						}
						ab = null;
					}
				}
			}
		}
	}
}
