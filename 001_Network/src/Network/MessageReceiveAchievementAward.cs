/*
 * Claims an achievement award by id and reads three results in order: the awarded items, the
 * user's footballers and the user's teams. A failed call or the first field that cannot be read
 * returns false.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Claims the award of one achievement. The external id is the platform achievement the claim
	/// was reported to, or null.
	/// </summary>
	public class MessageReceiveAchievementAward : Core.NetworkMessage
	{
		private int	m_achievementId;
		private string	m_externalAchievementId;

		public List<GetItem>	mAwardResults;
		public List<OwnedFootballerData>	mUserFootballers;
		public List<TeamData>	mUserTeams;

		public MessageReceiveAchievementAward(MessageCallback callback, int achievementId, string externalAchievementId)
			: base(Common.ApiType.ReceiveAchievementAward, callback)
		{
			m_achievementId = achievementId;
			m_externalAchievementId = externalAchievementId;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("achievement_id", m_achievementId);
				// The external id is added even when it is null.
				data.Add("external_achievement_id", m_externalAchievementId);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "award_results", out mAwardResults))
			{
				return false;
			}
			// Footballers are read through _Obj2Footballers into a list, and the teams follow only
			// if this read succeeds.
			if (!_Obj2Footballers(data, out mUserFootballers))
			{
				return false;
			}
			if (!GetPacketParam(data, "user_teams", out mUserTeams))
			{
				return false;
			}
			return true;
		}
	}
}
