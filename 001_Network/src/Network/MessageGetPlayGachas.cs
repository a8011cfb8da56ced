/*
 * Fetches gachas, gacha tickets and retry gacha status in one request. The request sends only the
 * check data; an optional version list and an optional error dialog callback go to the base class.
 * The two lists are parsed in order from user_gachas and user_tickets, and each stays null when
 * its array is null. retry_gacha_status is read last as a single object.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	public class MessageGetPlayGachas : Core.NetworkMessage
	{
		public	List<UserGacha>		mUserGachas		= null;
		public	List<UserTicket>	mUserTickets	= null;
		public	RetryGachaStatus	mRetryGachaStatus;

		/// <summary>
		/// Both optional arguments default to null and go straight to the base constructor.
		/// </summary>
		public MessageGetPlayGachas( MessageCallback callback, List<string> version_list = null, ErrorCallback callbackErrorDialog = null  )
			: base( Common.ApiType.GetPlayGachas, callback, callbackErrorDialog, version_list )
		{
		}
		
		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			url = GetUrl( Api );
			data = GetCheckData();
			
			return	true;
		}
		
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if ( !success ) 
			{
				return false;
			}


			// 所持しているガチャの情報を返す
			List<object>	paramGacha = null;
			if( !GetPacketParam( data, "user_gachas", out paramGacha ) )
			{
				return false;
			}
			
			if( paramGacha != null )
			{
				mUserGachas = new List<UserGacha>();
				
				for( int i=0; i<paramGacha.Count; i++ )
				{
					IDictionary paramDict = paramGacha[i] as IDictionary;
					UserGacha userGacha;
					if( !JsonHelper.FromJson<UserGacha>( paramDict, out userGacha ) )
					{
						return false;
					}
					
					mUserGachas.Add( userGacha );
				}
			}

			// 所持しているガチャのチケット情報を返す
			List<object>	paramTicket = null;
			if( !GetPacketParam( data, "user_tickets", out paramTicket ) )
			{
				return false;
			}
			
			if( paramTicket != null )
			{
				mUserTickets = new List<UserTicket>();
				
				for( int i=0; i<paramTicket.Count; i++ )
				{
					IDictionary paramDict = paramTicket[i] as IDictionary;
					UserTicket ticket;
					if( !JsonHelper.FromJson<UserTicket>( paramDict, out ticket ) )
					{
						return false;
					}
					
					mUserTickets.Add( ticket );
				}
			}

			// ガチャ転生状態取得
			if ( !JsonHelper.FromJson<RetryGachaStatus>( data, out mRetryGachaStatus, "retry_gacha_status" ) ) 
			{
				// The field is cleared explicitly, so a failed read leaves mRetryGachaStatus null
				// while the lists filled earlier keep their new contents.
				mRetryGachaStatus = null;
				return false;
			}

			return true;
		}
	}
}
