/*
 * Sends a trade acceptance with the chosen footballers and item lists, and reads back the updated
 * trade, friends and owned footballers. Optional arguments are left out of the request when null
 * rather than sent empty.
 */
using System.Collections.Generic;
using System.Collections;

namespace Network
{
	public class MessageAcceptTrade : Core.NetworkMessage
	{
		
		int m_tradeId;
		int? m_userFootballerId1;
		int? m_userFootballerId2;
		int? m_userFootballerId3;
		List<UserTradeItem> m_userTradeItemList;
		List<UserBoxTradeFootballer> m_userBoxTradeFootballerList;
		
		public Trade mTrade;
		public List<Friend> mFriends;
		public Dictionary<long, OwnedFootballerData> mUserFootballers;


		public MessageAcceptTrade(MessageCallback callback,
		int tradeId,
		int? userFootballerId1,
		int? userFootballerId2,
		int? userFootballerId3,
		List<UserTradeItem> userTradeItemList,
		List<UserBoxTradeFootballer> userBoxTradeFootballerList)
			: base(Common.ApiType.AcceptTrade, callback)
		{
			m_tradeId = tradeId;
			m_userFootballerId1 = userFootballerId1;
			m_userFootballerId2 = userFootballerId2;
			m_userFootballerId3 = userFootballerId3;
			m_userTradeItemList = userTradeItemList;
			m_userBoxTradeFootballerList = userBoxTradeFootballerList;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url  = GetUrl( Api );
			data = GetCheckData();
		    if( data != null )
		    {
				data.Add( "trade_id", m_tradeId );
				// Each footballer id is sent only when it has a value. For example, accepting with
				// only the first id set sends user_footballer_id1 and no other footballer key.
				if( m_userFootballerId1 != null )
				{
					data.Add( "user_footballer_id1", m_userFootballerId1.Value );
				}
				if( m_userFootballerId2 != null )
				{
					data.Add( "user_footballer_id2", m_userFootballerId2.Value );
				}
				if( m_userFootballerId3 != null )
				{
					data.Add( "user_footballer_id3", m_userFootballerId3.Value );
				}
				if( m_userTradeItemList != null )
				{
					// Lists go through _CreateObjectList before being added. A null list sends no
					// key at all, while an empty list still sends its key.
					data.Add("user_trade_item_list", this._CreateObjectList<UserTradeItem>( m_userTradeItemList ) );
				}
				
				if( m_userBoxTradeFootballerList != null )
				{
					data.Add("user_box_trade_footballer_list", this._CreateObjectList<UserBoxTradeFootballer>( m_userBoxTradeFootballerList ) );
				}
			}
			
			return true;
		}
		
		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if( success == false )
			{
				return false;
			}
			
				// The trade object is required: the parse fails if FromJson can't read the trade
				// key.
				if( ! JsonHelper.FromJson<Trade>(data, out mTrade, "trade") )
				{
					return false;
				}

			List<object> friends = null;
			if( ! Core.NetworkMessage._CheckObject2List( data, "friends", out friends ) )
			{
				return false;
			}
			// friends is optional; when _CheckObject2List yields null, mFriends keeps its earlier
			// value.
			if( friends != null )
            {
				mFriends = new List<Friend>();
				for( int i=0; i<friends.Count; ++i )
				{
					IDictionary friend = friends[i] as IDictionary;
					Friend f;
					if( ! JsonHelper.FromJson<Friend>( friend, out f ) )
					{
						return false;
					}
					mFriends.Add( f );
				}
			}
			// Footballers are read last, so a failure here happens after mTrade and mFriends have
			// already been replaced.
			if( ! Core.NetworkMessage._Obj2Footballers(data, out mUserFootballers ) )
			{
				return false;
			}
			return true;
			
		}
	}
}
