//---- Lib ----
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Cache;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Ionic.Zlib;
//---- UnityEngine ----
using UnityEngine;
//==================================================================================
// define 文リスト 
//==================================================================================

//==================================================================================
// class 宣言
//==================================================================================

//**********************************************************************************
// 
//**********************************************************************************

public class NetworkManager : MonoBehaviour
{
	//==============================================================================
	// 変数(readonly)
	//==============================================================================
	
	//==============================================================================
	// 変数(static)
	//==============================================================================
	// コールバック用デリゲート
	public delegate bool Callback(object idnt, bool success, string html, 
									bool is_timeout, Network.StatusCode error_code);

	static string							PATH_ROOT_SSL				= A.c.aaq(19468);
	private static string					mConnectUrlRoot				= string.Empty;
	private static string					mConnectUrlRoot_Native		= string.Empty;
	private static string					mConnectUrlRoot_MediaPlayer	= string.Empty;
	
	private static IEnumerable<X509Certificate2>	mCertificateCACollection = null;
	/// <summary>
	/// singleton インスタンス
	/// </summary>
	private static NetworkManager mInstance = null;
	static public NetworkManager Instance
	{
		get
		{
			return GetInstance();
		}
	}
	
	//==============================================================================
	// 変数(SerializeField)
	//==============================================================================
	
	//==============================================================================
	// 変数(public)
	//==============================================================================
	
	/// <summary>
	/// デバッグ用ネットワークエラー強制.
	/// </summary>
	public bool eDebugForceErrorNetwork	= false;
	/// <summary>
	/// デバッグ用サーバエラー強制.
	/// </summary>
	public bool eDebugForceErrorServer	= false;
	/// <summary>
	/// デバッグ用 強制エラー対象 IDNT 要素名 (空文字で全て親対象).
	/// </summary>
	public string eDebugForceErrorLimitIdnt	= string.Empty;
	
	//==============================================================================
	// 変数(private)
	//==============================================================================
	
	/// <summary>
	/// デバイスID.
	/// </summary>
	public string					mOriginalDeviceID	{ get; private set; }
	/// <summary>
	/// ユーザID.
	/// </summary>
	public string					mUserID				{ get; private set; }
	/// <summary>
	/// ユーザ認証クッキー存在フラグ.
	/// </summary>
	public bool						mUserIDFlag			{ get; private set; }
	/// <summary>
	/// クッキー.
	/// </summary>
	public System.TimeSpan			mCookie				{ get; private set; }
	/// <summary>
	/// ネットアクセス使用本数.
	/// </summary>
	private int						mNetworkAccessCnt;
	/// <summary>
	/// パスルート.
	/// </summary>
	public string					PathRoot						{ get; private set; }
	/// <summary>
	/// 操作ルートパス.
	/// </summary>
	public string					ActionRootPath					{ get; private set; }
	/// <summary>
	/// 操作サブパス.
	/// </summary>
	public string					ActionSubPath					{ get; private set; }
	/// <summary>
	/// バイナリアップロードパス.
	/// </summary>
	public string					BinaryUploadPath				{ get; private set; }
	/// <summary>
	/// 接続URL.
	/// </summary>
	public string					ConnectUrl						{ get; private set; }
	/// <summary>
	/// Konnect サーバURL.
	/// </summary>
	public string					KonnectServerUrl				{ get; private set; }
	
	//==============================================================================
	// 関数(static)
	//==============================================================================

	//------------------------------------------------------------------------------
	// GetInstance()
	//------------------------------------------------------------------------------
	/// <summary>
	/// インスタンスを取得する.
	/// </summary>
	/// <returns>
	/// インスタンス
	/// </returns>
	public static NetworkManager GetInstance()
	{
		// The first call builds the manager by instantiating a prefab loaded from Resources. Unity
		// runs Awake on an active object during Instantiate, and Awake stores the new component in
		// mInstance, so the return below can see it in the same call. If the prefab has no
		// NetworkManager component, mInstance stays null and null is returned.
		if (mInstance == null)
		{
			// If the resource is missing, Resources.Load returns null, and Instantiate then throws
			// before anything is stored.
			UnityEngine.Object prefab = Resources.Load(A.c.aaq(18051));
			UnityEngine.Object.Instantiate(prefab);
		}
		return mInstance;
	}
	
	//==============================================================================
	// 関数(MonoBehaviour)
	//==============================================================================

	//------------------------------------------------------------------------------
	// OnApplicationQuit ()
	//------------------------------------------------------------------------------
	/// <summary>
	/// アプリケーションが終了するときに呼び出される.
	/// </summary>
	public void OnApplicationQuit()
	{
		if (NetworkManager.mInstance != null)
		{
			// This destroys only the NetworkManager component, not its GameObject. OnDestroy then
			// clears mInstance.
			Destroy(NetworkManager.mInstance);
			
			return;
		}
	}

