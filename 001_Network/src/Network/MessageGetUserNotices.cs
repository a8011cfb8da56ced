/*
 * Requests the user's notices with only the check data and reads the user_notices list into
 * mUserNotices; a failed call or an unreadable list makes CallbackNetworkContent return false.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the notices addressed to the user.
	/// </summary>
	public class MessageGetUserNotices : Core.NetworkMessage
	{
		public List<UserNotice>	mUserNotices;

		public MessageGetUserNotices(MessageCallback callback)
			: base(Common.ApiType.GetUserNotices, callback)
		{
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
			}
			// No parameters are added beyond the check data, and true is returned even when
			// GetCheckData gave null.
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "user_notices", out mUserNotices))
			{
				return false;
			}
			return true;
		}
	}
}
