using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Saves a finished career raid match under its transaction key.
	/// The members keep the names the result window reads; each comment gives what the member holds.
	/// </summary>
	public class MessageFinishedRaidMatch : Core.NetworkMessage
	{
		private string	m_transactionKey;
		private int	m_careerRaidId;

		// the item the match dropped
		public GetItem	mPlayerPoint;
		public int	mOpponentPoint;
		// the normal area last selected
		public int?	mDraftRematchExpireTime;
		// the event area last selected
		public int?	mRaidPowerUpExpireTime;
		// the open normal areas
		public List<UserCareerArea>	mBestResultRarity;
		// the open event areas
		public List<UserCareerArea>	mIsRaidExpire;
		// footballers newly owned
		public List<OwnedFootballerData>	mNewFootballers;
		public List<TeamData>	mTeamData;

		public MessageFinishedRaidMatch(MessageCallback callback, string transactionKey, int careerRaidId)
			: base(Common.ApiType.SaveCareerRaidMatch, callback)
		{
			m_transactionKey = transactionKey;
			m_careerRaidId = careerRaidId;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("transaction_key", m_transactionKey);
				data.Add("career_raid_id", m_careerRaidId);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "result_drop_items", out mPlayerPoint))
			{
				return false;
			}
			if (!GetPacketParam(data, "opponent_point", out mOpponentPoint))
			{
				return false;
			}
			if (!GetPacketParam(data, "current_normal_area_id", out mDraftRematchExpireTime))
			{
				return false;
			}
			if (!GetPacketParam(data, "current_event_area_id", out mRaidPowerUpExpireTime))
			{
				return false;
			}
			if (!GetPacketParam(data, "open_normal_areas", out mBestResultRarity))
			{
				return false;
			}
			if (!GetPacketParam(data, "open_event_areas", out mIsRaidExpire))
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
