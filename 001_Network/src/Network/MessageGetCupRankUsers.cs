/*
 * Requests one page of a cup ranking. It reads back the user's own cup result, the rankings on
 * that page, the total page count, the page returned and the own-rank value. Every request carries
 * the cup type, the page and the own-rank flag, while the schedule value and phase id are sent
 * only when set. The flag is a bool on the way out and comes back as the int mIsOwnRank.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads one page of a cup ranking, or the page holding the user when isOwnRank is set.
	/// </summary>
	public class MessageGetCupRankUsers : Core.NetworkMessage
	{
		private int	m_cupType;
		private int?	m_targetScheduleValue;
		private int?	m_targetPhaseId;
		private int	m_page;
		private bool	m_isOwnRank;

		public CupResult	mCupResult;
		public List<CupRanking>	mCupRankings;
		public int	mRankingTotalPage;
		public int	mPage;
		public int	mIsOwnRank;

		public MessageGetCupRankUsers(MessageCallback callback, int cupType, int? targetScheduleValue, int? targetPhaseId, int page, bool isOwnRank)
			: base(Common.ApiType.GetCupRankUsers, callback)
		{
			m_cupType = cupType;
			m_targetScheduleValue = targetScheduleValue;
			m_targetPhaseId = targetPhaseId;
			m_page = page;
			m_isOwnRank = isOwnRank;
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
				data.Add("page", m_page);
				// Sent as 0 or 1, as the reply's is_own_rank comes back.
				data.Add("is_own_rank", m_isOwnRank ? 1 : 0);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "cup_result", out mCupResult))
			{
				return false;
			}
			if (!GetPacketParam(data, "cup_rankings", out mCupRankings))
			{
				return false;
			}
			if (!GetPacketParam(data, "ranking_total_page", out mRankingTotalPage))
			{
				return false;
			}
			// This is stored apart from the requested m_page. The reply's page and
			// mRankingTotalPage are what the caller gets back for paging.
			if (!GetPacketParam(data, "page", out mPage))
			{
				return false;
			}
			if (!GetPacketParam(data, "is_own_rank", out mIsOwnRank))
			{
				return false;
			}
			return true;
		}
	}
}
