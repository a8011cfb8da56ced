/*
 * Request that sends an exchange id and a count to the ExchangeTicketItem API. On reply, it reads
 * five results into the public fields in a fixed order, and any missing one makes the callback
 * fail. The fields are meant to be read only after a successful callback.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Exchanges tickets for the item of one exchange. The reply gives what was granted and the
	/// user's tickets, footballers, teams and items after it.
	/// </summary>
	public class MessageExchangeTicketItem : Core.NetworkMessage
	{
		private int	m_id;
		private int	m_cnt;

		/// <summary>
		/// Filled by CallbackNetworkContent. Until then they keep their default null.
		/// </summary>
		public List<UserExchangeTickets>	mUserExchangeTickets;
		public List<ExchangeResult>	mExchangeResults;
		public List<OwnedFootballerData>	mUserFootballers;
		public List<TeamData>	mUserTeams;
		public List<ItemStack>	mUserItemStacks;

		public MessageExchangeTicketItem(MessageCallback callback, int id, int cnt)
			: base(Common.ApiType.ExchangeTicketItem, callback)
		{
			m_id = id;
			m_cnt = cnt;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("id", m_id);
				data.Add("cnt", m_cnt);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			// The reads stop at the first failure, so fields later in this order stay unset for
			// that reply.
			if (!GetPacketParam(data, "user_exchange_tickets", out mUserExchangeTickets))
			{
				return false;
			}
			if (!GetPacketParam(data, "exchange_results", out mExchangeResults))
			{
				return false;
			}
			// Footballers come through the shared _Obj2Footballers helper, not a key read here.
			if (!_Obj2Footballers(data, out mUserFootballers))
			{
				return false;
			}
			if (!GetPacketParam(data, "user_teams", out mUserTeams))
			{
				return false;
			}
			// Item stacks are read last, so if any earlier read fails they are not read at all.
			if (!GetPacketParam(data, "user_item_stacks", out mUserItemStacks))
			{
				return false;
			}
			return true;
		}
	}
}
