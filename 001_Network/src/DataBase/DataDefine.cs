using System;
using System.Linq;

namespace DataBase
{
	/// <summary>
	/// Settings of the master data layer: where tables come from and where they are kept, and the
	/// managers that GameTotalDataManager creates, downloads and sets up together.
	/// </summary>
	public static class DataDefine
	{
		/// <summary>
		/// True: every manager fills its table from the bundled resources when it is created
		/// (ManagerBase.LocalSetup) and the server's versions never ask for an update. False: the
		/// tables come from the server's packs and the files saved from them.
		/// </summary>
		public static bool IsUseLocal = false;

		/// <summary>
		/// True: a table's rows are passed to ManagerBase.DumpLog after each setup or load.
		/// </summary>
		public static bool IsDumpAfterSetup = false;

		/// <summary>
		/// Prefix of a saved table's file name in the save folder (GetSavePath). It must not end in
		/// ".enc": downloaded tables of that extension are deleted from the same folder after setup.
		/// </summary>
		public static readonly string SAVE_NAME = "save_";

		/// <summary>
		/// Resources folder of the bundled tables (TextAssets named after GetBaseNamePlus).
		/// </summary>
		public static readonly string RESOURCE_NAME = "MasterData/";

		/// <summary>
		/// One manager per table of DataBase.Master, in its order. team_tactics,
		/// daily_training_schedules, the unlabeled ABROAD_COEFFICIENTS and sns_friend_awards have
		/// no manager, so they are not listed. IsBootDB and IsStayDB use the same indices.
		/// </summary>
		public static readonly Type[] AllManager = {
			typeof(RegionDataManager),						// regions
			typeof(RegionGroupDataManager),					// region_groups
			typeof(ClientEditionGroupsDataManager),			// client_edition_groups
			typeof(DivisionDataManager),					// divisions
			typeof(LanguageDataManager),					// languages
			typeof(GameConstantDataManager),				// game_constants
			typeof(NgWordDataManager),						// ng_words
			typeof(TextDataManager),						// text_resources
			typeof(WebViewUrlDataManager),					// web_view_urls
			typeof(UseAgreementDataManager),				// use_agreements
			typeof(CheatAppDataManager),					// cheat_apps
			typeof(SubstituteFootballerDataManager),		// substitute_footballers
			typeof(SubstituteItemDataManager),				// substitute_items
			typeof(AssetBundleDataManager),					// assetbundles
			typeof(TutorialsDataManager),					// tutorials
			typeof(TutorialClubDataManager),				// tutorial_clubs
			typeof(TutorialFootballerDataManager),			// tutorial_footballers
			typeof(TutorialCupOpponentDataManager),			// tutorial_cup_opponents
			typeof(NationalityDataManager),					// nationalities
			typeof(AreaDataManager),						// areas
			typeof(HometownDataManager),					// hometowns
			typeof(PhasesDataManager),						// phases
			typeof(PhaseGroupsDataManager),					// phase_groups
			typeof(ClubLevelDataManager),					// club_levels
			typeof(ClubPhraseDataManager),					// club_phrases
			typeof(CampaignSchedulesDataManager),			// campaign_schedules
			typeof(BannerTypesDataManager),					// banner_types
			typeof(AdvertiseDemoDataManager),				// advertise_demos
			typeof(AdvertiseTextDataManager),				// advertise_texts
			typeof(MatchConstantDataManager),				// match_constants
			typeof(MatchStatsDataManager),					// match_stats
			typeof(MatchStatsResultDataManager),			// match_stats_results
			typeof(MatchStatsCoachResultDataManager),		// match_stats_coach_results
			typeof(TipsDataManager),						// tips
			typeof(FinishPatternPlayerSelectionManager),	// finish_pattern_player_selections
			typeof(FinishPatternCutScenesDataManager),		// finish_pattern_cutscenes
			typeof(FinishPatternsDataManager),				// finish_patterns
			typeof(SkillEmitPositionsDataManager),			// skill_emit_positions
			typeof(SkillEmittersDataManager),				// skill_emitters
			typeof(SkillLogicIdDataManager),				// skill_logics
			typeof(KeeperShotDamageLevelsDataManager),		// keeper_shot_damage_levels
			typeof(FormationDataManager),					// formations
			typeof(PositionBonusDataManager),				// position_bonuses
			typeof(CareerModesDataManager),					// career_modes
			typeof(CareerAreasDataManager),					// career_areas
			typeof(CareerLeaguesDataManager),				// career_leagues
			typeof(CareerRaidsDataManager),					// career_raids
			typeof(NpcClubDataManager),						// npc_clubs
			typeof(HelpMenuDataManager),					// help_menus
			typeof(HelpTextDataManager),					// help_texts
			typeof(IndividualTrainingDataManager),			// individual_trainings
			typeof(IndividualTrainingGameDataManager),		// individual_training_games
			typeof(EntireTraningsDataManager),				// entire_trainings
			typeof(DailyTrainingGameDataManager),			// daily_training_games
			typeof(DailyTrainingAdvertisesDataManager),		// daily_training_advertises
			typeof(AbroadTrainingDataManager),				// abroad_trainings
			typeof(FootballerLevelDataManager),				// footballer_levels
			typeof(PcFootballerDataManager),				// pc_footballers
			typeof(MaxFootballerDataManager),				// max_footballers
			typeof(RarityDataManager),						// rarities
			typeof(PcFootballerSpecialtiesDataManager),		// pc_footballer_specialties
			typeof(SkillDataManager),						// skills
			typeof(RegulationDataManager),					// regulations
			typeof(CupScheduleDataManager),					// cup_schedules
			typeof(CupPhaseDataManager),					// cup_phases
			typeof(CupPraiseTextsDataManager),				// cup_praise_texts
			typeof(CupAwardDataManager),					// cup_awards
			typeof(RegulationCupScheduleDataManager),		// regulation_cup_schedules
			typeof(RegulationCupPhaseDataManager),			// regulation_cup_phases
			typeof(RegulationCupPraiseTextsDataManager),	// regulation_cup_praise_texts
			typeof(RegulationCupAwardDataManager),			// regulation_cup_awards
			typeof(ChallengeCupScheduleDataManager),		// challenge_cup_schedules
			typeof(ChallengeCupPraiseTextsDataManager),		// challenge_cup_praise_texts
			typeof(ChallengeCupAwardsDataManager),			// challenge_cup_awards
			typeof(BeginnerCupScheduleDataManager),			// beginner_cup_schedules
			typeof(BeginnerCupPhaseDataManager),			// beginner_cup_phases
			typeof(BeginnerCupPraiseTextsDataManager),		// beginner_cup_praise_texts
			typeof(BeginnerCupAwardDataManager),			// beginner_cup_awards
			typeof(GuildCupSchedulesDataManager),			// guild_cup_schedules
			typeof(GuildCupPraiseTextsDataManager),			// guild_cup_praise_texts
			typeof(FriendMatchDataManager),					// friendly_matches
			typeof(GuildStanceDataManager),					// guild_stance
			typeof(GuildScoutStanceDataManager),			// guild_scout_stances
			typeof(GuildItemsDataManager),					// guild_items
			typeof(GuildInitialItemStacksDataManager),		// guild_initial_item_stacks
			typeof(GuildAchievementDataManager),			// guild_achievements
			typeof(NickNameDataManager),					// nicknames
			typeof(AchievementsDataManager),				// achievements
			typeof(ExternalAchievementsDataManager),		// external_achievements
			typeof(GachaSchedulesDataManager),				// gacha_schedules
			typeof(GachaStepsDataManager),					// gacha_steps
			typeof(GachaUnitsDataManager),					// gacha_units
			typeof(ItemDataManager),						// items
			typeof(CoachesDataManager),						// coaches
			typeof(ExperienceTicketsDataManager),			// experience_tickets
			typeof(AssistantDataManager),					// assistants
			typeof(AssistantTextsDataManager),				// assistant_texts
			typeof(ShopItemDataManager),					// shop_items
			typeof(IapShopItemDataManager),					// iap_shop_items
			typeof(IapShopItemAdditionsDataManager),		// iap_shop_item_additions
			typeof(PresentReasonsDataManager),				// present_reasons
			typeof(TeacherAwardDataManager),				// teacher_awards
			typeof(ExchangeMedalDataManager),				// exchange_medals
			typeof(ExchangeTicketsDataManager),				// exchange_tickets
		};

