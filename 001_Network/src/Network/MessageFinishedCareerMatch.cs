using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Saves a finished career league match under its transaction key.
	/// The members keep the names the result window reads; each comment gives what the member holds.
	/// </summary>
	public class MessageFinishedCareerMatch : Core.NetworkMessage
	{
		private string	m_transactionKey;
		private int	m_leagueId;
		private int	m_finishStatus;
		private int	m_userTeamPoint;
		private int	m_opponentTeamPoint;

		// the user's league record after the match
		public UserCareerLeagueResult	mDraftStatus;
		// the league table
		public List<LeagueRanking>	mDraftScoreCount;
		// the next opponent
		public OtherUser	mDraftPosCount;
		// awards for the league
		public List<ResultCareerAward>	mMatchRank;
		// awards for the area
		public List<ResultCareerAward>	mDraftConnect;
		// a raid the match brought out, or null
		public UserCareerRaidResult	fResultCareerMissions;
		// the item the match dropped
		public GetItem	mPlayerPoint;
		// footballers newly owned
		public List<OwnedFootballerData>	mNewFootballers;
		public List<TeamData>	mTeamData;

		public MessageFinishedCareerMatch(MessageCallback callback, string transactionKey, int leagueId, int finishStatus, int userTeamPoint, int opponentTeamPoint)
			: base(Common.ApiType.SaveCareerMatch, callback)
		{
			m_transactionKey = transactionKey;
			m_leagueId = leagueId;
			m_finishStatus = finishStatus;
			m_userTeamPoint = userTeamPoint;
			m_opponentTeamPoint = opponentTeamPoint;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("transaction_key", m_transactionKey);
				data.Add("league_id", m_leagueId);
				data.Add("finish_status", m_finishStatus);
				data.Add("user_team_point", m_userTeamPoint);
				data.Add("opponent_team_point", m_opponentTeamPoint);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "user_career_league_result", out mDraftStatus))
			{
				return false;
			}
			if (!GetPacketParam(data, "league_rankings", out mDraftScoreCount))
			{
				return false;
			}
			if (!GetPacketParam(data, "next_match_user", out mDraftPosCount))
			{
				return false;
			}
			if (!GetPacketParam(data, "result_league_awards", out mMatchRank))
			{
				return false;
			}
			if (!GetPacketParam(data, "result_area_awards", out mDraftConnect))
			{
				return false;
			}
			if (!GetPacketParam(data, "appear_raid", out fResultCareerMissions))
			{
				return false;
			}
			if (!GetPacketParam(data, "result_drop_items", out mPlayerPoint))
			{
				return false;
			}
			if (!GetPacketParam(data, "new_footballers", out mNewFootballers))
			{
				return false;
			}
			if (!GetPacketParam(data, "user_teams", out mTeamData))
			{
				return false;
			}
			return true;
		}
	}
}
