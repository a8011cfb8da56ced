/*
 * Keeps the game's downloaded asset bundles in step with the server's bundle list and loads them
 * back from local storage. CheckAssetBundles fills the bundle array and starts DownloadData, which
 * handles one entry per call: it deletes, skips or downloads it. It compares the version parsed
 * from the file name with the saved version. DownloadFile starts a WWW request, and
 * DownloadCoroutine checks the response and writes it to disk, either in one call or in 32 KiB
 * chunks. LateUpdate watches progress in the meantime and fails the download when it stalls. A
 * single instance holds the current bundle, the active request and the callbacks, so only one
 * download or bundle load is tracked at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using UnityEngine;

public class AssetBundleLoader : MonoBehaviour
{
    //Const---------------------------------------------------------------
    private static readonly string PREFAB_NAME = "Common/AssetBundleLoader/AssetBundleLoader";

    /// <summary>
    /// The folder constants below are joined in this order by GetURL to build the download
    /// directory.
    /// </summary>
    private static readonly string RES_FOLDER = "resources/";
    private static readonly string AST_FOLDER = "ast/";
    private static readonly string NORMAL_FOLDER = "normal/";
    private static readonly string HIGH_FOLDER = "high/";
    private static readonly string COMMON_FOLDER = "common/";
    private static readonly string PLATFORM_URL = "android/";

    /// <summary>
    /// Remote files carry EXTENSION_URL, while the local copy of the same bundle is stored with
    /// EXTENSION_SAVE.
    /// </summary>
    public static readonly string EXTENSION_URL = ".unity3d";
    public static readonly string EXTENSION_SAVE = ".ast";

    //---------------------------------------------------------------------
    public static readonly int FILE_FORBIDDEN_ERROR_CODE = 403;

    //Define---------------------------------------------------------------
    public delegate void DownloadCallback(DownloadResult _result);
    public delegate void SetupCallback(DownloadResult _result);

    public enum DownloadResult
    {
        [Label("SUCCESS")]
        SUCCESS = 0,
        [Label("FAIL_NETWORK")]
        FAIL_NETWORK = 1,
        [Label("FAIL_WRITE")]
        FAIL_WRITE = 2,
    }

    //---------------------------------------------------------------------
    public bool mIsDownload
    {
        get { return m_isDownload; }
    }

    public int Index
    {
        get { return m_index; }
        set { m_index = value; }
    }

    public int DownloadNum
    {
        get { return m_downloadNum; }
        set { m_downloadNum = value; }
    }

    /// <summary>
    /// A save version equal to ASSET_BUNDLE_DELETE_ID makes DownloadData delete the local file.
    /// ASSET_BUNDLE_VERSION_ERROR is returned by GetVersionId when no version number can be parsed
    /// from the file name.
    /// </summary>
    private static int m_splitSaveSizeInGame;

    private static int ASSET_BUNDLE_DELETE_ID = -1;              //Listから削除で送られてくるversion
    private static int ASSET_BUNDLE_VERSION_ERROR = -2;          //Listからversionが取得できなかった場合

    public bool mIsDownloadSound
    {
        get { return m_isDownloadSound; }
        set { m_isDownloadSound = value; }
    }

    public bool mIsDownloadLoadingBg
    {
        get { return m_isDownloadLoadingBg; }
        set { m_isDownloadLoadingBg = value; }
    }

    //Variable-------------------------------------------------------------
    private static AssetBundleLoader m_instance = null;                              //本体

    /// <summary>
    /// The one active request; LateUpdate, DownloadCoroutine and Abort all read or dispose it, and
    /// null means no request is running.
    /// </summary>
    private WWW m_www;

    /// <summary>
    /// Non-null only while fileWrite is saving a download in chunks; CheckAssetBundles and
    /// DownloadCoroutine treat it as a busy marker, and GetSavedPercent reports progress only while
    /// it is set.
    /// </summary>
    private byte[] m_bytes;
    private bool m_splitSaveError;
    private float m_saveProgress;
    private DownloadCallback m_dcallback;
    private SetupCallback m_scallback;

    private DownloadResult m_result;
    private int m_index;
    private AssetBundleData[] m_bundleData = null;

    private bool m_isDownload = false;
    private int m_downloadNum;
    private float m_progress;                   //ダウンロード割合
    private float m_progressOld;                //前回ダウンロード割合
    private float m_waitTime;                   //待ち時間
    /// <summary>
    /// Idle limit for LateUpdate's stall countdown; DownloadFile replaces it for every download.
    /// </summary>
    private float WAIT_LIMIT = 30.0f;           //処理が始まらなかった場合に諦める時間
    private float m_dlPercent;                  //ダウンロード終了までの割合
    private string m_currentBundleName;
    private AssetBundle m_currentBundle = null;

    private bool m_suspendFlag = false;
    private Stopwatch m_stopWatchLoad = new Stopwatch();
    private bool m_isDownloadSound = false;
    private bool m_isDownloadLoadingBg = false;
    /// <summary>
    /// Set by DownloadData only for bundles whose language folder is not the common one.
    /// DownloadCoroutine uses it once and then clears it, so each download gets at most one
    /// fallback attempt.
    /// </summary>
    private string m_commonRetryDlUrl = null;      //ダウンロードしようとしたファイルの言語連動ファイルが無い場合もあるので共通フォルダのアセルトバンドルも一回備考に入れる。nullなら指定して無い。

    /// <summary>
    /// When non-null, DownloadData goes through these file names in order instead of walking the
    /// whole bundle array.
    /// </summary>
    private string[] m_downloadList;            //コンポーネント名
    private int m_downloadListNo;               //コンポーネントのインデックス

    //AssetBundle非同期ロード変数-------------------------------------------------------------
    private AssetBundleCreateRequest m_asyncCreateRequest;
    private AssetBundleRequest m_asyncRequest;

    /// <summary>
    /// Resources.Load then Instantiate makes Unity run Awake on the new object, and Awake assigns
    /// m_instance, so the value returned here is the freshly created instance.
    /// </summary>
    static public AssetBundleLoader mInstance
    {
        get
        {
            if (m_instance == null)
            {
                UnityEngine.Object prefab = Resources.Load(PREFAB_NAME);
                GameObject.Instantiate(prefab);
            }

            return m_instance;
        }
    }

    static public AssetBundleLoader Clone()
    {
        // The copy's Awake runs the same singleton check as any other instance.
        return Instantiate(AssetBundleLoader.mInstance);
    }

    public void Awake()
    {
        // The first instance registers itself and is handed to CommonObject. Any later instance
        // destroys its own game object, so one registered instance exists at a time.
        if (m_instance == null)
        {
            m_instance = this;
            CommonObject.Instance.Attach((GameObject)gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void OnDestroy()
    {
        // Only the registered instance releases the shared request and bundle, so destroying a
        // duplicate leaves the live instance's state untouched.
        if (m_instance == this)
        {
            if (m_www != null)
            {
                m_www.Dispose();
                m_www = null;
            }

            UnLoadCurrentAssetBundle();

            m_instance = null;
        }
    }

    /// <summary>
    /// Stall watchdog for the current download. The countdown restarts from WAIT_LIMIT whenever
    /// progress changes or the request finishes. It drops by Time.deltaTime on frames with no
    /// change, and at zero the request is disposed and FAIL_NETWORK is reported.
    /// </summary>
    public void LateUpdate()
    {
        if (m_isDownload)
        {
            if (m_www != null || m_bytes != null)
            {
                if (m_www != null)
				{
					// ダウンロード進捗率を取得
                    m_progress = m_www.progress;

                    // A finished request that has an error counts as zero progress.
                    if (m_www.isDone && string.IsNullOrEmpty(m_www.error) == false)
                    {
                        m_progress = 0.0f;
                    }
                }
                else if (m_bytes != null)
                {
                    // While a chunked write is pending and no request exists, the countdown is
                    // held at the limit so the write cannot time out.
                    m_waitTime = WAIT_LIMIT;
                }

                if (m_progress != m_progressOld || (m_www != null && m_www.isDone == true))
                {
                    //１％でもダウンロードが進んだら待ち時間を維持する
                    //ただし終了した場合はその限りではない
                    m_waitTime = WAIT_LIMIT;
                }
                else
                {
                    m_waitTime -= Time.deltaTime;
                    if (m_waitTime <= 0.0f)
                    {
                        m_www.Dispose();
                        m_www = null;
                        m_isDownload = false;
                        if (m_dcallback != null)
                        {
                            // The callback is cleared before it is called, so it runs only once.
                            // If DownloadCoroutine later sees a null request, it finds no callback
                            // to call a second time.
                            DownloadCallback callback = m_dcallback;
                            m_dcallback = null;
                            m_result = DownloadResult.FAIL_NETWORK;
                            callback(m_result);
                        }
                    }
                }

                m_progressOld = m_progress;
            }
        }
    }

    static public readonly string TUTORIAL_ASSET_BUNDLE_OPENING_DEMO_1 = "opening_demo1";
    static public readonly string TUTORIAL_ASSET_BUNDLE_OPENING_DEMO_2 = "opening_demo2";

    /// <summary>
    /// Builds the remote directory, not the file name. The order is HOST_URL, then
    /// "resources/ast/android/", then the bundle's language folder with a slash, or "common/" when
    /// force_common is set, then "high/" or "normal/" from GetResolutionPattern. DownloadData
    /// appends the file name and EXTENSION_URL. A null bundle gives null.
    /// </summary>
    public string GetURL(DataBase.Language _language, AssetBundleData _asset_data, bool force_common = false)
    {
        if (_asset_data != null)
        {
            string comp_folder;
            if (force_common == false)
            {
                comp_folder = _asset_data.GetLanguageFolderName(_language) + "/";
            }
            else
            {
                comp_folder = COMMON_FOLDER;
            }

            return StringUtility.Format("{0}{1}{2}{3}{4}{5}", NetworkManager.HOST_URL, RES_FOLDER, AST_FOLDER, PLATFORM_URL, comp_folder, GetResolutionPattern());
        }

        return null;
    }

    public UnityEngine.AssetBundle LoadAssetBundleFromLocal(string _filename)
    {
        // The loaded bundle is reused only when a bundle is held and its recorded name equals the
        // requested one. Any other name unloads the current bundle first.
        bool use_loaded = false;

        if (string.IsNullOrEmpty(m_currentBundleName) == false && m_currentBundle != null)
        {
            use_loaded = (m_currentBundleName == _filename);
        }

        // A missing file returns null before anything is unloaded, so the bundle already held
        // stays loaded.
        if (IsExistFile(_filename) == false)
        {
            return null;
        }

        if (use_loaded == false)
        {           
            UnLoadCurrentAssetBundle();

            string path = PathUtil.GetSaveDirectoryPath();
            path = path + _filename + EXTENSION_SAVE;

            m_stopWatchLoad.Reset();
            m_stopWatchLoad.Start();
            // The file is read synchronously from the save directory, and the stopwatch times only
            // this load.
            m_currentBundle = AssetBundle.LoadFromFile(path);
            m_currentBundleName = _filename;
            m_stopWatchLoad.Stop();
        }

        return m_currentBundle;
    }

    /// <summary>
    /// Static entry point that does nothing until an instance exists.
    /// </summary>
    public static void UnLoadCurrentAssetBundle()
    {
        if (m_instance != null)
        {
            m_instance.UnLoadAssetBundle();
        }
    }

    public void UnLoadAssetBundle()
    {
        m_currentBundleName = null;

        if (m_currentBundle != null)
        {
            // Unload(false) releases the bundle but leaves assets already loaded from it alive.
            m_currentBundle.Unload(false);
            Destroy(m_currentBundle);
        }

        m_currentBundle = null;

		// Clearing both requests makes the IsLoad/IsDone queries and GetObjectFromLoadAssetAsync
		// report nothing loaded after an unload.
		m_asyncCreateRequest = null;
        m_asyncRequest = null;
	}

	/// <summary>
	/// Looks up the saved name plus EXTENSION_SAVE, the same path the load methods read.
	/// </summary>
	public bool IsExistFile(string _filename)
    {
        string path = PathUtil.GetSaveDirectoryPath();
        path = path + _filename + EXTENSION_SAVE;

        return System.IO.File.Exists(path);
    }
    
	/// <summary>
	/// Unlike IsExistFile, no extension is appended here, so callers pass the full saved name;
	/// DownloadData adds EXTENSION_SAVE itself.
	/// </summary>
	public void DeleteFile(string _filename)
    {
        string path = PathUtil.GetSaveDirectoryPath();
		path += _filename;
		System.IO.File.Delete(path);
	}
    
	/// <summary>
	/// Starts a download, resets the stall countdown and write-error flag, and hands the save name
	/// to DownloadCoroutine. The callback replaces any earlier one and is reported through
	/// m_dcallback.
	/// </summary>
	public void DownloadFile(string _download_url, string _save_name, DownloadCallback _callback)
    {
        debugLog( "DownloadFile: " + _download_url );
        m_dcallback = _callback;
        // The limit is recomputed on each call from A.bj.bwl() divided by 1000.
        WAIT_LIMIT = (A.bj.bwl() / 1000f);  //強制アプデじゃない時は待ち時間を開放して電波が悪くてもダウンロードできるように
        m_waitTime = WAIT_LIMIT;
        m_www = new WWW( Uri.EscapeUriString(_download_url) );
        m_isDownload = true;
        m_splitSaveError = false;
        StartCoroutine(DownloadCoroutine(_save_name));
    }

    /// <summary>
    /// Does nothing when no request exists. It clears the download flag only together with the
    /// request.
    /// </summary>
    public void Abort()
    {
        if (m_www != null)
        {
            m_www.Dispose();
            m_www = null;
            m_isDownload = false;
        }
    }

    /// <summary>
    /// Ignored when there is nothing left to fetch, so the flag is only set mid-sequence.
    /// DownloadData checks it before starting each bundle.
    /// </summary>
    public void Suspend()
    {
        if (m_bundleData.Length == 0)
        {
            return;
        }

        if (m_index >= m_bundleData.Length)
        {
            return;
        }

        m_suspendFlag = true;
    }

    /// <summary>
    /// ダウンロードを再開
    /// ダウンロードしてないなら次のやつをダウンロードする
    /// </summary>
    public void Resume()
    {
        if (m_bundleData.Length == 0)
        {
            return;
        }

        if (m_index >= m_bundleData.Length)
        {
            return;
        }

        m_suspendFlag = false;

        // Only a null request starts the next bundle. A download still in flight keeps running and
        // finishes through its callback.
        if (m_www == null)
        { 
            //次のダウンロード
            DownloadData();
        }
    }

    public bool IsSuspend()
    {
        return m_suspendFlag;
    }

    /// <summary>
    /// ダウンロードコルーチン
    /// </summary>
    /// <param name="_save_name"></param>
    private IEnumerator DownloadCoroutine(string _save_name)
    {
        // Starts as FAIL_NETWORK, so every early exit reports a network failure unless the write
        // step sets another result.
        DownloadResult result = DownloadResult.FAIL_NETWORK;

        yield return m_www;

        m_isDownload = false;

        // A pending chunked write or an earlier write error means this pass has nothing to report.
        if (m_bytes != null || m_splitSaveError)
        {
            yield break;
        }

        if (m_www == null)
        {
            m_result = result;
            if (m_dcallback != null)
            {
                m_dcallback(m_result);
            }

            yield break;
        }

        if (m_www.error != null)
        {
            // On 403 with a fallback URL, the same save name is downloaded from the common folder
            // and the fallback is then cleared. Without a fallback, or on any other error,
            // FAIL_NETWORK is reported.
            if (getResponseCode(m_www) == FILE_FORBIDDEN_ERROR_CODE)
            {
                // もう一度言語共通フォルダのアセットバンドルを試みる
                m_www.Dispose();
                m_www = null;

                if (m_commonRetryDlUrl != null)
                {
                    DownloadFile(m_commonRetryDlUrl, _save_name, m_dcallback);
                    m_commonRetryDlUrl = null;
                }
                else
                {
                    m_result = result;
                    if (m_dcallback != null)
                    {
                        m_dcallback(m_result);
                    }
                }
            }
            else
            {
                // その他のエラー
                m_www.Dispose();
                m_www = null;

                m_result = result;
                if (m_dcallback != null)
                {
                    m_dcallback(m_result);
                }
            }

            yield break;
        }
        else if (m_www.isDone)
        {
            string text = m_www.text;           //Unity4だとnullじゃなくても_not_an_assetだったりしてたので確認

            // A response that is empty or does not contain the "UnityFS" marker is treated like a
            // missing file: it gets the same single common-folder retry, otherwise FAIL_NETWORK.
            if (string.IsNullOrEmpty(text) == true || text.Contains("UnityFS") == false)
            {
                //ダウンロードがnullだった場合
                if (m_www != null)
                {
                    m_www.Dispose();
                    m_www = null;
                }

                if (m_commonRetryDlUrl != null)
                {
                    DownloadFile(m_commonRetryDlUrl, _save_name, m_dcallback);
                    m_commonRetryDlUrl = null;
                }
                else
                {
                    m_result = result;
                    if (m_dcallback != null)
                    {
                        m_dcallback(m_result);
                    }
                }

                yield break;
            }

            // データを取得完了
            string path = PathUtil.GetSaveDirectoryPath();

            // The save directory is created on first use so the write below cannot fail for a
            // missing folder.
            if (Directory.Exists(path) == false)
            {
                Directory.CreateDirectory(path);
            }

            result = DownloadResult.SUCCESS;

            path = path + _save_name;

            m_splitSaveError = false;

            // In this mode the bytes move to m_bytes and the request is released before the
            // chunked write. The coroutine then waits until fileWrite clears m_bytes, which
            // fileWrite does on every path.
            if (AsyncAssetBundleDownload.mInstance.IsIntroductionGame())
            {
                m_bytes = m_www.bytes;
                m_www.Dispose();
                m_www = null;
                yield return StartCoroutine(fileWrite(path));

                yield return new WaitUntil(()=>
                {
                    return m_bytes == null;
                });

                if (m_splitSaveError == true)
                {
                    result = DownloadResult.FAIL_WRITE;
                }

                yield return m_bytes;
            }
            else
            {
                try
                {
                    // The whole download is written in one call here, and any exception becomes
                    // FAIL_WRITE.
                    File.WriteAllBytes(path, m_www.bytes);
                }
                catch (Exception)
                {
                    result = DownloadResult.FAIL_WRITE;
                }

                if (m_splitSaveError == true)
                {
                    result = DownloadResult.FAIL_WRITE;
                }
            }
        }
        else
        {
            // A request with no error that is not done ends without a callback.
            yield break;
        }

        // ダウンロード終了
        if (m_www != null)
        {
            m_www.Dispose();
            m_www = null;
        }

        debugLog(_save_name + "ダウンロード終了 " );
        m_result = result;

        if (m_dcallback != null)
        {
            m_dcallback(m_result);
        }
    }
	
    /// <summary>
    /// Returns 0 when headers or the STATUS entry are missing, so only a parsed 403 matches
    /// FILE_FORBIDDEN_ERROR_CODE.
    /// </summary>
    private int getResponseCode(WWW response)
    {
        int result = 0;
        if (response.responseHeaders == null)
        {
            return result;
        }

        if (!response.responseHeaders.ContainsKey("STATUS"))
        {
            return result;
        }

        result = parseStatusCode(response.responseHeaders["STATUS"]);

        return result;
    }

    /// <summary>
    /// Splits the status line on spaces and parses the second part. "HTTP/1.1 403 Forbidden" gives
    /// 403. A line with fewer than three parts, such as "HTTP/1.1 403", gives 0, and a part that
    /// does not parse also gives 0.
    /// </summary>
    private int parseStatusCode(string status)
    {
        int result = 0;
        string[] tmp;
        tmp = status.Split(' ');

        if (tmp.Length < 3)
        {
            return result;
        }

        if (!int.TryParse(tmp[1], out result))
        {
            return result;
        }

        return result;
    }
	
    /// <summary>
    /// Writes m_bytes to path in 32 KiB pieces, yielding a frame between pieces and updating
    /// m_saveProgress. For 100000 bytes the writes are 32768, 32768, 32768 and 1696, and progress
    /// after the first piece is 0.32768.
    /// </summary>
    private IEnumerator fileWrite(string path)
    {
        m_splitSaveError = false;

        // Missing bytes or path are flagged as a write error. m_bytes is already null in that
        // case, so the waiting coroutine still continues.
        if (m_bytes == null || string.IsNullOrEmpty(path))
        {
            m_splitSaveError = true;
            yield break;
        }

        yield return m_bytes;

        int parseSize = 0;
        int writtenSize = 0;
        int writeSize = m_bytes.Length;

        // ストリームオープン
        FileStream wfile = null;
        try
        {
            // If creating the file throws, wfile stays null, the loop is skipped and m_bytes is
            // still cleared at the end.
            wfile = File.Create(path);
        }
        catch (Exception)
        {
            m_splitSaveError = true;
        }
        yield return m_bytes;

        if (wfile != null)
        {
            while (writeSize > 0)
            {
                parseSize = 32 * 1024;              //32k分保存

                try
                {
                    int nowParseSize = 0;
                    if (writeSize >= parseSize)
                    {
                        nowParseSize = parseSize;
                    }
                    else
                    {
                        nowParseSize = writeSize;
                    }

                    wfile.Write(m_bytes, writtenSize, nowParseSize);

                    //バイトを減らす
                    writtenSize += nowParseSize;
                    writeSize -= nowParseSize;
                }
                catch (Exception)
                {
                    // A failed write stops the loop, but the stream is still closed below.
                    m_splitSaveError = true;
                    break;
                }

                m_saveProgress = 0.0f;
                if (writtenSize >= m_bytes.Length)
                {
                    m_saveProgress = 1.0f;
                }
                else if (writtenSize > 0)
                {
                    m_saveProgress = (float)writtenSize / (float)m_bytes.Length;
                }

                yield return m_bytes;
            }

            wfile.Close();
            wfile.Dispose();
            yield return m_bytes;
            wfile = null;
        }

        // Clearing the bytes is what DownloadCoroutine's WaitUntil waits for, and it ends the
        // "write in progress" state.
        m_bytes = null;
    }
    
    private string GetResolutionPattern()
    {
        string result = NORMAL_FOLDER;
        // A resolution setting of 0 selects "high/", and any other value selects "normal/".
        if (SaveDataManager.Data.m_Resolution == 0)
        {
            result = HIGH_FOLDER;
        }
        else
        {
            result = NORMAL_FOLDER;
        }

        return result;
    }

    //---------------------------------------------------------------------
    public void CheckAssetBundles(SetupCallback _callback, bool is_start = true, string[] _list = null)
    {
        if (m_isDownload)
        {
            return;
        }

        if (m_bytes != null)
        {
            return;
        }

        m_scallback = _callback;
        m_downloadList = _list;

        if (is_start)
        {
            m_index = 0;
            m_downloadListNo = 0;
            m_bundleData = AssetBundleDataManager.AllDataToArray;
            // The held bundle is released so a bundle being replaced on disk is not still loaded.
            UnLoadAssetBundle();
        }

        if (m_bundleData != null)
        {
            m_downloadNum = m_bundleData.Length;
            DownloadData();
        }
        else
        {
            if (m_scallback != null)
            {
                m_result = DownloadResult.FAIL_NETWORK;
                m_scallback(m_result);
            }
        }
    }

    /// <summary>
    /// Download callback used by DownloadData. On success it stores the version parsed from the
    /// file name and saves it, then advances the list position or the array index. It does not
    /// start the next bundle; within this class that happens through Resume or a later DownloadData
    /// call. A failure goes to the setup callback.
    /// </summary>
    public void CallbackCheckAssetBundles(DownloadResult _result)
    {
        if (_result == DownloadResult.SUCCESS)
        {
            int version_id;
            version_id = GetVersionId(m_bundleData[m_index]);
            SaveDataManager.UpdateBundleVersion(m_bundleData[m_index].id, version_id);
            SaveDataManager.Save();

            if (m_downloadList != null)
            {
                m_downloadListNo++;
            }
            else
            {
                m_index++;
            }
        }
        else
        {
            if (m_scallback != null)
            {
                m_result = _result;
                m_scallback(m_result);
            }
        }
    }

    public string GetDownloadFileName(AssetBundleData data)
    {
        if (data != null)
        {
            return data.GetDownloadFileName(SaveDataManager.Data.m_LanguageID, force_common: false);
        }

        return null;
    }

    public int GetVersionId(AssetBundleData data)
    {
        // A delete marker in appli_version wins over the file name. Otherwise the number after the
        // last underscore of the language-specific name is used. "bundle_12" gives 12, while
        // "bundle_", "bundle" or a non-numeric suffix give ASSET_BUNDLE_VERSION_ERROR.
        int version = data.appli_version;

        if (version == ASSET_BUNDLE_DELETE_ID)
        {
            return ASSET_BUNDLE_DELETE_ID;
        }

        if (data != null)
        {
            string name = data.GetDownloadFileName(SaveDataManager.Data.m_LanguageID, force_common: false);

            if (name != null)
            {
                int index = name.LastIndexOf('_');

                if (index == -1)
                {
                    return ASSET_BUNDLE_VERSION_ERROR;
                }

                int version_pos = index + 1;
                if (name.Length <= version_pos)
                {
                    return ASSET_BUNDLE_VERSION_ERROR;
                }

                string version_string = name.Substring(index + 1);
                int version_num;
                if (int.TryParse(version_string, out version_num))
                {
                    return version_num;
                }
            }
        }

        return ASSET_BUNDLE_VERSION_ERROR;
    }

    /// <summary>
    /// Handles one bundle per call. A missing file is downloaded unless it is marked for deletion.
    /// An existing file is deleted when marked, downloaded again when its saved version differs, or
    /// downloaded again after a language change unless it is common-language. Skipped bundles
    /// advance and recurse, so each skip adds one nested call, and running past the end reports
    /// SUCCESS.
    /// </summary>
    public void DownloadData()
    {
        // アセットバンドルリストによるダウンロードデータの指定があった場合
        if (m_downloadList != null)
        {
            // 一回終わったらもう終わり
            m_index = m_bundleData.Length;

            // ダウンロードリストのほうに次のアセットバンドルがあるのか
            if (m_downloadListNo < m_downloadList.Length)
            {
                // 合致するアセットバンドルを探す
                for (int i = 0; i < m_bundleData.Length; i++)
                {
                    // If no bundle matches the list entry, m_index stays at the array length and
                    // the call reports SUCCESS.
                    if (m_downloadList[m_downloadListNo] == m_bundleData[i].file_name)
                    {
                        m_index = i;
                        break;
                    }
                }
            }
        }

        if (m_index < m_bundleData.Length)
        {
            AssetBundleData bundle_data = m_bundleData[m_index];

            if (bundle_data != null)
            {
                // A suspended walk stops before touching this bundle. Resume later calls
                // DownloadData again for the same index.
                if (m_suspendFlag)
                {
                    return;
                }

                string name = bundle_data.GetDownloadFileName(SaveDataManager.Data.m_LanguageID, force_common: false);
                int version_id = GetVersionId(bundle_data);
                bool is_download = false;

                int save_version_id = SaveDataManager.GetBundleVersion(bundle_data.id);
                if (!IsExistFile(bundle_data.file_name))
                {
                    // ファイル無ければダウンロード
                    is_download = (version_id != ASSET_BUNDLE_DELETE_ID);

                    debugLog("ファイルが無いため" + bundle_data.file_name + "をダウンロードします");
                }
                else if (version_id == ASSET_BUNDLE_DELETE_ID)
                {
                    // アセットバンドルの削除
                    debugLog("削除指定されているので" + bundle_data.file_name + "を削除します");
                    DeleteFile(bundle_data.file_name + EXTENSION_SAVE);

                    // 保存も消しておく（ここが通らないと再DLになってしまう
                    SaveDataManager.UpdateBundleVersion(m_bundleData[m_index].id, version_id);
                    SaveDataManager.Save();
                }
                else if (save_version_id != version_id)
                {
                    // A version that cannot be parsed never equals a valid saved version, so such
                    // bundles are downloaded again on every check.
                    if (version_id == ASSET_BUNDLE_VERSION_ERROR)
                    {
                        debugLog("バージョンが取得出来ませんが" + bundle_data.file_name + "をダウンロードしますsave:" + save_version_id + ", asset_bundles:" + version_id);
                    }
                    else
                    {
                        debugLog("バージョンが異なるため" + bundle_data.file_name + "をダウンロードしますsave:" + save_version_id + ", asset_bundles:" + version_id);
                    }

                    is_download = true;
                }
                else if (SaveDataManager.Data.m_ChangeLanguage)
                {
                    if(bundle_data.IsCommonLanguage() == false)
                    {
                        debugLog("言語変更が入ったので強制的に" + bundle_data.file_name + "をダウンロードします");
                        is_download = true;
                    }
                }

                if (is_download)
                {
                    StringBuilder url = new StringBuilder();
                    url.Append(GetURL(SaveDataManager.Data.m_LanguageID, bundle_data, force_common: false));
                    url.Append(name);
                    url.Append(EXTENSION_URL);

                    m_commonRetryDlUrl = null;
                    // A common-folder URL is prepared only for language-specific bundles. For
                    // common ones a failed download is reported directly.
                    if(bundle_data.GetLanguageFolderName(SaveDataManager.Data.m_LanguageID) + "/" != COMMON_FOLDER)
                    {
                        // 共通じゃないので、共通フォルダのURLも用意しておく
                        name = bundle_data.GetDownloadFileName(SaveDataManager.Data.m_LanguageID, force_common: true);

                        StringBuilder common_url = new StringBuilder();
                        common_url.Append(GetURL(SaveDataManager.Data.m_LanguageID, bundle_data, force_common: true));
                        common_url.Append(name);
                        common_url.Append(EXTENSION_URL);

                        m_commonRetryDlUrl = common_url.ToString();
                    }

                    // 特殊な場所の時ちゃんとできてるかビットをたてとくぜ
                    if (bundle_data.file_name == AssetBundleData.GetAssetFileName(AssetBundleData.ASSET_TYPE.SOUND))
                    {
                        m_isDownloadSound = true;
                    }
                    else if (bundle_data.file_name == AssetBundleData.GetAssetFileName(AssetBundleData.ASSET_TYPE.LOADING_BG))
                    {
                        m_isDownloadLoadingBg = true;
                    }
                    else if (bundle_data.file_name.StartsWith(AssetBundleData.GetAssetFileName(AssetBundleData.ASSET_TYPE.CAMPAIGN)))
                    {
                        SaveDataManager.Data.m_CampaignAssetUpdate = true;
                        SaveDataManager.Save();
                    }

                    DownloadFile(url.ToString(), bundle_data.file_name + EXTENSION_SAVE, CallbackCheckAssetBundles);
                }
                else
                {
                    if (m_downloadList != null)
                    {
                        m_downloadListNo++;
                    }
                    else
                    {
                        m_index++;
                    }
                    DownloadData();
                }
            }
            else
            {
            	//assetbundleData==null
                if (m_scallback != null)
                {
                    m_result = DownloadResult.FAIL_NETWORK;
                    m_scallback(m_result);
                }
            }
        }
        else
        {
            if (m_scallback != null)
            {
                m_result = DownloadResult.SUCCESS;
                m_scallback(m_result);
            }
        }
    }

    /// <summary>
    /// In list mode the percentage comes from the list position; for example entry 1 of 4 gives 25.
    /// Otherwise it comes from the array index; for example 3 of 8 gives 37. When there is nothing
    /// to count or the end is reached, the result is 100.
    /// </summary>
    public int GetDownloadPercent()
    {
        if(m_downloadList != null)
        {
            if(0 < m_downloadList.Length && m_downloadListNo < m_downloadList.Length)
            {
                return (int)((m_downloadListNo * 100.0f) / (float)m_downloadList.Length);
            }

            return 100;
        }

        if (0 < m_downloadNum && m_index < m_downloadNum)
        {
            m_dlPercent = (float)m_index / (float)m_downloadNum;
            if (m_dlPercent > 1.0f)
            {
                m_dlPercent = 1.0f;
            }
        }
        else
        {
            m_dlPercent = 1.0f;
        }

        return (int)(m_dlPercent * 100.0f);
    }

    /// <summary>
    /// 保存の進捗の取得
    /// </summary>
    /// <returns></returns>
    public int GetSavedPercent()
    {
        if (m_bytes != null)
        {
            return (int)(m_saveProgress * 100.0f);
        }
        else
        {
            return 100;
        }
    }

    /// <summary>
    /// Also true after a list-mode walk, because DownloadData sets m_index to the array length
    /// there.
    /// </summary>
    public bool IsAllAssetDl()
    {
        return m_index == m_bundleData.Length;
    }

    public void ResetDownloadPercent()
    {
        m_dlPercent = 0f;
    }

    public AssetBundle GetcurrentBundle()
    { 
        return m_currentBundle;
    }

    /// <summary>
    /// Starts an asynchronous load and records the name immediately, before the bundle exists. The
    /// reuse test runs only when m_currentBundleName is null or empty. Poll
    /// IsDoneLoadAssetBundleFromLocalAsync, then read GetcurrentBundle.
    /// </summary>
    public void LoadAssetBundleFromLocalAsync(string _filename)
    {
        bool use_loaded = false;

        if ( string.IsNullOrEmpty(m_currentBundleName) == true)
        {
            if (m_currentBundle != null || m_asyncCreateRequest != null)
            {
                use_loaded = m_currentBundleName == _filename;
            }
        }

        if (use_loaded == false)
        {
            UnLoadCurrentAssetBundle();

            string path = PathUtil.GetSaveDirectoryPath();
            path = path + _filename + EXTENSION_SAVE;

            // AssetBundle読み込み開始
            StartCoroutine(loadAssetBundleFromLocalAsync(path));

            m_currentBundleName = _filename;
        }
    }

    /// <summary>
    /// Receives the full path built by the caller. m_currentBundle is assigned only after the
    /// request reports done.
    /// </summary>
    private IEnumerator loadAssetBundleFromLocalAsync(string _filename)
    {
        m_stopWatchLoad.Reset();
        m_stopWatchLoad.Start();

        m_asyncCreateRequest = AssetBundle.LoadFromFileAsync(_filename);

        yield return new WaitUntil(() =>
        {
            return m_asyncCreateRequest != null;
        });

        yield return new WaitUntil(() =>
        {
            return m_asyncCreateRequest.isDone;
        });

        m_stopWatchLoad.Stop();

        m_currentBundle = m_asyncCreateRequest.assetBundle;
    }

    /// <summary>
    /// Yieldable form of the load above. Here the name is recorded only after the bundle has
    /// loaded, so callers can yield on it and then read GetcurrentBundle.
    /// </summary>
    public IEnumerator CoroutineLoadAssetBundleFromLocalAsync(string _filename)
    {
        bool use_loaded = false;

        if (string.IsNullOrEmpty(m_currentBundleName) == true)
        {
            if (m_currentBundle != null || m_asyncCreateRequest != null)
            {
                use_loaded = m_currentBundleName == _filename;
            }
        }

        if (use_loaded == false)
        {
            UnLoadCurrentAssetBundle();

            string path = PathUtil.GetSaveDirectoryPath();
            path = path + _filename + EXTENSION_SAVE;

            // AssetBundle読み込み開始
            m_stopWatchLoad.Reset();
            m_stopWatchLoad.Start();

            m_asyncCreateRequest = AssetBundle.LoadFromFileAsync(path);

            yield return new WaitUntil(() =>
            {
                return m_asyncCreateRequest != null;
            });

            yield return new WaitUntil(() =>
            {
                return m_asyncCreateRequest.isDone;
            });

            m_stopWatchLoad.Stop();

            m_currentBundle = m_asyncCreateRequest.assetBundle;

            m_currentBundleName = _filename;
        }
    }

    /// <summary>
    /// Returns the same value as IsDoneLoadAssetBundleFromLocalAsync: true only when a request
    /// exists and has finished, and false when none was started.
    /// </summary>
    public bool IsLoadAssetBundleFromLocalAsync()
    {
        if (m_asyncCreateRequest != null)
        {
            if (m_asyncCreateRequest.isDone == false)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return false;
        }
    }

    public bool IsDoneLoadAssetBundleFromLocalAsync()
    {
        if (m_asyncCreateRequest != null)
        {
            if (m_asyncCreateRequest.isDone)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Requires a loaded bundle; with none held, no request is made and the previous m_asyncRequest
    /// stays in place.
    /// </summary>
    public void LoadAssetAsync(string _filename)
    {
        if (m_currentBundle != null)
        {
            StartCoroutine(loadAssetAsync(_filename));
        }
    }

    private IEnumerator loadAssetAsync(string _filename)
    {
        if (m_currentBundle != null)
        {
            m_stopWatchLoad.Reset();
            m_stopWatchLoad.Start();

            m_asyncRequest = m_currentBundle.LoadAssetAsync(_filename);

            yield return new WaitUntil(() =>
            {
                return m_asyncRequest != null;
            });

            yield return new WaitUntil(() =>
            {
                return m_asyncRequest.isDone;
            });

            m_stopWatchLoad.Stop();
        }
    }

    /// <summary>
    /// Yieldable form of loadAssetAsync. Afterwards the asset can be read with
    /// GetObjectFromLoadAssetAsync.
    /// </summary>
    public IEnumerator CoroutineLoadAssetAsync(string _filename)
    {
        if (m_currentBundle != null)
        {
            m_stopWatchLoad.Reset();
            m_stopWatchLoad.Start();

            m_asyncRequest = m_currentBundle.LoadAssetAsync(_filename);

            yield return new WaitUntil(() =>
            {
                return m_asyncRequest != null;
            });

            yield return new WaitUntil(() =>
            {
                return m_asyncRequest.isDone;
            });

            m_stopWatchLoad.Stop();
        }
    }

    public bool IsLoadAssetAsync()
    {
        if (m_asyncRequest != null)
        {
            if (m_asyncRequest.isDone == false)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// True only when an asset request exists and has finished. An unload clears the request, so
    /// this returns false after it.
    /// </summary>
    public bool IsDoneLoadAssetAsync()
    {
        if (m_asyncRequest != null)
        {
            if (m_asyncRequest.isDone)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the asset of the latest request. It is null when no request exists, such as after an
    /// unload.
    /// </summary>
    public UnityEngine.Object GetObjectFromLoadAssetAsync()
    { 
        if (m_asyncRequest != null)
        { 
            return m_asyncRequest.asset;
        }

        return null;
    }

    private void debugLog(string text)
    {
    }
}