		/// <summary>
		/// Number of boot tables: the first entries of AllManager, regions to tutorial_cup_opponents,
		/// which the title needs before the rest. GameTotalDataManager spreads them over its threads
		/// by bootThreadNo, which has one entry for each.
		/// </summary>
		private static readonly int BOOT_DB_NUM = 18;

		/// <summary>
		/// Per AllManager entry: true for a boot table.
		/// </summary>
		public static readonly bool[] IsBootDB = Enumerable.Range(0, AllManager.Length).Select(i => i < BOOT_DB_NUM).ToArray();

		/// <summary>
		/// Per AllManager entry: true when the table's rows stay in memory after setup and decode.
		/// Every table stays; a table that is not staying is emptied (Reset) after setup and keeps
		/// no rows when decoded.
		/// </summary>
		public static readonly bool[] IsStayDB = Enumerable.Repeat(true, AllManager.Length).ToArray();

		/// <summary>
		/// Folder of the tables saved after setup, ending with a separator. It is the folder the
		/// packs are downloaded and unpacked to (GameTotalDataManager's storage path), because
		/// ManagerBase.SetupFromEnc saves each table beside its downloaded file while Load reads it
		/// from here.
		/// </summary>
		public static string GetSavePath()
		{
			return A.af.aov();
		}
	}
}
