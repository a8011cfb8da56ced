/*
 * Requests with only the check data, adding no parameters, and reads user_exchanges then
 * user_item_stacks into the two public lists.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the user's medal exchange counts and item stacks.
	/// </summary>
	public class MessageGetUserExchanges : Core.NetworkMessage
	{
		public List<UserExchanges>	mUserExchanges;
		public List<ItemStack>	mUserItemStacks;

		public MessageGetUserExchanges(MessageCallback callback)
			: base(Common.ApiType.GetUserExchanges, callback)
		{
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			// A failed request returns before either list is read, so both keep whatever they held
			// before.
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "user_exchanges", out mUserExchanges))
			{
				return false;
			}
			// Reached only when user_exchanges was read.
			if (!GetPacketParam(data, "user_item_stacks", out mUserItemStacks))
			{
				return false;
			}
			return true;
		}
	}
}
