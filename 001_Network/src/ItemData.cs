/*
 * Holds one row of the items table and turns it into assets and avatar settings. After
 * deserialization, AfterSetup turns escaped line breaks in description into real ones. LoadIcon
 * picks an asset bundle by category and reads the icon named by image. Emblems use a tutorial
 * bundle until sign-up is done. LoadTexture reads texture_name from an avatar texture bundle. The
 * SetUniformItem and SetupUniform pairs write an avatar item's id into the slot for its body part,
 * and SetupUniform also writes the color and number ids; the array overloads first pick the entry
 * for avatar_player_type.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;

[System.Serializable]
public class ItemData : DataBase.DataBasis
{
	/// <summary>
	/// Written into uniform slots by the setup methods and included in their exception messages.
	/// </summary>
	public readonly int         id;
	public readonly string      name;
	public readonly ItemCategoryId  category;
	public readonly int			rarity_id;
	/// <summary>
	/// Not readonly, unlike most fields, because AfterSetup rewrites it in place.
	/// </summary>
	public string   			description;
	public readonly string      image;
	public readonly int			assetbundle_no;
	public readonly int			max_stack;
	public readonly int			other_can_present;
	public readonly int			other_can_trade;
	public readonly int			can_send_guild_box;
	public readonly int			can_sell;
	public readonly int			sell_price;
	public readonly int			seq;
	public readonly int			is_my_gacha_ticket;
	public readonly int			substitute_item_id; 
	// AVATAR
	public readonly ItemAvatarPartType				avatar_part_type;
	public readonly PlayerAvatarType				avatar_player_type;
	/// <summary>
	/// Fields with both attributes are skipped by both serializers; the avatar design and color ids
	/// below are read by SetupUniform and by the manager's texture check and avatar lookup.
	/// </summary>
	[System.NonSerialized]
	[JsonNonSerialized]
	public readonly int				avatar_shirt_id;
	[System.NonSerialized]
	[JsonNonSerialized]
	public readonly int				avatar_shirt_color_id;
	[System.NonSerialized]
	[JsonNonSerialized]
	public readonly int				avatar_pants_id;
	[System.NonSerialized]
	[JsonNonSerialized]
	public readonly int				avatar_pants_color_id;
	[System.NonSerialized]
	[JsonNonSerialized]
	public readonly int				avatar_socks_id;
	[System.NonSerialized]
	[JsonNonSerialized]
	public readonly int				avatar_socks_color_id;
	[System.NonSerialized]
	[JsonNonSerialized]
	public readonly int				avatar_shoes_id;
	[System.NonSerialized]
	[JsonNonSerialized]
	public readonly int				avatar_shoes_color_id;
	[System.NonSerialized]
	[JsonNonSerialized]
	public readonly int				avatar_gloves_id;
	[System.NonSerialized]
	[JsonNonSerialized]
	public readonly int				avatar_gloves_color_id;
	/// <summary>
	/// Copied into the uniform's number_id only when a shirt item is applied.
	/// </summary>
	public readonly int					avatar_number_id;					
	// TEXTURE
	public readonly string			texture_name;
	public readonly int			texture_assetbundle_no;
	// COACH
	public readonly string		coach_model_name;
	[System.NonSerialized]
	[JsonNonSerialized]
	public readonly string		coach_head_name;
	public readonly int			coach_assetbundle_no;
	// JERSEY
	[System.NonSerialized]
	[JsonNonSerialized]
	public readonly string		jersey_texture_name;
	[System.NonSerialized]
	[JsonNonSerialized]
	public readonly int			jersey_assetbundle_no;
	// SKIN
	[System.NonSerialized]
	[JsonNonSerialized]
	public readonly string		skin_texture_name;
	[System.NonSerialized]
	[JsonNonSerialized]
	public readonly int			skin_assetbundle_no;
	// MENTAL TRAINER
	public readonly string		mental_trainer_model_name;
	public readonly int			mental_trainer_assetbundle_no;


	private ItemData() { }

	/// <summary>
	/// Deserialization entry point; SerializeHelper.Constructor fills the fields from info.
	/// </summary>
	protected ItemData(SerializationInfo info, StreamingContext context) {
		SerializeHelper.Constructor(this, info, context);
		return;
	}

	/// <summary>
	/// The bundle name formats take a bundle number as {0}, so ITEM_BUNDLE_NAME with assetbundle_no
	/// 3 gives item3.
	/// </summary>
	public static readonly string RESOURCE_TEXTURE_PATH				= "Item/";
	public static readonly string ITEM_BUNDLE_NAME					= "item{0}";
	public static readonly string AVATAR_ICON_BUNDLE_NAME			= "avataricon{0}";
	public static readonly string AVATAR_TEXTURE_BUNDLE_NAME		= "avatartexture{0}";
	public static readonly string EMBLEM_BUNDLE_NAME				= "emblem{0}";
	public static readonly string ITEM_COACH_BUNDLE_NAME			= "item_coach{0}";
	public static readonly string ASSISTANT_ICON_BUNDLE_NAME		= "item_assistant{0}";
	public static readonly string ITEM_MENTAL_BUNDLE_NAME			= "item_mental{0}";

	/// <summary>
	/// Runs the base setup first, then turns each two-character backslash-n sequence from the data
	/// into a real newline; a null description is left as it is.
	/// </summary>
	public override void AfterSetup()
	{
		base.AfterSetup();
		if (description != null)
		{
			description = description.Replace("\\n", "\n");
		}
	}

	public Texture	LoadIcon() {
		AssetBundle					bundle  = null;
		Texture					    texture = null;

		// With no loader instance the switch is skipped, bundle stays null and the method returns
		// null.
		AssetBundleLoader Instance = AssetBundleLoader.mInstance;
		if (Instance != null)
		{
			switch (category)
			{
				case ItemCategoryId.EMBLEM:
				{
					// Until the sign-up tutorial flag is set, emblems come from a tutorial bundle
					// instead of their numbered emblem bundle.
					bool isTutorial = !SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SIGN_UP");
					if (isTutorial)
					{
						bundle = Instance.LoadAssetBundleFromLocal(AssetBundleLoader.TUTORIAL_ASSET_BUNDLE_OPENING_DEMO_2);
					}
					else
					{
						bundle = Instance.LoadAssetBundleFromLocal(string.Format(EMBLEM_BUNDLE_NAME, assetbundle_no));
					}
				}
				break;
				case ItemCategoryId.AVATAR:
				case ItemCategoryId.SCOUT_AVATAR:
					bundle = Instance.LoadAssetBundleFromLocal(string.Format(AVATAR_ICON_BUNDLE_NAME, assetbundle_no));
					break;
				case ItemCategoryId.COACH:
					bundle = Instance.LoadAssetBundleFromLocal(string.Format(ITEM_COACH_BUNDLE_NAME, assetbundle_no));
					break;
				case ItemCategoryId.ASSISTANT:
					bundle = Instance.LoadAssetBundleFromLocal(string.Format(ASSISTANT_ICON_BUNDLE_NAME, assetbundle_no));
					break;
				// All four status reset categories share the mental item bundle format.
				case ItemCategoryId.STATUS_RESET:
				case ItemCategoryId.STATUS_RESET6:
				case ItemCategoryId.STATUS_RESET5:
				case ItemCategoryId.STATUS_RESET4:
					bundle = Instance.LoadAssetBundleFromLocal(string.Format(ITEM_MENTAL_BUNDLE_NAME, assetbundle_no));
					break;
				// Every other category, including any not listed, uses the generic item bundle.
				default:
					bundle = Instance.LoadAssetBundleFromLocal(string.Format(ITEM_BUNDLE_NAME, assetbundle_no));
					break;
			}
		}
		
		if (bundle != null)
		{
			// Tries a Sprite first; on success the sprite's texture is kept and the Sprite asset
			// itself is unloaded, otherwise the same name is loaded as a Texture. Null comes back
			// when neither exists.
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
		return(texture);
	}

	/// <summary>
	/// Loads texture_name from the avatar texture bundle numbered texture_assetbundle_no, or from
	/// the tutorial bundle before sign-up, with no category switch; returns null when the bundle or
	/// asset is missing.
	/// </summary>
	public Texture	LoadTexture()
	{
		AssetBundle					bundle  = null;
		Texture					    texture = null;

		bool isTutorial = !SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SIGN_UP");
		if (isTutorial)
		{
			bundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(AssetBundleLoader.TUTORIAL_ASSET_BUNDLE_OPENING_DEMO_2);
		}
		else
		{
			bundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(string.Format(AVATAR_TEXTURE_BUNDLE_NAME, texture_assetbundle_no));
		}

		if (bundle != null)
		{
			texture = bundle.LoadAsset(texture_name, typeof(Texture)) as Texture;
		}

		return(texture);
	}


	/// <summary>
	/// Picks the set at index avatar_player_type; a null array, an index past the end or a null
	/// entry leaves everything unchanged. The entry is a reference, so the overload's writes land
	/// in the array's element.
	/// </summary>
	public void SetUniformItem(ref UniformItemSet[] itemsets) {
		PlayerAvatarType playerType = avatar_player_type;

		if ((itemsets != null) && ((int)playerType < itemsets.Length) && (itemsets[(int)playerType] != null)) {
			UniformItemSet itemset = itemsets[(int)playerType];

			SetUniformItem(ref itemset);
		}
	}

	public void SetUniformItem(ref UniformItemSet itemset) {
		// The category check runs before the null check, so a non-avatar item throws even when
		// itemset is null.
		if ((category != ItemCategoryId.AVATAR) && (category != ItemCategoryId.SCOUT_AVATAR)) {
			throw new Exception("not avatar id=" + id);
		}

		if (itemset != null) {
			// Only the slot for this item's part is written; other slots keep their ids, and an
			// unknown part type throws.
			switch (avatar_part_type) {
				case ItemAvatarPartType.SHIRT:
					itemset.shirt_item_id = id;
					break;
				case ItemAvatarPartType.TROUSERS:
					itemset.pants_item_id = id;
					break;
				case ItemAvatarPartType.SOCKS:
					itemset.socks_item_id = id;
					break;
				case ItemAvatarPartType.SHOES:
					itemset.shoes_item_id = id;
					break;
				case ItemAvatarPartType.GLOVE:
					itemset.gloves_item_id = id;
					break;
				default:
					throw new Exception("wrong avatar_part_type=" + avatar_part_type + " id=" + id);
			}
		}
	}

	/// <summary>
	/// Same selection by avatar_player_type as the UniformItemSet overload, applied to uniform
	/// appearance data.
	/// </summary>
	public void SetupUniform(ref UniformAvatarInfomation[] uniforms) {
		PlayerAvatarType playerType = avatar_player_type;

		if ((uniforms != null) && ((int)playerType < uniforms.Length) && (uniforms[(int)playerType] != null)) {
			UniformAvatarInfomation uniform = uniforms[(int)playerType];

			SetupUniform(ref uniform);
		}
	}

	public void SetupUniform(ref UniformAvatarInfomation uniform) {
		if ((category != ItemCategoryId.AVATAR) && (category != ItemCategoryId.SCOUT_AVATAR)) {
			throw new Exception("not avatar id=" + id);
		}

		if (uniform != null) {
			// Each part writes the item id together with its matching color id; shirts also set
			// the number id.
			switch (avatar_part_type) {
				case ItemAvatarPartType.SHIRT:
					uniform.shirt_id = id;
					uniform.shirt_color_id = avatar_shirt_color_id;
					uniform.number_id = avatar_number_id;
					break;
				case ItemAvatarPartType.TROUSERS:
					uniform.pants_id = id;
					uniform.pants_color_id = avatar_pants_color_id;
					break;
				case ItemAvatarPartType.SOCKS:
					uniform.socks_id = id;
					uniform.socks_color_id = avatar_socks_color_id;
					break;
				case ItemAvatarPartType.SHOES:
					uniform.shoes_id = id;
					uniform.shoes_color_id = avatar_shoes_color_id;
					break;
				case ItemAvatarPartType.GLOVE:
					uniform.gloves_id = id;
					uniform.gloves_color_id = avatar_gloves_color_id;
					break;
				default:
					throw new Exception("wrong avatar_part_type=" + avatar_part_type + " id=" + id);
			}
		}
	}
}
