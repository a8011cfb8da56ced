/*
 * Declines a friend request from one user and refreshes three friend lists from the reply:
 * "friends", "inviting" and "invited", read in that order. Each list follows the same steps: read
 * the array, create the list only if the array is non-null, then convert each element to Friend.
 * The first false returns at once, so earlier lists are complete, the current one may hold only
 * its leading entries, and later ones keep their earlier values.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// フレンド申請拒否メッセージ
	/// </summary>
	public class MessageDeclineFriendshipProposals : Core.NetworkMessage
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
		/// フレンドシップ拒否情報
		/// </summary>
		/// <param name="_callback">通信完了時のコールバック</param>
		/// <param name="_userid">ユーザーID</param>
		public MessageDeclineFriendshipProposals( MessageCallback _callback, int _userid )
			: base( Common.ApiType.DeclineFriendshipProposals, _callback )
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
			// Failure comes only from a false return. A null array just leaves mFriends
			// unassigned, so callers need a null check.
			if (GetPacketParam( data, "friends", out friends) == false)
			{
				return false;
			}
			if ( friends != null )
			{
				mFriends = new List<Friend>();
				for (int i = 0; i < friends.Count; i++)
				{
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
					// A non-dictionary element becomes null through the as-cast and is passed to
					// JsonHelper.FromJson unchanged.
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
