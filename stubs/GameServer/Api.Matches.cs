// Stand-in of the game's server: the requests of a match, from its opponent to its start (after
// the first half is worked out) and its save (after the second). It is not the real server.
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
		/// the user plays.
		/// </summary>
		private StatusCode StartCareerMatch(IDictionary request, Dictionary<string, object> reply)
		{
			return PlayerState.Long(request, EncodedStrings.Get(7979)) == StateLong("current_league_id") ? StatusCode.SUCCESS : StatusCode.INVALID_REQUEST_PARAMETER;
		}

		/// <summary>
		/// A raid match's start: only against the open raid (its id under the request's hidden key);
		/// the footballers' experience for a win, a loss and a draw (the three results, under their
		/// hidden keys) are those of the league the user plays, in which the raid came out.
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
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// A cup match worked out to its end ("campaign_id": the cup type, "cs_id": its schedule,
		/// "deck_id": the phase, "goals" and "conti": the user's and the opponent's scores): the
		/// phase's record counts the win, draw or loss with its points (OtherResult.WIN_POINT,
		/// DRAW_POINT) and goal difference; the reply carries the cup's result.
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
			reply["cup_result"] = result;
			return StatusCode.SUCCESS;
		}
	}
}
