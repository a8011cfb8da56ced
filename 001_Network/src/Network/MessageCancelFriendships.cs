/*
 * Cancels a friendship or a pending friend request with one user and refreshes three friend lists
 * from the reply. The same steps run three times in a fixed order: "friends", then "inviting",
 * then "invited". Each array is read with GetPacketParam and each element is converted to a
 * Friend. Any failure returns false at once, so lists read before it stay filled and lists after
 * it keep their earlier values.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// 取り消し/フレンド解除メッセージ
	/// </summary>
	public class MessageCancelFriendships : Core.NetworkMessage
	{
	 #region Properties
		/// <summary>
		/// フレンドユーザーリスト
		/// </summary>
		public List<Friend> mFriends;
		/// <summary>
		/// ユーザーが申請を出したフレンドリスト
		/// </summary>
		public List<Friend> mInviting;
		/// <summary>
		/// ユーザーが申請を受けたフレンドリスト
		/// </summary>
		public List<Friend> mInvited;
	#endregion
	
	 #region Variables
		//ユーザーID
		private int m_userId;
		#endregion

		/// <summary>
		/// 取り消し/フレンド解除メッセージ
		/// </summary>
		/// <param name="_callback">通信完了時のコールバック</param>
		/// <param name="_userid">ユーザーID</param>
		public MessageCancelFriendships( MessageCallback _callback, int _userid )
			: base( Common.ApiType.CancelFriendships, _callback )
		{
			m_userId = _userid;
		}

		/// <summary>
		/// 送信データを作成
		/// </summary>
		protected override bool SendContent( ref string _url, ref IDictionary _data )
		{
			_url = GetUrl( Api );

			_data = GetCheckData();
			if( _data != null )
			{
				_data.Add( "user_id", m_userId);
			}

			return true;
		}

		/// <summary>
		/// 受信したJsonを解析
		/// </summary>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if( success == false ) { return false; }
			
			//  フレンドユーザー情報
			List<object> friends = null;
			// A null array is accepted and leaves mFriends unassigned; only a false return from
			// GetPacketParam fails the reply.
			if (GetPacketParam( data, "friends", out friends) == false)
			{
				return false;
			}
			if ( friends != null )
			{
				mFriends = new List<Friend>();
				for (int i = 0; i < friends.Count; i++)
				{
					// An element that is not a dictionary becomes null through the as-cast and is
					// handed to JsonHelper.FromJson unchanged. The list grows only after a
					// successful conversion.
					IDictionary friend = friends[i] as IDictionary;
					Friend f;
					if (!JsonHelper.FromJson(friend, out f))
					{
						return false;
					}
					mFriends.Add( f );
				}
			}
			
			//  ユーザーが申請を出したフレンド
			List<object> inviting = null;
			if (GetPacketParam( data, "inviting", out inviting) == false)
			{
				return false;
			}
			if ( inviting != null )
			{
				mInviting = new List<Friend>();
				for (int i = 0; i < inviting.Count; i++)
				{
					IDictionary friend = inviting[i] as IDictionary;
					Friend f;
					if (!JsonHelper.FromJson(friend, out f))
					{
						return false;
					}
					mInviting.Add( f );
				}
			}
 
			//  ユーザーが申請を受けたフレンドリスト
			List<object> invited = null;
			if (GetPacketParam( data, "invited", out invited) == false)
			{
				return false;
			}
			if ( invited != null )
			{
				mInvited = new List<Friend>();
				for (int i = 0; i < invited.Count; i++)
				{
					IDictionary friend = invited[i] as IDictionary;
					Friend f;
					if (!JsonHelper.FromJson(friend, out f))
					{
						return false;
					}
					mInvited.Add( f );
				}
			}
			
			return true;
		}
	}
}
