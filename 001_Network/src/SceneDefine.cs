/*
 * Holds two tables indexed by SceneChanger.SceneName values: the frame rate each scene runs at and
 * the master table names each scene checks before it opens. The frame-rate table is built by the
 * static initializer, which starts every scene at USER_RATE and then sets the fixed-rate scenes by
 * single values and inclusive enum ranges. The check-list table is built on the first read of
 * m_MasterCheckList. That build starts every slot as an empty list, then fills the scenes that
 * need checks from per-scene builders; each builder gathers the data managers' MasterVersion
 * entries and toCheckList keeps only their data_name. A few builders are public and return the
 * versions themselves, so code outside this class can use them too.
 */
using System.Collections.Generic;
using UnityEngine;
using DataBase;

/// <summary>
/// シーン毎の定義（フレームレート、マスターチェックリスト）
/// Both tables are indexed by SceneChanger.SceneName, as callers index them with scene values
/// and scene numbers alike.
/// </summary>
public class SceneDefine
{
	/// <summary>
	/// Master checks that callers name by mode: each value is the scene the mode opens, so it
	/// indexes m_MasterCheckList like a scene does.
	/// </summary>
	public enum CheckModeType
	{
		/// <summary>
		/// Each mode takes its scene's number, so casting a mode to int indexes the same slot as
		/// its scene: CheckModeType.MATCH reads FRIENDLY_MATCH's list and ABROAD reads
		/// STUDY_ABROAD's. Every one of these sixteen scenes is given its own list in
		/// createMasterCheckList.
		/// </summary>
		CAREER				= SceneChanger.SceneName.CAREER,
		CUP					= SceneChanger.SceneName.CUP,
		MATCH				= SceneChanger.SceneName.FRIENDLY_MATCH,
		DAILY				= SceneChanger.SceneName.DAILY_TRAINING,
		COACHING			= SceneChanger.SceneName.COACHING,
		ENTIRE_TRAINING		= SceneChanger.SceneName.ENTIRE_TRAINING,
		INDIVIDUAL_TRAINING	= SceneChanger.SceneName.INDIVIDUAL_TRAINING,
		ABROAD				= SceneChanger.SceneName.STUDY_ABROAD,
		ITEM				= SceneChanger.SceneName.ITEM,
		ITEM_SHOP			= SceneChanger.SceneName.ITEM_SHOP,
		EXCHANGE_MEDAL		= SceneChanger.SceneName.MEDAL_TRADE,
		EXCHANGE_TICKET		= SceneChanger.SceneName.EXCHANGE_TICKETS,
		FRIEND				= SceneChanger.SceneName.FRIEND,
		INVITE				= SceneChanger.SceneName.INVITE,
		TRADE				= SceneChanger.SceneName.TRADE,
		OTHERS				= SceneChanger.SceneName.OTHERS,
	}

	// 固定しないシーン（ユーザー設定のフレームレートを使う）
	private const int	USER_RATE = -1;

	/// <summary>
	/// Frame rate of each scene; USER_RATE uses SaveData.m_FrameRate. The scenes before the save
	/// data is loaded (APP_ROOT, TITLE, the opening) and the 3D match and direction scenes run at
	/// the fixed default rate.
	/// </summary>
	public static readonly int[] m_SafeFrameRateList = createSafeFrameRateList();

	/// <summary>
	/// Backing field of m_MasterCheckList; it stays null until the first read, so nothing asks the
	/// data managers for their names before then.
	/// </summary>
	private static List<string>[]	s_masterCheckList = null;

	/// <summary>
	/// Names of the master tables each scene checks before it opens (MessageMasterCheck and the
	/// scene requests take them as version_list). Built on first use, as building asks the data
	/// managers for their names.
	/// </summary>
	public static List<string>[] m_MasterCheckList
	{
		get
		{
			// Built on the first read only; every later read returns the same array and the same
			// list objects, so a caller that adds to or removes from a scene's list changes it for
			// all later readers.
			if (s_masterCheckList == null)
			{
				s_masterCheckList = createMasterCheckList();
			}
			return s_masterCheckList;
		}
	}

