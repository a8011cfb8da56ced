/*
 * Requests the user's team data, adding cup type, schedule value and deck type to the check data
 * only when each is set. The reply is read in a fixed order: footballers, teams, formations, then
 * the cup type and schedule value the server answers with. The first field that cannot be read
 * ends the callback with false, and the fields after it are not read.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the user's teams, footballers and formations, and the cup the edited team is entered
	/// in. The cup type, schedule and deck type narrow the request when given.
	/// </summary>
	public class MessageGetUserTeam : Core.NetworkMessage
	{
		private int?	m_cupType;
		private int?	m_targetScheduleValue;
		private int?	m_deckType;

		public Dictionary<long, OwnedFootballerData>	mUserFootballers;
		public List<TeamData>							mUserTeams;
		public List<int>								mFormationIds;
		public int										mCupType;
		public int?										mTargetScheduleValue;

		public MessageGetUserTeam(MessageCallback callback, int? cupType = null, int? targetScheduleValue = null, int? deckType = null)
			: base(Common.ApiType.GetUserTeam, callback)
		{
			m_cupType = cupType;
			m_targetScheduleValue = targetScheduleValue;
			m_deckType = deckType;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				if (m_cupType.HasValue)
				{
					data.Add("cup_type", m_cupType.Value);
				}
				if (m_targetScheduleValue.HasValue)
				{
					data.Add("target_schedule_value", m_targetScheduleValue.Value);
				}
				if (m_deckType.HasValue)
				{
					data.Add("deck_type", m_deckType.Value);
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
			if (!_Obj2Footballers(data, out mUserFootballers))
			{
				return false;
			}
			if (!GetPacketParam(data, "user_teams", out mUserTeams))
			{
				return false;
			}
			if (mUserTeams != null)
			{
				for (int i = 0; i < mUserTeams.Count; i++)
				{
					// Every team read here is marked as the user's own, as MessageLogin does with
					// its teams.
					mUserTeams[i].SetIsUser(true);
				}
			}

			// フォーメーション: each entry is an object, and only its formation_id is kept
			List<object> list = null;
			if (!GetPacketParam(data, "user_formations", out list))
			{
				return false;
			}
			mFormationIds = new List<int>();
			// A null formation list leaves mFormationIds empty rather than null. Entries with
			// formation_id 3 and 7 give [3, 7], and any entry whose formation_id cannot be read
			// fails the whole callback.
			if (list != null)
			{
				for (int i = 0; i < list.Count; i++)
				{
					int formationId;
					if (!GetPacketParam(list[i] as IDictionary, "formation_id", out formationId))
					{
						return false;
					}
					mFormationIds.Add(formationId);
				}
			}

			// mCupType is read as a plain int, while the schedule value is read into a nullable
			// field.
			if (!GetPacketParam(data, "cup_type", out mCupType))
			{
				return false;
			}
			if (!GetPacketParam(data, "target_schedule_value", out mTargetScheduleValue))
			{
				return false;
			}
			return true;
		}
	}
}
