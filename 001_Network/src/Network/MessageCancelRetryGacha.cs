/*
 * Cancels a pending gacha retry, identified by a transaction key and a gacha schedule ID, then
 * refreshes the user's state from the reply. CallbackNetworkContent reads five arrays in a fixed
 * order: "gacha_results", "user_gachas", "user_tickets", "user_teams" and "user_footballers". Each
 * element is converted with JsonHelper.FromJson into that array's own list field. The first false
 * stops parsing, so earlier lists are filled, the current one may be partial, and later ones keep
 * their old values.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// ガチャのリトライ取消
	/// </summary>
	public class MessageCancelRetryGacha : Core.NetworkMessage
	{
	 #region Properties
		/// <summary>
		/// ガチャの結果
		/// </summary>
		public List<GachaResult> mGachaResults;
		/// <summary>
		/// ガチャの回数データ
		/// </summary>
		public List<UserGacha> mUserGachas;
		/// <summary>
		/// 所持ガチャ券データ
		/// </summary>
		public List<UserTicket> mUserTickets;
		/// <summary>
		/// ユーザーが所持するチーム情報
		/// </summary>
		public List<TeamData> mUserTeams;
		/// <summary>
		/// ユーザーが所持するフットボーラーデータ
		/// </summary>
		public List<OwnedFootballerData> mUserFootballers;
	#endregion
	
	 #region Variables
		// ドロップ抽選のトランザクションキー
		private string m_transactionKey;
		// リトライするガチャのID
		private int m_gachaScheduleId;
		#endregion
		/// <summary>
		/// ガチャのリトライ取消
		/// </summary>
		public MessageCancelRetryGacha( MessageCallback callback, string transactionKey, int gachaScheduleId )
			: base( Common.ApiType.CancelRetryGacha, callback )
		{
			// Both values are stored without validation and are sent with every request that gets
			// a check dictionary.
			m_transactionKey = transactionKey;
			m_gachaScheduleId = gachaScheduleId;
		}

		/// <summary>
		/// 送信データを作成
		/// </summary>
		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			url = GetUrl( Api );

			data = GetCheckData();
			if( data != null )
			{
				data.Add ("transaction_key", m_transactionKey );
				data.Add ("gacha_schedule_id", m_gachaScheduleId );
			}

			return true;
		}

		/// <summary>
		/// 受信したJsonを解析
		/// </summary>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if( success == false ) { return false; }
			
			List<object> gachaResults = null;
			if (GetPacketParam( data, "gacha_results", out gachaResults) == false)
			{
				return false;
			}
			if ( gachaResults != null )
			{
				// Each list is created only when its array is non-null. An empty array therefore
				// gives a list with Count 0, while a null result leaves the field as it was, which
				// is null on a fresh message.
				mGachaResults = new List<GachaResult>();
				for (int i = 0; i < gachaResults.Count; i++)
				{
					IDictionary gachaResult = gachaResults[i] as IDictionary;
					GachaResult gr;
					if (!JsonHelper.FromJson(gachaResult, out gr))
					{
						return false;
					}
					mGachaResults.Add( gr );
				}
			}
			List<object> userGachaList = null;
			// This follows the same read-then-convert steps as gacha_results in compact form. An
			// entry that fails to convert returns false and leaves mUserGachas holding only the
			// entries before it.
			if( GetPacketParam( data, "user_gachas", out userGachaList ) == false ) { return false; }
			if( userGachaList != null )
			{
				mUserGachas = new List<UserGacha>();
				for( int i = 0; i < userGachaList.Count; i++ )
				{
					IDictionary userGacha = userGachaList[i] as IDictionary;
					UserGacha ug;
					if( JsonHelper.FromJson( userGacha, out ug ) == false ) { return false;	}
					mUserGachas.Add( ug );
				}
			}
			List<object> userTicketList = null;
			if( GetPacketParam( data, "user_tickets", out userTicketList ) == false ) { return false; }
			if( userTicketList != null )
			{
				mUserTickets = new List<UserTicket>();
				for( int i = 0; i < userTicketList.Count; i++ )
				{
					IDictionary userTicket = userTicketList[i] as IDictionary;
					UserTicket ut;
					if( JsonHelper.FromJson( userTicket, out ut ) == false ) { return false;	}
					mUserTickets.Add( ut );
				}
			}
			
			List<object> teams = null;
			if (GetPacketParam( data, "user_teams", out teams) == false)
			{
				return false;
			}
			if ( teams != null )
			{
				mUserTeams = new List<TeamData>();
				for (int i = 0; i < teams.Count; i++)
				{
					IDictionary team = teams[i] as IDictionary;
					TeamData td;
					if (!JsonHelper.FromJson(team, out td))
					{
						return false;
					}
					mUserTeams.Add( td );
				}
			}

			// Footballers arrive here as a plain list, unlike MessageCancelTrade, which keys them
			// by long ID through _Obj2Footballers.
			List<object> footballers = null;
			if (GetPacketParam( data, "user_footballers", out footballers) == false)
			{
				return false;
			}
			if ( footballers != null )
			{
				mUserFootballers = new List<OwnedFootballerData>();
				for (int i = 0; i < footballers.Count; i++)
				{
					IDictionary footballer = footballers[i] as IDictionary;
					OwnedFootballerData fd;
					if (!JsonHelper.FromJson(footballer, out fd))
					{
						return false;
					}
					mUserFootballers.Add( fd );
				}
			}

			// This point is reached only when all five reads succeeded and every element
			// converted.
			return true;
		}

	}
}
