// Stand-in of the game's server: the API paths it answers and the replies it builds from the
// player's state. It is not the real server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Common;
using Network;

namespace LocalServer
{
	/// <summary>
	/// Table-driven dispatch: each API path (Common.ApiType's [Url]) has the list of reply keys its
	/// message reads, and a handler where the request changes the state or the reply is computed.
	/// A reply key is filled by the handler or else taken from the state key of the same name
	/// ("reply=state" names another state key); a key the state lacks is null, which every
	/// message reads as "none". Every reply also carries "status_code", "server_time", the "user"
	/// block once the user exists, and "master_versions" for a request that names tables with the
	/// versions it holds in its own "master_versions" (the master check of GetCheckData): the
	/// tables whose version differs, null when none does. A path that is not in the table is
	/// not found (Call answers null), as a server answers a path it does not know. A reply's
	/// "badges" count what they name in the state (RecountBadges). Before a request, the user's
	/// match and training points come back with the time passed (RecoverPoints).
	/// </summary>
	internal sealed partial class Api
	{
		private delegate StatusCode Handler(IDictionary request, Dictionary<string, object> reply);

		private sealed class Route
		{
			public string[] keys;
			public Handler handler;
		}

		private readonly Dictionary<string, Route> m_routes = new Dictionary<string, Route>();
		private readonly MasterData m_master;
		private readonly string m_baseUrl;

		public PlayerState State { get; private set; }

