/// <summary>
/// Declares app-wide enums for tracking event tokens, completion status, shop categories, screen
/// tracking names, target kinds and mentor award kinds, plus GameDefine for achievement master
/// values. Label attributes hold the string tied to each member: a token key for
/// BelleVoAdjustEvents and a readable screen name for BellevoFlurryEvents. The label, not the
/// member name, is therefore the text that goes with each value.
/// </summary>
public enum BelleVoAdjustEvents
{
	/// <summary>
	/// NONE has no label, so it is tied to no token key.
	/// </summary>
	NONE = 0,
	[Label("ADJUST_TOKEN_CREATE_CLUB")]
	CREATE_CLUB = 1,
	[Label("ADJUST_TOKEN_LICENCE_C")]
	LICENCE_C = 2,
	[Label("ADJUST_TOKEN_LICENCE_B")]
	LICENCE_B = 3,
	[Label("ADJUST_TOKEN_CUP_TUTORIAL")]
	CUP_TUTORIAL = 4,
	[Label("ADJUST_TOKEN_CUP_BEGINNER")]
	CUP_BEGINNER = 5,
	[Label("ADJUST_TOKEN_BILLING")]
	BILLING = 6,
	/// <summary>
	/// BILLING_01 through BILLING_54 share BILLING's token key, so all eight billing members
	/// resolve to one key while keeping the distinct values 6 to 13.
	/// </summary>
	[Label("ADJUST_TOKEN_BILLING")]
	BILLING_01 = 7,
	[Label("ADJUST_TOKEN_BILLING")]
	BILLING_03 = 8,
	[Label("ADJUST_TOKEN_BILLING")]
	BILLING_06 = 9,
	[Label("ADJUST_TOKEN_BILLING")]
	BILLING_10 = 10,
	[Label("ADJUST_TOKEN_BILLING")]
	BILLING_25 = 11,
	[Label("ADJUST_TOKEN_BILLING")]
	BILLING_50 = 12,
	[Label("ADJUST_TOKEN_BILLING")]
	BILLING_54 = 13,
	/// <summary>
	/// The club level members step by 10 from 10 to 200, twenty of them numbered 14 to 33, and each
	/// has its own key.
	/// </summary>
	[Label("ADJUST_TOKEN_LEVELUP_CLUB_10")]
	LEVELUP_CLUB_10 = 14,
	[Label("ADJUST_TOKEN_LEVELUP_CLUB_20")]
	LEVELUP_CLUB_20 = 15,
	[Label("ADJUST_TOKEN_LEVELUP_CLUB_30")]
	LEVELUP_CLUB_30 = 16,
	[Label("ADJUST_TOKEN_LEVELUP_CLUB_40")]
	LEVELUP_CLUB_40 = 17,
	[Label("ADJUST_TOKEN_LEVELUP_CLUB_50")]
	LEVELUP_CLUB_50 = 18,
	[Label("ADJUST_TOKEN_LEVELUP_CLUB_60")]
	LEVELUP_CLUB_60 = 19,
	[Label("ADJUST_TOKEN_LEVELUP_CLUB_70")]
	LEVELUP_CLUB_70 = 20,
	[Label("ADJUST_TOKEN_LEVELUP_CLUB_80")]
	LEVELUP_CLUB_80 = 21,
	[Label("ADJUST_TOKEN_LEVELUP_CLUB_90")]
	LEVELUP_CLUB_90 = 22,
	[Label("ADJUST_TOKEN_LEVELUP_CLUB_100")]
	LEVELUP_CLUB_100 = 23,
	[Label("ADJUST_TOKEN_LEVELUP_CLUB_110")]
	LEVELUP_CLUB_110 = 24,
	[Label("ADJUST_TOKEN_LEVELUP_CLUB_120")]
	LEVELUP_CLUB_120 = 25,
	[Label("ADJUST_TOKEN_LEVELUP_CLUB_130")]
	LEVELUP_CLUB_130 = 26,
	[Label("ADJUST_TOKEN_LEVELUP_CLUB_140")]
	LEVELUP_CLUB_140 = 27,
	[Label("ADJUST_TOKEN_LEVELUP_CLUB_150")]
	LEVELUP_CLUB_150 = 28,
	[Label("ADJUST_TOKEN_LEVELUP_CLUB_160")]
	LEVELUP_CLUB_160 = 29,
	[Label("ADJUST_TOKEN_LEVELUP_CLUB_170")]
	LEVELUP_CLUB_170 = 30,
	[Label("ADJUST_TOKEN_LEVELUP_CLUB_180")]
	LEVELUP_CLUB_180 = 31,
	[Label("ADJUST_TOKEN_LEVELUP_CLUB_190")]
	LEVELUP_CLUB_190 = 32,
	[Label("ADJUST_TOKEN_LEVELUP_CLUB_200")]
	LEVELUP_CLUB_200 = 33,
	/// <summary>
	/// TUT_SKIP_1 at 34 is the last value.
	/// </summary>
	[Label("ADJUST_TOKEN_TUT_SKIP_1")]
	TUT_SKIP_1 = 34,
}

