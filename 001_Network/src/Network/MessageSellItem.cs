/*
 * Sells a batch of items. The constructor converts each SellItem to a dictionary with
 * JsonHelper.ToJson, and SendContent serializes that list into one string field. From the reply,
 * the callback rebuilds the user's footballer list and then the team list. It returns false on a
 * failed request or on the first entry that cannot be read.
 */
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

namespace Network
{
	public class MessageSellItem : Core.NetworkMessage
	{
		/// <summary>
		/// Each member carries a Label attribute with its lowercase name alongside its numeric
		/// value.
		/// </summary>
		public enum ItemType
		{
			[Label( "item" )]
			ITEM = 1,

			[Label( "deck_member" )]
			DECK_MEMBER = 2,
			
		}

		private List<IDictionary> m_sellItems;

		public List<OwnedFootballerData> mUserFootballers;
		public List<TeamData> mUserTeams;

		public MessageSellItem( MessageCallback callback, List<SellItem> sellItems )
			: base( Common.ApiType.SellItem, callback )
		{
			// A null sellItems leaves m_sellItems null; an empty one gives an empty list.
			if( sellItems != null )
			{
				m_sellItems = new List<IDictionary>();
				for( int i = 0; i < sellItems.Count; ++i )
				{
					m_sellItems.Add( JsonHelper.ToJson( sellItems[i] ) );
				}
			}
		}

		/// <summary>
		/// リクエスト用データ作成.
		/// </summary>
		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			// 送信URL作成.
			url = GetUrl( Api );

			// 送信データ作成.
			data = GetCheckData();
			if( data != null )
			{
				// Json.Serialize turns the list into a single JSON string, so sell_items travels
				// as text inside the body rather than as nested fields.
				data.Add( "sell_items", Json.Serialize( m_sellItems ) );
			}

			// リクエスト用データ作成完了.
			return true;
		}

		/// <summary>
		/// コールバックのハンドリング.
		/// </summary>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			// 異常発生.
			if( success == false )
				return false;

			{
				List<object> token = null;
				// A false return aborts before user_teams is read; a null token leaves
				// mUserFootballers unchanged.
				if( GetPacketParam( data, "user_footballers", out token ) == false ) return false;
				if( token != null )
				{
					mUserFootballers = new List<OwnedFootballerData>();
					for( int i = 0; i < token.Count; ++i )
					{
						IDictionary this_data = token[i] as IDictionary;

						OwnedFootballerData this_obj;
						if( JsonHelper.FromJson<OwnedFootballerData>( this_data, out this_obj ) == false ) return false;

						mUserFootballers.Add( this_obj );
					}
				}
			}

			{
				List<object> token = null;
				if( GetPacketParam( data, "user_teams", out token ) == false ) return false;
				if( token != null )
				{
					mUserTeams = new List<TeamData>();
					for( int i = 0; i < token.Count; ++i )
					{
						IDictionary this_bulk = token[i] as IDictionary;

						TeamData this_obj;
						// A failed entry returns false with mUserTeams holding only the teams
						// parsed before it.
						if( JsonHelper.FromJson<TeamData>( this_bulk, out this_obj ) == false ) return false;

						mUserTeams.Add( this_obj );
					}
				}
			}

			return true;
		}
	}
}
