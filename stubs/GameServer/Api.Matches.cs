// Stand-in of the game's server: the requests of a match, from its opponent to its start (after
// the first half is worked out) and its save (after the second), each match under the transaction key
// its opponent or start gave it ("match_records": the key's submitted scores). It is not the real
// server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Network;

namespace LocalServer
{
	internal sealed partial class Api
	{
		/// <summary>
		/// A friendly match's opponent: the friend of the request (one of "friends") with his club
		/// ("friend_clubs" by user id: the team and its footballers).
		/// </summary>
		private StatusCode FriendMatchOpponents(IDictionary request, Dictionary<string, object> reply)
		{
			long userId = PlayerState.Long(request, "user_id");
			IDictionary clubs = State["friend_clubs"] as IDictionary;
			IDictionary club = clubs == null ? null : clubs[userId.ToString(CultureInfo.InvariantCulture)] as IDictionary;
			foreach (object entry in State.List("friends"))
			{
				IDictionary friend = (IDictionary)((IDictionary)entry)["other_user"];
				if (club != null && PlayerState.Long(friend, "user_id") == userId)
				{
					reply["opponent"] = new Dictionary<string, object> { { "other_user", friend }, { "user_team", club["user_team"] }, { "user_footballers", club["user_footballers"] } };
					return StatusCode.SUCCESS;
				}
			}
			return StatusCode.INVALID_REQUEST_PARAMETER;
		}

		/// <summary>
		/// A league match's start (its league under the request's hidden key): only in the league
		/// the user plays; it takes the league's match_point_cost (TakeMatchPoints), none in the
		/// tutorial's league matches (before TUTORIAL_STATUS_MATCH_3_END), as the client tells.
		/// </summary>
		private StatusCode StartCareerMatch(IDictionary request, Dictionary<string, object> reply)
		{
			long cost = PlayerState.Long(State.User, "tutorial_status") < TutorialId("TUTORIAL_STATUS_MATCH_3_END") ? 0 : Cell("career_leagues", StateLong("current_league_id"), "match_point_cost");
			return PlayerState.Long(request, EncodedStrings.Get(7979)) == StateLong("current_league_id") ? TakeMatchPoints(cost) : StatusCode.INVALID_REQUEST_PARAMETER;
		}

		/// <summary>
		/// A raid match's start: only against the open raid (its id under the request's hidden key);
		/// the footballers' experience for a win, a loss and a draw (the three results, under their
		/// hidden keys) are those of the league the user plays, in which the raid came out. It takes
		/// the open raid's match_point_cost (TakeMatchPoints).
		/// </summary>
		private StatusCode StartCareerRaidMatch(IDictionary request, Dictionary<string, object> reply)
		{
			if (OpenRaid(PlayerState.Long(request, EncodedStrings.Get(8628))) == null)
			{
				return StatusCode.CAREER_RAID_EXPIRED;
			}
			long league = StateLong("current_league_id");
			reply[EncodedStrings.Get(12000)] = Cell("career_leagues", league, "award_win_footballer_exp");
			reply[EncodedStrings.Get(12049)] = Cell("career_leagues", league, "award_lose_footballer_exp");
			reply[EncodedStrings.Get(12100)] = Cell("career_leagues", league, "award_draw_footballer_exp");
			return TakeMatchPoints(PlayerState.Long((IDictionary)State["challenge_raid"], "match_point_cost"));
		}

		/// <summary>
		/// A match's start takes its cost from the user's match points (the reply's user carries
		/// those left); too few is NOT_ENOUGH_MATCH_POINT.
		/// </summary>
		private StatusCode TakeMatchPoints(long cost)
		{
			return State.AddUser("match_point", -cost) ? StatusCode.SUCCESS : StatusCode.NOT_ENOUGH_MATCH_POINT;
		}

