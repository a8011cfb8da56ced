/*
 * Requests with only the check data and reads the user's exchange tickets and item stacks, in that
 * order. The callback returns false when the request failed or either key can't be read.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the user's exchange tickets and item stacks.
	/// </summary>
	public class MessageGetUserExchangeTickets : Core.NetworkMessage
	{
		public List<UserExchangeTickets>	mUserExchangeTickets;
		public List<ItemStack>	mUserItemStacks;

		public MessageGetUserExchangeTickets(MessageCallback callback)
			: base(Common.ApiType.GetUserExchangeTickets, callback)
		{
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "user_exchange_tickets", out mUserExchangeTickets))
			{
				return false;
			}
			// Read only after the tickets, so a false here leaves mUserExchangeTickets set.
			if (!GetPacketParam(data, "user_item_stacks", out mUserItemStacks))
			{
				return false;
			}
			return true;
		}
	}
}
