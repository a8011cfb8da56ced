/*
 * Lists the master data the club information scene depends on and turns it into a list of data
 * names used as a check list. GetClubInformationSceneMasterVersions asks each data manager for its
 * MasterVersion record, and GetClubInformationSceneMasterCheckList maps those records to their
 * data_name strings. m_MasterCheckList stores that result as its single entry when the class is
 * first initialized, next to a one-member MASTER_NAME enum.
 */
using System.Collections.Generic;
using UnityEngine;
using DataBase;

/// <summary>
/// マスターZIP関連で必要な定義を列挙値、列挙値と紐づいた変数で保持する
/// </summary>
public class OtherMasterDefine
{
	/// <summary>
	/// マスターデータのチェックリスト
	/// </summary>
	public static readonly List<List<string>> m_MasterCheckList = new List<List<string>>
	{
		GetClubInformationSceneMasterCheckList(),       // クラブ情報マスター
	};
	
	/// <summary>
	/// CLUB_INFORMATION has value 0, the same index that the club information entry takes in
	/// m_MasterCheckList.
	/// </summary>
	public enum MASTER_NAME
    {	
    	CLUB_INFORMATION,       // クラブ情報マスター
	}

	/// <summary>
	/// クラブ情報マスターのバージョンを取得
	/// </summary>
	public static List<MasterVersion> GetClubInformationSceneMasterVersions()
	{
		// A new list is built on every call, so every call reads the managers' current version
		// records. The order here sets the order of the names in the check list.
		return new List<MasterVersion>()
		{		
			GameConstantDataManager.GetMasterVersionData(),
			TextDataManager.GetMasterVersionData(),
			CheatAppDataManager.GetMasterVersionData(),
			AssetBundleDataManager.GetMasterVersionData(),
			NationalityDataManager.GetMasterVersionData(),
			ClubPhraseDataManager.GetMasterVersionData(),
			HelpMenuDataManager.GetMasterVersionData(),
			HelpTextDataManager.GetMasterVersionData(),
			FootballerLevelDataManager.GetMasterVersionData(),
			PcFootballerDataManager.GetMasterVersionData(),
			MaxFootballerDataManager.GetMasterVersionData(),
			RarityDataManager.GetMasterVersionData(),
			SkillDataManager.GetMasterVersionData(),
			GuildStanceDataManager.GetMasterVersionData(),
			GuildScoutStanceDataManager.GetMasterVersionData(),
			GuildItemsDataManager.GetMasterVersionData(),
			GuildInitialItemStacksDataManager.GetMasterVersionData(),
			GuildAchievementDataManager.GetMasterVersionData(),
			NickNameDataManager.GetMasterVersionData(),
			AchievementsDataManager.GetMasterVersionData(),
			ExternalAchievementsDataManager.GetMasterVersionData(),
			ExchangeMedalDataManager.GetMasterVersionData(),
		};
	}
	
	/// <summary>
	/// クラブ情報マスターのチェックリストを取得
	/// </summary>
	public static List<string> GetClubInformationSceneMasterCheckList()
	{
		List<MasterVersion> master_versions = GetClubInformationSceneMasterVersions();

		// GetRange(0, Count) spans every element, so the result holds one data_name per version in
		// the same order: 22 versions give 22 names.
		return master_versions.GetRange(0, master_versions.Count)
			.ConvertAll<string>((MasterVersion master_version) => master_version.data_name);
	}
}