		public Api(PlayerState state, MasterData master, string baseUrl)
		{
			State = state;
			m_master = master;
			m_baseUrl = baseUrl;

			// Start-up, login and account.
			On(ApiType.GetUrlRedirect, "api_url,asset_url,webview_url,other_url,env,konnect_url", GetUrlRedirect);
			On(ApiType.GetApplicationStatus, "maintenance_flag,maintenance_start,maintenance_end,maintenance_connection_flag,maintenance_information_flag,maintenance_tapedecksystem_flag,maintenance_freedial_transition_flag");
			On(ApiType.GetIpCountry, "country_code");
			On(ApiType.GetMasterVersions, "end_at,web_view_urls", GetMasterVersions);
			On(ApiType.GetMasterPacks, "packs,web_view_urls", GetMasterPacks);
			On(ApiType.Login, "session_id,use_agreement,limit_level,user_teams,user_footballers,user_formations,badges,login_bonuses,login_specials,entry_cups", Login);
			On(ApiType.SaveUserActiveDivision, "", SaveUserActiveDivision);
			On(ApiType.CreateDummyUser, "session_id", CreateDummyUser);
			On(ApiType.SaveUseAgreement, "", SaveUseAgreement);
			On(ApiType.SignUp, "user_teams,user_footballers,user_formations,formation_id,badges,login_bonuses,login_specials", SignUp);
			On(ApiType.SkipTutorialStatus, "user_teams,user_footballers,user_formations,badges", SkipTutorialStatus);
			On(ApiType.SaveUser, "get_items,get_awards,user_teams,user_footballers", SaveUser);
			On(ApiType.GetBadge, "badges");
			On(ApiType.GetUserNotices, "user_notices");
			On(ApiType.SaveUserNotices, "", SaveUserNotices);
			On(ApiType.SaveUserNicknames, "", SaveUserNickname);

			// Team, footballers, stocks.
			On(ApiType.GetUserTeam, "user_teams,user_footballers,user_formations,formation_ids=user_formations,cup_type,target_schedule_value");
			On(ApiType.SaveUserTeam, "user_teams,get_campaign_items,regulation_check", SaveCupTeam);
			On(ApiType.AssignBonusPoints, "user_footballer", AssignBonusPoints);
			On(ApiType.GetUserFootballerStocks, "user_footballer_stocks,total_count,filter_count", GetStocks);
			On(ApiType.SendUserFootballerStocks, "user_teams,user_footballers", SendStock);
			On(ApiType.ReceiveUserFootballerStocks, "user_footballer_stocks,total_count,user_footballers,user_teams", ReceiveStock);

			// Items, present box, shop, gacha.
			On(ApiType.GetUserItemStacks, "user_item_stacks,items=user_item_stacks", GetItemStacks);
			On(ApiType.UseItem, "", UseItem);
			On(ApiType.UseExpTicket, "maintenance_start_at", UseExpTicket);
			On(ApiType.UseCoach, "user_footballer", Coach);
			On(ApiType.UseItemFootballerGiveSkill, "user_footballers,user_teams", GiveSkill);
			On(ApiType.UseItemFootballerDelSkill, "user_footballers,user_teams", UseItem);
			On(ApiType.UseItemFootballerStatusReset, "user_footballers,user_teams", StatusReset);
			On(ApiType.SellItem, "user_footballers,user_teams", SellItem);
			On(ApiType.SendGift, "", SendGift);
			On(ApiType.GetUserBoxItems, "items=user_boxes,user_boxes,total_count,footballer_count", GetUserBoxItems);
			On(ApiType.ReceiveUserBoxItem, "receive_item_results,user_footballers,user_teams,absorb_result", ReceiveUserBoxItem);
			On(ApiType.SellUserBoxItem, "game_point", SellUserBoxItem);
			On(ApiType.GetUserBoxHistories, "user_box_histories,now_page,max_page,count_per_page,total_count,footballer_count", GetUserBoxHistories);
			On(ApiType.GetUserShops, "user_shops,user_item_stacks", GetUserShops);
			On(ApiType.PurchaseShopItem, "user_shops,user_item_stacks", PurchaseShopItem);
			On(ApiType.GetShopHistories, "shop_histories,now_page,max_page,count_per_page");
			On(ApiType.CreatePayload, "payload", CreatePayload);
			On(ApiType.PurchaseMoneyAppstore, "", RefusePurchase);
			On(ApiType.PurchaseMoneyGoogleplay, "iap_shop_item_additions", PurchaseMoneyGoogleplay);
			On(ApiType.CompletePurchase, "", RefusePurchase);
			On(ApiType.GetPurchaseStatusAndroid, "", RefusePurchase);
			On(ApiType.GetPlayGachas, "user_gachas,user_tickets,retry_gacha_status");
			On(ApiType.PlayGacha, "gacha_results,user_gachas,user_tickets,user_teams,user_footballers,transaction_key,retry_end_time,retry_num", PlayGacha);
			On(ApiType.CancelRetryGacha, "gacha_results,user_gachas,user_tickets,user_teams,user_footballers", CancelRetryGacha);
			On(ApiType.ResetBoxGacha, "user_gachas", ResetBoxGacha);
			On(ApiType.GetGachaHistories, "gacha_histories,now_page,max_page,count_per_page", GetGachaHistories);
			On(ApiType.GetUserExchanges, "user_exchanges,user_item_stacks", GetUserExchanges);
			On(ApiType.ExchangeMedalItem, "", ExchangeMedalItem);
			On(ApiType.GetUserExchangeTickets, "user_exchange_tickets,user_item_stacks", GetUserExchangeTickets);
			On(ApiType.ExchangeTicketItem, "user_exchange_tickets,exchange_results,user_footballers,user_teams,user_item_stacks", ExchangeTicketItem);

			// Training.
			On(ApiType.GetDailyTraining, "daily_total_point,daily_max_point,daily_training_game_type");
			On(ApiType.StartDailyTraining, "master_versions_hash,transaction_key", StartDailyTraining);
			On(ApiType.SaveDailyTraining, "daily_training_status,transaction_status,total_point,max_point", SaveDailyTraining);
			On(ApiType.StartIndividualTraining, "master_versions_hash,transaction_key", StartIndividualTraining);
			On(ApiType.SaveEntireTraining, "slot_result,slot_user_footballer_id,user_footballers,get_items,result_drop_items", SaveEntireTraining);
			On(ApiType.GetAbroadTraining, "user_abroads,user_item_stacks", AbroadTickets);
			On(ApiType.UseAbroadTicket, "user_footballer,user_abroads,user_item_stacks", UseAbroadTicket);
			On(ApiType.GetAbroadFootballer, "user_abroads,user_item_stacks,user_footballer,footballer_exp_campaign_coefficient", GetAbroadFootballer);

			// Cups, career, matches.
			On(ApiType.GetPossibilityCup, "current_cups,cup_schedule_ids,regulation_cup_schedule_ids,challenge_cup_schedule_id,beginner_cup_schedule_id,finished_cup_results,get_campaign_items,cup_all_play_campaign_award_world_cup_groups", PossibilityCup);
			On(ApiType.CancelCupEntry, "user_teams", CancelCupEntry);
			On(ApiType.GetCupInfo, "current_cup_result,master_recovery_result", CupInfo);
			On(ApiType.GetCupMatchOpponent, "opponent,transaction_key,other_result", CupMatchOpponent);
			On(ApiType.GetCupRankUsers, "cup_result,cup_rankings,is_own_rank,ranking_total_page,page", CupRankUsers);
			On(ApiType.GetUserCupResults, "cup_results");
			On(ApiType.GetUserCupStats, "cup_stats", UserCupStats);
			On(ApiType.GetCupHelpers, "helpers", CupHelpers);
			On(ApiType.SaveUserCupHelperSetting, "", SaveCupHelperSetting);
			On(ApiType.SaveUserCupHelperFootballer, "", SaveCupHelperFootballer);
			On(ApiType.GetUserCupHelperSetting, "helpers,manual_mode,cup_helper_user_id_1,cup_helper_user_id_2,cup_helper_user_id_3,cup_helper_user_id_4,cup_helper_user_id_5");
			On(ApiType.GetCareerStats, "current_normal_area_id,current_event_area_id,open_normal_areas,open_event_areas,challenge_raid");
			On(ApiType.GetAreaStats, "user_career_leagues,leagues,current_league_id", AreaStats);
			On(ApiType.GetLeagueStats, "user_career_league_result,league_rankings,rankings=league_rankings,next_match_user", LeagueStats);
			On(ApiType.SaveEntryLeague, "user_career_league_result,league_rankings,next_match_user,badges", SaveEntryLeague);
			On(ApiType.RetireRaid, "current_normal_area_id,current_event_area_id,open_normal_areas,open_event_areas", RetireRaid);
			On(ApiType.GetCareerLeagues, "career_leagues", CareerLeagues);
			On(ApiType.GetCareerMatchOpponent, "other_user,user_team,user_footballers,transaction_key", CareerMatchOpponent);
			On(ApiType.GetCareerRaidMatchOpponent, "club_power,skill1_level,skill2_level,skill3_level,setplay_skill_level,user_team,transaction_key,next_match_away_user_id", CareerRaidMatchOpponent);
			On(ApiType.SaveDummyCareerMatch, "rewards_list,matchup,career,careerstatus,raid,present,tips_rewards,card_detects,user_footballers", SaveDummyMatch);
			// A raid's give-up answers the career's status (GetCareerStats) under the names its message reads.
			On(ApiType.SaveDummyRaidMatch, "rewards_list,next_match_away_user_id=current_normal_area_id,next_match_home_user_id=current_event_area_id,next_match_place=open_normal_areas,event_clear_rewards_id=open_event_areas,card_detects,user_footballers", SaveDummyMatch);
			On(ApiType.GetUserCareerRaidResults, "user_raid_league_result=user_career_league_result,raid_league_overall_ranking=league_rankings,target_users=next_match_user");
			// The three results of this reply are read under hidden key names.
			On(ApiType.StartCareerRaidMatch, EncodedStrings.Get(12000) + "," + EncodedStrings.Get(12049) + "," + EncodedStrings.Get(12100), StartCareerRaidMatch);
			On(ApiType.StartCareerMatch, "", StartCareerMatch);
			On(ApiType.StartFriendMatch, "transaction_key", StartFriendMatch);
			On(ApiType.UseRematchCareerMatch, "transaction_key", Transaction);
			On(ApiType.UseRematchRaidMatch, "transaction_key", Transaction);
			On(ApiType.SaveCareerMatch, "user_career_league_result,league_rankings,next_match_user,new_footballers,result_drop_items,result_area_awards,result_league_awards,appear_raid,user_teams", SaveCareerMatch);
			On(ApiType.SaveCareerRaidMatch, "current_normal_area_id,current_event_area_id,open_normal_areas,open_event_areas,new_footballers,opponent_point,result_drop_items,user_teams", SaveCareerRaidMatch);
			On(ApiType.SaveCupMatch, "cup_result,user_footballers,reward_detects,bonus,regulation_detect_list", SaveCupMatch);
			On(ApiType.SaveFriendMatch, "continue_award_item,user_footballers", SaveFriendMatch);
			On(ApiType.SaveGuildCupMatch, "get_awards,get_total_point_awards,result_get_point,user_guild_cup_result,guild_cup_result,user_footballers", SaveGuildCupMatch);
			On(ApiType.SaveIndividualTrainingLifting, "user_footballer,pre_level,level,next,continue_award_item,pre_bp_level,bp_level,max_level,additional_value,add_club_exp,add_footballer_exp,campaign_rate,cost,grade_rate,guild_point_list,level_rate,training_num", SaveIndividualTraining);
			On(ApiType.GetPreparationCareerEvent, "regulation_check");
			On(ApiType.GetPreparationGuildCup, "regulation_check");

			// Friends, teacher and disciples, trade, achievements.
			On(ApiType.GetFriendships, "friends,inviting,invited");
			On(ApiType.AcceptFriendshipProposals, "friends,inviting,invited", AcceptFriendshipProposals);
			On(ApiType.ProposeFriendships, "", ProposeFriendships);
			On(ApiType.DeclineFriendshipProposals, "friends,inviting,invited", DeclineFriendshipProposals);
			On(ApiType.WithdrawFriendshipProposals, "friends,inviting,invited", WithdrawFriendshipProposals);
			On(ApiType.CancelFriendships, "friends,inviting,invited", CancelFriendships);
			On(ApiType.GetFriendCandidates, "friend_candidates", GetFriendCandidates);
			On(ApiType.GetChatMember, "guild_members,friends", GetChatMember);
			On(ApiType.SaveFriendChat, "", SaveFriendChat);
			On(ApiType.GetTeacherDisciples, "re_studied_time,teacher_user,student_count,cheering_history,student_users,student_graduate_count,student_total_count,spread_time", GetTeacherDisciples);
			On(ApiType.ProposeDisciples, "award_items", ProposeDisciples);
			On(ApiType.CancelDisciples, "re_studied_time", CancelDisciples);
			On(ApiType.GetTeacherCandidates, "teacher_candidates", GetTeacherCandidates);
			On(ApiType.Cheering, "student_users,award_results", Cheering);
			On(ApiType.TeacherDiscipleSpreadResult, "spread_time,award_items", TeacherDiscipleSpreadResult);
			On(ApiType.GetTrade, "trade,trade_notify,user_footballers,user_item_stacks,friends", GetTrade);
			On(ApiType.ProposeTrade, "user_footballers", ProposeTrade);
			On(ApiType.AcceptTrade, "trade,friends,user_footballers", AcceptTrade);
			On(ApiType.CancelTrade, "friends,user_footballers", CancelTrade);
			On(ApiType.GetUserAchievements, "get_achievements,achievement_statuses");
			On(ApiType.ReceiveAchievementAward, "award_results,user_footballers,user_teams", ReceiveAchievementAward);

			// Union (guild) and union cup.
			On(ApiType.GetGuild, "guild,guild_inviting_count,current_guild_cup_result,current_guild_cup_schedule_id,guild_notice,total_count", GetGuild);
			On(ApiType.GuildSignUp, "", GuildSignUp);
			On(ApiType.SaveGuild, "", SaveGuild);
			On(ApiType.GetGuildUsers, "guild_members,guild_inviting,guild_invited", GetGuildUsers);
			On(ApiType.GetGuildCandidates, "guild_join_candidates", GetGuildCandidates);
			On(ApiType.GetGuildUserProposals, "guild_statuses,guild_scout_user", GetGuildUserProposals);
			On(ApiType.ProposeGuildJoins, "guild_statuses=guild_join_proposals", ProposeGuildJoins);
			On(ApiType.WithdrawGuildJoinProposals, "guild_statuses=guild_join_proposals", WithdrawGuildJoinProposals);
			On(ApiType.AcceptGuildJoinProposals, "guild_inviting", AcceptGuildJoinProposals);
			On(ApiType.DeclineGuildJoinProposals, "guild_inviting", DeclineGuildJoinProposals);
			On(ApiType.GuildScoutConditionSetting, "guild_scout_user", GuildScoutConditionSetting);
			On(ApiType.WithdrawGuildScoutConditionSetting, "", WithdrawGuildScoutConditionSetting);
			On(ApiType.GetGuildScoutCandidates, "guild_scout_candidates", GetGuildScoutCandidates);
			On(ApiType.ProposeGuildScouts, "guild_invited", ProposeGuildScouts);
			On(ApiType.WithdrawGuildScoutProposals, "guild_invited", WithdrawGuildScoutProposals);
			On(ApiType.AcceptGuildScoutProposals, "", AcceptGuildScoutProposals);
			On(ApiType.DeclineGuildScoutProposals, "guild_statuses", DeclineGuildScoutProposals);
			On(ApiType.GetGuildItemStacks, "items=guild_item_stacks");
			On(ApiType.SendGuildBoxes, "user_footballers,user_teams", SendGuildBoxes);
			On(ApiType.GetGuildBoxItems, "items=guild_box_items,total_count", GetGuildBoxItems);
			On(ApiType.ReceiveGuildBoxItem, "user_footballers,user_teams", ReceiveGuildBoxItem);
			On(ApiType.GetGuildBoxHistories, "now_page,max_page,count_per_page", GetGuildBoxHistories);
			On(ApiType.GetGuildAchievements, "guild_get_achievements,guild_achievement_statuses");
			On(ApiType.GetGuildNotices, "guild_notice,total_count");
			On(ApiType.GetGuildCupInfo, "guild,current_user_guild_cup_result,finished_guild_cup_result,current_guild_cup_result,current_guild_cup_schedule_id", GuildCupInfo);
			On(ApiType.GetGuildCupMatchOpponent, "opponent=guild_cup_opponent,transaction_key,opponent_guild_ranking,opponent_week_max_point", Transaction);
			On(ApiType.ChangeGuildCupMatchOpponent, "opponent=guild_cup_opponent,opponent_guild_ranking,opponent_week_max_point", ChangeGuildCupMatchOpponent);
			On(ApiType.GetGuildCupHelpers, "helpers=guild_helpers,field_guild_uniform_items,keeper_guild_uniform_items,opponent_field_guild_uniform_items,opponent_keeper_guild_uniform_items", GuildCupHelpers);
			On(ApiType.StartGuildCupMatch, "", StartGuildCupMatch);
			On(ApiType.GetGuildCupRanks, "guild_rankings", GuildCupRanks);
			On(ApiType.GetGuildCupResults, "guild_cup_result");
			On(ApiType.UseRematchGuildCup, "current_user_guild_cup_result,current_guild_cup_result", UseRematchGuildCup);
			On(ApiType.GetUserGuildCupHelperSetting, "helpers=guild_helpers,guild,manual_mode=guild_manual_mode,cup_helper_user_id_1=guild_cup_helper_user_id_1,cup_helper_user_id_2=guild_cup_helper_user_id_2,cup_helper_user_id_3=guild_cup_helper_user_id_3,cup_helper_user_id_4=guild_cup_helper_user_id_4,cup_helper_user_id_5=guild_cup_helper_user_id_5", GuildHelperSetting);
			On(ApiType.SaveUserGuildCupHelperSetting, "", SaveGuildHelperSetting);
			On(ApiType.ForcedWithdrawGuilds, "", ForcedWithdrawGuilds);

			// Device change and SNS.
			On(ApiType.ChangeUserTerminal, "terminal_changed_at,password_banned_at,user_list,division_list", ChangeUserTerminal);
			On(ApiType.SocialChangeUserTerminal, "terminal_changed_at,password_banned_at,user_list,division_list");
			On(ApiType.SaveUserPassword, "terminal_changed_at", SaveUserPassword);
			On(ApiType.SocialUserInfo, "user_list");
			On(ApiType.SocialUserLoginCheck, "user_social_logins,sns_type,is_alive");
			On(ApiType.GetSocialFriendships, "total_count,is_sns_friend_count,sns_friends,sns_friend_award");
			On(ApiType.GetSnsLeague, "league,ranking_list,my_ranking");
			On(ApiType.GetJumpUrl, "jump_url");
			On(ApiType.GetMasterdataResult, "message");
			On(ApiType.MasterdataRecovery, "jump_url");
			On(ApiType.StartCupMatch, "regulation_violation_footballers", StartCupMatch);
			On(ApiType.GetFriendMatchOpponents, "opponent", FriendMatchOpponents);
			On(ApiType.RetireLeague, "", RetireLeague);
		}

