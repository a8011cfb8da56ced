/*
 * Sends a raid id and reads the raid club's power, its four skill levels, the user's team and a
 * transaction key into public fields. The values are read one at a time in the order listed, and
 * the callback returns false at the first one that fails. Only a true result shows that every
 * field was filled from this reply.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the raid club to play: its power, skill levels and team, with the transaction key the
	/// match result is saved under.
	/// </summary>
	public class MessageGetCareerRaidMatchOpponent : Core.NetworkMessage
	{
		private int	m_careerRaidId;

		public int	mClubPower;
		public int	mSkill1Level;
		public int	mSkill2Level;
		public int	mSkill3Level;
		public int	mSetplaySkillLevel;
		public TeamData	mUserTeam;
		public string	mTransactionKey;

		public MessageGetCareerRaidMatchOpponent(MessageCallback callback, int careerRaidId)
			: base(Common.ApiType.GetCareerRaidMatchOpponent, callback)
		{
			m_careerRaidId = careerRaidId;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				// The raid id set at construction is the only parameter, and it is not added when
				// GetCheckData gives null.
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
			if (!GetPacketParam(data, "club_power", out mClubPower))
			{
				return false;
			}
			if (!GetPacketParam(data, "skill1_level", out mSkill1Level))
			{
				return false;
			}
			if (!GetPacketParam(data, "skill2_level", out mSkill2Level))
			{
				return false;
			}
			if (!GetPacketParam(data, "skill3_level", out mSkill3Level))
			{
				return false;
			}
			if (!GetPacketParam(data, "setplay_skill_level", out mSetplaySkillLevel))
			{
				return false;
			}
			if (!GetPacketParam(data, "user_team", out mUserTeam))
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
