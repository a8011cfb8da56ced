/*
 * Withdraws a friend request to one user and reads back three friend lists. SendContent sends only
 * user_id. CallbackNetworkContent parses friends, inviting and invited in that order, using the
 * same steps for each, and returns false at the first key or entry that fails.
 */
#pragma warning disable 0219
#pragma warning disable 0414
namespace Network
{
	/// <summary>
	/// フレンド申請取り下げAPI
	/// </summary>
	public class MessageWithdrawFriendshipProposals : Core.NetworkMessage
	{
		public MessageWithdrawFriendshipProposals(
			MessageCallback _callback, int _userid)
			: base(Common.ApiType.WithdrawFriendshipProposals, _callback, null)
		{
			m_userId = _userid;
		}

		private int m_userId;

		/// <summary>
		/// When its key holds null, each of mFriends, mInviting and mInvited keeps its previous
		/// value, so on a fresh instance it stays null rather than empty.
		/// </summary>
		public System.Collections.Generic.List<Friend> mFriends;

		public System.Collections.Generic.List<Friend> mInviting;

		public System.Collections.Generic.List<Friend> mInvited;




		protected override bool SendContent(ref string _url, ref System.Collections.IDictionary _data)
		{
			_url = GetUrl(Api);
			_data = GetCheckData();

			if( _data != null )
			{
				_data.Add("user_id",m_userId );
			}
			return true;
		}
		
		protected override bool CallbackNetworkContent(bool success, System.Collections.IDictionary data, Network.StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			System.Collections.Generic.List<object> friends = null;
			if (!GetPacketParam(data, "friends", out friends))
			{
				return false;
			}
			{
				if (friends != null)
				{
					mFriends = new System.Collections.Generic.List<Friend>();
					for (var i = 0; i < friends.Count; ++i)
					{
						var friendsObj = friends[i] as System.Collections.IDictionary;
						Friend friendsRes;
						// One bad entry returns false at once. Lists parsed earlier stay filled,
						// while this list is left partly built and later lists are untouched.
						if (!JsonHelper.FromJson<Friend>(friendsObj, out friendsRes))
						{
							return false;
						}
						mFriends.Add(friendsRes);
					}
				}
			}
			friends = null;
			if (!GetPacketParam(data, "inviting", out friends))
			{
				return false;
			}
			{
				if (friends != null)
				{
					// Each list is rebuilt from scratch, so entries from an earlier reply on the
					// same instance are dropped.
					mInviting = new System.Collections.Generic.List<Friend>();
					for (var i = 0; i < friends.Count; ++i)
					{
						var friendsObj = friends[i] as System.Collections.IDictionary;
						Friend friendsRes;
						if (!JsonHelper.FromJson<Friend>(friendsObj, out friendsRes))
						{
							return false;
						}
						mInviting.Add(friendsRes);
					}
				}
			}
			friends = null;
			if (!GetPacketParam(data, "invited", out friends))
			{
				return false;
			}
			{
				if (friends != null)
				{
					mInvited = new System.Collections.Generic.List<Friend>();
					for (var i = 0; i < friends.Count; ++i)
					{
						var friendsObj = friends[i] as System.Collections.IDictionary;
						Friend friendsRes;
						if (!JsonHelper.FromJson<Friend>(friendsObj, out friendsRes))
						{
							return false;
						}
						mInvited.Add(friendsRes);
					}
				}
			}
			return true;
		}
	}
}