public enum STATUS_TYPE
{
	/// <summary>
	/// With no explicit values, NON_COMPLETE is 0 and COMPLETE is 1, so a default STATUS_TYPE is
	/// NON_COMPLETE.
	/// </summary>
	NON_COMPLETE,
	COMPLETE,
}

public enum ShopItemCategoryId
{
	/// <summary>
	/// Values are sparse and out of order (ITEM 1, AVATAR_SET 3, EMBLEM 6, BFB_COIN 102), so a
	/// default of 0 matches no member.
	/// </summary>
	BFB_COIN = 102,
	ITEM = 1,
	AVATAR_SET = 3,
	EMBLEM = 6,
}

public enum BellevoFlurryEvents
{
	[Label("Competitions")]
	Competitions = 0,
	[Label("Training")]
	Training = 1,
	[Label("My Team")]
	MyTeam = 2,
	[Label("Scout/Shop")]
	Scout_Shop = 3,
	[Label("Community")]
	Community = 4,
	[Label("Options")]
	Options = 5,
	[Label("Career Mode")]
	CareerMode = 6,
	[Label("BFB Cup")]
	BFBCup = 7,
	[Label("Union Cup")]
	UnionCup = 8,
	[Label("Friendly match")]
	FriendlyMatch = 9,
	[Label("Daily Training")]
	DailyTraining = 10,
	[Label("Use my coaches")]
	UseMyCoaches = 11,
	[Label("Team Training")]
	TeamTraining = 12,
	[Label("Individual Training")]
	IndividualTraining = 13,
	[Label("Training Camp")]
	TrainingCamp = 14,
	[Label("Squad Management")]
	SquadManagement = 15,
	[Label("Clubhouse")]
	Clubhouse = 16,
	[Label("My Items")]
	MyItems = 17,
	[Label("Sell Players")]
	SellPlayers = 18,
	[Label("Club Profile")]
	ClubProfile = 19,
	[Label("Player List")]
	PlayerList = 20,
	[Label("Scout")]
	Scout = 21,
	[Label("Shop")]
	Shop = 22,
	[Label("Medal Exchange")]
	MedalExchange = 23,
	[Label("Club Union")]
	ClubUnion = 24,
	[Label("Friends")]
	Friends = 25,
	[Label("Mentor System")]
	MentorSystem = 26,
	[Label("Player Transfer")]
	PlayerTransfer = 27,
	[Label("Help")]
	Help = 28,
	[Label("Data Migration")]
	DataMigration = 29,
	[Label("Support")]
	Support = 30,
	[Label("Settings")]
	Settings = 31,
	/// <summary>
	/// The label reads differently from the member name; the label is the text tied to this value.
	/// </summary>
	[Label("Feedback & Newsletter")]
	Enquete = 32,
	[Label("World Tour")]
	WorldTour = 33,
	[Label("Events")]
	Events = 34,
	[Label("Tutorial Cup (Ongoing)")]
	TutorialCup_Ongoing = 35,
	[Label("Beginner's Cup (Pre-registration period)")]
	BeginnersCup_Pre_registrationperiod = 36,
	[Label("Beginner's Cup (Ongoing)")]
	BeginnersCup_Ongoing = 37,
	[Label("Group Phase (Pre-registration period)")]
	GroupPhase_Pre_registrationperiod = 38,
	[Label("Group Phase (Ongoing)")]
	GroupPhase_Ongoing = 39,
	[Label("Continental Phase (Pre-registration period)")]
	ContinentalPhase_Pre_registrationperiod = 40,
	[Label("Continental Phase (Ongoing)")]
	ContinentalPhase_Ongoing = 41,
	[Label("Global Phase (Pre-registration period)")]
	GlobalPhase_Pre_registrationperiod = 42,
	[Label("Global Phase (Ongoing)")]
	GlobalPhase_Ongoing = 43,
	[Label("Special Rules Cup (Pre-registration period)")]
	SpecialRulesCup_Pre_registrationperiod = 44,
	[Label("Special Rules Cup (Ongoing)")]
	SpecialRulesCup_Ongoing = 45,
	[Label("Challenge Cup (info)")]
	ChallengeCup_info = 46,
	[Label("Challenge Cup (Ongoing)")]
	ChallengeCup_Ongoing = 47,
	/// <summary>
	/// Stage counts differ by prefix: TC, BC, CP and GlP have two stages each, while GrP and SRC
	/// have four.
	/// </summary>
	[Label("[TC]Stage 1")]
	TC_Stage1 = 48,
	[Label("[TC]Stage 2")]
	TC_Stage2 = 49,
	[Label("[BC]Stage 1")]
	BC_Stage1 = 50,
	[Label("[BC]Stage 2")]
	BC_Stage2 = 51,
	[Label("[GrP]Stage 1")]
	GrP_Stage1 = 52,
	[Label("[GrP]Stage 2")]
	GrP_Stage2 = 53,
	[Label("[GrP]Stage 3")]
	GrP_Stage3 = 54,
	[Label("[GrP]Stage 4")]
	GrP_Stage4 = 55,
	[Label("[CP]Stage 1")]
	CP_Stage1 = 56,
	[Label("[CP]Stage 2")]
	CP_Stage2 = 57,
	[Label("[GlP]Stage 1")]
	GlP_Stage1 = 58,
	[Label("[GlP]Stage 2")]
	GlP_Stage2 = 59,
	[Label("[SRC]Stage 1")]
	SRC_Stage1 = 60,
	[Label("[SRC]Stage 2")]
	SRC_Stage2 = 61,
	[Label("[SRC]Stage 3")]
	SRC_Stage3 = 62,
	[Label("[SRC]Stage 4")]
	SRC_Stage4 = 63,
	/// <summary>
	/// Match menu entries (64 to 69) and VS menu entries (70 to 75) list the six prefixes in the
	/// same order.
	/// </summary>
	[Label("[TC]Match Menu Screen")]
	TC_MatchMenuScreen = 64,
	[Label("[BC]Match Menu Screen")]
	BC_MatchMenuScreen = 65,
	[Label("[GrP]Match Menu Screen")]
	GrP_MatchMenuScreen = 66,
	[Label("[CP]Match Menu Screen")]
	CP_MatchMenuScreen = 67,
	[Label("[GlP]Match Menu Screen")]
	GlP_MatchMenuScreen = 68,
	[Label("[SRC]Match Menu Screen")]
	SRC_MatchMenuScreen = 69,
	[Label("[TC]VS Menu")]
	TC_VSMenu = 70,
	[Label("[BC]VS Menu")]
	BC_VSMenu = 71,
	[Label("[GrP]VS Menu")]
	GrP_VSMenu = 72,
	[Label("[CP]VS Menu")]
	CP_VSMenu = 73,
	[Label("[GlP]VS Menu")]
	GlP_VSMenu = 74,
	[Label("[SRC]VS Menu")]
	SRC_VSMenu = 75,
}

