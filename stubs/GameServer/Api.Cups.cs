// Stand-in of the game's server: the handlers of the cup, career and union cup paths whose reply
// depends on the request or changes the player's state. It is not the real server; it applies no
// game rules beyond what the replies report.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Network;

namespace LocalServer
{
	internal sealed partial class Api
	{
		//------------------------------------------------------------------------------
		// Cups
		//------------------------------------------------------------------------------

		/// <summary>
		/// The cups on offer and the user's cups, from the state. A finished cup's result
		/// ("finished_cup_results") is answered once and then dropped: the client shows it (the
		/// ceremony, the last rank) at that visit only; its awards are given as it is answered.
		/// </summary>
		private StatusCode PossibilityCup(IDictionary request, Dictionary<string, object> reply)
		{
			reply["finished_cup_results"] = new List<object>(State.List("finished_cup_results"));
			foreach (object result in State.List("finished_cup_results"))
			{
				Award(PlayerState.ListOf((IDictionary)result, "cup_award_items"));
				Award(PlayerState.ListOf((IDictionary)result, "cup_phase_award_items"));
			}
			State.List("finished_cup_results").Clear();
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The user's result in the cup of the request's cup_type and target_schedule_value
		/// ("cup_results"). A cup on offer ("cup_schedule_ids", "regulation_cup_schedule_ids")
		/// that the user is not in yet is entered at its first phase; any other is not found.
		/// </summary>
		private StatusCode CupInfo(IDictionary request, Dictionary<string, object> reply)
		{
			long cupType = PlayerState.Long(request, "cup_type");
			long schedule = PlayerState.Long(request, "target_schedule_value");
			IDictionary result = CupResult(cupType, schedule);
			if (result == null)
			{
				string offer = cupType == (long)CupType.CUP ? "cup_schedule_ids" : cupType == (long)CupType.REGULATION ? "regulation_cup_schedule_ids" : null;
				long phase = FirstPhase(cupType, schedule);
				if (offer == null || !State.List(offer).Exists(id => Convert.ToInt64(id, CultureInfo.InvariantCulture) == schedule) || phase == 0)
				{
					return StatusCode.CUP_SCHEDULE_NOT_FOUND;
				}
				result = new Dictionary<string, object> {
					{ "cup_type", cupType },
					{ "target_schedule_value", schedule },
					{ "target_phase_id", phase },
					{ "target_rank_group", 1L },
				};
				State.List("cup_results").Add(result);
				State.List("current_cups").Add(new Dictionary<string, object> {
					{ "cup_type", cupType },
					{ "target_schedule_value", schedule },
					{ "target_phase_id", phase },
					{ "is_halfway", 0L },
					{ "rank_group", 1L },
					{ "status", 1L },
				});
			}
			reply["current_cup_result"] = result;
			reply["master_recovery_result"] = null;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The next opponent ("cup_opponent", its standing "cup_opponent_result") in the phase the
		/// user plays: the user must be in the cup, in that phase, with games left in it
		/// (the phase's max_games).
		/// </summary>
		private StatusCode CupMatchOpponent(IDictionary request, Dictionary<string, object> reply)
		{
			long cupType = PlayerState.Long(request, "cup_type");
			IDictionary result = CupResult(cupType, PlayerState.Long(request, "target_schedule_value"));
			if (result == null)
			{
				return StatusCode.CUP_USER_NOT_JOINED;
			}
			long phase = PlayerState.Long(request, "target_phase_id");
			if (phase != PlayerState.Long(result, "target_phase_id"))
			{
				return StatusCode.NOT_PHASE_OPEN;
			}
			Dictionary<string, string> row = m_master.Row(PhaseTable(cupType), "id", phase.ToString(CultureInfo.InvariantCulture));
			long number = Number(row, "phase_number");
			long games = PlayerState.Long(result, "phase_" + number + "_win") + PlayerState.Long(result, "phase_" + number + "_lose") + PlayerState.Long(result, "phase_" + number + "_draw");
			if (row != null && games >= Number(row, "max_games"))
			{
				return StatusCode.CUP_GAMES_OVER;
			}
			reply["opponent"] = State["cup_opponent"];
			reply["other_result"] = State["cup_opponent_result"];
			reply["transaction_key"] = Guid.NewGuid().ToString("N");
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Saving a deck for a cup or regulation cup (cup_type 1 or 2 with its
		/// target_schedule_value) first checks the schedule's regulation ("regulation_rules":
		/// the highest rarity_id it allows): every footballer of the deck above it is reported in
		/// "regulation_check" and nothing is saved.
		/// </summary>
		private StatusCode SaveCupTeam(IDictionary request, Dictionary<string, object> reply)
		{
			long cupType = PlayerState.Long(request, "cup_type");
			string table = cupType == (long)CupType.CUP ? "cup_schedules" : cupType == (long)CupType.REGULATION ? "regulation_cup_schedules" : null;
			long regulation = table == null ? 0 : Cell(table, PlayerState.Long(request, "target_schedule_value"), "regulation_id");
			IDictionary rules = State["regulation_rules"] as IDictionary;
			IDictionary rule = rules == null ? null : rules[regulation.ToString(CultureInfo.InvariantCulture)] as IDictionary;
			if (rule != null)
			{
				List<object> violations = new List<object>();
				foreach (DictionaryEntry entry in request)
				{
					if (!((string)entry.Key).StartsWith("user_footballer_id", StringComparison.Ordinal))
					{
						continue;
					}
					long id = PlayerState.Long(request, (string)entry.Key);
					IDictionary footballer = PlayerState.Find(State.List("user_footballers"), "id", id);
					long pcId = PlayerState.Long(footballer, "footballer_id");
					if (footballer != null && Cell("pc_footballers", pcId, "rarity_id") > PlayerState.Long(rule, "max_rarity_id"))
					{
						violations.Add(new Dictionary<string, object> { { "regulation_id", regulation }, { "user_footballer_id", id } });
					}
				}
				if (violations.Count > 0)
				{
					reply["get_campaign_items"] = null;
					reply["regulation_check"] = violations;
					return StatusCode.CUP_REGULATION_VIOLATION;
				}
			}
			return SaveUserTeam(request, reply);
		}

		/// <summary>
		/// Cancels the entry in the cup of the request's cup_type and target_schedule_value: the cup
		/// leaves the user's current cups and results, and no deck is that cup type's deck any more
		/// (cup_deck_flag, regulation_cup_deck_flag); the reply carries the user's teams.
		/// </summary>
		private StatusCode CancelCupEntry(IDictionary request, Dictionary<string, object> reply)
		{
			long cupType = PlayerState.Long(request, "cup_type");
			long schedule = PlayerState.Long(request, "target_schedule_value");
			IDictionary result = CupResult(cupType, schedule);
			if (result == null)
			{
				return StatusCode.CUP_USER_NOT_JOINED;
			}
			State.List("cup_results").Remove(result);
			State.List("current_cups").RemoveAll(cup => PlayerState.Long((IDictionary)cup, "cup_type") == cupType && PlayerState.Long((IDictionary)cup, "target_schedule_value") == schedule);
			string flag = cupType == (long)CupType.REGULATION ? "regulation_cup_deck_flag" : "cup_deck_flag";
			foreach (object team in State.List("user_teams"))
			{
				((IDictionary)team)[flag] = 0L;
			}
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The table of a cup the user is in ("cup_rankings", one page) with the user's result;
		/// the page and the own-rank view as asked. The user's row is his record in the phase he
		/// plays, and the table is ranked by points (OtherResult.WIN_POINT, DRAW_POINT), then goal
		/// difference.
		/// </summary>
		private StatusCode CupRankUsers(IDictionary request, Dictionary<string, object> reply)
		{
			long cupType = PlayerState.Long(request, "cup_type");
			IDictionary result = CupResult(cupType, PlayerState.Long(request, "target_schedule_value"));
			if (result == null)
			{
				return StatusCode.CUP_USER_NOT_JOINED;
			}
			string number = "phase_" + Number(m_master.Row(PhaseTable(cupType), "id", PlayerState.Long(result, "target_phase_id").ToString(CultureInfo.InvariantCulture)), "phase_number") + "_";
			List<object> rankings = State.List("cup_rankings");
			List<object> before = new List<object>(rankings);
			foreach (object entry in before)
			{
				IDictionary user = (IDictionary)((IDictionary)entry)["other_user"];
				if (PlayerState.Long(user, "user_id") == PlayerState.Long(State.User, "user_id"))
				{
					user["club_name"] = State.User["club_name"];
					((IDictionary)entry)["other_result"] = new Dictionary<string, object> { { "win_count", PlayerState.Long(result, number + "win") }, { "draw_count", PlayerState.Long(result, number + "draw") }, { "lose_count", PlayerState.Long(result, number + "lose") }, { "score_diff", PlayerState.Long(result, number + "goal_diff") } };
				}
			}
			rankings.Sort((a, b) => {
				IDictionary x = (IDictionary)((IDictionary)a)["other_result"];
				IDictionary y = (IDictionary)((IDictionary)b)["other_result"];
				long byPoint = (PlayerState.Long(y, "win_count") - PlayerState.Long(x, "win_count")) * OtherResult.WIN_POINT + (PlayerState.Long(y, "draw_count") - PlayerState.Long(x, "draw_count")) * OtherResult.DRAW_POINT;
				long byDiff = PlayerState.Long(y, "score_diff") - PlayerState.Long(x, "score_diff");
				return byPoint != 0 ? Math.Sign(byPoint) : byDiff != 0 ? Math.Sign(byDiff) : before.IndexOf(a).CompareTo(before.IndexOf(b));
			});
			for (int i = 0; i < rankings.Count; i++)
			{
				((IDictionary)rankings[i])["ranking"] = (long)(i + 1);
				((IDictionary)((IDictionary)rankings[i])["other_result"])["ranking"] = (long)(i + 1);
			}
			reply["cup_result"] = result;
			reply["ranking_total_page"] = 1L;
			reply["page"] = PlayerState.Long(request, "page");
			reply["is_own_rank"] = PlayerState.Long(request, "is_own_rank");
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The friends' helpers of a cup match: in manual mode the helpers the user chose
		/// (cup_helper_user_id_1..5), else all of them.
		/// </summary>
		private StatusCode CupHelpers(IDictionary request, Dictionary<string, object> reply)
		{
			if (StateLong("manual_mode") == 1)
			{
				reply["helpers"] = State.List("helpers").FindAll(helper => Chosen(PlayerState.Long((IDictionary)((IDictionary)helper)["other_user"], "user_id"), "cup_helper_user_id_"));
			}
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The footballer the user lends as the cup's helper (cup_helper_user_footballer_id, one of
		/// his): only he is marked other_is_cup_helper, and the user's helper_pc_footballer_id (his
		/// club's profile) is his pc footballer.
		/// </summary>
		private StatusCode SaveCupHelperFootballer(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary chosen = PlayerState.Find(State.List("user_footballers"), "id", PlayerState.Long(request, "cup_helper_user_footballer_id"));
			if (chosen == null)
			{
				return StatusCode.USER_FOOTBALLER_NOT_FOUND;
			}
			foreach (IDictionary footballer in State.List("user_footballers"))
			{
				footballer["other_is_cup_helper"] = footballer == chosen ? 1L : 0L;
			}
			State.User["helper_pc_footballer_id"] = chosen["footballer_id"];
			return StatusCode.SUCCESS;
		}

		/// <summary>True when the user is one of the five chosen under the prefix (..._1 to ..._5).</summary>
		private bool Chosen(long userId, string prefix)
		{
			for (int i = 1; i <= 5; i++)
			{
				if (userId != 0 && StateLong(prefix + i.ToString(CultureInfo.InvariantCulture)) == userId)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>The stats of the user's matches ("cup_stats") in the cup (and phase, when named) of the request; none is CUP_NOT_STATS.</summary>
		private StatusCode UserCupStats(IDictionary request, Dictionary<string, object> reply)
		{
			long cupType = PlayerState.Long(request, "cup_type");
			long schedule = PlayerState.Long(request, "target_schedule_value");
			List<object> stats = State.List("cup_stats").FindAll(entry => PlayerState.Long((IDictionary)entry, "cup_type") == cupType
				&& PlayerState.Long((IDictionary)entry, "target_schedule_value") == schedule
				&& (!request.Contains("target_phase_id") || PlayerState.Long((IDictionary)entry, "target_phase_id") == PlayerState.Long(request, "target_phase_id")));
			if (stats.Count == 0)
			{
				return StatusCode.CUP_NOT_STATS;
			}
			reply["cup_stats"] = stats;
			return StatusCode.SUCCESS;
		}

		/// <summary>The entry of "cup_results" for a cup, or null.</summary>
		private IDictionary CupResult(long cupType, long schedule)
		{
			foreach (object entry in State.List("cup_results"))
			{
				IDictionary result = (IDictionary)entry;
				if (PlayerState.Long(result, "cup_type") == cupType && PlayerState.Long(result, "target_schedule_value") == schedule)
				{
					return result;
				}
			}
			return null;
		}

		private static string PhaseTable(long cupType)
		{
			return cupType == (long)CupType.REGULATION ? "regulation_cup_phases" : cupType == (long)CupType.BEGINNER ? "beginner_cup_phases" : "cup_phases";
		}

		/// <summary>The id of the schedule's phase number 1; 0 when it has none.</summary>
		private long FirstPhase(long cupType, long schedule)
		{
			string column = cupType == (long)CupType.REGULATION ? "regulation_cup_schedule_id" : "cup_schedule_id";
			foreach (Dictionary<string, string> row in m_master.TableRows(PhaseTable(cupType)))
			{
				if (Number(row, column) == schedule && Number(row, "phase_number") == 1)
				{
					return Number(row, "id");
				}
			}
			return 0;
		}

		//------------------------------------------------------------------------------
		// Career league and raid
		//------------------------------------------------------------------------------

		/// <summary>
		/// The user's leagues of the requested area (career_leagues.career_area_id), and the league
		/// being played when it lies in that area (else 0).
		/// </summary>
		private StatusCode AreaStats(IDictionary request, Dictionary<string, object> reply)
		{
			long area = PlayerState.Long(request, "area_id");
			List<object> leagues = new List<object>();
			foreach (object entry in State.List("user_career_leagues"))
			{
				if (Cell("career_leagues", PlayerState.Long((IDictionary)entry, "career_league_id"), "career_area_id") == area)
				{
					leagues.Add(entry);
				}
			}
			long current = StateLong("current_league_id");
			reply["user_career_leagues"] = leagues;
			reply["leagues"] = leagues;
			reply["current_league_id"] = Cell("career_leagues", current, "career_area_id") == area ? current : 0L;
			return StatusCode.SUCCESS;
		}

		/// <summary>The user's leagues of the requested area, as the area's stats list them.</summary>
		private StatusCode CareerLeagues(IDictionary request, Dictionary<string, object> reply)
		{
			Dictionary<string, object> stats = new Dictionary<string, object>();
			AreaStats(request, stats);
			reply["career_leagues"] = stats["user_career_leagues"];
			return StatusCode.SUCCESS;
		}

		/// <summary>The record, table and next opponent of the league the user plays.</summary>
		private StatusCode LeagueStats(IDictionary request, Dictionary<string, object> reply)
		{
			return PlayerState.Long(request, "league_id") == StateLong("current_league_id") ? StatusCode.SUCCESS : StatusCode.INVALID_REQUEST_PARAMETER;
		}

		/// <summary>
		/// The next opponent of the league ("next_match_user", its team "career_opponent_team", and
		/// the footballers of a user's club, "career_opponent_footballers"; without them the client
		/// builds the footballers as an NPC club's). A league of an event area whose end_at has
		/// passed is closed.
		/// </summary>
		private StatusCode CareerMatchOpponent(IDictionary request, Dictionary<string, object> reply)
		{
			long league = PlayerState.Long(request, "league_id");
			if (league != StateLong("current_league_id"))
			{
				return StatusCode.INVALID_REQUEST_PARAMETER;
			}
			if (AreaExpired(Cell("career_leagues", league, "career_area_id")))
			{
				return StatusCode.CAREER_EVENT_AREA_EXPIRED;
			}
			reply["other_user"] = State["next_match_user"];
			reply["user_team"] = State["career_opponent_team"];
			reply["user_footballers"] = State["career_opponent_footballers"];
			reply["transaction_key"] = Guid.NewGuid().ToString("N");
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Records a finished league match. Every league_friendly_game_num + 1-th match (the
		/// first, then after each run of friendly matches) is official: it counts a win, draw or
		/// loss with its points (OtherResult.WIN_POINT, DRAW_POINT) and goal difference, in the
		/// record and in the user's row of the table, the opposite in the opponent's row
		/// (next_match_user's), and the table is then ranked again by points and
		/// goal difference; the league's last official match (official_game_num) ends it: the user
		/// is in no league (no record, as the client tells a league's end, and no current area) and has no next opponent
		/// (else the next opponent is the table's next club, in turn: LeagueOpponent);
		/// the end of its area's last league (in the table's order) brings the area's awards.
		/// An official match in a league with a raid advent ("raid_advents")
		/// brings that raid out when none is open and the user's tutorial has opened raids
		/// (CAREER_RAID_OPEN). The tutorial's three league matches move its step on: the first and
		/// second to their SAVE_CAREER_MATCH steps (the second also with no team saved before it: its
		/// half time's change is not saved), the third to MATCH_3_END (the steps the client marks
		/// after that reply, sending none of them to the server).
		/// </summary>
		private StatusCode SaveCareerMatch(IDictionary request, Dictionary<string, object> reply)
		{
			long league = PlayerState.Long(request, "league_id");
			IDictionary result = State["user_career_league_result"] as IDictionary;
			if (result == null || league != PlayerState.Long(result, "career_league_id"))
			{
				return StatusCode.INVALID_REQUEST_PARAMETER;
			}
			long played = PlayerState.Long(result, "play_now_league");
			bool official = played % (Cell("career_leagues", league, "friendly_game_num") + 1) == 0;
			bool raidOpen = PlayerState.Long(State.User, "tutorial_status") >= TutorialId("TUTORIAL_STATUS_CAREER_RAID_OPEN");
			AdvanceTutorial("TUTORIAL_STATUS_SAVE_USER_TEAM_1", "TUTORIAL_STATUS_SAVE_CAREER_MATCH_1");
			AdvanceTutorial("TUTORIAL_STATUS_SAVE_USER_TEAM_2", "TUTORIAL_STATUS_SAVE_CAREER_MATCH_2");
			AdvanceTutorial("TUTORIAL_STATUS_MATCH_1_END", "TUTORIAL_STATUS_SAVE_CAREER_MATCH_2");
			AdvanceTutorial("TUTORIAL_STATUS_MATCH_2_END", "TUTORIAL_STATUS_MATCH_3_END");
			reply["appear_raid"] = null;
			reply["result_area_awards"] = null;
			if (official)
			{
				long scored = PlayerState.Long(request, "user_team_point");
				long conceded = PlayerState.Long(request, "opponent_team_point");
				List<object> rankings = State.List("league_rankings");
				IDictionary opponent = PlayerState.Find(rankings, "opponent_id", PlayerState.Long(State["next_match_user"] as IDictionary, "user_id"));
				foreach (IDictionary record in new IDictionary[] { result, rankings.Count > 0 ? (IDictionary)rankings[0] : null, opponent })
				{
					if (record != null)
					{
						long diff = record == opponent ? conceded - scored : scored - conceded;
						string outcome = diff > 0 ? "win" : diff < 0 ? "lose" : "draw";
						record[outcome] = PlayerState.Long(record, outcome) + 1;
						record["point"] = PlayerState.Long(record, "point") + (diff > 0 ? OtherResult.WIN_POINT : diff == 0 ? OtherResult.DRAW_POINT : 0);
						record["goal_diff"] = PlayerState.Long(record, "goal_diff") + diff;
					}
				}
				Rank(rankings);
				if (rankings.Count > 0)
				{
					result["ranking"] = PlayerState.Long((IDictionary)rankings[0], "ranking");
				}
				if (PlayerState.Long(result, "win") + PlayerState.Long(result, "lose") + PlayerState.Long(result, "draw") >= Cell("career_leagues", league, "official_game_num"))
				{
					State["current_league_id"] = null;
					State["current_normal_area_id"] = State["current_event_area_id"] = null;
					State["user_career_league_result"] = null;
					reply["next_match_user"] = null;
					string area = Cell("career_leagues", league, "career_area_id").ToString(CultureInfo.InvariantCulture);
					if (m_master.TableRows("career_leagues").FindLast(row => row["career_area_id"] == area)["id"] == league.ToString(CultureInfo.InvariantCulture))
					{
						reply["result_area_awards"] = new List<object> { new Dictionary<string, object> { { "evaluation_type", 1L }, { "result_bonus_item", MiniJSON.Json.Deserialize(m_master.Row("career_areas", "id", area)["area_awards"]) } } };
					}
				}
				IDictionary advents = State["raid_advents"] as IDictionary;
				IDictionary advent = advents == null ? null : advents[league.ToString(CultureInfo.InvariantCulture)] as IDictionary;
				if (advent != null && raidOpen && Cell("career_leagues", league, "advent_raid_flag") != 0 && State["challenge_raid"] == null)
				{
					State["challenge_raid"] = new Dictionary<string, object> {
						{ "career_raid_id", advent["career_raid_id"] },
						{ "raid_level", advent["raid_level"] },
						{ "match_point_cost", advent["match_point_cost"] },
						{ "raid_stay_time", DateTime.UtcNow.AddHours(PlayerState.Long(advent, "stay_hours")).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) },
						{ "raid_drops", "000" },
						{ "win", 0L },
					};
					reply["appear_raid"] = State["challenge_raid"];
				}
			}
			List<object> clubs = State.List("league_rankings");
			LeagueOpponent(Math.Max(clubs.IndexOf(PlayerState.Find(clubs, "opponent_id", PlayerState.Long(State["next_match_user"] as IDictionary, "user_id"))), 0) % (clubs.Count - 1) + 1);
			result["play_now_league"] = played + 1;
			reply["result_drop_items"] = null;
			reply["result_league_awards"] = null;
			reply["new_footballers"] = null;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The raid boss club of the open raid ("challenge_raid"), as its advent lists it. A raid
		/// that is not open, another raid or one whose stay time has passed is over. The check after a
		/// raid's give-up (a "user_id") names that id back as the next match's.
		/// </summary>
		private StatusCode CareerRaidMatchOpponent(IDictionary request, Dictionary<string, object> reply)
		{
			if (request.Contains("user_id"))
			{
				reply["next_match_away_user_id"] = request["user_id"];
				return StatusCode.SUCCESS;
			}
			IDictionary advent = OpenRaid(PlayerState.Long(request, "career_raid_id"));
			if (advent == null)
			{
				return StatusCode.CAREER_RAID_EXPIRED;
			}
			foreach (string key in new string[] { "club_power", "skill1_level", "skill2_level", "skill3_level", "setplay_skill_level", "user_team" })
			{
				reply[key] = advent[key];
			}
			reply["transaction_key"] = Guid.NewGuid().ToString("N");
			reply["next_match_away_user_id"] = null;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// A match against the open raid, finished under its transaction key: a win (the scores its
		/// provisional save kept) counts in the raid's wins; a match never saved is TRANSACTION_NOT_FOUND.
		/// </summary>
		private StatusCode SaveCareerRaidMatch(IDictionary request, Dictionary<string, object> reply)
		{
			if (OpenRaid(PlayerState.Long(request, "career_raid_id")) == null)
			{
				return StatusCode.CAREER_RAID_EXPIRED;
			}
			IDictionary match = MatchRecord(request["transaction_key"] as string);
			if (match == null)
			{
				return StatusCode.TRANSACTION_NOT_FOUND;
			}
			IDictionary raid = (IDictionary)State["challenge_raid"];
			if (PlayerState.Long(match, "goals") > PlayerState.Long(match, "conti"))
			{
				raid["win"] = PlayerState.Long(raid, "win") + 1;
			}
			reply["result_drop_items"] = null;
			reply["opponent_point"] = 0L;
			reply["new_footballers"] = null;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// A league entered from the career's area select becomes the league the user plays, its
		/// area the career status's current area (normal or event, as its area_type; the other none): a
		/// record with no match played yet, the league among the user's leagues, and its table
		/// starting again from nothing (each club's row at no points, in its order), its first club
		/// the next opponent.
		/// </summary>
		private StatusCode SaveEntryLeague(IDictionary request, Dictionary<string, object> reply)
		{
			long league = PlayerState.Long(request, "league_id");
			if (m_master.Row("career_leagues", "id", league.ToString(CultureInfo.InvariantCulture)) == null)
			{
				return StatusCode.INVALID_REQUEST_PARAMETER;
			}
			State["current_league_id"] = league;
			long area = Cell("career_leagues", league, "career_area_id");
			State["current_normal_area_id"] = State["current_event_area_id"] = null;
			State[Cell("career_areas", area, "area_type") == 2 ? "current_event_area_id" : "current_normal_area_id"] = area;
			Dictionary<string, object> result = new Dictionary<string, object> { { "career_league_id", league }, { "play_now_league", 0L }, { "consecutive_victory", 0L } };
			List<object> rankings = State.List("league_rankings");
			for (int i = 0; i < rankings.Count; i++)
			{
				foreach (IDictionary record in new IDictionary[] { (IDictionary)rankings[i], i == 0 ? result : null })
				{
					if (record != null)
					{
						foreach (string key in new[] { "point", "goal_diff", "win", "lose", "draw" })
						{
							record[key] = 0L;
						}
						record["ranking"] = (long)(i + 1);
					}
				}
			}
			State["user_career_league_result"] = result;
			LeagueOpponent(1);
			if (PlayerState.Find(State.List("user_career_leagues"), "career_league_id", league) == null)
			{
				State.List("user_career_leagues").Add(new Dictionary<string, object> { { "career_league_id", league }, { "league_evaluations", "000" }, { "league_drops", "00" } });
			}
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The league's next opponent ("next_match_user", its team "career_opponent_team"): the club
		/// of the table's row at index (the user's row first), as its npc_clubs row names it.
		/// </summary>
		private void LeagueOpponent(int index)
		{
			long id = PlayerState.Long((IDictionary)State.List("league_rankings")[index], "opponent_id");
			Dictionary<string, string> club = m_master.Row("npc_clubs", "id", id.ToString(CultureInfo.InvariantCulture));
			Dictionary<string, object> user = new Dictionary<string, object>((IDictionary<string, object>)State["next_match_user"]);
			Dictionary<string, object> team = new Dictionary<string, object>((IDictionary<string, object>)State["career_opponent_team"]);
			user["user_id"] = id;
			user["club_name"] = team["deck_name"] = club["club_name"];
			user["short_club_name"] = club["short_club_name"];
			foreach (string key in new[] { "emblem_item_id", "nationality_id", "hometown_id", "nickname_id" })
			{
				user[key] = Number(club, key);
			}
			team["formation_id"] = Number(club, "formation_id");
			foreach (string key in new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "_keeper" })
			{
				team["user_footballer_id" + key] = Number(club, "pc_footballer_id" + key);
			}
			State["next_match_user"] = user;
			State["career_opponent_team"] = team;
		}

		/// <summary>Gives up the league being played: the user is no longer in a league nor in an area.</summary>
		private StatusCode RetireLeague(IDictionary request, Dictionary<string, object> reply)
		{
			if (PlayerState.Long(request, "league_id") != StateLong("current_league_id"))
			{
				return StatusCode.INVALID_REQUEST_PARAMETER;
			}
			State["current_league_id"] = null;
			State["current_normal_area_id"] = State["current_event_area_id"] = null;
			State["user_career_league_result"] = null;
			return StatusCode.SUCCESS;
		}

		/// <summary>Gives up the open raid; the reply reports the areas the user goes back to.</summary>
		private StatusCode RetireRaid(IDictionary request, Dictionary<string, object> reply)
		{
			if (OpenRaid(PlayerState.Long(request, "career_raid_id")) == null)
			{
				return StatusCode.CAREER_RAID_EXPIRED;
			}
			State["challenge_raid"] = null;
			return StatusCode.SUCCESS;
		}

		/// <summary>The advent of the open raid with that id, or null when it is not open.</summary>
		private IDictionary OpenRaid(long raidId)
		{
			IDictionary raid = State["challenge_raid"] as IDictionary;
			if (raid == null || PlayerState.Long(raid, "career_raid_id") != raidId
				|| DateTime.Parse((string)raid["raid_stay_time"], CultureInfo.InvariantCulture) <= DateTime.UtcNow)
			{
				return null;
			}
			IDictionary advents = State["raid_advents"] as IDictionary;
			if (advents != null)
			{
				foreach (DictionaryEntry entry in advents)
				{
					if (PlayerState.Long((IDictionary)entry.Value, "career_raid_id") == raidId)
					{
						return (IDictionary)entry.Value;
					}
				}
			}
			return null;
		}

		/// <summary>True for an event area (area_type 2) whose end_at has passed.</summary>
		private bool AreaExpired(long area)
		{
			Dictionary<string, string> row = m_master.Row("career_areas", "id", area.ToString(CultureInfo.InvariantCulture));
			string end;
			return row != null && Number(row, "area_type") == 2 && row.TryGetValue("end_at", out end) && end.Length > 0
				&& DateTime.Parse(end, CultureInfo.InvariantCulture) <= DateTime.UtcNow;
		}

		/// <summary>Ranks the table: more points first, then the better goal difference.</summary>
		private static void Rank(List<object> rankings)
		{
			List<object> order = new List<object>(rankings);
			order.Sort((a, b) => {
				int byPoint = PlayerState.Long((IDictionary)b, "point").CompareTo(PlayerState.Long((IDictionary)a, "point"));
				return byPoint != 0 ? byPoint : PlayerState.Long((IDictionary)b, "goal_diff").CompareTo(PlayerState.Long((IDictionary)a, "goal_diff"));
			});
			for (int i = 0; i < order.Count; i++)
			{
				((IDictionary)order[i])["ranking"] = (long)(i + 1);
			}
		}

		//------------------------------------------------------------------------------
		// Union cup
		//------------------------------------------------------------------------------

		/// <summary>
		/// The union the user belongs to (user.guild_id in "guilds") and its union cup
		/// ("guild_cups" by guild id). A user in no union does not belong.
		/// </summary>
		private StatusCode GuildCupInfo(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary cup;
			IDictionary guild = UserGuild(out cup);
			if (guild == null)
			{
				return StatusCode.GUILD_NOT_BELONG;
			}
			reply["guild"] = guild;
			foreach (string key in new string[] { "current_guild_cup_schedule_id", "current_user_guild_cup_result", "current_guild_cup_result", "finished_guild_cup_result" })
			{
				reply[key] = cup == null ? null : cup[key];
			}
			MemberUsers(reply["current_guild_cup_result"]);
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The unions' ranking of the union cup ("guild_rankings"), more points first: the user's
		/// union with the points its matches saved (its union cup's total_guild_get_point), whose
		/// place is its union cup's guild_ranking.
		/// </summary>
		private StatusCode GuildCupRanks(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary cup;
			IDictionary guild = UserGuild(out cup);
			List<object> rankings = State.List("guild_rankings");
			foreach (object entry in rankings)
			{
				IDictionary ranking = (IDictionary)entry;
				if (PlayerState.Long((IDictionary)ranking["guild"], "guild_id") == PlayerState.Long(guild, "guild_id"))
				{
					ranking["total_guild_get_point"] = ((IDictionary)cup["current_guild_cup_result"])["total_guild_get_point"];
				}
			}
			rankings.Sort((a, b) => PlayerState.Long((IDictionary)b, "total_guild_get_point").CompareTo(PlayerState.Long((IDictionary)a, "total_guild_get_point")));
			for (int i = 0; i < rankings.Count; i++)
			{
				((IDictionary)rankings[i])["ranking"] = (long)(i + 1);
				if (PlayerState.Long((IDictionary)((IDictionary)rankings[i])["guild"], "guild_id") == PlayerState.Long(guild, "guild_id"))
				{
					((IDictionary)cup["current_guild_cup_result"])["guild_ranking"] = (long)(i + 1);
				}
			}
			return StatusCode.SUCCESS;
		}

		/// <summary>The union helpers setting: only for a user in a union.</summary>
		private StatusCode GuildHelperSetting(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary cup;
			IDictionary guild = UserGuild(out cup);
			if (guild == null)
			{
				return StatusCode.GUILD_NOT_BELONG;
			}
			reply["guild"] = guild;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Another opponent for the union cup's match, for GUILD_CUP_CHANGE_COST union points: the
		/// first of "guild_cup_opponents" takes the current one's place, which goes to the end of
		/// that list. Too few points is NOT_ENOUGH_GUILD_POINT.
		/// </summary>
		private StatusCode ChangeGuildCupMatchOpponent(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary cup;
			if (UserGuild(out cup) == null)
			{
				return StatusCode.GUILD_NOT_BELONG;
			}
			List<object> others = State.List("guild_cup_opponents");
			if (cup == null || others.Count == 0)
			{
				return StatusCode.GUILD_CUP_NOT_JOIN;
			}
			if (!State.AddUser("guild_point", -m_master.Constant("GUILD_CUP_CHANGE_COST")))
			{
				return StatusCode.NOT_ENOUGH_GUILD_POINT;
			}
			others.Add(State["guild_cup_opponent"]);
			State["guild_cup_opponent"] = others[0];
			others.RemoveAt(0);
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Uses a union whistle (an item of category HEAL_ITEM_CATEGORY_UNION_REMATCH_WHISTLE): the
		/// matches of the day "now_play_day" start again (its points are cleared). Without a whistle
		/// NOT_ENOUGH_REVENGE_TICKET.
		/// </summary>
		private StatusCode UseRematchGuildCup(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary cup;
			if (UserGuild(out cup) == null)
			{
				return StatusCode.GUILD_NOT_BELONG;
			}
			if (cup == null || !(cup["current_user_guild_cup_result"] is IDictionary))
			{
				return StatusCode.GUILD_CUP_NOT_JOIN;
			}
			IDictionary whistle = PlayerState.Find(State.List("user_item_stacks"), "category", m_master.Constant("HEAL_ITEM_CATEGORY_UNION_REMATCH_WHISTLE"));
			if (whistle == null || !State.AddItem(PlayerState.Long(whistle, "item_id"), -1, 0))
			{
				return StatusCode.NOT_ENOUGH_REVENGE_TICKET;
			}
			IDictionary result = (IDictionary)cup["current_user_guild_cup_result"];
			result["day_" + PlayerState.Long(request, "now_play_day").ToString(CultureInfo.InvariantCulture) + "_get_points"] = null;
			reply["current_user_guild_cup_result"] = result;
			reply["current_guild_cup_result"] = cup["current_guild_cup_result"];
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Keeps the union helpers setting of a user in a union: its manual mode and the helpers
		/// chosen (guild_manual_mode, guild_cup_helper_user_id_1..5).
		/// </summary>
		private StatusCode SaveGuildHelperSetting(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary cup;
			if (UserGuild(out cup) == null)
			{
				return StatusCode.GUILD_NOT_BELONG;
			}
			foreach (DictionaryEntry entry in request)
			{
				string key = (string)entry.Key;
				if (key == "manual_mode" || key.StartsWith("cup_helper_user_id_", StringComparison.Ordinal))
				{
					State["guild_" + key] = entry.Value;
				}
			}
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The union helpers of a union cup match: in manual mode the helpers the user chose, else
		/// all of them.
		/// </summary>
		private StatusCode GuildCupHelpers(IDictionary request, Dictionary<string, object> reply)
		{
			if (StateLong("guild_manual_mode") != 1)
			{
				return StatusCode.SUCCESS;
			}
			reply["helpers"] = State.List("guild_helpers").FindAll(helper => Chosen(PlayerState.Long((IDictionary)((IDictionary)helper)["other_user"], "user_id"), "guild_cup_helper_user_id_"));
			return StatusCode.SUCCESS;
		}

		/// <summary>A union cup's result whose member rows answer each member's user: the player's his user, another's his "other_users" entry.</summary>
		private object MemberUsers(object union)
		{
			foreach (object entry in PlayerState.ListOf(union as IDictionary, "guild_cup_members") ?? new List<object>())
			{
				long userId = PlayerState.Long((IDictionary)((IDictionary)entry)["user"], "user_id");
				((IDictionary)entry)["user"] = userId == PlayerState.Long(State.User, "user_id") ? State.User : FindOtherUser(userId) ?? ((IDictionary)entry)["user"];
			}
			return union;
		}

		private IDictionary UserGuild(out IDictionary cup)
		{
			long guildId = PlayerState.Long(State.User, "guild_id");
			IDictionary guild = guildId == 0 ? null : PlayerState.Find(State.List("guilds"), "guild_id", guildId);
			IDictionary cups = State["guild_cups"] as IDictionary;
			cup = guild == null || cups == null ? null : cups[guildId.ToString(CultureInfo.InvariantCulture)] as IDictionary;
			return guild;
		}
	}
}