	//------------------------------------------------------------------------------
	// Awake ()
	//------------------------------------------------------------------------------
	/// <summary>
	/// 初期化.
	/// </summary>
	/// @attention override 前の Awake 呼出しは必ず最初に行う事
	public void Awake()
	{
		// A second copy, for example from a second GetInstance call or a scene that holds the
		// prefab, destroys its own GameObject. The first instance keeps serving requests.
		if (NetworkManager.mInstance != null)
		{
			Destroy(gameObject);
			
			return;
		}
		// The manager survives scene loads, so the device ID, user ID and protocol paths set here
		// persist for the whole run.
		DontDestroyOnLoad(gameObject);
		NetworkManager.mInstance = this;
		CommonObject.Instance.Attach(gameObject);
		
		// Server 証明書チェック
		ServicePointManager.ServerCertificateValidationCallback = RemoteCertificateValidationCallback;
		
		//------------------------------
		// デフォルト値設定
		//------------------------------
		// Device ID
		MakeOriginalDeviceID();
		// Network
		mNetworkAccessCnt = 0;
		// ユーザ
		CleanUserID();
		// Cookie
		CleanCookie();
		// プロトコル情報
		PathRoot = A.bj.bwg();
		// These are defaults only. SetProtocolInfo overwrites all of them later, except
		// KonnectServerUrl when an empty value is passed.
		ActionRootPath = A.bj.bwh();
		ActionSubPath = A.bj.bwi();
		BinaryUploadPath = A.bj.bwj();
		ConnectUrl = A.bj.bwk();
		KonnectServerUrl = KonnectDefine.KONNECT_SERVER;
	}
	
	//------------------------------------------------------------------------------
	// OnDestroy ()
	//------------------------------------------------------------------------------
	/// <summary>
	/// 無効にするかまたは破壊するときに呼ぶ.
	/// </summary>
	/// @attention override 後の OnDestroy 呼出しは必ず最後に行う事
	public void OnDestroy()
	{
		// The identity check keeps a destroyed duplicate from clearing the reference held by the
		// live instance.
		if (NetworkManager.mInstance == this)
		{
			NetworkManager.mInstance = null;
		}
	}

	//------------------------------------------------------------------------------
	// Start ()
	//------------------------------------------------------------------------------
	/// <summary>
	/// フレーム更新が開始される前に初期化する.
	/// </summary>
	public void Start()
	{
	}

	//------------------------------------------------------------------------------
	// Update ()
	//------------------------------------------------------------------------------
	/// <summary>
	/// フレームの更新を行う.
	/// </summary>
	public void Update()
	{
	}
	
	//==============================================================================
	// コールバック
	//==============================================================================
	
	//==============================================================================
	// 関数(private/protected)
	//==============================================================================
	//------------------------------------------------------------------------------
	//  ()
	//------------------------------------------------------------------------------
	/// <summary>
	/// サーバ証明書チェック： Delegate
	/// </summary>
	/// <param name="id">
	/// a <see cref="System.Object"/>
	/// </param>
	/// <param name="cert">
	/// a <see cref="X509Certificate"/>
	/// </param>
	/// <param name="chain">
	/// a <see cref="X509Chain"/>
	/// </param>
	/// <param name="err">
	/// a <see cref="SslPolicyErrors"/>
	/// </param>
	/// <returns>
	/// a <see cref="System.Boolean"/>
	/// </returns>
	private static bool RemoteCertificateValidationCallback(System.Object id, X509Certificate cert, X509Chain chain, SslPolicyErrors err)
	{
		// A certificate is accepted only when the platform's checks report no policy error at all.
		// A name mismatch, an untrusted chain or a missing certificate each makes the request fail
		// with a WebException.
		return (err == SslPolicyErrors.None);
	}

	/// <summary>
	/// 自己認証局署名で署名されたサーバー証明書かどうかを判定する
	/// </summary>
	/// <param name="cert">サーバー証明書</param>
	/// <returns>判定結果 true:自己署名 / false:認証局による署名</returns>
	private static bool CheckSelfSignature(X509Certificate2 cert)
	{
		return cert.Issuer == cert.Subject;
	}
	
	/// <summary>
	/// デバッグ用。証明書チェーンのデータを走査する
	/// </summary>
	/// <param name="chain">証明書チェーン</param>
	private static void DEBUG_ShowChain(X509Chain chain)
	{
		int i = 0;
		while (i < chain.ChainElements.Count) {
			X509ChainElement e = chain.ChainElements[i];
			++i;
		}
		int j = 0;
		while (j < chain.ChainStatus.Length) {
			X509ChainStatusFlags f = chain.ChainStatus[j].Status;
			++j;
		}
		int k = 0;
		while (k < chain.ChainPolicy.ExtraStore.Count) {
			X509Certificate2 cert = chain.ChainPolicy.ExtraStore[k];
			++k;
		}
	}
	
