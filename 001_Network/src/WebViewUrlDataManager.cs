/*
 * Loads web view URL master rows, normally from CSV text kept in save data, then selects and
 * expands them. The manager picks rows by division, region group, client type, URL type and an
 * optional time window, with 0 acting as a wildcard for division, region group and client type.
 * GetURL and GetURLbyReferenceSaveData replace angle-bracket placeholders with session, user,
 * region and caller values and insert the m_server_https prefix after the scheme, while
 * support-type rows skip all substitution. The two builders differ only in the source of region,
 * language and hometown: current user data or the passed save data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using DataBase;
using RestAPI;
using PacketSerializeParameterClass;

[Serializable]
public class WebViewUrlData : DataBasis
{
	// メンバ（Reflection使用のため、メンバ名＝FdbMaster上でのカラム名である必要がある）
	public readonly int id;
	public readonly int url_type;
	public readonly int region_group;
	public readonly int division_id;
	public readonly int client_type;
	public readonly string url;
	public readonly string sta_url;
	public readonly int time_zone_type;
	public readonly string start_at;
	public readonly string end_at;

	public WebViewUrlData() { }

	protected WebViewUrlData( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
		SerializeHelper.Constructor(this, info, context);
	}

	/// <summary>
	/// 実データのURL取得
	/// ゲーム中で使用されるものはこちらからのみ取得して使用
	/// </summary>
	/// <returns></returns>
	public string GetURL(params object[] args)
	{
		// Support-type rows return url unchanged, or sta_url when UseStaRestAPI is set; if
		// GameConstantDataManager has no instance, the check is skipped and the row is expanded
		// like any other.
		string retUrl = url;

		// constant
		if (GameConstantDataManager.IsExistInstance &&
			url_type == GameConstantDataManager.Get("URL_WEBVIEW_TYPE_SUPPORT").intValue)	// サポートの場合
		{
			//データの一律置換はしない
			if (DataBase.GraphicSettings.UseStaRestAPI)
			{
				retUrl = sta_url;
			}
			return retUrl;
		}

		NetworkManager instance = NetworkManager.Instance;		
		UserData mUserData = GameStateManager.mUserData.mValue;
		


		// A missing NetworkManager or user data puts the literal text null into the URL in place
		// of the value.
		retUrl = retUrl.Replace("<url>", (instance == null) ? "null" : instance.MakeUserHash());
		retUrl = retUrl.Replace("<region_id>", (mUserData == null ) ? "null" : mUserData.region_id.ToString());
		// 言語追加
		retUrl = retUrl.Replace("<language_id>", (mUserData == null) ? "null" : mUserData.language_id.ToString());
		// クライアント種類
		retUrl = retUrl.Replace("<client_type>", DataBase.GraphicSettings.m_client_type.ToString());

		// ホームタウンID情報を追加
		retUrl = retUrl.Replace("<hometown_id>", (mUserData == null) ? "null" : mUserData.hometown_id.ToString());
		
		string wordsalt = (instance == null) ? "null" : instance.GetRefWordsalt();
		
		retUrl = retUrl.Replace("<xxxasd>", (instance == null) ? "null" : wordsalt);

		// セッションID取得
		retUrl = retUrl.Replace("<session_id>", (instance == null) ? "null" : instance.getCurrentSessionID());
		

		
		// アンケート用クエリ
		retUrl = retUrl.Replace("<survey>", (instance == null) ? "null" : this.getSurveyQuery());


		if (args != null)
		{
			for (int i = 0; i < args.Length; i++)
			{
				// Caller arguments fill <arg_0>, <arg_1> and so on by position, after the built-in
				// placeholders, so a built-in placeholder that appears inside an argument stays as
				// written.
				retUrl	  = retUrl.Replace("<arg_" + i + ">", (args[i]	  == null) ? "null" : args[i].ToString());
			}
		}
		
		if( retUrl.IndexOf("http://") >= 0 ) {		
			//  暗号通信のWebViewSece宣言を行います。
			retUrl = retUrl.Replace("http://", "http://" + DataBase.GraphicSettings.m_server_https);
		}
		else if( retUrl.IndexOf("https://") >= 0 ) {
			retUrl = retUrl.Replace("https://", "https://" + DataBase.GraphicSettings.m_server_https);
		}

		return retUrl;
	}

	// セーブデータを参照してURLを作る
	//　アップデートやシーズンによって、区分けするために下が不適切な場合がある。（現状不使用）
	public string GetURLbyReferenceSaveData(SaveData save_data, bool is_maintenance, params object[] args)
	{
		string retUrl = url;

		// constant
		if (GameConstantDataManager.IsExistInstance &&
			url_type == GameConstantDataManager.Get("URL_WEBVIEW_TYPE_SUPPORT").intValue)	// サポートの場合
		{
			//データの一律置換はしない
			if (DataBase.GraphicSettings.UseStaRestAPI)
			{
				retUrl = sta_url;
			}
			return retUrl;
		}

		NetworkManager instance = NetworkManager.Instance;
								
		// Region and language stay set only when save_data gives both values above zero; hometown
		// is taken from save_data whenever it is present and the check below never resets it.
		int? regionIdToReturn = null;
		int? languageIdToRetturn = null;
		int? hometownIdToReturn = null;
		
		
		//セーブデータから、IDを探す
		if ( save_data != null) {
			regionIdToReturn = save_data.region_id;
			languageIdToRetturn = (int)save_data.m_LanguageID;
			hometownIdToReturn = save_data.m_HometownId; 
		}
		//セーブデータからのIDがなかった場合
		if (regionIdToReturn == null || regionIdToReturn <= 0 ||
			languageIdToRetturn == null || languageIdToRetturn <= 0) {
				
			// メンテアプリは特定の地域、特定の言語
			if (is_maintenance) {
				// Both ids are reset together even if only one was missing, so region 3 with
				// language 0 gives -1 and -1 for maintenance, and null for both otherwise.
				regionIdToReturn = -1;
				languageIdToRetturn = -1;
			}
			else {
				regionIdToReturn = null;// 未指定に戻す
				languageIdToRetturn = null;// 未指定に戻す
			}
		}


		retUrl = retUrl.Replace("<url>", (instance == null) ? "null" : instance.MakeUserHash());
		retUrl = retUrl.Replace("<region_id>", (regionIdToReturn == null) ? "null" : regionIdToReturn.Value.ToString());
		// 言語追加
		retUrl = retUrl.Replace("<language_id>", (languageIdToRetturn == null) ? "null" : languageIdToRetturn.Value.ToString());
		// クライアント種類
		retUrl = retUrl.Replace("<client_type>", DataBase.GraphicSettings.m_client_type.ToString());

		// ホームタウンID情報を追加
		retUrl = retUrl.Replace("<hometown_id>", (hometownIdToReturn == null) ? "null" : hometownIdToReturn.Value.ToString());
		
		string wordsalt = (instance == null) ? "null" : instance.GetRefWordsalt();
		
		retUrl = retUrl.Replace("<xxxasd>", (instance == null) ? "null" : wordsalt);

		// セッションID取得
		retUrl = retUrl.Replace("<session_id>", (instance == null) ? "null" : instance.getCurrentSessionID());
		
		// アンケート用クエリ
		retUrl = retUrl.Replace("<survey>", (instance == null) ? "null" : this.getSurveyQuery());


		if (args != null)
		{
			for (int i = 0; i < args.Length; i++)
			{
				retUrl	  = retUrl.Replace("<arg_" + i + ">", (args[i]	  == null) ? "null" : args[i].ToString());
			}
		}
		
		if( retUrl.IndexOf("http://") >= 0 ) {		
			//  暗号通信のWebViewSece宣言を行います。
			retUrl = retUrl.Replace("http://", "http://" + DataBase.GraphicSettings.m_server_https);
		}
		else if( retUrl.IndexOf("https://") >= 0 ) {
			retUrl = retUrl.Replace("https://", "https://" + DataBase.GraphicSettings.m_server_https);
		}

		return retUrl;
	}	
	
	/// <summary>
	/// Returns an empty string unless both NetworkManager and user data exist, so &lt;survey&gt;
	/// can become empty text instead of null. Otherwise it Base64-encodes the device id, user id,
	/// invitation id, save-data division and the user region's publisher, joined by colons, even
	/// when called from the save-data builder.
	/// </summary>
	private string getSurveyQuery() {
		//アンケート用URLを生成
		// UID：ユーザID：招待ID：事業部ID：パブリッシャー を:区切りでつなげてエンコード

		string queryRet =  string.Empty;
		NetworkManager instance = NetworkManager.Instance;		

		UserData mUserData = GameStateManager.mUserData.mValue;

		if ((instance != null) && (mUserData != null)) { 

			long uid = mUserData.invitation_id; 
			int division_id = SaveDataManager.Data.division_id; 
			int region_id = DataBase.ManagerBase<RegionDataManager, RegionData>.Get(mUserData.region_id).publisher;

			string raw = instance.mOriginalDeviceID + ":" + mUserData.user_id + ":" + uid + ":" + division_id + ":" + region_id;			

			queryRet = StringManager.Base64Encrypt(raw);
		}
		
		return queryRet;
	}
	
	// 地域を静的に判定したい場合のみ使用
	public bool IsOkRegionGroup(int[] _region_group_array)
	{
		// A row with region_group 0 is open everywhere; any other row needs its value in the given
		// array, and a null array rejects it.
		bool is_ok = false;

		//　0なら全部オープン
		if (region_group == 0)
		{
			is_ok = true;
			return is_ok;
		}

		if (_region_group_array != null)
		{
			foreach (int value in _region_group_array)
			{
				if (region_group == value)
				{
					is_ok = true;
					break;
				}
			}
		}

		return is_ok;
	}
}

public class WebViewUrlDataManager : ManagerBase<WebViewUrlDataManager, WebViewUrlData>
{	
	public WebViewUrlDataManager():base("web_view_urls", 1, true, true, true)
	{
		// ローカルファイル重視（ここをtrueにすると、下はnext_lastupdateがないと動かなくなります）
		m_UseApiDownloadLocalData = true;
	}

	/// <summary>
	/// ローカルにある場合にローカルからロード
	/// </summary>
	public bool Load()
	{	
		// Always reports true; IsReady is only updated when save data actually holds CSV text.
		LocalSetup();

		return true;
	}

	/// <summary>
	/// UrlTypeとDivisionとRegionGroupデータから検索.
	/// </summary>
	public static WebViewUrlData GetUrlFromUrlType(int division_id, int[] region_group_array, int url_type, bool time_check = true)
	{
		// Android
		int client_type = 2;
		// Returns the first matching row in AllData order, or null; only rows with client type 2
		// or 0 qualify.
		foreach( WebViewUrlData data in WebViewUrlDataManager.AllData ) {
			// Division判定（数値配列クラス対応は未定）
			if ( (data.division_id == division_id) || (data.division_id == 0) ) {
				// RegionGroup判定
				if ( data.IsOkRegionGroup(region_group_array) ) {
					// Client判定
					if ( (data.client_type == client_type) || (data.client_type == 0) ) {
						// UrlType判定
						if ( data.url_type == url_type ) {
							// 時間判定
							if ( !time_check || GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at) ) {
								return data;
							}
						}
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// リストデータの生成.
	/// </summary>
	public static List<WebViewUrlData> MakeList(int division_id, int[] region_group_array, int url_type, bool time_check = true)
	{
		// Android
		int client_type = 2;
		
		// Uses the same filters as GetUrlFromUrlType but collects every match in AllData order; no
		// match gives an empty list, not null.
		List<WebViewUrlData> retDst = new List<WebViewUrlData>();
		foreach( WebViewUrlData data in WebViewUrlDataManager.AllData ) {
			// Division判定（数値配列クラス対応は未定）
			if ( (data.division_id == division_id) || (data.division_id == 0) ) {
				// RegionGroup判定
				if ( data.IsOkRegionGroup(region_group_array) ) {
					// Client判定
					if ( (data.client_type == client_type) || (data.client_type == 0) ) {
						// UrlType判定
						if ( data.url_type == url_type ) {
							// 時間判定
							if ( !time_check || GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at) ) {
								retDst.Add(data);
							}
						}
					}
				}
			}
		}
		return retDst;
	}

	// ローカルから読み込み
	public override void LocalSetup ()
	{
		bool isSuccessLoad = false;		
		// ローカルデータ（セーブデータから読み込む）
		bool bExistZip = true;
		// Null or empty CSV text in save data skips loading entirely, which leaves the current
		// rows and IsReady as they were.
		if(SaveDataManager.Data.m_WebViewUrls==null){
			bExistZip = false;
		}
		else if(SaveDataManager.Data.m_WebViewUrls.Length==0){
			bExistZip =false;
		}
		if(bExistZip){
			isSuccessLoad = this.localDataSetupCsv(SaveDataManager.Data.m_WebViewUrls);
		}

		return;
	}	
	
	protected bool localDataSetupCsv( string text)
	{
		bool ret = false;
		//ローカルmerge
		try
		{
			string tempText = text;
			if (this.Setup(tempText, 0))
			{
				ret = true;
			}
		}
		catch (Exception ex)
		{
			// Setup failures are rethrown with the manager name attached, so IsReady below is not
			// updated on that path.
			throw new Exception(ManagerBase<WebViewUrlDataManager, WebViewUrlData>.managerName + " setup data fail.", ex);
		}

		this.IsReady = ret;

		return ret;
	}
}
