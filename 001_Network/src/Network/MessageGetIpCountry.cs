/*
 * Sends a request containing only the check data and stores the country_code string from the reply
 * in mCountryCode. The property is set only after the key is read successfully, so on failure it
 * keeps its previous value.
 */
using System.Collections;

namespace Network
{
	public class MessageGetIpCountry : Core.NetworkMessage
	{
		public	string	mCountryCode
		{
			get;
			private set;
		}


		public MessageGetIpCountry( MessageCallback callback )
			: base( Common.ApiType.GetIpCountry, callback )
		{
		}

		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			url = GetUrl( Api );
			data = GetCheckData();

			return true;
		}

		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if ( !success )
			{
				return false;
			}


			string	countryCode = null;
			if ( !GetPacketParam( data, "country_code",	out countryCode ) )		return	false;
			mCountryCode = countryCode;


			return true;
		}
	}
}
