using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// data
[Serializable]
public class GachaSchedulesData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly string	name = default(string);		//name
	public readonly string	description = default(string);		//description
	public readonly int	ex_gacha_type = 0;		//ex_gacha_type: ExGachaType
	public readonly int	cost_type = 0;		//cost_type
	public readonly int	ticket_item_category = 0;		//ticket_item_category
	public readonly int	step_num = 0;		//step_num: number of steps; PLANE_STEP or less for a plain gacha
	public readonly int	retry_num = 0;		//retry_num
	public readonly int	limit_level = 0;		//limit_level: 0: no level limit
	public readonly int	limit_number = 0;		//limit_number: 0: no number limit
	public readonly int	rare7s_amount = 0;		//rare7s_amount
	public readonly int	rare7_amount = 0;		//rare7_amount
	public readonly int	rare6_amount = 0;		//rare6_amount
	public readonly int	rare5_amount = 0;		//rare5_amount
	public readonly int	rare4_amount = 0;		//rare4_amount
	public readonly int	rare3_amount = 0;		//rare3_amount
	public readonly int	rare2_amount = 0;		//rare2_amount
	public readonly int	rare1_amount = 0;		//rare1_amount
	public readonly string	pickup_units = default(string);		//pickup_units: json list of pickup units
	public readonly string	image = default(string);		//image
	public readonly string	background_image = default(string);		//background_image
	public readonly int	assetbundle_no = 0;		//assetbundle_no
	public readonly int	time_zone_type = 0;		//time_zone_type
	public readonly string	start_at = default(string);		//start_at
	public readonly string	end_at = default(string);		//end_at

	// "private" because only the manager creates rows.
	private GachaSchedulesData() { }

	protected GachaSchedulesData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	public static readonly string GACHA_BUNDLE_NAME = "gacha{0}";
	/// <summary>
	/// Resources folder of the scout screen's own textures.
	/// </summary>
	public static readonly string GACHA_RESOURCE_PATH = "Scene/Scout/texture/";
	/// <summary>
	/// Names of the button textures that differ per language (LoadLanguageTexture).
	/// </summary>
	public static readonly string LANGUAGE_BUTTON_SCOUT = "button_scout";
	public static readonly string LANGUAGE_BUTTON_AGAIN = "button_again";
	public static readonly string LANGUAGE_BUTTON_RETRY = "button_retry";
	/// <summary>
	/// Texture of the scout history button.
	/// </summary>
	public static readonly string HISTORY_TEXTURE = "button_history";

	/// <summary>
	/// pickup_units parsed (AfterSetup); entries that do not convert are skipped.
	/// </summary>
	[NonSerialized]
	public List<PickupUnits> pickup_units_data;

	public override void AfterSetup()
	{
		base.AfterSetup();
		pickup_units_data = new List<PickupUnits>();
		IList json_list = MiniJSON.Json.Deserialize(pickup_units ?? string.Empty) as IList;
		if (json_list != null)
		{
			foreach (IDictionary json_info in json_list)
			{
				PickupUnits work_data;
				if (json_info != null && JsonHelper.FromJson<PickupUnits>(json_info, out work_data))
				{
					pickup_units_data.Add(work_data);
				}
			}
		}
	}

	// 説明文（改行コードを変換）
	public string GetDescription()
	{
		return (description != null) ? description.Replace("\\n", "\n") : string.Empty;
	}

	/// <summary>
	/// Banner image of the gacha, from the gacha bundle of assetbundle_no.
	/// </summary>
	public Texture LoadTexture()
	{
		Texture texture = null;
		AssetBundleLoader loader = AssetBundleLoader.mInstance;
		if (loader != null)
		{
			AssetBundle bundle = loader.LoadAssetBundleFromLocal(string.Format(GACHA_BUNDLE_NAME, assetbundle_no));
			if (bundle != null)
			{
				texture = bundle.LoadAsset(image, typeof(Texture)) as Texture;
			}
		}
		return texture;
	}

	/// <summary>
	/// Background image of the gacha detail, from the same bundle.
	/// </summary>
	public Texture LoadBackGround()
	{
		Texture texture = null;
		AssetBundleLoader loader = AssetBundleLoader.mInstance;
		if (loader != null)
		{
			AssetBundle bundle = loader.LoadAssetBundleFromLocal(string.Format(GACHA_BUNDLE_NAME, assetbundle_no));
			if (bundle != null)
			{
				texture = bundle.LoadAsset(background_image, typeof(Texture)) as Texture;
			}
		}
		return texture;
	}

	// 履歴ボタンのテクスチャ
	public static Texture LoadHistoryTexture()
	{
		return Resources.Load<Texture>(GACHA_RESOURCE_PATH + HISTORY_TEXTURE);
	}

	/// <summary>
	/// A button texture of the current language, from the scout resources folder of the language
	/// code (for example ".../en/button_scout").
	/// </summary>
	public static Texture LoadLanguageTexture(string name)
	{
		string lang_code = "ja";
		LanguageData lang = LanguageDataManager.Get((int)SaveDataManager.Data.m_LanguageID);
		if (lang != null)
		{
			lang_code = lang.language_code;
		}
		return Resources.Load<Texture>(GACHA_RESOURCE_PATH + lang_code + "/" + name);
	}
}
