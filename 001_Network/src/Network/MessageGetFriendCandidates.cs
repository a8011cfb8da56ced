using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Finds users the user may ask to be friends, by a search (FriendList.SearchSetting: its type
	/// and the value typed); no search (NONE) finds the candidates the server offers.
	/// </summary>
	public class MessageGetFriendCandidates : Core.NetworkMessage
	{
		private FriendList.SearchSetting	m_search;

		public List<OtherUser>	mFriendCandidates;

		public MessageGetFriendCandidates(MessageCallback callback, FriendList.SearchSetting search)
			: base(Common.ApiType.GetFriendCandidates, callback)
		{
			m_search = search;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("type", (int)m_search.m_Type);
				data.Add("value", m_search.m_Value);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			return GetPacketParam(data, "friend_candidates", out mFriendCandidates);
		}
	}
}
