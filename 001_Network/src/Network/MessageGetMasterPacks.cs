/*
 * Variant of the master request that sends only region and language, with no data name list. It
 * expects pack download URLs in addition to the version info. CallbackNetworkContent runs
 * GetMasterVersionsInfo first, then converts each entry of packs to a string in mPackDlUrlList,
 * then runs GetMasterDataVersionsInfo. It stops at the first failure.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	public class MessageGetMasterPacks : MessageGetMaster
	{
		public	List<string>	mPackDlUrlList
		{
			get;
			private	set;
		}

		public MessageGetMasterPacks( MessageCallback callback )
			: base( Common.ApiType.GetMasterPacks, callback )
		{
			// Repeats what the base constructor already set from the same SaveDataManager values.
			region_id = SaveDataManager.Data.region_id;
			language_id = (int)SaveDataManager.Data.m_LanguageID;
		}


		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			url = GetUrl( Api );
			data = GetCheckData();

			if ( null != data )
			{
				// キーとして必要なパラメータをセット
				if( region_id.HasValue )
				{
					data.Add( "region_id", region_id.Value );
				}

				if( language_id.HasValue )
				{
					data.Add( "language_id", language_id.Value );
				}
			}
			return true;
		}

		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if ( !success )
			{
				return false;
			}


			if ( !GetMasterVersionsInfo( data ) )
			{
				return	false;
			}

			// パック化されたマスタデータURLリストを作る
			mPackDlUrlList = new List<string>();
			// mPackDlUrlList has just been created empty, so a null packs value leaves an empty
			// list rather than null.
			List<object>	packsParam	= null;
			if ( !GetPacketParam( data, "packs",	out packsParam ) )
			{
				return	false;
			}
			

			if ( null !=  packsParam )
			{
				for ( int i = 0; i < packsParam.Count; i++ )
				{
					string	url = System.Convert.ToString( packsParam[i] );
					mPackDlUrlList.Add( url );
				}
			}

			if ( !GetMasterDataVersionsInfo( data ) )
			{
				return	false;
			}

			return	true;
		}
	}

}
