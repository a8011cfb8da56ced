//-----------------------------------------------------------------------------
// MessageAcceptFriendshipProposals.cs
//-----------------------------------------------------------------------------
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace Network {
	public class MessageAcceptFriendshipProposals : Core.NetworkMessage {
		public MessageAcceptFriendshipProposals (MessageCallback _callback, string friendChatRoomNo, int userId)
			: base (Common.ApiType.AcceptFriendshipProposals, _callback) {
			m_friendChatRoomNo = friendChatRoomNo;
			m_userId = userId;
		}

		/// <summary>
		/// Sends user_id always, and friend_chat_room_no only when one was given; if GetCheckData
		/// yields null, nothing is added and true is still returned.
		/// </summary>
		protected override bool SendContent (ref string _url, ref IDictionary _data) {
			_url = GetUrl (Api);
			_data = GetCheckData ();
			if (_data != null) {
				if (m_friendChatRoomNo != null) {
					_data.Add ("friend_chat_room_no", m_friendChatRoomNo);
				}
				_data.Add ("user_id", m_userId);
			}
			return true;
		}

		/// <summary>
		/// Reads three lists in order (friends, inviting, invited), each into its own field. The
		/// first failure returns false, so lists read before it stay filled while later ones keep
		/// their old values.
		/// </summary>
		protected override bool CallbackNetworkContent (bool success, IDictionary data, StatusCode statusCode) {
			if (!success) {
				return false;
			}
			List<object> friends = null;
			// A failed _CheckObject2List aborts the whole parse; a null list counts as success and
			// leaves mFriends untouched.
			if (!Core.NetworkMessage._CheckObject2List (data, "friends", out friends)) {
				return false;
			}
			if (friends != null) {
				mFriends = new List<Friend> ();
				for (int i = 0; i < friends.Count; ++i) {
					// An element that is not a dictionary becomes null here and is passed on to
					// FromJson as is.
					IDictionary friendsContent = friends [i] as IDictionary;
					Friend friend;
					if (!JsonHelper.FromJson<Friend> (friendsContent, out friend)) {
						return false;
					}
					mFriends.Add (friend);
				}
			}
			friends = null;
			if (!Core.NetworkMessage._CheckObject2List (data, "inviting", out friends)) {
				return false;
			}
			if (friends != null) {
				mInviting = new List<Friend> ();
				for (int i = 0; i < friends.Count; ++i) {
					IDictionary inviteContent = friends [i] as IDictionary;
					Friend friend;
					if (!JsonHelper.FromJson<Friend> (inviteContent, out friend)) {
						return false;
					}
					mInviting.Add (friend);
				}
			}
			friends = null;
			if (!Core.NetworkMessage._CheckObject2List (data, "invited", out friends)) {
				return false;
			}
			if (friends != null) {
				mInvited = new List<Friend> ();
				for (int i = 0; i < friends.Count; ++i) {
					IDictionary invitedContent = friends [i] as IDictionary;
					Friend friend;
					if (!JsonHelper.FromJson<Friend> (invitedContent, out friend)) {
						return false;
					}
					mInvited.Add (friend);
				}
			}

			return true;
		}

		private string m_friendChatRoomNo;
		private int m_userId;
		/// <summary>
		/// Each of these stays null until a reply supplies a non-null list for its key.
		/// </summary>
		public List<Friend> mFriends;
		public List<Friend> mInviting;
		public List<Friend> mInvited;
	}
}
