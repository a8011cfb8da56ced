/*
 * Sends the cup type with an optional schedule value and phase id, and reads the drawn opponent, a
 * transaction key and the opponent's standing. The standing arrives as a nested dictionary, which
 * is read one value at a time and turned into an OtherResult through its constructor. The opponent
 * and key are stored before the nested part is read, so they can already be set even when the
 * callback fails.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Draws the opponent for the next match of a cup, with the opponent's standing and the
	/// transaction key the match is saved under.
	/// </summary>
	public class MessageGetCupMatchOpponent : Core.NetworkMessage
	{
		private int		m_cupType;
		private int?	m_targetScheduleValue;
		private int?	m_targetPhaseId;

		public Opponent		mOpponent;
		public OtherResult	mOtherResult;
		public string		mTransactionKey;

		public MessageGetCupMatchOpponent(MessageCallback callback, int cupType, int? targetScheduleValue, int? targetPhaseId)
			: base(Common.ApiType.GetCupMatchOpponent, callback)
		{
			m_cupType = cupType;
			m_targetScheduleValue = targetScheduleValue;
			m_targetPhaseId = targetPhaseId;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("cup_type", m_cupType);
				if (m_targetScheduleValue.HasValue)
				{
					data.Add("target_schedule_value", m_targetScheduleValue.Value);
				}
				if (m_targetPhaseId.HasValue)
				{
					data.Add("target_phase_id", m_targetPhaseId.Value);
				}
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
			if (!GetPacketParam(data, "transaction_key", out mTransactionKey))
			{
				return false;
			}

			// OtherResult has no field mapping of its own: it is built from its five values.
			IDictionary other;
			if (!GetPacketParam(data, "other_result", out other))
			{
				return false;
			}
			// mOtherResult is cleared first so that a null other_result gives null instead of a
			// result left over from an earlier reply.
			mOtherResult = null;
			if (other != null)
			{
				int ranking, winCount, drawCount, loseCount, scoreDiff;
				// The || chain stops at the first unreadable value and returns false, leaving
				// mOtherResult null. Ranking is read first, then the win, draw and lose counts,
				// then score_diff.
				if (!GetPacketParam(other, "ranking", out ranking)
					|| !GetPacketParam(other, "win_count", out winCount)
					|| !GetPacketParam(other, "draw_count", out drawCount)
					|| !GetPacketParam(other, "lose_count", out loseCount)
					|| !GetPacketParam(other, "score_diff", out scoreDiff))
				{
					return false;
				}
				mOtherResult = new OtherResult(ranking, winCount, drawCount, loseCount, scoreDiff);
			}
			return true;
		}
	}
}
