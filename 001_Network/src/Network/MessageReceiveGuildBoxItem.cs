/*
 * Sends one item id and reads back the user's footballers into a long-keyed dictionary through
 * _Obj2Footballers, then the teams. A failure on either read returns false.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Takes one item out of the club box. The reply gives the user's footballers and teams.
	/// </summary>
	public class MessageReceiveGuildBoxItem : Core.NetworkMessage
	{
		private int	m_itemId;

		public Dictionary<long, OwnedFootballerData>	mUserFootballers;
		public List<TeamData>	mUserTeams;

		public MessageReceiveGuildBoxItem(MessageCallback callback, int itemId)
			: base(Common.ApiType.ReceiveGuildBoxItem, callback)
		{
			m_itemId = itemId;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				// Only the item id is added, so one call takes one item.
				data.Add("item_id", m_itemId);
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
			return true;
		}
	}
}
