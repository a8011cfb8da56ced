using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads who the user can chat with: the members of the user's club and the friends.
	/// </summary>
	public class MessageGetChatMember : Core.NetworkMessage
	{
		public List<GuildMember>	mGuildMembers;
		public List<Friend>	mFriends;

		public MessageGetChatMember(MessageCallback callback)
			: base(Common.ApiType.GetChatMember, callback)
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
			if (!GetPacketParam(data, "guild_members", out mGuildMembers))
			{
				return false;
			}
			if (!GetPacketParam(data, "friends", out mFriends))
			{
				return false;
			}
			return true;
		}
	}
}