		/// <summary>
		/// A cup match worked out to its end ("campaign_id": the cup type, "cs_id": its schedule,
		/// "deck_id": the phase, "goals" and "conti": the user's and the opponent's scores): the
		/// phase's record counts the win, draw or loss with its points (OtherResult.WIN_POINT,
		/// DRAW_POINT) and goal difference, and the match against the cup's opponent joins the
		/// user's match stats ("cup_stats", from the request's stats under the names the client
		/// sends them); the reply carries the cup's result.
		/// </summary>
		private StatusCode SaveCupMatch(IDictionary request, Dictionary<string, object> reply)
		{
			long cupType = PlayerState.Long(request, "campaign_id");
			IDictionary result = CupResult(cupType, PlayerState.Long(request, "cs_id"));
			long phase = PlayerState.Long(request, "deck_id");
			if (result == null || phase != PlayerState.Long(result, "target_phase_id"))
			{
				return StatusCode.CUP_USER_NOT_JOINED;
			}
			string number = "phase_" + Number(m_master.Row(PhaseTable(cupType), "id", phase.ToString(CultureInfo.InvariantCulture)), "phase_number") + "_";
			long scored = PlayerState.Long(request, "goals");
			long conceded = PlayerState.Long(request, "conti");
			string outcome = scored > conceded ? "win" : scored < conceded ? "lose" : "draw";
			result[number + outcome] = PlayerState.Long(result, number + outcome) + 1;
			result[number + "point"] = PlayerState.Long(result, number + "point") + (scored > conceded ? OtherResult.WIN_POINT : scored == conceded ? OtherResult.DRAW_POINT : 0);
			result[number + "goal_diff"] = PlayerState.Long(result, number + "goal_diff") + scored - conceded;
			Dictionary<string, object> stats = new Dictionary<string, object> { { "cup_type", cupType }, { "target_schedule_value", result["target_schedule_value"] }, { "target_phase_id", phase }, { "other_user", ((IDictionary)State["cup_opponent"])["other_user"] }, { "user_score", scored }, { "opponent_score", conceded } };
			string[] names = { "user_formation", "opponent_formation", "user_possession", "opponent_possession", "user_skill", "opponent_skill", "user_shoot", "opponent_shoot", "user_set_play", "opponent_set_play", "user_scorer_footballers", "opponent_scorer_footballers", "user_rating_footballers", "opponent_rating_footballers" };
			string[] keys = { "bonus_point", "minute", "num_footballers", "formation", "coach_skill_id", "num_sports", "num_spectators", "num_commentary", "extra_value_1", "extra_value_2", "goal_details", "og_details", "ratings_me", "ratings_com" };
			for (int i = 0; i < names.Length; i++)
			{
				stats[names[i]] = request[keys[i]];
			}
			State.List("cup_stats").Add(stats);
			reply["cup_result"] = result;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// A cup match's start ("ct_id": the cup type, "guest_c_squad_id": its schedule, "e_squad_id":
		/// the phase, as the client names them): the phase's match_point_cost is taken from the user's
		/// match points (TakeMatchPoints).
		/// </summary>
		private StatusCode StartCupMatch(IDictionary request, Dictionary<string, object> reply)
		{
			long cupType = PlayerState.Long(request, "ct_id");
			IDictionary result = CupResult(cupType, PlayerState.Long(request, "guest_c_squad_id"));
			long phase = PlayerState.Long(request, "e_squad_id");
			if (result == null || phase != PlayerState.Long(result, "target_phase_id"))
			{
				return StatusCode.CUP_USER_NOT_JOINED;
			}
			long cost = Number(m_master.Row(PhaseTable(cupType), "id", phase.ToString(CultureInfo.InvariantCulture)), "match_point_cost");
			return TakeMatchPoints(cost);
		}

		/// <summary>A friendly match's start: its transaction key, open until the match is saved.</summary>
		private StatusCode StartFriendMatch(IDictionary request, Dictionary<string, object> reply)
		{
			string key = Guid.NewGuid().ToString("N");
			MatchRecords()[key] = null;
			reply["transaction_key"] = key;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// A friendly match worked out to its end ("result_team_name": its transaction key, "skill_id"
		/// and "right_side": the user's and the friend's scores, as the client names them): the scores
		/// are kept under the key; a key never given is TRANSACTION_NOT_FOUND, one already saved
		/// TRANSACTION_ALREADY_COMMITTED.
		/// </summary>
		private StatusCode SaveFriendMatch(IDictionary request, Dictionary<string, object> reply)
		{
			string key = request["result_team_name"] as string;
			IDictionary records = MatchRecords();
			if (key == null || !records.Contains(key))
			{
				return StatusCode.TRANSACTION_NOT_FOUND;
			}
			if (records[key] != null)
			{
				return StatusCode.TRANSACTION_ALREADY_COMMITTED;
			}
			Record(key, PlayerState.Long(request, "skill_id"), PlayerState.Long(request, "right_side"));
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The provisional save of a league or raid match worked out to its end ("id": the transaction
		/// key of its opponent, "goals" and "conti": the user's and the opponent's scores): the scores
		/// are kept under the key until the result screen's save finishes the match. A match given up
		/// at half time ("give_up", "transaction_key", "my_score" and "enemy_score": a loss) is kept
		/// and finished here as that save finishes it: a league match ("league_id") by SaveCareerMatch,
		/// its reply's record, table, next opponent, league and area awards and raid under the
		/// give-up's names; a raid match ("raid_league_id": the raid's id) by SaveCareerRaidMatch.
		/// </summary>
		private StatusCode SaveDummyMatch(IDictionary request, Dictionary<string, object> reply)
		{
			bool giveUp = PlayerState.Long(request, "give_up") != 0;
			string key = request[giveUp ? "transaction_key" : "id"] as string;
			if (key == null)
			{
				return StatusCode.TRANSACTION_NOT_FOUND;
			}
			Record(key, PlayerState.Long(request, giveUp ? "my_score" : "goals"), PlayerState.Long(request, giveUp ? "enemy_score" : "conti"));
			if (!giveUp)
			{
				return StatusCode.SUCCESS;
			}
			Dictionary<string, object> saved = new Dictionary<string, object>();
			if (request.Contains("raid_league_id"))
			{
				return SaveCareerRaidMatch(new Dictionary<string, object> { { "career_raid_id", request["raid_league_id"] }, { "transaction_key", key } }, saved);
			}
			StatusCode status = SaveCareerMatch(new Dictionary<string, object> { { "league_id", request["league_id"] }, { "user_team_point", request["my_score"] }, { "opponent_team_point", request["enemy_score"] } }, saved);
			string[] names = { "matchup", "career", "careerstatus", "raid", "present", "tips_rewards" };
			string[] keys = { "user_career_league_result", "league_rankings", "next_match_user", "result_league_awards", "result_area_awards", "appear_raid" };
			for (int i = 0; i < names.Length; i++)
			{
				reply[names[i]] = saved.ContainsKey(keys[i]) ? saved[keys[i]] : State[keys[i]];
			}
			return status;
		}

		/// <summary>
		/// A union cup match's start: it takes the guild_point_cost of the union cup's schedule
		/// (guild_cup_schedules) from the user's union points; too few is NOT_ENOUGH_GUILD_POINT.
		/// </summary>
		private StatusCode StartGuildCupMatch(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary cup;
			UserGuild(out cup);
			return State.AddUser("guild_point", -Cell("guild_cup_schedules", PlayerState.Long(cup, "current_guild_cup_schedule_id"), "guild_point_cost")) ? StatusCode.SUCCESS : StatusCode.NOT_ENOUGH_GUILD_POINT;
		}

		/// <summary>
		/// A union cup match worked out to its end ("left_side": the cup's day, "skill_id" and
		/// "right_side": the user's and the opponent's scores, as the client names them): the day's next
		/// match earns UNION_WIN_POINT, with the bonus of a stronger opponent's level
		/// (GUILD_CUP_MATCH_LEVEL_DIFF_*), for a win, UNION_DRAW_POINT for a draw and none for a loss;
		/// the day's best, the week's total and best, and the union's total go up, as do the user's
		/// entry among the union's members ("guild_cup_members"), ranked again by their week's best,
		/// and the unions are ranked again (GuildCupRanks). The reply carries the user's and the
		/// union's results.
		/// </summary>
		private StatusCode SaveGuildCupMatch(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary cup;
			if (UserGuild(out cup) == null)
			{
				return StatusCode.GUILD_NOT_BELONG;
			}
			IDictionary result = cup == null ? null : cup["current_user_guild_cup_result"] as IDictionary;
			if (result == null)
			{
				return StatusCode.GUILD_CUP_NOT_JOIN;
			}

			long scored = PlayerState.Long(request, "skill_id");
			long conceded = PlayerState.Long(request, "right_side");
			IDictionary opponent = State["guild_cup_opponent"] as IDictionary;
			long gap = opponent == null ? 0 : PlayerState.Long((IDictionary)opponent["other_user"], "level") - PlayerState.Long(State.User, "level");
			long point = scored > conceded ? UNION_WIN_POINT + LevelBonus(gap) : scored == conceded ? UNION_DRAW_POINT : 0;

			string day = "day_" + PlayerState.Long(request, "left_side").ToString(CultureInfo.InvariantCulture);
			IDictionary points = result[day + "_get_points"] as IDictionary;
			if (points == null)
			{
				points = new Dictionary<string, object>();
				result[day + "_get_points"] = points;
			}
			foreach (string ordinal in new[] { "1st", "2nd", "3rd", "4th", "5th", "6th", "7th", "8th", "9th", "10th" })
			{
				if (points["get_point_" + ordinal] == null)
				{
					points["get_point_" + ordinal] = point;
					break;
				}
			}
			result[day + "_max_point"] = Math.Max(PlayerState.Long(result, day + "_max_point"), point);
			result["week_max_point"] = Math.Max(PlayerState.Long(result, "week_max_point"), point);
			result["week_total_point"] = PlayerState.Long(result, "week_total_point") + point;
			IDictionary union = cup["current_guild_cup_result"] as IDictionary;
			if (union != null)
			{
				union["total_guild_get_point"] = PlayerState.Long(union, "total_guild_get_point") + point;
				List<object> members = PlayerState.ListOf(union, "guild_cup_members") ?? new List<object>();
				IDictionary member = members.Find(entry => PlayerState.Long((IDictionary)((IDictionary)entry)["user"], "user_id") == PlayerState.Long(State.User, "user_id")) as IDictionary;
				if (member != null)
				{
					member["week_max_get_day"] = point > PlayerState.Long(member, "week_max_point") ? PlayerState.Long(request, "left_side") : member["week_max_get_day"];
					member["week_max_point"] = result["week_max_point"];
					member["total_max_get_point"] = result["week_total_point"];
				}
				List<object> order = new List<object>(members);
				order.Sort((a, b) => {
					int byPoint = PlayerState.Long((IDictionary)b, "week_max_point").CompareTo(PlayerState.Long((IDictionary)a, "week_max_point"));
					return byPoint != 0 ? byPoint : members.IndexOf(a).CompareTo(members.IndexOf(b));
				});
				for (int i = 0; i < order.Count; i++)
				{
					((IDictionary)order[i])["in_guild_ranking"] = (long)(i + 1);
				}
				result["in_guild_ranking"] = member == null ? result["in_guild_ranking"] : member["in_guild_ranking"];
				GuildCupRanks(request, new Dictionary<string, object>());
			}
			reply["user_guild_cup_result"] = result;
			reply["guild_cup_result"] = union;
			reply["result_get_point"] = new Dictionary<string, object>();
			reply["get_awards"] = null;
			reply["get_total_point_awards"] = null;
			return StatusCode.SUCCESS;
		}

		// A union cup match's points for a win and for a draw.
		private const long UNION_WIN_POINT = 100;
		private const long UNION_DRAW_POINT = 50;

		/// <summary>
		/// The win bonus of an opponent's level above the user's: the gap (at most
		/// GUILD_CUP_MATCH_LEVEL_DIFF_MAX) in GUILD_CUP_MATCH_LEVEL_DIFF_UNIT units, rounded up, picks
		/// GUILD_CUP_MATCH_LEVEL_DIFF_WIN_0..5.
		/// </summary>
		private long LevelBonus(long gap)
		{
			long unit = m_master.Constant("GUILD_CUP_MATCH_LEVEL_DIFF_UNIT");
			if (unit <= 0)
			{
				return 0;
			}
			gap = Math.Min(Math.Max(gap, 0), m_master.Constant("GUILD_CUP_MATCH_LEVEL_DIFF_MAX"));
			long index = Math.Min((gap + unit - 1) / unit, 5);
			return m_master.Constant("GUILD_CUP_MATCH_LEVEL_DIFF_WIN_" + index.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>The matches by transaction key ("match_records"): each one's scores once saved.</summary>
		private IDictionary MatchRecords()
		{
			IDictionary records = State["match_records"] as IDictionary;
			if (records == null)
			{
				records = new Dictionary<string, object>();
				State["match_records"] = records;
			}
			return records;
		}

		private void Record(string key, long scored, long conceded)
		{
			MatchRecords()[key] = new Dictionary<string, object> { { "goals", scored }, { "conti", conceded } };
		}

		/// <summary>The saved scores of the match of a transaction key, or null.</summary>
		private IDictionary MatchRecord(string key)
		{
			return key == null ? null : MatchRecords()[key] as IDictionary;
		}
	}
}
