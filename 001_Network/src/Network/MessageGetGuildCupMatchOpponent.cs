/*
 * Sends the play day and reads the drawn opponent, the opponent club's ranking and weekly best
 * points, and a transaction key. The reply is read key by key in that order, and the first key
 * that can't be read makes the callback return false.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Draws today's club cup opponent, with the transaction key the match is saved under.
	/// </summary>
	public class MessageGetGuildCupMatchOpponent : Core.NetworkMessage
	{
		private int	m_nowPlayDay;

		public Opponent	mOpponent;
		/// <summary>
		/// Nullable, so these two can hold null from the reply rather than a number.
		/// </summary>
		public int?	mOpponentGuildRanking;
		public int?	mOpponentWeekMaxPoint;
		public string	mTransactionKey;

		public MessageGetGuildCupMatchOpponent(MessageCallback callback, int nowPlayDay)
			: base(Common.ApiType.GetGuildCupMatchOpponent, callback)
		{
			m_nowPlayDay = nowPlayDay;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("now_play_day", m_nowPlayDay);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "opponent", out mOpponent))
			{
				return false;
			}
			if (!GetPacketParam(data, "opponent_guild_ranking", out mOpponentGuildRanking))
			{
				return false;
			}
			if (!GetPacketParam(data, "opponent_week_max_point", out mOpponentWeekMaxPoint))
			{
				return false;
			}
			// Read last, so it is set only when every earlier key was read.
			if (!GetPacketParam(data, "transaction_key", out mTransactionKey))
			{
				return false;
			}
			return true;
		}
	}
}
