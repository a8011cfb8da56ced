using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the user's badges (unread notices, awards to claim, cups open, ...). Other replies that
	/// carry the badges read them with GetDataBadge.
	/// </summary>
	public class MessageGetBadge : Core.NetworkMessage
	{
		public UserBadges	mUserBadges;

		public MessageGetBadge(MessageCallback callback)
			: base(Common.ApiType.GetBadge, callback)
		{
		}

		/// <summary>
		/// The "badges" object of a reply. A missing key gives false; null gives true with null.
		/// </summary>
		public static bool GetDataBadge(IDictionary data, out UserBadges userBadges)
		{
			return GetPacketParam(data, "badges", out userBadges);
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetDataBadge(data, out mUserBadges))
			{
				return false;
			}
			return true;
		}
	}
}