	//------------------------------------------------------------------------------
	// Request()
	//------------------------------------------------------------------------------
	/// <summary>
	/// リクエスト.
	/// </summary>
	/// <param name="idnt">
	/// リクエスト識別子
	/// </param>
	/// <param name="callback">
	/// 完了コールバック
	/// </param>
	/// <param name="url">
	/// URL文字列
	/// </param>
	/// <param name="send_data">
	/// POST送信データ
	/// </param>
	/// <param name="mime_type">
	/// MIMEタイプ
	/// </param>
	/// <param name="use_uriescape">
	/// URLをEscapeするかどうか
	/// </param>
	/// <returns>
	/// コルーチン
	/// </returns>
	public Coroutine Request(object idnt, Callback callback, string url, byte[] send_data = null, string mime_type = null, bool use_uriescape = true, bool enable_status_code = false)
	{
		// The arguments are copied into a ReqInst, including a clone of send_data. The returned
		// Coroutine can be yielded on by the caller to wait for the callback to have run.
		return StartCoroutine(Request_Co(new ReqInst(idnt, callback, url, send_data, mime_type, use_uriescape, enable_status_code)));
	}
	private IEnumerator Request_Co(ReqInst inst)
	{
		//------------------------------
		// 事前判定 (不可ならコールバックに中断を問い合わせる)
		//------------------------------
		if (!A.bj.bwn())
		{
			// The callback's return value decides what happens. True ends the coroutine here, and
			// no network access is counted. False, or a null callback, lets the request go ahead
			// anyway.
			if (inst.callback != null && inst.callback(inst.idnt, false, inst.output, false, inst.error_code))
			{
				yield break;
			}
		}
		//------------------------------
		// 操作データ作成
		//------------------------------
		if (mNetworkAccessCnt > 0) {
			// Only one request may be in flight at a time. The counter is raised here and lowered
			// on each exit path below, so a second Request before the first finishes throws.
			throw new System.Exception(A.c.aaq(22999));
		}
		mNetworkAccessCnt++;
		//------------------------------
		// ネット障害ダイアログ無効
		//------------------------------
		DialogManager dialog = DialogManager.mInstance;
		// The dialog manager is told a network access is running. Every exit path after this point
		// must call SubNetworkAccess to balance the count.
		dialog.AddNetworkAccess();
		// URL Escape
		try {
		// Uri.EscapeUriString leaves reserved characters such as '?', '&' and '=' alone, so an
		// existing query string survives. The query values appended later are escaped separately
		// with EscapeQueryValue.
		inst.url = inst.use_uriescape ? Uri.EscapeUriString(inst.url) : inst.url;
		
		if (inst.send_data != null)
		{
			string encKeyStrBase64 = string.Empty;
			//-------------------------------
			// Hybrid
			//-------------------------------
			{
				// A new random 16-byte secret is made for each request. Only its RSA-encrypted
				// form leaves the device, in the URL, while the body is encrypted with a key
				// derived from it.
				byte[] aesKey = new byte[0x10] ;
				using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider()) {
					rng.GetBytes(aesKey);
				}
				
				//-------------------------------
				// AES 送信情報
				//-------------------------------
				var commonKeyStr = A.c.aaq(23058) ;
				byte[] commonKey,commonIV;
				// The call fills commonKey and commonIV from the fixed string and the random
				// bytes, with 256 and 128 passed as the sizes. These match the key and block sizes
				// EncryptAes sets.
				A.af.apm(commonKeyStr, aesKey, 256, out commonKey, 128, out commonIV);
				
				// AES 送信処理
				byte[] encrypt1 = this.EncryptAes(inst.send_data, commonKey, commonIV);
				// RSA 送信情報 (送信時には公開鍵を使うので分ける)
				byte[] encrypt2 = this.EncryptRsa(aesKey);
				//-------------------------------
				// 暗号化文字列作成
				//-------------------------------
				encKeyStrBase64 = System.Convert.ToBase64String(encrypt2);
				//-------------------------------
				// リクエスト
				//-------------------------------
				inst.send_data = encrypt1;
			}
			//-------------------------------
			inst.url += A.c.aaq(23123) + EscapeQueryValue(encKeyStrBase64);

			// The user ID is added to the query only for POST requests, and only once SaveUserID
			// has stored a non-empty value.
			if (HasUserID) {
				inst.url += A.c.aaq(23134) + EscapeQueryValue(mUserID);
			}
		}
		} catch (Exception) {
			// If setup fails, the access counter and the dialog count are undone before
			// rethrowing. Otherwise every later Request would hit the one-at-a-time check.
			mNetworkAccessCnt--;
			if (dialog.IsNetworkAccess) {
				dialog.SubNetworkAccess();
			}
			throw;
		}
		
		// The coroutine waits one frame between building the request data and opening the
		// connection.
		yield return 0;
		
		//------------------------------
		// POST 実行
		//------------------------------
		HttpWebRequest req = null;
		IAsyncResult asr = null;
		bool timeout = false;
		
