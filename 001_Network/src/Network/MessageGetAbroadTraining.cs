/*
 * Requests the user's study-abroad state with nothing added to the check data, and stores two
 * lists from the reply. SendContent builds the request, and CallbackNetworkContent then fills the
 * fields in order, stopping at the first key it cannot read.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the user's study-abroad slots and item stacks.
	/// </summary>
	public class MessageGetAbroadTraining : Core.NetworkMessage
	{
		public List<UserAbroad>	mUserAbroads;
		public List<ItemStack>	mUserItemStacks;

		public MessageGetAbroadTraining(MessageCallback callback, List<string> keys = null)
			: base(Common.ApiType.GetAbroadTraining, callback, null, keys)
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
			// This key is read first, so if it fails, mUserItemStacks is never read and keeps its
			// earlier value.
			if (!GetPacketParam(data, "user_abroads", out mUserAbroads))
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
