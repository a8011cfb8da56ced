using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class AssetBundleData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly string	file_name = default(string);		//file_name
	public readonly int	appli_version = 0;		//appli_version: -1: delete the bundle
	public readonly int	language_type = 0;		//language_type: 0: one bundle for every language
	public readonly int	model_type = 0;		//model_type: MODEL_TYPE of the models in it, 0 for none
	public readonly int	model_id_min = 0;		//model_id_min
	public readonly int	model_id_max = 0;		//model_id_max

	// "private" because only the manager creates rows.
	private AssetBundleData() { }

	protected AssetBundleData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	// モデルの種類
	public enum MODEL_TYPE
	{
		NONE = 0,
		HAIR_MODEL = 1,
		HEAD_MODEL = 2,
		BODY_MODEL = 3,
		SKIN_TEXTURE = 4,
		FACEALL_TEXTURE = 5,
		HAIR_TEXTURE = 6,
	}

	// 特別扱いするアセットバンドル
	public enum ASSET_TYPE
	{
		SOUND,
		LOADING_BG,
		CAMPAIGN,
	}

	// スカウト演出のアセットバンドル
	public enum SCOUT
	{
		ANIMATOR,
		PREFAB,
	}

	private static readonly string[] ASSET_FILE_NAME = { "sound", "loading_bg", "campaign" };
	private static readonly string[] SCOUT_ASSET_FILE_NAME = { "animator_scout", "scout_prefab" };
	private static readonly string COMMON_LANGUAGE_FOLDER = "common";

	public static string GetAssetFileName(ASSET_TYPE type)
	{
		return ASSET_FILE_NAME[(int)type];
	}

	public static string GetScoutAssetFileName(SCOUT type)
	{
		return SCOUT_ASSET_FILE_NAME[(int)type];
	}

	public bool IsCommonLanguage()
	{
		return language_type == 0;
	}

	/// <summary>
	/// "common" for a bundle shared by every language, else the language's code.
	/// </summary>
	public string GetLanguageFolderName(DataBase.Language language)
	{
		if (IsCommonLanguage())
		{
			return COMMON_LANGUAGE_FOLDER;
		}
		LanguageData lang = LanguageDataManager.Get((int)language);
		return (lang != null) ? lang.language_code : COMMON_LANGUAGE_FOLDER;
	}

	/// <summary>
	/// The name on the server: the file name and the version after the last underscore
	/// (AssetBundleLoader.GetVersionId reads it back). The language only picks the folder.
	/// </summary>
	public string GetDownloadFileName(DataBase.Language language, bool force_common)
	{
		return file_name + "_" + appli_version;
	}
}
