/*
 * Requests master data for a list of data names together with the saved region and language. The
 * reply passes through GetMasterVersionsInfo and then GetMasterDataVersionsInfo, and the first
 * failure stops processing. Versions and WebViewUrlData are serializable records. WebViewUrlData
 * can also write itself as a CSV row that lines up with a fixed header. The second constructor
 * takes the API as a parameter, which lets a derived request such as MessageGetMasterPacks reuse
 * the same region and language setup.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// マスターデータ取得通信クラス
	/// </summary>
	public partial class MessageGetMaster : Core.NetworkMessage
	{
		private		List<string>	mDataList; // 取得するデータ名リスト
		public		List<Versions>	mVersionsList	// バージョン情報リスト
		{
			get; private set;
		}

		public		List<WebViewUrlData>	m_WebViewUrlsList	// WebView用URLリスト
		{
			get; private set;
		}

		/// <summary>
		/// Both constructors fill these from SaveDataManager. They are protected, so
		/// MessageGetMasterPacks can set them too, and each is sent only when it has a value.
		/// </summary>
		protected int? region_id = null;
		protected int? language_id = null;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="callback">終了時のコールバック</param>
		/// <param name="data_list">取得するデータ名リスト</param>
		public MessageGetMaster( MessageCallback callback, List<string> data_list )
			: base( Common.ApiType.GetMasterVersions, callback )
		{
			mDataList		= data_list;
			region_id = SaveDataManager.Data.region_id;
			language_id = (int)SaveDataManager.Data.m_LanguageID;
		}

		/// <summary>
		/// Leaves mDataList null, so SendContent sends no data_names for requests built through
		/// this constructor.
		/// </summary>
		public MessageGetMaster( Common.ApiType directory, MessageCallback callback )
			:base( directory, callback )
		{
			region_id = SaveDataManager.Data.region_id;
			language_id = (int)SaveDataManager.Data.m_LanguageID;
		}


		/// <summary>
		/// 送信内容作成
		/// </summary>
		/// <param name="url"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			url = GetUrl( Api );
			data = GetCheckData();
			if ( null != data )
			{
				// 欲しいデータリストをセット
				if ( null != mDataList )
				{
					// The list object itself goes into the request dictionary, not a joined
					// string.
					data.Add( "data_names", mDataList );
				}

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

		/// <summary>
		/// 受信結果処理
		/// </summary>
		/// <param name="success"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if ( !success )	return	false;

			// バージョン情報
			if ( !GetMasterVersionsInfo( data ) )
			{
				return	false;
			}

			// マスターデータリスト
			if ( !GetMasterDataVersionsInfo( data ) )
			{
				return	false;
			}
			return	true;
		}
	}

	///////////////////////////////

	/// <summary>
	/// バージョン情報
	/// </summary>
	[JsonSerializable]
	public class Versions
	{
		public	string	data_name;
		public	string	file_url;
		public	int		version;

		public Versions()
		{
			data_name = string.Empty;
			file_url = string.Empty;
			version = 1;
		}

		public Versions( string name, string url, int ver )
		{
			data_name = name;
			file_url = url;
			version = ver;
		}
	}

	[JsonSerializable]
	public class WebViewUrlData
	{
		public int id;					// ID
		public int url_type;			// URL種別
		public int region_group;		// 対象リージョングループ
		public int division_id;			// 対象ディビジョン
		public int client_type;			// クライアントタイプ
		public string url;				// URL
		public string sta_url;			// sta用URL
		public int time_zone_type;		// タイムゾーン種別
		public string start_at;			// 有効範囲(開始)
		public string end_at;			// 有効範囲(終了)

		public WebViewUrlData()
		{
			id = 0;
			url_type = 0;
			region_group = 0;
			division_id = 0;
			client_type = 0;
			url = string.Empty;
			sta_url = string.Empty;
			time_zone_type = 0;
			start_at = string.Empty;
			end_at = string.Empty;
		}

		public WebViewUrlData( int id_, int url_type_, int region_group_, int division_id_, int client_type_, string url_, string sta_url_, int time_zone_type_, string start_at_, string end_at_ )
		{
			id = id_;
			url_type = url_type_;
			region_group = region_group_;
			division_id = division_id_;
			client_type = client_type_;
			url = url_;
			sta_url = sta_url_;
			time_zone_type = time_zone_type_;
			start_at = start_at_;
			end_at = end_at_;
		}

		/// <summary>
		/// Builds the header row, whose ten column names match, in order, the values getCsvData
		/// writes.
		/// </summary>
		public static string getCsvDataComment()
		{
			string csvText = string.Empty;

			csvText = "id,";
			csvText += "url_type,";
			csvText += "region_group,";
			csvText += "division_id,";
			csvText += "client_type,";
			csvText += "url,";
			csvText += "sta_url,";
			csvText += "time_zone_type,";
			csvText += "start_at,";
			csvText += "end_at";

			return csvText;
		}

		public string getCsvData()
		{
			string csvText = string.Empty;

			csvText = csvText + id + ",";
			csvText = csvText + url_type + ",";
			csvText = csvText + region_group + ",";
			csvText = csvText + division_id + ",";
			csvText = csvText + client_type + ",";
			// Only url and sta_url are wrapped in double quotes, so a comma inside them stays in
			// one field; start_at and end_at are written bare.
			csvText = csvText + "\"" + url + "\",";
			csvText = csvText + "\"" + sta_url + "\",";
			csvText = csvText + time_zone_type + ",";
			csvText = csvText + start_at + ",";
			// The last column has no trailing comma, so a row such as 1,2,0,0,1,"u","s",0,a,b has
			// ten fields like the header.
			csvText = csvText + end_at + string.Empty;

			return csvText;
		}
	}

}