		try {
			// The debug switch forces a failure for all requests when the limit string is empty.
			// Otherwise it does so only when the limit equals the class name of idnt. The thrown
			// exception is recorded by the outer catch as CLIENT_NETWORK_ERROR_REQUEST.
			if (eDebugForceErrorNetwork && (string.IsNullOrEmpty(eDebugForceErrorLimitIdnt) || eDebugForceErrorLimitIdnt.Equals(inst.idnt.GetType().Name))) {
				throw new System.Exception(A.c.aaq(23159));
			}
			req = (HttpWebRequest)HttpWebRequest.Create (inst.url);
			inst.req = req;
			req.UserAgent = A.bj.bvb ;
			// ReadWriteTimeout limits each stream read or write. The wall-clock limits checked in
			// the wait loops below are separate from it.
			req.ReadWriteTimeout = A.bj.bwl ();
			// キャッシュ禁止
			req.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
			// ヘッダーに Connection: Close を付加しないように
			req.KeepAlive = true;
			//--------------------------------
			// Gzip 参照・クエリ送信
			//--------------------------------
			req.Headers.Add(A.c.aaq(23194), A.c.aaq(18170));
			//------------------------------
			// 取得に Basic 認証が必要なら
			//------------------------------
			//Set auth
			if (A.bj.btm != string.Empty) {
				req.PreAuthenticate = true;
				NetworkCredential networkCredential = new NetworkCredential(A.c.aaq(23225), A.c.aaq(23234));
				// Credentials are attached only when that setting differs from string.Empty.
				// PreAuthenticate sends them with the first request instead of waiting for a
				// challenge.
				req.Credentials = networkCredential;
			}
			//------------------------------
			// デバイスID書き込み
			//------------------------------
			req.Headers.Add(A.c.aaq(23251), mOriginalDeviceID);
			

			// A null body means GET. In that case no request stream is opened, asr stays null, and
			// the send wait below is skipped.
			if (inst.send_data == null)
			{
				//------------------------------
				// GET 実行
				//------------------------------
				req.Method = A.c.aaq(23264);
			}
			else
			{
				//------------------------------
				// POST 実行
				//------------------------------
				req.Method = A.c.aaq(23271);
				// The header always uses this fixed content type. The mime_type passed to Request
				// is overwritten here.
				inst.mime_type = A.c.aaq(23280);
				req.ContentType = inst.mime_type;
				// ContentLength has to equal the number of bytes OnRequest writes. A mismatch
				// makes HttpWebRequest raise an error while writing or sending.
				req.ContentLength = inst.send_data.Length;
				// リクエストストリーム取得
				inst.completed = false;
				// These flags are reset before the async call because OnRequest may run on another
				// thread right away and clear requesting. completed is set back to true in
				// OnRequest's finally.
				inst.requesting = true;
				inst.aborted = false;
				try {
					// Each kind of start-up failure maps to its own status code. After any of
					// them, asr stays null, so the wait loop is skipped and the response step is
					// not started.
					asr = req.BeginGetRequestStream (OnRequest, inst);
				} catch (ProtocolViolationException pve) {
					inst.End(pve.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_SEND_BEGIN_PVE);
				} catch (NotSupportedException nse) {
					inst.End(nse.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_SEND_BEGIN_NSE);
				} catch (WebException we) {
					inst.End(we.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_SEND_BEGIN_WE);
				} catch (ObjectDisposedException ode) {
					inst.End(ode.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_SEND_BEGIN_ODE);
				} catch (InvalidOperationException ioe) {
					inst.End(ioe.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_SEND_BEGIN_IOE);
				}
			}
		} catch (Exception e) {
			inst.End(e.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_REQUEST);
		}
		
		if (inst.opt_error_html == null && asr != null) {
			// For example, if the limit is 10000 ms, the send wait gives up about ten seconds
			// after this line. Each frame compares DateTime.Now against the deadline.
			DateTime sendTimelimit = DateTime.Now.AddMilliseconds(A.bj.bwm());
			while (inst.requesting) {
				// Requests made with enable_status_code set never time out here and wait until the
				// callback fires. Past the deadline, Abort is called on every frame until
				// OnRequest clears requesting.
				if (!inst.enable_status_code && sendTimelimit <= DateTime.Now) {
					timeout = true;
					inst.aborted = true;
					req.Abort();
				}
				yield return 0;
			}
			// Closing the wait handle frees its OS handle right away. The loop that follows waits
			// for OnRequest's finally block, which runs after the stream write.
			asr.AsyncWaitHandle.Close ();
			asr = null ;
	
			// requesting turns false at the start of the callback, but completed turns true only
			// at its end. Waiting on completed makes sure any error from the write is recorded
			// before it is checked below.
			while (!inst.completed) {
				yield return 0;
			}
		}
		
		//------------------------------
		// POST 結果
		//------------------------------
		if (inst.opt_error_html == null) {
			try {
				inst.completed = false;
				inst.requesting = true;
				inst.aborted = false;
				// The response step runs for both GET and POST, unless the send step already
				// recorded an error.
				asr = req.BeginGetResponse (OnResponse, inst);
			} catch (ProtocolViolationException pve) {
				inst.End(pve.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_RECEIVE_BEGIN_PE);
			} catch (WebException we) {
				inst.End(we.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_RECEIVE_BEGIN_WE);
			} catch (InvalidOperationException ioe) {
				inst.End(ioe.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_RECEIVE_BEGIN_IOE);
			} catch (Exception e) {
				inst.End(e.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_RECEIVE_BEGIN);
			}
		}
		if (inst.opt_error_html == null && asr != null) {
			// A new deadline starts here, so a POST can wait up to twice the limit in total: once
			// for the send and once for the response.
			DateTime receiveTimelimit = DateTime.Now.AddMilliseconds(A.bj.bwm());
			while (inst.requesting) {
				if (!inst.enable_status_code && receiveTimelimit <= DateTime.Now) {
					timeout = true;
					inst.aborted = true;
					req.Abort();
				}
				yield return 0;
			}
			asr.AsyncWaitHandle.Close ();
			asr = null ;

			while (!inst.completed) {
				yield return 0;
			}
		}
		