	private static int[] createSafeFrameRateList()
	{
		// One slot for each value from 0 up to one below _TERM; a scene numbered _TERM or higher
		// has no slot, and indexing it throws IndexOutOfRangeException.
		int[] list = new int[(int)SceneChanger.SceneName._TERM];
		for (int i = 0; i < list.Length; i++)
		{
			// Every scene starts at USER_RATE, so a scene not set below follows
			// SaveData.m_FrameRate.
			list[i] = USER_RATE;
		}

		// These scenes take the fixed default rate; RETURN_TO_TITLE leads straight into the title,
		// so it takes it too.
		list[(int)SceneChanger.SceneName.APP_ROOT]			= CommonParam.DEFAULT_FRAME_RATE;
		list[(int)SceneChanger.SceneName.TITLE]				= CommonParam.DEFAULT_FRAME_RATE;
		list[(int)SceneChanger.SceneName.RETURN_TO_TITLE]	= CommonParam.DEFAULT_FRAME_RATE;
		// The ranges are inclusive and follow the declaration order of SceneChanger.SceneName:
		// every scene declared between the two ends takes the fixed rate, so moving or inserting a
		// scene in that enum changes its rate here without any edit to this file.
		for (int i = (int)SceneChanger.SceneName.OPENING_DEMO_00; i <= (int)SceneChanger.SceneName.OPENING_DEMO_05; i++)
		{
			list[i] = CommonParam.DEFAULT_FRAME_RATE;
		}
		// 試合と演出
		for (int i = (int)SceneChanger.SceneName.MATCH; i <= (int)SceneChanger.SceneName.PERFORMANCE_VICTORY_POSE; i++)
		{
			list[i] = CommonParam.DEFAULT_FRAME_RATE;
		}
		// Same rule for the championship scenes, from the controller through CHAMPIONSHIP_01.
		for (int i = (int)SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER; i <= (int)SceneChanger.SceneName.CHAMPIONSHIP_01; i++)
		{
			list[i] = CommonParam.DEFAULT_FRAME_RATE;
		}
		// If either end pair here were declared in reverse order, the loop would run zero times
		// and leave those scenes at USER_RATE.
		for (int i = (int)SceneChanger.SceneName.SCOUT_DIRECTOR_CONTROLLER; i <= (int)SceneChanger.SceneName.ADVERTISE_2D; i++)
		{
			list[i] = CommonParam.DEFAULT_FRAME_RATE;
		}
		for (int i = (int)SceneChanger.SceneName.ADVERTISE01; i <= (int)SceneChanger.SceneName.ADVERTISE07; i++)
		{
			list[i] = CommonParam.DEFAULT_FRAME_RATE;
		}
		return list;
	}

