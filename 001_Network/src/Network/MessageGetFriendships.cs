/*
 * Reads three Friend lists, under friends, inviting and invited, in that order, with no request
 * parameters beyond the check data. A failure on any key returns false and leaves the later lists
 * at their previous values.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the user's friends and the friend requests sent and received.
	/// </summary>
	public class MessageGetFriendships : Core.NetworkMessage
	{
		public List<Friend>	mFriends;
		public List<Friend>	mInviting;
		public List<Friend>	mInvited;

		public MessageGetFriendships(MessageCallback callback)
			: base(Common.ApiType.GetFriendships, callback)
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
			// All three lists share the Friend type, so only the key tells them apart.
			if (!GetPacketParam(data, "friends", out mFriends))
			{
				return false;
			}
			if (!GetPacketParam(data, "inviting", out mInviting))
			{
				return false;
			}
			if (!GetPacketParam(data, "invited", out mInvited))
			{
				return false;
			}
			return true;
		}
	}
}
