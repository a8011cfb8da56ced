/*
 * Requests the user's item stacks and keeps the reply's items list in mItems. SendContent adds the
 * category to the check data only when one was given, and CallbackNetworkContent returns false
 * when the call failed or the items cannot be read.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the user's item stacks, all of them or those of one category.
	/// </summary>
	public class MessageGetUserItemStacks : Core.NetworkMessage
	{
		private int?	m_category;

		public List<ItemStack>	mItems;

		public MessageGetUserItemStacks(MessageCallback callback, int? category = null, List<string> keys = null)
			: base(Common.ApiType.GetUserItemStacks, callback, null, keys)
		{
			m_category = category;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				if (m_category.HasValue)
				{
					// A null category leaves the category key out of the request entirely, rather
					// than sending it empty.
					data.Add("category", m_category.Value);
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
			if (!GetPacketParam(data, "items", out mItems))
			{
				return false;
			}
			return true;
		}
	}
}
