using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// マスターデータ取得通信クラス: 受信データの読み取り
	/// </summary>
	public partial class MessageGetMaster
	{
		/// <summary>
		/// バージョン情報 ("master_versions": data_name, file_url, version). null なら null.
		/// </summary>
		protected bool GetMasterVersionsInfo( IDictionary data )
		{
			List<Versions>	versions	= null;
			if ( !GetPacketParam( data, "master_versions", out versions ) )
			{
				return	false;
			}
			mVersionsList	= versions;
			return	true;
		}

		/// <summary>
		/// マスターデータとして返る WebView 用URLリスト ("web_view_urls"). null なら null.
		/// A list that came is the table: its text is kept in the save data (SaveData.m_WebViewUrls),
		/// where WebViewUrlDataManager.LocalSetup reads it, and the table is set up from it and saved.
		/// </summary>
		protected bool GetMasterDataVersionsInfo( IDictionary data )
		{
			List<WebViewUrlData>	urls	= null;
			if ( !GetPacketParam( data, "web_view_urls", out urls ) )
			{
				return	false;
			}
			m_WebViewUrlsList	= urls;
			if ( null != urls )
			{
				System.Text.StringBuilder	csv	= new System.Text.StringBuilder( WebViewUrlData.getCsvDataComment() );
				foreach ( WebViewUrlData url in urls )
				{
					csv.Append( "\n" ).Append( url.getCsvData() );
				}
				SaveDataManager.Data.m_WebViewUrls	= csv.ToString();
				WebViewUrlDataManager.GetInstance().LocalSetup();
				WebViewUrlDataManager.GetInstance().Save();
			}
			return	true;
		}

		/// <summary>
		/// 指定データ名のバージョン情報. 無ければ null.
		/// </summary>
		public Versions GetVersion( string dataName )
		{
			if ( mVersionsList == null )
			{
				return	null;
			}
			return	mVersionsList.Find( v => v.data_name == dataName );
		}
	}
}