		//------------------------------
		// ルーチン終了
		//------------------------------
		var success = (inst.opt_error_html == null);
		// Abort runs even after success, to release the request object and its connection before
		// the callback is made.
		if (req != null) {
			req.Abort();
		}
		// The counter is lowered before the callback is made, so the callback may start the next
		// Request.
		mNetworkAccessCnt--;
		// ネット障害ダイアログ有効
		if (dialog.IsNetworkAccess) {
			dialog.SubNetworkAccess();
		}
		// The outcome is chosen from the callback's result. A callback returning true means it was
		// handled. Success with no callback shows nothing. Everything else shows the error dialog,
		// including a callback that returns false after a successful request.
		if (inst.callback != null && inst.callback(inst.idnt, success, inst.output, timeout, inst.error_code)) {
			//----------------------------------------------------------
			// Callback にて処理済み
			//----------------------------------------------------------
		} else if (success && inst.callback == null) {
			//----------------------------------------------------------
			// Callback 無しで成功
			//----------------------------------------------------------
		} else {
			//------------------------------
			// エラーダイアログ表示
			//------------------------------
			var str_use_idnt = StringUtility.Format (TextDataManager.Change (A.c.aaq (2019)), new System.Object[]{ 1 });
			dialog.CallAppliDialogBase (str_use_idnt, BaseDialog.ButtonType.Ok, null);
		}
	}

	// リクエスト・ストリーム取得コールバック
	private void OnRequest(IAsyncResult asr)
	{
		// OnRequest runs on a thread-pool thread, not the Unity main thread. It may only set
		// fields on inst, which the coroutine polls each frame.
		ReqInst inst = (ReqInst)asr.AsyncState;
		// This is cleared first so the coroutine's polling loop stops calling Abort as soon as the
		// callback has arrived.
		inst.requesting	= false;
		
		HttpWebRequest req = null;
		// An abort set by the timeout check is recorded as CLIENT_UNKNOWN_ERROR. The coroutine's
		// own timeout flag tells the caller it was a timeout.
		if (inst.aborted) {
			inst.completed = true;
			inst.End(A.c.aaq(18110), Network.StatusCode.CLIENT_UNKNOWN_ERROR);
			return;
		}
		try {
			req = inst.req;
			
			// EndGetRequestStream can itself throw, for example a WebException after Abort. That
			// lands in the outer catch with the generic send-end code.
			using (Stream stream = req.EndGetRequestStream (asr)) {
				// 書き込み開始
				try {
					// Write failures get specific codes from the inner catches. The using block
					// still disposes the stream, and disposing sends the body.
					stream.Write (inst.send_data, 0, inst.send_data.Length);
				} catch (ArgumentNullException ane) {
					inst.End(ane.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_SEND_END_ANE);
				} catch (ArgumentOutOfRangeException aore) {
					inst.End(aore.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_SEND_END_AORE);
				} catch (IOException ie) {
					inst.End(ie.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_SEND_END_IE);
				} catch (NotSupportedException nse) {
					inst.End(nse.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_SEND_END_NSE);
				} catch (ObjectDisposedException ode) {
					inst.End(ode.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_SEND_END);
				} catch (ArgumentException ae) {
					inst.End(ae.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_SEND_END_AE);
				}
			}
		} catch (Exception e) {
			inst.End(e.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_SEND_END);
		} finally {
			// completed is set in finally, so the coroutine's wait on completed ends on every
			// path, including exceptions.
			inst.completed = true;
		}
	}

	// 操作値取得コールバック
	private void OnResponse(IAsyncResult asr)
	{
		// OnResponse follows the same rules as OnRequest. It runs on a pool thread, clears
		// requesting first, and sets completed in finally.
		ReqInst inst = (ReqInst)asr.AsyncState;
		inst.requesting	= false;
		
		HttpWebRequest req = null;
		if (inst.aborted) {
			inst.completed = true;
			inst.End(A.c.aaq(18110), Network.StatusCode.CLIENT_UNKNOWN_ERROR);
			return;
		}
		try {
			req = inst.req;
			
			using (HttpWebResponse res = (HttpWebResponse)req.EndGetResponse(asr)) {
				// サーバ側のエラー
				if (res.StatusCode != HttpStatusCode.OK) {
					// Any status other than 200 is recorded with the enum name, for example
					// "NotFound", as the error text. The body is not read.
					inst.End(res.StatusCode.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_CODE);
					return;
				}
				
				using (Stream stream = res.GetResponseStream ()) {
					// The compressed branch is taken only when the response header equals the same
					// string this request sent as its header value at setup. Any other value,
					// including a missing header, is read as plain UTF-8.
					if (res.GetResponseHeader (A.c.aaq(18137)) != A.c.aaq(18170)) {
						using (StreamReader sr = new StreamReader (stream, Encoding.UTF8)) {
							try {
								inst.output = sr.ReadToEnd ();
							} catch (OutOfMemoryException ome) {
								inst.End(ome.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_RECEIVE_END_OME);
							} catch (IOException ioe) {
								inst.End(ioe.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_RECEIVE_END_IOE);
							}
						}
 						// Returning inside the using blocks still disposes the reader, stream and
 						// response, and still runs the finally that sets completed.
 						return;
					}
					using (var gs = new GZipStream(stream, CompressionMode.Decompress)) {
						using (StreamReader sr = new StreamReader (gs, Encoding.UTF8)) {
							try {
								inst.output = sr.ReadToEnd ();
							} catch (OutOfMemoryException ome) {
								inst.End(ome.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_RECEIVE_END_OME);
							} catch (IOException ioe) {
								inst.End(ioe.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_RECEIVE_END_IOE);
							}
						}
					}
				}
			}
		} catch (ProtocolViolationException pve) {
			// EndGetResponse throws WebException for most HTTP error statuses. Those failures land
			// here as RECEIVE_END_WE, not in the status check above.
			inst.End(pve.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_RECEIVE_END_PE);
		} catch (WebException web_e) {
			inst.End(web_e.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_RECEIVE_END_WE);
		} catch (InvalidOperationException ioe) {
			inst.End(ioe.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_RECEIVE_END_IE);
		} catch (Exception e) {
			inst.End(e.ToString (), Network.StatusCode.CLIENT_NETWORK_ERROR_RECEIVE_END);
		} finally {
			inst.completed = true;
		}
	}
	
	//==============================================================================
	// 関数(public)
	//==============================================================================
	//------------------------------------------------------------------------------
	// MakeOriginalDeviceID()
	//------------------------------------------------------------------------------
	/// <summary>
	/// デバイスID生成.
	/// </summary>
	public void MakeOriginalDeviceID()
	{
		// The ID is fetched again on each call. It is not saved between app runs by this class.
		mOriginalDeviceID = UUIDUtility.Get();
	}
	
	//------------------------------------------------------------------------------
	// HasUserID
	//------------------------------------------------------------------------------
	/// <summary>
	/// ユーザIDを取得済かどうか (true:有 / false:無)
	/// </summary>
	public bool HasUserID
	{
		get
		{
			// Both null and empty count as having no user ID.
			return !string.IsNullOrEmpty (mUserID);
		}
	}
	
	//------------------------------------------------------------------------------
	// SaveUserID()
	//------------------------------------------------------------------------------
	/// <summary>
	/// ユーザID情報保存.
	/// </summary>
	/// <param name="userid">
	/// ユーザID
	/// </param>
	public void SaveUserID(string userid)
	{
		mUserID = userid;
	}
	
	//------------------------------------------------------------------------------
	// CleanUserID()
	//------------------------------------------------------------------------------
	/// <summary>
	/// ユーザID情報クリア.
	/// </summary>
	public void CleanUserID()
	{
		mUserID = string.Empty;
	}
	
	//------------------------------------------------------------------------------
	// SaveCookie()
	//------------------------------------------------------------------------------
	/// <summary>
	/// クッキー情報保存.
	/// </summary>
	/// <param name="span">
	/// クッキー時間
	/// </param>
	public void SaveCookie(System.TimeSpan span)
	{
		// Saving a cookie span sets the flag. Only CleanCookie clears it, by resetting the span to
		// zero and the flag to false.
		mUserIDFlag = true;
		mCookie = span;
	}
	
	//------------------------------------------------------------------------------
	// CleanCookie()
	//------------------------------------------------------------------------------
	/// <summary>
	/// クッキー情報クリア.
	/// </summary>
	public void CleanCookie()
	{
		mUserIDFlag = false;
		mCookie = new System.TimeSpan();
	}
	
	//------------------------------------------------------------------------------
	// EscapeQueryValue()
	//------------------------------------------------------------------------------
	/// <summary>
	/// クエリ値をエスケープする。
	/// </summary>
	/// <returns>
	/// エスケープした値
	/// </returns>
	/// <param name="str">
	/// エスケープ対象の値
	/// </param>
	private string EscapeQueryValue (string str)
	{
		// These five strings are passed by EscapeDataString unchanged. The loop below
		// percent-encodes them by hand.
		string[] escapse = {
				A.c.aaq(18179),
				A.c.aaq(18182),
				A.c.aaq(18185),
				A.c.aaq(18188),
				A.c.aaq(18191)	};
		// Uri.EscapeDataString escapes everything outside the unreserved set, including '+', '/'
		// and '=' in a Base64 value.
		var sb = new StringBuilder (Uri.EscapeDataString(str));
		for (int i=0;i<escapse.Length; i++) {
			// Only the first character of each entry is escaped. Uri.HexEscape gives '%' followed
			// by two uppercase hex digits, for example 'A' becomes "%41".
			sb.Replace (escapse [i], Uri.HexEscape(escapse [i][0]));
		}
		
		return sb.ToString ();
	}

	/// <summary>
	/// AESによる暗号化を行う
	/// </summary>
	/// <param name="data">暗号化する平文データ</param>
	/// <param name="aesKey">AES鍵KEY</param>
	/// <param name="aesIv">AES鍵IV</param>
	/// <returns></returns>
	private byte[] EncryptAes(byte[] data, byte[] aesKey, byte[] aesIv)
	{
		byte[] buffer = null;
		using (RijndaelManaged aes = new RijndaelManaged())
		{
			// These settings make Rijndael act as AES-256 in CBC mode with PKCS7 padding. The key
			// must be 32 bytes and the IV 16 bytes, or the property setters throw.
			aes.BlockSize = 128;
			aes.KeySize = 256;
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			aes.Key = aesKey;
			aes.IV = aesIv;
			
			// gzip で圧縮
			buffer = Gzip.Compress(data);
			
			// The data is compressed before it is encrypted, since encrypted bytes do not
			// compress.
			using (ICryptoTransform encryptor = aes.CreateEncryptor())
			{
				using (MemoryStream mem_encryptedData = new MemoryStream())
				{
					// ストリームをインスタンス化
					using (CryptoStream cs = new CryptoStream(mem_encryptedData, encryptor, CryptoStreamMode.Write))
					{
						cs.Write(buffer, 0, buffer.Length);
						// FlushFinalBlock writes the padded last block. For example, 32 compressed
						// bytes become 48 encrypted bytes, because PKCS7 adds a full block when
						// the length is already a multiple of 16, while 40 bytes become 48.
						cs.FlushFinalBlock();
					}
					// 暗号化されたデータを取得
					buffer = mem_encryptedData.ToArray();
				}
			}
		}
		return buffer;
	}

	/// <summary>
	/// RSAによる暗号化を行う
	/// </summary>
	/// <param name="data">暗号化する平文データ</param>
	/// <returns></returns>
	private byte[] EncryptRsa(byte[] data)
	{
		byte[] buffer = null;
		// リモートホストの公開鍵
		byte[] module =
		{
			0x00, // RSA_PUBLIC_KEY_MODULUS_PLACEHOLDER
		};
		// The exponent bytes are big-endian 65537.
		byte[] exponent = { 0x01, 0x00, 0x01 };
			
		// The 2048 given here is replaced by the size of whatever modulus ImportParameters loads.
		// The output is as long as the modulus, for example 256 bytes, which is 344 Base64
		// characters, for a 2048-bit key.
		using (RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider(2048))
		{
			try
			{
				//　公開鍵をRSACryptoProviderに渡す
				RSAParameters rsaParameters = new RSAParameters();
				// A non-null ServerPublicKey always wins over the inline modulus.
				rsaParameters.Modulus = ServerPublicKey ?? module;
				rsaParameters.Exponent = exponent;
				rsaProvider.ImportParameters(rsaParameters);

				// RSA暗号化
				buffer = rsaProvider.Encrypt(data, false);
			}
			catch(Exception)
			{
				// 失敗時は null を返す
			}
			finally
			{
				// The key is not kept in the key container, and Clear releases the provider's
				// resources, even when encryption fails.
				rsaProvider.PersistKeyInCsp = false;
				rsaProvider.Clear();
			}
		}
		// The result is null whenever any step above threw. Request_Co then fails while making the
		// Base64 string.
		return buffer;
	}
	
	//-----------------------------------------------------------
	// プロトコル情報設定
	//-----------------------------------------------------------
	/// <summary>
	/// サーバ接続に必要な情報を設定する
	/// </summary>
	/// <param name="pathRoot">TCP-IPソケット通信のパスルート</param>
	/// <param name="actionRootPath">Web・SSL通信の操作ルートパス</param>
	/// <param name="actionSubPath">Web・SSL通信の操作サブパス</param>
	/// <param name="binaryUploadPath">バイナリアップロードのパス</param>
	/// <param name="connectUrl">Web・SSL通信の接続URL</param>
	/// <param name="konnectServer">Konnect サーバURL (空なら変更しない)</param>
	public void SetProtocolInfo(string pathRoot, string actionRootPath, string actionSubPath, string binaryUploadPath, string connectUrl, string konnectServer)
	{
		// All five paths are replaced without checks. A null or empty value here is used as-is by
		// later readers.
		PathRoot = pathRoot;
		ActionRootPath = actionRootPath;
		ActionSubPath = actionSubPath;
		BinaryUploadPath = binaryUploadPath;
		ConnectUrl = connectUrl;
		// An empty or null server URL keeps the current value, which starts as
		// KonnectDefine.KONNECT_SERVER from Awake.
		if (!string.IsNullOrEmpty (konnectServer))
		{
			KonnectServerUrl = konnectServer;
		}
	}

	/// <summary>
	/// The server's RSA public key modulus (big-endian, 2048 bits; the exponent is 65537). When set
	/// it is used in place of the placeholder in EncryptRsa; the host sets it with the key of the
	/// server it points SetProtocolInfo at.
	/// </summary>
	public static byte[] ServerPublicKey { get; set; }

	/// <summary>
	/// API の URL ルート (PathRoot) 以外のアセット置き場 URL.
	/// </summary>
	public static string HOST_URL
	{
		get
		{
			// Reading HOST_URL goes through Instance, so it can create the manager from its prefab
			// if none exists yet.
			return Instance.ActionRootPath;
		}
	}

	//------------------------------------------------------------------------------
	// セッションID
	//------------------------------------------------------------------------------
	/// <summary>
	/// ログインで得たセッションID. 以後の送信データに載る (NetworkMessage.GetCheckData).
	/// </summary>
	private string mSessionId = string.Empty;

	/// <summary>
	/// The value is stored as given. It is not checked, and it is not cleared by CleanUserID or
	/// CleanCookie.
	/// </summary>
	public void SetSessionId(string sessionId)
	{
		mSessionId = sessionId;
	}

	public string getCurrentSessionID()
	{
		return mSessionId;
	}

	/// <summary>
	/// WebView 用のソルト: セッションIDから作るユーザハッシュ (MakeUserHash と同じ文字置換).
	/// </summary>
	public string GetRefWordsalt()
	{
		// An empty string is returned until user data and a session ID both exist.
		if (GameStateManager.mUserData == null || GameStateManager.mUserData.mValue == null || string.IsNullOrEmpty(mSessionId))
		{
			return string.Empty;
		}
		string base64 = System.Convert.ToBase64String(A.af.app(GameStateManager.mUserData.mValue.user_id, mSessionId));
		// The Base64 result is made safe for URLs. For example "ab+/c=" becomes "ab_-c.".
		return base64.Replace('=', '.').Replace('/', '-').Replace('+', '_');
	}

	//------------------------------------------------------------------------------
	// サーバ時刻差
	//------------------------------------------------------------------------------
	/// <summary>
	/// サーバ時刻との差. IsReceived はサーバ時刻を受け取り済みかどうか, Clear() で破棄.
	/// </summary>
	public class DiffServerTime
	{
		/// <summary>
		/// Set and Clear always change both values together, so mDiff counts only while IsReceived
		/// is true.
		/// </summary>
		public bool IsReceived { get; private set; }
		public System.TimeSpan mDiff { get; private set; }

		public void Set(System.TimeSpan diff)
		{
			mDiff = diff;
			IsReceived = true;
		}

		public void Clear()
		{
			mDiff = System.TimeSpan.Zero;
			IsReceived = false;
		}
	}
	/// <summary>
	/// The time offset is static and readonly, so it is shared by all instances and outlives a
	/// destroyed manager.
	/// </summary>
	public static readonly DiffServerTime mDiffServerTime = new DiffServerTime();

	public void SetDiffServerTime(System.TimeSpan diff)
	{
		mDiffServerTime.Set(diff);
	}

	//------------------------------------------------------------------------------
	// 再送
	//------------------------------------------------------------------------------
	/// <summary>
	/// 再送処理中かどうか. このクラスは要求を自動で再送しないので, ClearRetryProcess までの状態だけを持つ.
	/// </summary>
	public bool IsRetry { get; private set; }

	/// <summary>
	/// This only resets the flag. IsRetry has a private setter and is not set to true anywhere in
	/// this class.
	/// </summary>
	public void ClearRetryProcess()
	{
		IsRetry = false;
	}
	
	//------------------------------------------------------------------------------
	//  MakeUserHash()
	//------------------------------------------------------------------------------
	/// <summary>
	/// ハッシュを生成する
	/// </summary>
	/// <returns>
	/// ハッシュ
	/// </returns>
	public string MakeUserHash()
	{
		// The hash is built only when user data and a stored user ID both exist. In every other
		// case it is an empty string.
		if(GameStateManager.mUserData != null)
		{
			if(GameStateManager.mUserData.mValue != null)
			{
				if(!string.IsNullOrEmpty(this.mUserID))
				{
					// ユーザIDをハッシュ化
					byte[] data = A.af.app(GameStateManager.mUserData.mValue.user_id, mUserID);
					// Base64文字列に変換する
					string base64 = System.Convert.ToBase64String(data);
					//
					// 置き換え
					base64 = base64.Replace('=', '.');	// Base64用文字を、記号が使われている所に置き換える
					// The character mapping here must stay the same as the one in GetRefWordsalt,
					// since both produce the same form of hash string.
					base64 = base64.Replace('/', '-');
					base64 = base64.Replace('+', '_');
					return base64;
				}
			}
		}
		return string.Empty;
	}




	/// <summary>
	/// リクエストインスタンス
	/// </summary>
	private class ReqInst
	{
		/// <summary>
		/// 識別子
		/// </summary>
		public object			idnt;
		/// <summary>
		/// コールバック関数
		/// </summary>
		public Callback			callback;
		/// <summary>
		/// URL文字列
		/// </summary>
		public string			url;
		/// <summary>
		/// 送信データ (POST時のみ)
		/// </summary>
		public byte[]			send_data;
		/// <summary>
		/// MIMEタイプ
		/// </summary>
		public string			mime_type;
		/// <summary>
		/// URLEscape有効
		/// </summary>
		public bool				use_uriescape = true;
		/// <summary>
		/// ステータスコード設定フラグ
		/// </summary>
		public bool				enable_status_code;
		/// <summary>
		/// 通信中フラグ
		/// </summary>
		public bool				requesting;
		/// <summary>
		/// アボート
		/// </summary>
		public bool				aborted;
		/// <summary>
		/// HttpWebRequest
		/// </summary>
		public HttpWebRequest	req;
		/// <summary>
		/// エラー応答
		/// </summary>
		public volatile string	opt_error_html = null;
		/// <summary>
		/// URL先結果
		/// </summary>
		public volatile string	output;
		/// <summary>
		/// 通信完了フラグ
		/// </summary>
		public volatile bool	completed = true;
		/// <summary>
		/// エラーコード
		/// </summary>
		public volatile Network.StatusCode		error_code = Network.StatusCode.NON;
		
		/// <summary>
		/// ReqInst carries all state for one request between the coroutine on the main thread and
		/// the async callbacks on pool threads. The fields the callbacks write are volatile so the
		/// coroutine's polling sees their changes.
		/// </summary>
		public ReqInst(object idnt, Callback callback, string url, byte[] send_data=null, string mime_type=null, bool use_uriescape=true, bool enable_status_code=false)
		{
			this.idnt = idnt;
			this.callback = callback;
			this.url = url;
			if (send_data != null) {
				// The caller's array is cloned, so changes the caller makes to it after Request
				// returns do not alter the body that is sent.
				this.send_data = (byte[])send_data.Clone ();
			}
			this.mime_type = mime_type;
			this.use_uriescape = use_uriescape;
			this.enable_status_code = enable_status_code;
			// completed keeps its default of true. A GET, which never starts the send step,
			// therefore has no completion to wait for.
			requesting		= false;
			aborted			= false;
		}
		
		//----------------------------------------------------------
		// @brief 通信エラー記録
		// @param (mess) 診断メッセージ
		// @param (code) エラーコード
		//----------------------------------------------------------
		public void End(string mess, Network.StatusCode code)
		{
			// A non-null opt_error_html marks the request as failed. A later End call overwrites
			// both the message and the code, so the last recorded error wins.
			opt_error_html = mess;
			error_code = code;
		}
	}
}
