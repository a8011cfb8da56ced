/*
 * Lists the server calls the client can make as one enum, each member carrying in a Network.Url
 * attribute the endpoint name it is sent to. Members are numbered by hand from 0 to 188 with no
 * gaps. They are grouped by feature: startup and account, user data and box, team, career and raid
 * matches, training, cups and guild cups, friends and mentors, guilds, items and gacha, purchases
 * and exchanges, trade, and social login. Max closes the list as a count and is not a call.
 * Endpoint names follow the member names in lower snake case, with one exception noted at its
 * member.
 */
namespace Common
{
	/// <summary>
	/// Values are fixed explicitly, so moving a line changes nothing. Renumbering a member changes
	/// the integer that any table indexed or stored by ApiType sees, so new calls belong just
	/// before Max, with Max raised by one.
	/// </summary>
	public enum ApiType
	{
		/// <summary>
		/// The attribute argument is only the endpoint name, with no scheme, host, slash or
		/// extension.
		/// </summary>
		[Network.Url("get_url_redirect")]
		GetUrlRedirect = 0,
		[Network.Url("get_ip_country")]
		GetIpCountry = 1,
		[Network.Url("get_application_status")]
		GetApplicationStatus = 2,
		[Network.Url("get_master_versions")]
		GetMasterVersions = 3,
		/// <summary>
		/// Login at 4 and SocialLogin at 160 are separate members with separate endpoint names; the
		/// social account calls sit together from 160 to 163.
		/// </summary>
		[Network.Url("login")]
		Login = 4,
		[Network.Url("create_dummy_user")]
		CreateDummyUser = 5,
		[Network.Url("save_user")]
		SaveUser = 6,
		[Network.Url("save_use_agreement")]
		SaveUseAgreement = 7,
		[Network.Url("sign_up")]
		SignUp = 8,
		[Network.Url("skip_tutorial_status")]
		SkipTutorialStatus = 9,
		[Network.Url("get_user")]
		GetUser = 10,
		[Network.Url("get_user_list")]
		GetUserList = 11,
		[Network.Url("get_badge")]
		GetBadge = 12,
		[Network.Url("get_user_notices")]
		GetUserNotices = 13,
		[Network.Url("save_user_notices")]
		SaveUserNotices = 14,
		/// <summary>
		/// The user box calls, 15 to 18 (list, receive, sell, history), mirror the guild box calls,
		/// 119 to 121 (list, receive, history); only the user side has a sell call.
		/// </summary>
		[Network.Url("get_user_box_items")]
		GetUserBoxItems = 15,
		[Network.Url("receive_user_box_item")]
		ReceiveUserBoxItem = 16,
		[Network.Url("sell_user_box_item")]
		SellUserBoxItem = 17,
		[Network.Url("get_user_box_histories")]
		GetUserBoxHistories = 18,
		[Network.Url("get_user_team")]
		GetUserTeam = 19,
		[Network.Url("save_user_team")]
		SaveUserTeam = 20,
		[Network.Url("assign_bonus_points")]
		AssignBonusPoints = 21,
		[Network.Url("get_user_footballer_stocks")]
		GetUserFootballerStocks = 22,
		[Network.Url("send_user_footballer_stocks")]
		SendUserFootballerStocks = 23,
		[Network.Url("receive_user_footballer_stocks")]
		ReceiveUserFootballerStocks = 24,
		[Network.Url("get_career_stats")]
		GetCareerStats = 25,
		[Network.Url("get_area_stats")]
		GetAreaStats = 26,
		[Network.Url("get_league_stats")]
		GetLeagueStats = 27,
		[Network.Url("save_entry_league")]
		SaveEntryLeague = 28,
		[Network.Url("retire_league")]
		RetireLeague = 29,
		/// <summary>
		/// The career match names group as get opponent, start, save dummy, use rematch and save,
		/// from 30 to 34. Raid matches repeat that pattern from 35 to 40 with RetireRaid at 36.
		/// </summary>
		[Network.Url("get_career_match_opponent")]
		GetCareerMatchOpponent = 30,
		[Network.Url("start_career_match")]
		StartCareerMatch = 31,
		[Network.Url("save_dummy_career_match")]
		SaveDummyCareerMatch = 32,
		[Network.Url("use_rematch_career_match")]
		UseRematchCareerMatch = 33,
		[Network.Url("save_career_match")]
		SaveCareerMatch = 34,
		[Network.Url("get_career_raid_match_opponent")]
		GetCareerRaidMatchOpponent = 35,
		[Network.Url("retire_raid")]
		RetireRaid = 36,
		[Network.Url("start_career_raid_match")]
		StartCareerRaidMatch = 37,
		[Network.Url("save_dummy_raid_match")]
		SaveDummyRaidMatch = 38,
		[Network.Url("use_rematch_raid_match")]
		UseRematchRaidMatch = 39,
		[Network.Url("save_career_raid_match")]
		SaveCareerRaidMatch = 40,
		[Network.Url("get_user_career_raid_results")]
		GetUserCareerRaidResults = 41,
		/// <summary>
		/// Training calls run from 42 to 52 and cover individual, entire, daily, coach and abroad
		/// training plus the exp ticket.
		/// </summary>
		[Network.Url("start_individual_training")]
		StartIndividualTraining = 42,
		[Network.Url("save_individual_training_lifting")]
		SaveIndividualTrainingLifting = 43,
		[Network.Url("save_entire_training")]
		SaveEntireTraining = 44,
		[Network.Url("get_daily_training")]
		GetDailyTraining = 45,
		[Network.Url("start_daily_training")]
		StartDailyTraining = 46,
		[Network.Url("save_daily_training")]
		SaveDailyTraining = 47,
		[Network.Url("use_coach")]
		UseCoach = 48,
		[Network.Url("get_abroad_training")]
		GetAbroadTraining = 49,
		[Network.Url("use_abroad_ticket")]
		UseAbroadTicket = 50,
		[Network.Url("get_abroad_footballer")]
		GetAbroadFootballer = 51,
		[Network.Url("use_exp_ticket")]
		UseExpTicket = 52,
		/// <summary>
		/// The individual cup calls run from 53 to 67: entry and cancel, info, opponent and
		/// helpers, match start and save, ranks, results, stats and helper settings.
		/// </summary>
		[Network.Url("get_possibility_cup")]
		GetPossibilityCup = 53,
		[Network.Url("save_entry_cup")]
		SaveEntryCup = 54,
		[Network.Url("get_cup_info")]
		GetCupInfo = 55,
		[Network.Url("save_cup_result_viewed")]
		SaveCupResultViewed = 56,
		[Network.Url("get_cup_match_opponent")]
		GetCupMatchOpponent = 57,
		[Network.Url("get_cup_helpers")]
		GetCupHelpers = 58,
		[Network.Url("start_cup_match")]
		StartCupMatch = 59,
		[Network.Url("save_cup_match")]
		SaveCupMatch = 60,
		[Network.Url("get_cup_rank_users")]
		GetCupRankUsers = 61,
		[Network.Url("get_user_cup_results")]
		GetUserCupResults = 62,
		[Network.Url("get_user_cup_stats")]
		GetUserCupStats = 63,
		[Network.Url("get_user_cup_helper_setting")]
		GetUserCupHelperSetting = 64,
		[Network.Url("save_user_cup_helper_setting")]
		SaveUserCupHelperSetting = 65,
		[Network.Url("save_user_cup_helper_footballer")]
		SaveUserCupHelperFootballer = 66,
		[Network.Url("cancel_cup_entry")]
		CancelCupEntry = 67,
		/// <summary>
		/// Guild cup calls run from 68 to 78 and follow the cup pattern. They add
		/// UseRematchGuildCup at 73 and ChangeGuildCupMatchOpponent at 74, and they have no entry
		/// or cancel call.
		/// </summary>
		[Network.Url("get_guild_cup_info")]
		GetGuildCupInfo = 68,
		[Network.Url("get_guild_cup_match_opponent")]
		GetGuildCupMatchOpponent = 69,
		[Network.Url("get_guild_cup_helpers")]
		GetGuildCupHelpers = 70,
		[Network.Url("start_guild_cup_match")]
		StartGuildCupMatch = 71,
		[Network.Url("save_guild_cup_match")]
		SaveGuildCupMatch = 72,
		[Network.Url("use_rematch_guild_cup")]
		UseRematchGuildCup = 73,
		[Network.Url("change_guild_cup_match_opponent")]
		ChangeGuildCupMatchOpponent = 74,
		[Network.Url("get_guild_cup_ranks")]
		GetGuildCupRanks = 75,
		[Network.Url("get_guild_cup_results")]
		GetGuildCupResults = 76,
		[Network.Url("get_user_guild_cup_helper_setting")]
		GetUserGuildCupHelperSetting = 77,
		[Network.Url("save_user_guild_cup_helper_setting")]
		SaveUserGuildCupHelperSetting = 78,
		/// <summary>
		/// Friend calls run from 79 to 89. The propose, withdraw, accept, decline and cancel set
		/// here recurs for guild joins (103 to 107) and, without cancel, for guild scouts (112 to
		/// 115).
		/// </summary>
		[Network.Url("get_friend_match_opponents")]
		GetFriendMatchOpponents = 79,
		[Network.Url("start_friend_match")]
		StartFriendMatch = 80,
		[Network.Url("save_friend_match")]
		SaveFriendMatch = 81,
		[Network.Url("get_friend_candidates")]
		GetFriendCandidates = 82,
		[Network.Url("get_friendships")]
		GetFriendships = 83,
		[Network.Url("propose_friendships")]
		ProposeFriendships = 84,
		[Network.Url("withdraw_friendship_proposals")]
		WithdrawFriendshipProposals = 85,
		[Network.Url("accept_friendship_proposals")]
		AcceptFriendshipProposals = 86,
		[Network.Url("decline_friendship_proposals")]
		DeclineFriendshipProposals = 87,
		[Network.Url("cancel_friendships")]
		CancelFriendships = 88,
		[Network.Url("save_friend_chat")]
		SaveFriendChat = 89,
		/// <summary>
		/// Teacher and disciple calls run from 90 to 94; cheering and chat follow from 95 to 97.
		/// </summary>
		[Network.Url("get_teacher_candidates")]
		GetTeacherCandidates = 90,
		[Network.Url("get_teacher_disciples")]
		GetTeacherDisciples = 91,
		[Network.Url("propose_disciples")]
		ProposeDisciples = 92,
		[Network.Url("cancel_disciples")]
		CancelDisciples = 93,
		[Network.Url("teacher_disciple_spread_result")]
		TeacherDiscipleSpreadResult = 94,
		[Network.Url("cheering")]
		Cheering = 95,
		[Network.Url("get_chat_member")]
		GetChatMember = 96,
		[Network.Url("get_cheering_histories")]
		GetCheeringHistories = 97,
		/// <summary>
		/// Guild management calls run from 98 to 123, covering sign up, members, join and scout
		/// proposals, forced withdrawal, items, boxes, achievements and notices.
		/// </summary>
		[Network.Url("guild_sign_up")]
		GuildSignUp = 98,
		[Network.Url("get_guild")]
		GetGuild = 99,
		[Network.Url("save_guild")]
		SaveGuild = 100,
		[Network.Url("get_guild_users")]
		GetGuildUsers = 101,
		[Network.Url("get_guild_candidates")]
		GetGuildCandidates = 102,
		[Network.Url("propose_guild_joins")]
		ProposeGuildJoins = 103,
		[Network.Url("withdraw_guild_join_proposals")]
		WithdrawGuildJoinProposals = 104,
		[Network.Url("accept_guild_join_proposals")]
		AcceptGuildJoinProposals = 105,
		[Network.Url("decline_guild_join_proposals")]
		DeclineGuildJoinProposals = 106,
		[Network.Url("cancel_guild_users")]
		CancelGuildUsers = 107,
		[Network.Url("get_guild_user_proposals")]
		GetGuildUserProposals = 108,
		[Network.Url("guild_scout_condition_setting")]
		GuildScoutConditionSetting = 109,
		[Network.Url("withdraw_guild_scout_condition_setting")]
		WithdrawGuildScoutConditionSetting = 110,
		[Network.Url("get_guild_scout_candidates")]
		GetGuildScoutCandidates = 111,
		[Network.Url("propose_guild_scouts")]
		ProposeGuildScouts = 112,
		[Network.Url("withdraw_guild_scout_proposals")]
		WithdrawGuildScoutProposals = 113,
		[Network.Url("accept_guild_scout_proposals")]
		AcceptGuildScoutProposals = 114,
		[Network.Url("decline_guild_scout_proposals")]
		DeclineGuildScoutProposals = 115,
		[Network.Url("forced_withdraw_guilds")]
		ForcedWithdrawGuilds = 116,
		[Network.Url("get_guild_item_stacks")]
		GetGuildItemStacks = 117,
		[Network.Url("send_guild_boxes")]
		SendGuildBoxes = 118,
		[Network.Url("get_guild_box_items")]
		GetGuildBoxItems = 119,
		[Network.Url("receive_guild_box_item")]
		ReceiveGuildBoxItem = 120,
		[Network.Url("get_guild_box_histories")]
		GetGuildBoxHistories = 121,
		[Network.Url("get_guild_achievements")]
		GetGuildAchievements = 122,
		[Network.Url("get_guild_notices")]
		GetGuildNotices = 123,
		[Network.Url("get_user_nicknames")]
		GetUserNicknames = 124,
		[Network.Url("save_user_nicknames")]
		SaveUserNicknames = 125,
		[Network.Url("get_user_achievements")]
		GetUserAchievements = 126,
		[Network.Url("receive_achievement_award")]
		ReceiveAchievementAward = 127,
		/// <summary>
		/// Gacha calls run from 128 to 132, followed by the device info call at 133 and item use
		/// and sale from 134 to 139.
		/// </summary>
		[Network.Url("get_play_gachas")]
		GetPlayGachas = 128,
		[Network.Url("play_gacha")]
		PlayGacha = 129,
		[Network.Url("cancel_retry_gacha")]
		CancelRetryGacha = 130,
		[Network.Url("reset_box_gacha")]
		ResetBoxGacha = 131,
		[Network.Url("get_gacha_histories")]
		GetGachaHistories = 132,
		[Network.Url("get_device_model_info")]
		GetDeviceModelInfo = 133,
		[Network.Url("get_user_item_stacks")]
		GetUserItemStacks = 134,
		[Network.Url("use_item")]
		UseItem = 135,
		[Network.Url("sell_item")]
		SellItem = 136,
		[Network.Url("use_item_footballer_status_reset")]
		UseItemFootballerStatusReset = 137,
		[Network.Url("use_item_footballer_give_skill")]
		UseItemFootballerGiveSkill = 138,
		[Network.Url("use_item_footballer_del_skill")]
		UseItemFootballerDelSkill = 139,
		/// <summary>
		/// The purchase entry calls are split by store: PurchaseMoneyAppstore at 140 and
		/// PurchaseMoneyGoogleplay at 141, with GetPurchaseStatusAndroid at 145 as a store-specific
		/// status query.
		/// </summary>
		[Network.Url("purchase_money_appstore")]
		PurchaseMoneyAppstore = 140,
		[Network.Url("purchase_money_googleplay")]
		PurchaseMoneyGoogleplay = 141,
		[Network.Url("complete_purchase")]
		CompletePurchase = 142,
		[Network.Url("purchase_shop_item")]
		PurchaseShopItem = 143,
		[Network.Url("create_payload")]
		CreatePayload = 144,
		[Network.Url("get_purchase_status_android")]
		GetPurchaseStatusAndroid = 145,
		[Network.Url("get_user_shops")]
		GetUserShops = 146,
		[Network.Url("get_shop_histories")]
		GetShopHistories = 147,
		[Network.Url("get_user_exchanges")]
		GetUserExchanges = 148,
		[Network.Url("exchange_medal_item")]
		ExchangeMedalItem = 149,
		[Network.Url("get_exchange_histories")]
		GetExchangeHistories = 150,
		/// <summary>
		/// SendGift at 151 is followed by the trade set from 152 to 155: get, propose, accept and
		/// cancel.
		/// </summary>
		[Network.Url("send_gift")]
		SendGift = 151,
		[Network.Url("get_trade")]
		GetTrade = 152,
		[Network.Url("propose_trade")]
		ProposeTrade = 153,
		[Network.Url("accept_trade")]
		AcceptTrade = 154,
		[Network.Url("cancel_trade")]
		CancelTrade = 155,
		[Network.Url("spread_result")]
		SpreadResult = 156,
		[Network.Url("save_user_password")]
		SaveUserPassword = 157,
		[Network.Url("change_user_terminal")]
		ChangeUserTerminal = 158,
		[Network.Url("save_user_active_division")]
		SaveUserActiveDivision = 159,
		[Network.Url("social_login")]
		SocialLogin = 160,
		[Network.Url("social_user_login_check")]
		SocialUserLoginCheck = 161,
		[Network.Url("social_change_user_terminal")]
		SocialChangeUserTerminal = 162,
		[Network.Url("social_user_info")]
		SocialUserInfo = 163,
		[Network.Url("get_master_packs")]
		GetMasterPacks = 164,
		[Network.Url("get_social_friendships")]
		GetSocialFriendships = 165,
		[Network.Url("set_disp_social_friend")]
		SetDispSocialFriend = 166,
		[Network.Url("propose_social_friendships")]
		ProposeSocialFriendships = 167,
		[Network.Url("get_user_sns_friend_awards")]
		GetUserSnsFriendAwards = 168,
		[Network.Url("get_user_exchange_tickets")]
		GetUserExchangeTickets = 169,
		[Network.Url("exchange_ticket_item")]
		ExchangeTicketItem = 170,
		[Network.Url("save_user_active_domain")]
		SaveUserActiveDomain = 171,
		/// <summary>
		/// This member has the same endpoint name as UseItemFootballerDelSkill at 139. The two stay
		/// distinct values, but a lookup from endpoint name back to member finds two matches, and
		/// the trailing 2 is not part of the name.
		/// </summary>
		[Network.Url("use_item_footballer_del_skill")]
		UseItemFootballerDelSkill2 = 172,
		// The calls below have no path in the code; their paths are named after the calls.
		[Network.Url("get_sns_league")]
		GetSnsLeague = 173,
		[Network.Url("get_jump_url")]
		GetJumpUrl = 174,
		[Network.Url("get_masterdata_result")]
		GetMasterdataResult = 175,
		[Network.Url("masterdata_recovery")]
		MasterdataRecovery = 176,
		[Network.Url("contest_lineup_penalty_miss")]
		ContestLineupPenaltyMiss = 177,
		[Network.Url("contest_lineup_penalty_result")]
		ContestLineupPenaltyResult = 178,
		/// <summary>
		/// MatchResult and MatchResultDetail share a stem, as do the five campaign_end calls from
		/// 181 to 185, which differ only by suffix.
		/// </summary>
		[Network.Url("match_result")]
		MatchResult = 179,
		[Network.Url("match_result_detail")]
		MatchResultDetail = 180,
		[Network.Url("campaign_end")]
		CampaignEnd = 181,
		[Network.Url("campaign_end_daily")]
		CampaignEndDaily = 182,
		[Network.Url("campaign_end_grade_up")]
		CampaignEndGradeUp = 183,
		[Network.Url("campaign_end_infinity")]
		CampaignEndInfinity = 184,
		[Network.Url("campaign_end_life")]
		CampaignEndLife = 185,
		[Network.Url("get_preparation_guild_cup")]
		GetPreparationGuildCup = 186,
		[Network.Url("get_preparation_career_event")]
		GetPreparationCareerEvent = 187,
		[Network.Url("get_career_leagues")]
		GetCareerLeagues = 188,
		/// <summary>
		/// Max equals the number of calls, 189 for values 0 to 188, so it can size a per-call
		/// array. It has no Url attribute.
		/// </summary>
		Max = 189,
	}
}
