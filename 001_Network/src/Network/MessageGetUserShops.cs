/*
 * Requests the shop state with only the check data and reads two lists from the reply, user_shops
 * and then user_item_stacks. Both must be readable: a failure on either ends the callback with
 * false, and a failure on the first means the second is never read.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the user's purchase state of each shop item and the user's item stacks.
	/// </summary>
	public class MessageGetUserShops : Core.NetworkMessage
	{
		public List<UserShop>	mUserShops;
		public List<ItemStack>	mUserItemStacks;

		public MessageGetUserShops(MessageCallback callback)
			: base(Common.ApiType.GetUserShops, callback)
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
			if (!GetPacketParam(data, "user_shops", out mUserShops))
			{
				return false;
			}
			if (!GetPacketParam(data, "user_item_stacks", out mUserItemStacks))
			{
				return false;
			}
			return true;
		}
	}
}