	private static List<string>[] createMasterCheckList()
	{
		// Scenes with no list of their own check nothing (an empty list).
		List<string>[] list = new List<string>[(int)SceneChanger.SceneName._TERM];
		// Every slot gets an empty list first, so no scene's entry is null and a caller can
		// iterate any slot; a scene checks nothing unless it is assigned below.
		for (int i = 0; i < list.Length; i++)
		{
			list[i] = new List<string>();
		}

		// Each scene's names come from its builder's MasterVersion list through toCheckList, in
		// the builder's order; the same name, such as the campaign schedules table's, can sit in
		// several scenes' lists.
		list[(int)SceneChanger.SceneName.CUP]					= toCheckList(getCupSceneMasterVersions());
		list[(int)SceneChanger.SceneName.FRIENDLY_MATCH]		= toCheckList(getMatchSceneMasterVersions());
		list[(int)SceneChanger.SceneName.DAILY_TRAINING]		= toCheckList(GetMessageStartDailyTrainingMasterVersions());
		list[(int)SceneChanger.SceneName.COACHING]				= toCheckList(GetMessageUseCoachMasterVersions());
		list[(int)SceneChanger.SceneName.STUDY_ABROAD]			= toCheckList(getAbroadSceneMasterVersions());
		list[(int)SceneChanger.SceneName.FORMATION]				= toCheckList(getFormationSceneMasterVersions());
		// The three footballer list scenes each call the builder again, so they hold equal but
		// separate list objects, and changing one leaves the others alone; USER_BOX and ITEM are
		// built the same way.
		list[(int)SceneChanger.SceneName.STOCKYARD]				= toCheckList(getFootballerListSceneMasterVersions());
		list[(int)SceneChanger.SceneName.PLAYER_SELL_LIST]		= toCheckList(getFootballerListSceneMasterVersions());
		list[(int)SceneChanger.SceneName.PLAYER_LIST]			= toCheckList(getFootballerListSceneMasterVersions());
		list[(int)SceneChanger.SceneName.SCOUT]					= toCheckList(getScoutSceneMasterVersions());
		list[(int)SceneChanger.SceneName.ITEM_SHOP]				= toCheckList(GetItemShopSceneMasterVersions());
		list[(int)SceneChanger.SceneName.MEDAL_TRADE]			= toCheckList(getExchangeMedalSceneMasterVersions());
		list[(int)SceneChanger.SceneName.FRIEND]				= toCheckList(getFriendSceneMasterVersions());
		list[(int)SceneChanger.SceneName.INVITE]				= toCheckList(getInviteSceneMasterVersions());
		list[(int)SceneChanger.SceneName.TRADE]					= toCheckList(getTradeSceneMasterVersions());
		list[(int)SceneChanger.SceneName.OTHERS]				= toCheckList(getOthersSceneMasterVersions());
		list[(int)SceneChanger.SceneName.INDIVIDUAL_TRAINING]	= toCheckList(GetMessageStartIndividualTrainingMasterVersions());
		list[(int)SceneChanger.SceneName.ENTIRE_TRAINING]		= toCheckList(getEntireTrainingSceneMasterVersions());
		list[(int)SceneChanger.SceneName.CAREER]				= toCheckList(getCareerSceneMasterVersions());
		list[(int)SceneChanger.SceneName.USER_BOX]				= toCheckList(getItemSceneMasterVersions());
		list[(int)SceneChanger.SceneName.ITEM]					= toCheckList(getItemSceneMasterVersions());
		list[(int)SceneChanger.SceneName.UNION]					= toCheckList(getUnionSceneMasterVersions());
		// This builder already returns names, so no toCheckList call is needed here.
		list[(int)SceneChanger.SceneName.UNION_CUP_TOP_MENU]	= GetGuildEventSceneMasterCheckList();
		list[(int)SceneChanger.SceneName.EXCHANGE_TICKETS]		= toCheckList(getExchangeTicketSceneMasterVersions());
		return list;
	}

	// バージョンリスト → チェックリスト（マスター名）
	private static List<string> toCheckList(List<MasterVersion> master_versions)
	{
		// ConvertAll makes a new list of the same length and order, one data_name per version; an
		// empty version list gives an empty check list.
		return master_versions.ConvertAll<string>((MasterVersion master_version) => master_version.data_name);
	}

	/// <summary>
	/// ショップのマスターバージョン
	/// </summary>
	public static List<MasterVersion> GetItemShopSceneMasterVersions()
	{
		// Public, unlike most builders here, so callers can take the versions themselves; the
		// ITEM_SHOP slot of the check list keeps only their names.
		return new List<MasterVersion>()
		{
			ShopItemDataManager.GetMasterVersionData(),
			IapShopItemDataManager.GetMasterVersionData(),
			IapShopItemAdditionsDataManager.GetMasterVersionData(),
			ItemDataManager.GetMasterVersionData(),
			CampaignSchedulesDataManager.GetMasterVersionData(),
		};
	}

	/// <summary>
	/// コーチング（MessageUseCoach）のマスターバージョン
	/// </summary>
	public static List<MasterVersion> GetMessageUseCoachMasterVersions()
	{
		// Coaching, daily training and individual training each list their own tables followed by
		// the footballer level and campaign schedule tables.
		return new List<MasterVersion>()
		{
			CoachesDataManager.GetMasterVersionData(),
			ExperienceTicketsDataManager.GetMasterVersionData(),
			FootballerLevelDataManager.GetMasterVersionData(),
			CampaignSchedulesDataManager.GetMasterVersionData(),
		};
	}