		private void On(ApiType api, string keys, Handler handler = null)
		{
			m_routes[api.GetUrl()] = new Route {
				keys = keys.Length == 0 ? new string[0] : keys.Split(','),
				handler = handler,
			};
		}

		/// <summary>The reply to one request of path (an ApiType [Url]); null for a path not in the table.</summary>
		public Dictionary<string, object> Call(string path, IDictionary request)
		{
			Dictionary<string, object> reply = new Dictionary<string, object>();
			StatusCode status = StatusCode.SUCCESS;
			Route route;
			if (!m_routes.TryGetValue(path, out route))
			{
				return null;
			}

			lock (State)
			{
				long elapsed = PointsElapsed();
				RecoverPoints("match_point", elapsed);
				RecoverPoints("training_point", elapsed);
				if (route.handler != null)
				{
					status = route.handler(request, reply);
				}
				// The user's friend count is that of the friend list kept here.
				State.User["friend_count"] = (long)State.List("friends").Count;
				State.User["friend_invited_count"] = (long)State.List("invited").Count;
				RecoverPoints("match_point", 0);
				RecoverPoints("training_point", 0);
				if (status == StatusCode.SUCCESS)
				{
					foreach (string spec in route.keys)
					{
						int eq = spec.IndexOf('=');
						string key = eq < 0 ? spec : spec.Substring(0, eq);
						if (!reply.ContainsKey(key))
						{
							reply[key] = State[eq < 0 ? spec : spec.Substring(eq + 1)];
						}
					}
					if (reply.ContainsKey("badges"))
					{
						RecountBadges((IDictionary)reply["badges"]);
					}
				}

				reply["status_code"] = (int)status;
				reply["server_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
				if (State.Registered && !reply.ContainsKey("user"))
				{
					reply["user"] = State.User;
				}
				List<object> asked = PlayerState.ListOf(request, "master_versions");
				if (asked != null && !reply.ContainsKey("master_versions"))
				{
					Dictionary<string, long> held = new Dictionary<string, long>();
					foreach (object entry in asked)
					{
						IDictionary version = entry as IDictionary;
						if (version != null && version["data_name"] is string)
						{
							held[(string)version["data_name"]] = PlayerState.Long(version, "version");
						}
					}
					reply["master_versions"] = m_master.Changed(held);
				}
			}
			return reply;
		}

		/// <summary>
		/// The badges from the state: the present box's entries, the notices not read, the
		/// achievements whose award waits (status 2) and whether one is in progress (status 1),
		/// and whether the trade waits for the player (a friend's offer, or his own offer answered).
		/// </summary>
		private void RecountBadges(IDictionary badges)
		{
			badges["user_box_cnt"] = (long)State.List("user_boxes").Count;
			badges["user_notice_cnt"] = Count("user_notices", "read_flag", 0);
			badges["achievement_cnt"] = Count("get_achievements", "achievement_status", 2);
			badges["is_active_achievement"] = Count("get_achievements", "achievement_status", 1) > 0 ? 1L : 0L;
			IDictionary trade = State["trade"] as IDictionary;
			badges["is_trade"] = trade != null && (PlayerState.Long(trade, "from_user_id") == PlayerState.Long(State.User, "user_id"))
				!= (PlayerState.Long(trade, "advance") == m_master.Constant("TRADE_ADVANCE_PROPOSE")) ? 1L : 0L;
		}

		/// <summary>The entries of a state list whose field key equals value.</summary>
		private long Count(string list, string key, long value)
		{
			long count = 0;
			foreach (object entry in State.List(list))
			{
				count += PlayerState.Long((IDictionary)entry, key) == value ? 1 : 0;
			}
			return count;
		}

		/// <summary>
		/// The whole seconds since the points last came back ("points_recovered_at", UTC; none
		/// before the first request), which moves on by them.
		/// </summary>
		private long PointsElapsed()
		{
			DateTime at = State["points_recovered_at"] is string ? DateTime.Parse((string)State["points_recovered_at"], CultureInfo.InvariantCulture) : DateTime.UtcNow;
			long elapsed = Math.Max(0, (long)(DateTime.UtcNow - at).TotalSeconds);
			State["points_recovered_at"] = at.AddSeconds(elapsed).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			return elapsed;
		}

		/// <summary>
		/// The user's points of kind ("match_point", "training_point") come back one each
		/// RECOVERY_TIME_* seconds of elapsed, up to the club level's maximum;
		/// seconds_to_recover_* is the time until full (0 when full), the time to the next point
		/// its remainder (a full time when the points were full).
		/// </summary>
		private void RecoverPoints(string kind, long elapsed)
		{
			long each = m_master.Constant("RECOVERY_TIME_" + kind.ToUpperInvariant());
			long max = Cell("club_levels", PlayerState.Long(State.User, "level"), kind + "_max");
			long points = PlayerState.Long(State.User, kind);
			long left = PlayerState.Long(State.User, "seconds_to_recover_" + kind);
			long next = left > 0 ? (left - 1) % each + 1 : each;
			if (points < max && elapsed >= next)
			{
				points = Math.Min(max, points + 1 + (elapsed - next) / each);
				next = each - (elapsed - next) % each;
			}
			else
			{
				next -= elapsed;
			}
			State.User[kind] = points;
			State.User["seconds_to_recover_" + kind] = points < max ? (max - points - 1) * each + next : 0L;
		}
	}
}
