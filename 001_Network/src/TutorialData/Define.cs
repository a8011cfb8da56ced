//***********************
// チュートリアル用の定義
//***********************
namespace TutorialData
{
	/// <summary>
	/// Holds the tutorial progress keys and guide-completion keys as enums, each paired with a
	/// string table in the same order.
	/// </summary>
	public class Define
	{
		// サーバーにデータを保存するかどうか
		public static readonly bool SERVER_SAVE = true;

		//***** チュートリアル用フラグ *****//
		public enum EventFlag {
			/// <summary>
			/// Members take consecutive values from 0, not the numbers in their names, so FLAG_5 is
			/// 2 and FLAG_3010 is 40.
			/// </summary>
			FLAG_0=0,
			FLAG_1,
			FLAG_5,
			FLAG_11,
			FLAG_110,
			FLAG_120,
			FLAG_140,
			FLAG_155,
			FLAG_160,
			FLAG_200,
			FLAG_210,
			FLAG_220,
			FLAG_245,
			FLAG_250,
			FLAG_260,
			FLAG_280,
			FLAG_290,
			FLAG_300,
			FLAG_310,
			FLAG_320,
			FLAG_330,
			FLAG_340,
			FLAG_350,
			FLAG_360,
			FLAG_370,
			FLAG_380,
			FLAG_390,
			FLAG_400,
			FLAG_406,
			FLAG_410,
			FLAG_420,
			FLAG_423,
			FLAG_426,
			FLAG_430,
			FLAG_440,
			FLAG_1005,
			FLAG_1010,
			FLAG_1015,
			FLAG_1020,
			FLAG_1030,
			FLAG_3010,		// カップヘルパー表示
			FLAG_3020,
			FLAG_3030,
			FLAG_3040,
			FLAG_3050,
			FLAG_3055,
			FLAG_3060,
			FLAG_4010,		// 初期チュートリアルカップ開始
			/// <summary>
			/// FLAG_5010 to FLAG_5150 map, in order, to the tutorial cup match and phase labels at
			/// indexes 48 to 57.
			/// </summary>
			FLAG_5010,		// 1戦目１試合終了
			FLAG_5020,		// 1戦目２試合終了
			FLAG_5030,		// 1戦目３試合終了
			FLAG_5040,		// 1戦目４試合終了
			FLAG_5050,		// 1戦目終わり
			FLAG_5110,		// 2戦目１試合終了
			FLAG_5120,		// 2戦目２試合終了
			FLAG_5130,		// 2戦目３試合終了
			FLAG_5140,		// 2戦目４試合終了
			FLAG_5150,		// 2戦目終わり
			/// <summary>
			/// These are the last four flags, and FLAG_6010 maps to TUTORIAL_STATUS_COMPLETE.
			/// </summary>
			FLAG_6000,
			FLAG_6005,
			FLAG_6008,
			FLAG_6010,
			/// <summary>
			/// All equals 62, which is both the number of flags before it and the length of
			/// EventFlagLabel, so it can bound a loop over every flag.
			/// </summary>
			All,
		};
		/// <summary>
		/// Indexed by (int)EventFlag, so this order must stay in step with the enum. FLAG_3010 maps
		/// to TUTORIAL_STATUS_CUP_HELPER_OPEN at index 40, which matches its note. Inserting or
		/// removing an entry in only one of the two shifts every label after it.
		/// </summary>
		public static readonly string[] EventFlagLabel =
		{
			"TUTORIAL_STATUS_START",
			"TUTORIAL_STATUS_CREATE_DUMMY_USER",
			"TUTORIAL_STATUS_SAVE_USE_AGREEMENT",
			"TUTORIAL_STATUS_SIGN_UP",
			"TUTORIAL_STATUS_ADVERTISE_DEMO_OPEN",
			"TUTORIAL_STATUS_PLAY_GACHA_1",
			"TUTORIAL_STATUS_SAVE_USER_TEAM_1",
			"TUTORIAL_STATUS_SAVE_CAREER_MATCH_1",
			"TUTORIAL_STATUS_MATCH_1_END",
			"TUTORIAL_STATUS_SAVE_USER_TEAM_2",
			"TUTORIAL_STATUS_SAVE_CAREER_MATCH_2",
			"TUTORIAL_STATUS_MATCH_2_END",
			"TUTORIAL_STATUS_SAVE_CAREER_MATCH_3",
			"TUTORIAL_STATUS_LEAGUE_1_BONUS_GET",
			"TUTORIAL_STATUS_JUNIOR_AREA_BONUS_GET",
			"TUTORIAL_STATUS_FRIEND_MATCH_OPEN",
			"TUTORIAL_STATUS_DAILY_TRAINING_OPEN",
			"TUTORIAL_STATUS_FOOTER_TEAM_BUTTON_OPEN",
			"TUTORIAL_STATUS_SHOP_OPEN",
			"TUTORIAL_STATUS_EXCHANGE_MEDAL_OPEN",
			"TUTORIAL_STATUS_TRADE_OPEN",
			"TUTORIAL_STATUS_CAREER_RAID_OPEN",
			"TUTORIAL_STATUS_CHAT_OPEN",
			"TUTORIAL_STATUS_IAP_SHOP_OPEN",
			"TUTORIAL_STATUS_TEACHER_CANDIDATE_OPEN",
			"TUTORIAL_STATUS_MARKET_OPEN",
			"TUTORIAL_STATUS_MATCH_3_END",
			"TUTORIAL_STATUS_RECEIVE_ACHIEVEMENT_AWARD",
			"TUTORIAL_STATUS_PLAY_GACHA_2",
			"TUTORIAL_STATUS_SAVE_DAILY_TRAINING",
			"TUTORIAL_STATUS_DAILY_TRAINING_DESCRIPTION",
			"TUTORIAL_STATUS_USE_COACH",
			"TUTORIAL_STATUS_COACH_DESCRIPTION",
			"TUTORIAL_STATUS_ASSISTANT_OPEN",
			"TUTORIAL_STATUS_COMPULSORY_END",
			"TUTORIAL_STATUS_FORMATION_END",
			"TUTORIAL_STATUS_ENTIRE_TRAINING_OPEN",
			"TUTORIAL_STATUS_INDIVIDUAL_TRAINING_OPEN",
			"TUTORIAL_STATUS_SENIOR_AREA_END",
			"TUTORIAL_STATUS_ENTIRE_TRAINING_DESCRIPTION",
			"TUTORIAL_STATUS_CUP_HELPER_OPEN",
			"TUTORIAL_STATUS_CUP_OPEN",
			"TUTORIAL_STATUS_GUILD_CUP_OPEN",
			"TUTORIAL_STATUS_ABROAD_TRAINING_OPEN",
			"TUTORIAL_STATUS_GUILD_OPEN",
			"TUTORIAL_STATUS_CAREER_EVENT_OPEN",
			"TUTORIAL_STATUS_EXCELLENCE_AREA_END",
			"TUTORIAL_STATUS_TUTORIAL_CUP_START",
			"TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_1_1_END",
			"TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_1_2_END",
			"TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_1_3_END",
			"TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_1_4_END",
			"TUTORIAL_STATUS_TUTORIAL_CUP_PHASE_1_END",
			"TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_2_1_END",
			"TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_2_2_END",
			"TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_2_3_END",
			"TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_2_4_END",
			"TUTORIAL_STATUS_TUTORIAL_CUP_PHASE_2_END",
			"TUTORIAL_STATUS_TUTORIAL_AWARD_RECEIVE",
			"TUTORIAL_STATUS_BEGINNERS_CUP_PHASE_2_END",
			"TUTORIAL_STATUS_CUP_DESCRIPTION",
			"TUTORIAL_STATUS_COMPLETE",
		};