public enum TARGET_TYPE
{
	/// <summary>
	/// Implicit values run from 0 to 5, so NONE is the default.
	/// </summary>
	NONE,
	FOOTBALLER,
	ITEM,
	STATUS_FOOTBALLER,
	NICKNAMES,
	FORMATIONS,
}

public enum TeacherAwardType
{
	/// <summary>
	/// Values start at 1, so 0 matches no award type.
	/// </summary>
	DISCIPLE_LEVEL = 1,
	TEACHER_LEVEL = 2,
	DISCIPLE_CHEER = 3,
	TEACHER_AWARD = 4,
	DISCIPLE_FIRST = 5,
	TEACHER_DISCIPLE_NUM = 6,
	TEACHER_BONUS = 7,
}

/// <summary>
/// Values of the achievement master data that the screens test for.
/// </summary>
public static class GameDefine
{
	// 実績の種類（achievements.achievement_type）
	public enum ACHIEVEMENT_TYPE
	{
		/// <summary>
		/// LOGIN is the only type declared here, so any other achievement_type value has no name in
		/// this enum.
		/// </summary>
		LOGIN = 1,		// ログイン（LOGIN_HOUR で日付が変わる）
	}

	// 実績のカテゴリ（achievements.category）
	public enum ACHIEVEMENT_CATEGORY
	{
		/// <summary>
		/// STELLA is the only category declared here, so any other category value has no name in
		/// this enum.
		/// </summary>
		STELLA = 1,		// ステラ（一覧では見出しと区切りを付ける）
	}
}