	/// <summary>
	/// 部活（MessageStartDailyTraining）のマスターバージョン
	/// </summary>
	public static List<MasterVersion> GetMessageStartDailyTrainingMasterVersions()
	{
		return new List<MasterVersion>()
		{
			DailyTrainingGameDataManager.GetMasterVersionData(),
			DailyTrainingAdvertisesDataManager.GetMasterVersionData(),
			FootballerLevelDataManager.GetMasterVersionData(),
			CampaignSchedulesDataManager.GetMasterVersionData(),
		};
	}

	/// <summary>
	/// 個人練習（MessageStartIndividualTraining）のマスターバージョン
	/// </summary>
	public static List<MasterVersion> GetMessageStartIndividualTrainingMasterVersions()
	{
		return new List<MasterVersion>()
		{
			IndividualTrainingDataManager.GetMasterVersionData(),
			IndividualTrainingGameDataManager.GetMasterVersionData(),
			FootballerLevelDataManager.GetMasterVersionData(),
			CampaignSchedulesDataManager.GetMasterVersionData(),
		};
	}

	/// <summary>
	/// ユニオンカップ（ギルドイベント）のマスターチェックリスト
	/// </summary>
	public static List<string> GetGuildEventSceneMasterCheckList()
	{
		// Unlike the other public builders, this returns names, which the UNION_CUP_TOP_MENU slot
		// stores directly.
		return toCheckList(new List<MasterVersion>()
		{
			GuildCupSchedulesDataManager.GetMasterVersionData(),
			GuildCupPraiseTextsDataManager.GetMasterVersionData(),
			GuildItemsDataManager.GetMasterVersionData(),
			CampaignSchedulesDataManager.GetMasterVersionData(),
		});
	}

	private static List<MasterVersion> getCupSceneMasterVersions()
	{
		// Covers the schedule, award and praise text tables of the regular, regulation, challenge
		// and beginner cups (phases too, except for the challenge cup), plus the regulations that
		// RegulationText looks names up in, the tutorial cup opponents, the NPC clubs and the
		// campaign schedules.
		return new List<MasterVersion>()
		{
			CupScheduleDataManager.GetMasterVersionData(),
			CupPhaseDataManager.GetMasterVersionData(),
			CupAwardDataManager.GetMasterVersionData(),
			CupPraiseTextsDataManager.GetMasterVersionData(),
			RegulationCupScheduleDataManager.GetMasterVersionData(),
			RegulationCupPhaseDataManager.GetMasterVersionData(),
			RegulationCupAwardDataManager.GetMasterVersionData(),
			RegulationCupPraiseTextsDataManager.GetMasterVersionData(),
			ChallengeCupScheduleDataManager.GetMasterVersionData(),
			ChallengeCupAwardsDataManager.GetMasterVersionData(),
			ChallengeCupPraiseTextsDataManager.GetMasterVersionData(),
			BeginnerCupScheduleDataManager.GetMasterVersionData(),
			BeginnerCupPhaseDataManager.GetMasterVersionData(),
			BeginnerCupAwardDataManager.GetMasterVersionData(),
			BeginnerCupPraiseTextsDataManager.GetMasterVersionData(),
			RegulationDataManager.GetMasterVersionData(),
			TutorialCupOpponentDataManager.GetMasterVersionData(),
			NpcClubDataManager.GetMasterVersionData(),
			CampaignSchedulesDataManager.GetMasterVersionData(),
		};
	}

	private static List<MasterVersion> getCareerSceneMasterVersions()
	{
		// Private builders make a new list on each call and are read only by
		// createMasterCheckList, once for each slot they fill.
		return new List<MasterVersion>()
		{
			CareerLeaguesDataManager.GetMasterVersionData(),
			CareerAreasDataManager.GetMasterVersionData(),
			CareerRaidsDataManager.GetMasterVersionData(),
			NpcClubDataManager.GetMasterVersionData(),
			CampaignSchedulesDataManager.GetMasterVersionData(),
		};
	}

	private static List<MasterVersion> getMatchSceneMasterVersions()
	{
		// The friendly match scene checks the skill table too, as the formation and footballer
		// list scenes do.
		return new List<MasterVersion>()
		{
			FriendMatchDataManager.GetMasterVersionData(),
			NpcClubDataManager.GetMasterVersionData(),
			SkillDataManager.GetMasterVersionData(),
		};
	}