		//***** 最初のコメント終了 *****//
		public enum FirstFlag {
			/// <summary>
			/// Consecutive values from 0 to 31, used as indexes into FirstFlagLabel.
			/// </summary>
			COMMENT_000=0,
			COMMENT_001,
			COMMENT_002,
			COMMENT_003,
			COMMENT_004,
			COMMENT_005,
			COMMENT_006,
			COMMENT_007,
			COMMENT_008,
			COMMENT_009,
			COMMENT_010,
			COMMENT_011,
			COMMENT_012,
			COMMENT_013,
			COMMENT_014,
			COMMENT_015,
			COMMENT_016,
			COMMENT_017,
			COMMENT_018,
			COMMENT_019,
			COMMENT_020,
			COMMENT_021,
			COMMENT_022,
			COMMENT_023,
			COMMENT_024,
			COMMENT_025,
			COMMENT_026,
			COMMENT_027,
			COMMENT_028,
			COMMENT_029,
			COMMENT_030,
			COMMENT_031,
			/// <summary>
			/// All equals 32, the count of both the COMMENT members and the FirstFlagLabel entries.
			/// </summary>
			All,
		};
		/// <summary>
		/// Entry n is the key for the COMMENT member with number n, so COMMENT_007 maps to
		/// tutorial_cup_guide_end. The enum and this table must change together.
		/// </summary>
		public static readonly string[] FirstFlagLabel =
		{
			"member_edit_guide_end",
			"item_guide_end",
			"medal_exchange_guide_end",
			"raid_guide_end",
			"all_practice_guide_end",
			"one_practice_guide_end",
			"studying_abroad_guide_end",
			"tutorial_cup_guide_end",
			"tutorial_cup_phase1_guide_end",
			"tutorial_cup_phase2_guide_end",
			"beginner_cup_guide_end",
			"beginner_cup_phase2_guide_end",
			"advanced_registration_guide_end",
			"advanced_registration_lead_guide_end",
			"in_country_guide_end",
			"continent_guide_end",
			"world_guide_end",
			"chat_guide_end",
			"career_guide_end",
			"gift_guide_end",
			"friendly_guide_end",
			"challenge_cup_guide_end",
			"guild_guide_end",
			"guildcup_guide_end",
			"shop_guide_end",
			"trade_guide_end",
			"helper_guide_end",
			"friend_helper_guide_end",
			"guild_helper_guide_end",
			"clubhouse_guide_end",
			"guild_join_guide_end",
			"exchange_ticket_guide_end"
		};
	}
}
