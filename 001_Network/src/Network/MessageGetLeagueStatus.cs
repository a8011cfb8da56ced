/*
 * Sends a league id and reads three reply values: the user's league result, the rankings list and
 * the next opponent. Each key is read in turn, and the first miss ends the callback with false,
 * leaving the later fields unset.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the user's record in one career league, its ranking table and the next opponent.
	/// </summary>
	public class MessageGetLeagueStatus : Core.NetworkMessage
	{
		private int	m_leagueId;

		public UserCareerLeagueResult	mUserCareerLeagueResult;
		public List<LeagueRanking>	mLeagueRankings;
		public OtherUser	mNextMatchUser;

		public MessageGetLeagueStatus(MessageCallback callback, int leagueId)
			: base(Common.ApiType.GetLeagueStats, callback)
		{
			m_leagueId = leagueId;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("league_id", m_leagueId);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "user_career_league_result", out mUserCareerLeagueResult))
			{
				return false;
			}
			if (!GetPacketParam(data, "league_rankings", out mLeagueRankings))
			{
				return false;
			}
			// next_match_user is read last, so mNextMatchUser is set only after the result and the
			// rankings were both read.
			if (!GetPacketParam(data, "next_match_user", out mNextMatchUser))
			{
				return false;
			}
			return true;
		}
	}
}
