/*
 * Sends a league id and reads the drawn opponent, the user's team, the user's footballers and a
 * transaction key. Three of these values come through GetPacketParam. The footballers come through
 * _Obj2Footballers, which is given the whole reply rather than one key.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Draws the opponent for the next match of a career league, with the transaction key the
	/// match result is saved under.
	/// </summary>
	public class MessageGetCareerMatchOpponent : Core.NetworkMessage
	{
		private int	m_leagueId;

		public OtherUser	mOtherUser;
		public TeamData	mUserTeam;
		public List<OwnedFootballerData>	mUserFootballers;
		public string	mTransactionKey;

		public MessageGetCareerMatchOpponent(MessageCallback callback, int leagueId)
			: base(Common.ApiType.GetCareerMatchOpponent, callback)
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
			if (!GetPacketParam(data, "other_user", out mOtherUser))
			{
				return false;
			}
			if (!GetPacketParam(data, "user_team", out mUserTeam))
			{
				return false;
			}
			// This runs between user_team and transaction_key, so a failure here returns false and
			// leaves mTransactionKey at its previous value, with no fresh key to save a result
			// under.
			if (!_Obj2Footballers(data, out mUserFootballers))
			{
				return false;
			}
			if (!GetPacketParam(data, "transaction_key", out mTransactionKey))
			{
				return false;
			}
			return true;
		}
	}
}
