/*
 * Requests a page of social network friends using an access token, filter, sort, offset and limit.
 * All eight values are sent whenever the check data exists. The reply gives two counts,
 * total_count and is_sns_friend_count, then the sns_friends list as SnsFriend objects and the
 * sns_friend_award list as SnsFriendAward objects. These are read in that order, and false is
 * returned at the first failure.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	public class MessageGetSocialFriendShips : Core.NetworkMessage
	{
		/// <summary>
		/// Sent to the server under the key sns_type.
		/// </summary>
		int		m_snsId;
		string	m_accsesstoken;
		int		m_filter_type;
		int		m_filter_value;
		int		m_sort_type;
		int		m_sort_value;
		int		m_offset;
		int		m_limit;

		/// <summary>
		/// Filled from total_count, and m_SnsFriendsRegister from is_sns_friend_count. Both are
		/// written before the lists, so they change even when list parsing later fails.
		/// </summary>
		public		int m_SnsFriendsMax;
		public		int m_SnsFriendsRegister;
		public		List<SnsFriend> m_SnsFriends
		{
			get; private set;
		}
		public		List<SnsFriendAward> m_SnsAwards
		{
			get; private set;
		}

		public MessageGetSocialFriendShips( MessageCallback callback, int snsId, string accsesstoken,
										    int filter_type, int filter_value, int sort_type, int sort_value, int offset, int limit )
			: base( Common.ApiType.GetSocialFriendships, callback )
		{
			m_snsId			= snsId;        
			m_accsesstoken	= accsesstoken;
			m_filter_type	= filter_type;
			m_filter_value	= filter_value;
			m_sort_type		= sort_type;
			m_sort_value	= sort_value;
			m_offset		= offset;
			m_limit			= limit;
		}

		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			url = GetUrl( Api );
			data = GetCheckData();

			if ( data != null)
			{
				// None of these values is optional, so the null check on data is the only
				// condition for adding them.
				data.Add("sns_type", m_snsId);
				data.Add("access_token", m_accsesstoken);
				data.Add("filter_type", m_filter_type);
				data.Add("filter_value", m_filter_value);
				data.Add("sort_type", m_sort_type);
				data.Add("sort_value", m_sort_value);
				data.Add("offset", m_offset);
				data.Add("limit", m_limit);
			}
			
			return true;
			
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data , StatusCode statusCode)
		{
			if ( !success )
			{
				return false;
			}

			if( !GetPacketParam( data, "total_count", out m_SnsFriendsMax ) )
			{
				return false;
			}
			if( !GetPacketParam( data, "is_sns_friend_count", out m_SnsFriendsRegister ) )
			{
				return false;
			}

			List<object> rank_list = null;
			if( !GetPacketParam( data, "sns_friends", out rank_list ) )
			{
				return false;
			}

			if( rank_list != null )
			{
				m_SnsFriends = new List<SnsFriend>();
				for( int i=0;i<rank_list.Count; i++)
				{
					IDictionary dict = rank_list[i] as IDictionary;
					SnsFriend ranking;
					if( !JsonHelper.FromJson<SnsFriend>( dict, out ranking ) )
					{
						return	false;
					}
					m_SnsFriends.Add( ranking );
				}
			}
			
			List<object> sns_award_list = null;
			if( !GetPacketParam( data, "sns_friend_award", out sns_award_list ) )
			{
				return false;
			}
			
			// m_SnsAwards stays null when sns_friend_award is null, in the same way m_SnsFriends
			// does for its list.
			if( sns_award_list != null )
			{
				m_SnsAwards = new List<SnsFriendAward>();
				for( int i=0;i<sns_award_list.Count; i++)
				{
					IDictionary dict = sns_award_list[i] as IDictionary;
					SnsFriendAward sns_award;
					if( !JsonHelper.FromJson<SnsFriendAward>( dict, out sns_award ) )
					{
						return	false;
					}
					m_SnsAwards.Add( sns_award );
				}
			}
		

			return true;
		}
	}
}