	private static List<MasterVersion> getAbroadSceneMasterVersions()
	{
		return new List<MasterVersion>()
		{
			AbroadTrainingDataManager.GetMasterVersionData(),
			CampaignSchedulesDataManager.GetMasterVersionData(),
		};
	}

	private static List<MasterVersion> getEntireTrainingSceneMasterVersions()
	{
		return new List<MasterVersion>()
		{
			EntireTraningsDataManager.GetMasterVersionData(),
			FootballerLevelDataManager.GetMasterVersionData(),
			CampaignSchedulesDataManager.GetMasterVersionData(),
		};
	}

	private static List<MasterVersion> getFormationSceneMasterVersions()
	{
		return new List<MasterVersion>()
		{
			FormationDataManager.GetMasterVersionData(),
			PositionBonusDataManager.GetMasterVersionData(),
			SkillDataManager.GetMasterVersionData(),
		};
	}

	private static List<MasterVersion> getFootballerListSceneMasterVersions()
	{
		return new List<MasterVersion>()
		{
			PcFootballerDataManager.GetMasterVersionData(),
			MaxFootballerDataManager.GetMasterVersionData(),
			RarityDataManager.GetMasterVersionData(),
			SkillDataManager.GetMasterVersionData(),
			FootballerLevelDataManager.GetMasterVersionData(),
		};
	}

	private static List<MasterVersion> getScoutSceneMasterVersions()
	{
		return new List<MasterVersion>()
		{
			GachaSchedulesDataManager.GetMasterVersionData(),
			GachaStepsDataManager.GetMasterVersionData(),
			GachaUnitsDataManager.GetMasterVersionData(),
			ScoutEffectDataManager.GetMasterVersionData(),
			CampaignSchedulesDataManager.GetMasterVersionData(),
		};
	}

	/// <summary>
	/// USER_BOX and ITEM share this list: the present reasons beside the item and experience ticket
	/// tables.
	/// </summary>
	private static List<MasterVersion> getItemSceneMasterVersions()
	{
		return new List<MasterVersion>()
		{
			ItemDataManager.GetMasterVersionData(),
			ExperienceTicketsDataManager.GetMasterVersionData(),
			PresentReasonsDataManager.GetMasterVersionData(),
		};
	}

	private static List<MasterVersion> getExchangeMedalSceneMasterVersions()
	{
		return new List<MasterVersion>()
		{
			ExchangeMedalDataManager.GetMasterVersionData(),
			ItemDataManager.GetMasterVersionData(),
		};
	}

	private static List<MasterVersion> getExchangeTicketSceneMasterVersions()
	{
		return new List<MasterVersion>()
		{
			ExchangeTicketsDataManager.GetMasterVersionData(),
			ItemDataManager.GetMasterVersionData(),
		};
	}

	private static List<MasterVersion> getFriendSceneMasterVersions()
	{
		return new List<MasterVersion>()
		{
			NationalityDataManager.GetMasterVersionData(),
			ClubPhraseDataManager.GetMasterVersionData(),
		};
	}

	private static List<MasterVersion> getInviteSceneMasterVersions()
	{
		return new List<MasterVersion>()
		{
			TeacherAwardDataManager.GetMasterVersionData(),
		};
	}

	private static List<MasterVersion> getTradeSceneMasterVersions()
	{
		return new List<MasterVersion>()
		{
			ItemDataManager.GetMasterVersionData(),
			PcFootballerDataManager.GetMasterVersionData(),
		};
	}

	private static List<MasterVersion> getOthersSceneMasterVersions()
	{
		return new List<MasterVersion>()
		{
			TipsDataManager.GetMasterVersionData(),
			HelpMenuDataManager.GetMasterVersionData(),
			HelpTextDataManager.GetMasterVersionData(),
		};
	}

	private static List<MasterVersion> getUnionSceneMasterVersions()
	{
		// The union scene's own list; the union cup top menu uses
		// GetGuildEventSceneMasterCheckList instead, and only the guild items table is in both.
		return new List<MasterVersion>()
		{
			GuildStanceDataManager.GetMasterVersionData(),
			GuildScoutStanceDataManager.GetMasterVersionData(),
			GuildItemsDataManager.GetMasterVersionData(),
		};
	}
}
