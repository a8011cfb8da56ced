/*
 * Coordinates setup of the game's master-data managers as a persistent Unity singleton.
 * InitAllManager fetches every manager type listed in DataBase.DataDefine through its static
 * GetInstance, splits them into boot and non-boot lists, and spreads one ThreadData work item per
 * manager over eight worker slots per list. SetupAll then either sets the managers up straight
 * from files in the storage path, or first downloads zip packs one at a time through
 * StartDownloadFile (whose stalls Update detects), extracts them, stamps the server versions onto
 * the work items, and runs the boot slots before the non-boot slots as background jobs. Coroutines
 * on the main thread poll the slots' working flags each frame and turn the shared m_decodeCount
 * into progress-bar values, while any worker that fails clears the shared m_isSuccessSetup flag.
 * The public entry points throw while an earlier load, decode, save or setup is still flagged as
 * running, so callers must wait until Preparation returns false.
 */
using UnityEngine;
using System.Collections;
using System.Diagnostics;
using System.Collections.Generic;
using System.Threading;
using System;
using System.IO;
using MsgPack;
using Ionic.Zip;

public class GameTotalDataManager : MonoBehaviour
{
	/// <summary>
	/// Set only by the first Awake; because Unity runs Awake inside AddComponent, GetInstance can
	/// create the object and return this field in the same call.
	/// </summary>
	protected static GameTotalDataManager m_instance = null;

	//節約のためにアクティブの時だけ一定時間で処理
	private static float WAIT_LIMIT = 30.0f;

	/// <summary>
	/// Download lifecycle: StartDownloadFile moves INVALID to START and then to SUCCESS or FAIL,
	/// Update moves START to TIMEOUT, and the retry dialog puts TIMEOUT back to INVALID, which the
	/// download loops read as "start this file again".
	/// </summary>
	enum DL_STATE
	{
		INVALID,			//利用不可
		START,				//開始
		SUCCESS,			//成功
		FAIL,				//失敗
		TIMEOUT,			//遅延
	};

	enum SETUP_STATE
	{
		INVALID,			//利用不可
		SUCCESS,			//成功
	};

	/// <summary>
	/// Indexes into PROGRESS_TABLE; a phase's bar range runs from its own entry to a later one,
	/// e.g. boot setup in the threaded path spans DOWNLOAD to BOOT_MASTER_SETUP, 30 to 50.
	/// </summary>
	private enum ProgressState : int
	{
		START = 0,
		DOWNLOAD = 1,
		UNZIP = 2,
		BOOT_MASTER_SETUP = 3,
		NON_BOOT_MASTER_SETUP = 4,
		END = 5,
	}

	/// <summary>
	/// One manager's unit of work in a slot; id is the manager's position in DataDefine.AllManager,
	/// used to index IsStayDB, and enc_version stays -1 until a pack download stamps the server
	/// version on it.
	/// </summary>
	private class ThreadData
	{
		public DataBase.IManagerBase body;
		public bool isNeed;
		public long db_time;
		public int id = -1;
		public int enc_version = -1;

		public ThreadData()
		{
		}

		public ThreadData(DataBase.IManagerBase body_, bool isNeed_, int id_)
		{
			body = body_;
			isNeed = isNeed_;
			id = id_;
			enc_version = -1;
			db_time = 0;
		}

		public void SetEncVersion(int enc_version_)
		{
			enc_version = enc_version_;
		}
	};
	/// <summary>
	/// A worker slot, not a system thread: a job started for the slot raises working while it runs,
	/// and the main thread reads working and writes cancel to observe and stop it between items.
	/// </summary>
	private class Thread
	{
		public bool working = false;
		public bool cancel = false;
		public List<ThreadData> dataList = new List<ThreadData>();		// 処理すべきデータリスト
	};

	/// <summary>
	/// ResetThread builds this many slots, but the Decode and Setup launchers start slots 0 to 7 by
	/// hand and InitAllManager pins types to slots 0 to 6, so changing it means changing those too.
	/// </summary>
	int m_numThread = 8;
	/// <summary>
	/// Filled in DataDefine.AllManager order, so position i here is the manager for IsBootDB[i] and
	/// IsStayDB[i]; SetupAllProcess indexes it up to AllManager.Length on that basis.
	/// </summary>
	private List<DataBase.IManagerBase> m_totalList = new List<DataBase.IManagerBase>();

	private List<DataBase.IManagerBase> m_bootList = new List<DataBase.IManagerBase>();
	private List<Thread> m_bootListThreads = new List<Thread>();

	private List<DataBase.IManagerBase> m_notBootList = new List<DataBase.IManagerBase>();
	private List<Thread> m_notBootListThreads = new List<Thread>();

	private bool m_isLoading = false;
	private bool	m_isDecoding = false;
	private bool	m_isSaving = false;
	private bool	m_isSetuping = false;
	private bool	m_isReady = false;

	private bool	m_isDlAstMaster = false;

	#region 全体進行度計算

	private WWW		m_www = null;
	private float	m_progress = 0.0f;
	// プログレスバー割合テーブル Start / Download / UnZip / Boot / nonBoot / Exit
	private int[] PROGRESS_TABLE = { 0, 30, 40, 50, 100, 100 };

	// 直前のプログレス値を格納
	private float	m_progressOld = 0.0f;

	// ダウンロードプログレスバー更新するかどうかのフラグ
	private bool	m_is_download_progress_on = false;

	// 通信のタイムアウト時間（マスターバージョンから読み込み）
	private float	m_waitTime = 0.0f;

	// 読み込み個数
	private int		m_loadCount = 0;
	// zip解凍個数
	private int		m_zipDownLoadCount = 0;
	/// <summary>
	/// Number of packs in the current download run; Update divides the DOWNLOAD share of the bar by
	/// it to give each file its own slice.
	/// </summary>
	private int		m_zipDownLoadMaxCount = 0;

	// 解凍数
	private int		m_decodeCount = 0;

	// 初期化数
	private int m_readyCount = 0;

	// セットアップ数
	private int m_setupCount = 0;
	/// <summary>
	/// Cleared by any worker whose setup fails and never set back by a worker, so each setup run
	/// sets it to true before starting its jobs.
	/// </summary>
	private bool m_isSuccessSetup = false;
	private bool m_isSuccessLoad = false;

	/// <summary>
	/// Total for the phase currently being set up in the threaded pack path, read with
	/// getSetupCount through getSetupNum to show "done of total".
	/// </summary>
	private int m_setupNum = 0;


	//足マスタデータだけはblob後に
	private DataBase.IManagerBase m_pcFootBaller = null;



	//ルート化しているかどうか
	private bool		m_rootBreak;

	// ダウンロード状態
	private DL_STATE	m_dlState;

	// セットアップ状態
	private SETUP_STATE	m_setupState;

	// 保存先パス
	private string		m_storagePath;

	// プログレスバー更新開始フラグ
	private bool		m_isProgressUpdate;

	#endregion


	#region 外部環境

	/// <summary>
	/// Goes through GetInstance, so reading it can create the singleton GameObject.
	/// </summary>
	public static GameTotalDataManager mInstance
	{
		get
		{
			return GetInstance();
		}
	}

	//ロード中かどうか
	private bool mIsLoading
	{
		get
		{
			return m_isLoading;
		}
		set
		{
			m_isLoading = value;
		}
	}

	//解凍中かどうか
	private bool mIsDecoding
	{
		get
		{
			return m_isDecoding;
		}
		set
		{
			m_isDecoding = value;
		}
	}

	//セーブ中かどうか
	private bool mIsSaving
	{
		get
		{
			return m_isSaving;
		}
		set
		{
			m_isSaving = value;
		}
	}
	//セータップ呼び出し
	public int getSetupCount()
	{
		return m_setupCount;
	}
	public int getSetupNum()
	{
		return m_setupNum;
	}

	//ルート化してるかどうか
	public void setRootBreak( bool bRootBreak )
	{
		m_rootBreak = bRootBreak;
	}
	public bool getRootBreak()
	{
		return m_rootBreak;
	}

	//レディ中かどうか
	private bool mIsReady
	{
		get
		{
			return m_isReady;
		}
		set
		{
			m_isReady = value;
		}
	}

	public bool mIsDlAstMaster{ get{ return m_isDlAstMaster; } private set{ m_isDlAstMaster = value; } }

	//実体
	public static GameTotalDataManager GetInstance()
	{
		// Creating the GameObject and adding the component runs Awake, which stores the new
		// component in m_instance before this method returns it.
		if( m_instance == null )
		{
			GameObject go = new GameObject();
			go.AddComponent<GameTotalDataManager>();
			go.name = "GameTotalDataManager";
		}

		return m_instance;
	}


	/// <summary>
	/// Destroys only the component; once Unity processes that, OnDestroy disposes any download
	/// still in flight.
	/// </summary>
	public void OnApplicationQuit()
	{
		if (m_instance != null)
			Destroy(m_instance);
	}


	/**
	 * 利用可能になる前に呼ばれる
	 */
	public void Awake()
	{
		// A second instance destroys its own GameObject; its OnDestroy then runs but leaves
		// m_instance alone because it is not the registered instance.
		if (m_instance != null)
		{
			Destroy(gameObject);
			return;
		}

		DontDestroyOnLoad(gameObject);

		m_instance = this;

		// Attached under the common object after DontDestroyOnLoad, keeping the manager alive
		// across scene loads with the rest of the shared objects.
		CommonObject.Instance.Attach (gameObject);

		mIsLoading = false;
		mIsDecoding = false;
		mIsSaving = false;
		m_isSetuping = false;
		mIsReady = false;

		mIsDlAstMaster = false;

		m_loadCount = 0;
		m_decodeCount = 0;
		m_readyCount = 0;
		m_setupCount = 0;
		m_setupNum = 0;

		m_dlState = DL_STATE.INVALID;
		m_setupState = SETUP_STATE.INVALID;

		// Later code builds paths as m_storagePath + file_name with no separator added, so this
		// value must end with a directory separator for files to land inside it.
		m_storagePath = A.af.aov();

		m_isSuccessLoad = false;
	}

	/**
	 * 破棄のとき
	 */
	public void OnDestroy()
	{
		// Only the registered instance disposes the download and clears the singleton, so
		// destroying a duplicate does not disturb the live one.
		if (m_instance == this)
		{
			if( m_www != null )
			{
				m_www.Dispose();
				m_www = null;
			}

			m_instance = null;
		}
	}

	//プログレスバーへの設定
	private void setProgress( int offset, int max, float progress )
	{
		// Clamps progress to 0..1 and maps it linearly into [offset, max], truncating; e.g. offset
		// 30, max 50, progress 0.5 gives 30 + (int)(0.5 * 20) = 40. PROGRESS_TABLE holds the
		// bounds, 0, 30, 40, 50, 100, 100 for START through END.
		float prog = progress;
		if( prog > 1.0f )prog = 1.0f;
		else if( prog < 0.0f )prog = 0.0f;
		int w = max - offset;
		int	total = offset + (int)(prog * w);
		GameStateManager.GetInstance().SetProgress( total );
	}

	public void Update()
	{
		#region 統合

		//進捗状況チェック
		if( m_www != null )
		{
			// Runs every frame, but only does work while a download is in the START state;
			// progress is read from the live WWW request.
			if( m_dlState == DL_STATE.START )
			{
				m_progress = m_www.progress;

				// プログレスバー表示中
				if( m_is_download_progress_on == true )
				{
					// 一度でもプログレス値が変わったら、プログレスバー更新開始
					if( m_progress != 0.5f )
					{
						// Latches on the first frame the reported progress differs from 0.5 and
						// stays on until StartDownloadFile resets it for the next file.
						m_isProgressUpdate = true;
					}

					// プログレスバー更新
					if( m_isProgressUpdate == true )
					{
						// Each file gets an equal slice of the DOWNLOAD share: with 3 packs the
						// slice is 30 / 3 = 10, so file 2 maps its progress into 10..20.
						setProgress( PROGRESS_TABLE[(int)ProgressState.DOWNLOAD]/m_zipDownLoadMaxCount*(m_zipDownLoadCount-1),
									 PROGRESS_TABLE[(int)ProgressState.DOWNLOAD]/m_zipDownLoadMaxCount*m_zipDownLoadCount,
									 m_progress );
					}
				}

				//直近と比較
				if( m_progress != m_progressOld )
				{
					// Any change in reported progress restarts the stall countdown, so only a
					// download that makes no progress at all for WAIT_LIMIT seconds times out.
					m_waitTime = WAIT_LIMIT;
				}
				else
				{
					//待機時間も更新
					m_waitTime -= Time.deltaTime;
					if( m_waitTime <= 0.0f )
					{
						// Disposes and drops the request; StartDownloadFile then finds m_www null
						// and leaves the state at TIMEOUT, which the download loops turn into a
						// retry dialog.
						m_dlState = DL_STATE.TIMEOUT;
						m_www.Dispose();
						m_www = null;

						GameStateManager.GetInstance().SetLoadingCircle( false, true );
					}
				}

				
				//控える
				m_progressOld = m_progress;
			}
		}

		#endregion
	}

	#endregion

	#region ダイレクト呼び出し

	/**
	 * 全てのマネージャークラスの生成
	 */
	public void InitAllManager()
	{
		// Clears the managers held from a previous run while the old lists are still populated,
		// before those lists are emptied below.
		ClearAll();

		m_totalList.Clear();
		m_bootList.Clear();
		ResetThread(ref m_bootListThreads);
		m_notBootList.Clear();
		ResetThread(ref m_notBootListThreads);

		mIsReady = true;
		m_readyCount = 0;

		int bootCount = 0;
		int notBootCount = 0;
		// m_readyCount advances once per type and doubles as the index into IsBootDB and IsStayDB
		// and as ThreadData.id, so the type list and those arrays must stay in step.
		foreach( Type type in DataBase.DataDefine.AllManager )
		{
			System.Object managerClass;

			try
			{
				// Reflection call on a public static GetInstance, with FlattenHierarchy letting a
				// GetInstance declared on a base class be found.
				managerClass = type.InvokeMember( "GetInstance",
					System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy,
					null, null, null );

				DataBase.IManagerBase managerBase = managerClass as DataBase.IManagerBase;

				if(managerBase == null)
				{
					throw new Exception( "GameTotalDataManager generate fail null type=" + type );
				}

				if( type == typeof(PcFootballerDataManager) )
					m_pcFootBaller = managerBase;

				m_totalList.Add( managerBase );



				// The k-th boot manager goes to slot bootThreadNo[k]; once k passes the table's 18
				// entries, every further boot manager goes to the last slot.
				if( DataBase.DataDefine.IsBootDB[m_readyCount] )
				{
					m_bootList.Add( managerBase );
					ThreadData data = new ThreadData( managerBase, true, m_readyCount );
					if( bootCount < bootThreadNo.Length )
						m_bootListThreads[ bootThreadNo[bootCount] ].dataList.Add( data );
					else m_bootListThreads[ m_numThread - 1].dataList.Add( data );

					data = null;
					++bootCount;
				}
				else
				{
					m_notBootList.Add( managerBase );
					// Non-boot items take isNeed from IsStayDB, while boot items are always marked
					// as needed.
					ThreadData data = new ThreadData( managerBase, DataBase.DataDefine.IsStayDB[m_readyCount], m_readyCount );

					// Listed types get dedicated slots 0 to 6; slot 0 receives nothing else,
					// because the round-robin below starts at slot 1.
					if( type == typeof(PcFootballerDataManager) )
						m_notBootListThreads[ 0 ].dataList.Add( data );
					else if( type == typeof(CupScheduleDataManager) )
						m_notBootListThreads[ 1 ].dataList.Add( data );
					else if( type == typeof(RegulationCupScheduleDataManager) )
						m_notBootListThreads[ 2 ].dataList.Add( data );
					else if( type == typeof(RegulationCupPhaseDataManager) )
						m_notBootListThreads[ 3 ].dataList.Add( data );
					else if( type == typeof(ChallengeCupScheduleDataManager) )
						m_notBootListThreads[ 4 ].dataList.Add( data );
					else if( type == typeof(NpcClubDataManager) )
						m_notBootListThreads[ 5 ].dataList.Add( data );
					else if( type == typeof(SkillEmittersDataManager) )
						m_notBootListThreads[ 6 ].dataList.Add( data );
					else
					{
						// Round-robin over slots 1 to 7 using the count of all non-boot managers
						// so far: count 0 goes to slot 1, 6 to slot 7, 7 back to slot 1.
						int threadNo = 1 + notBootCount % (m_notBootListThreads.Count-1);
						m_notBootListThreads[ threadNo ].dataList.Add( data );
					}

					data = null;
					++notBootCount;
				}
			}
			catch (Exception t)
			{
				// Any failure aborts the whole initialisation with the type named in the message;
				// later types are not created.
				throw new Exception( "GameTotalDataManager generate fail type=" + type + " e=" + t);
			}

			++m_readyCount;
		}

		mIsReady = false;
	}
	/// <summary>
	/// Replaces the slots with fresh ones, discarding every ThreadData from the previous
	/// InitAllManager.
	/// </summary>
	private void ResetThread( ref List<Thread> thread )
	{
		thread.Clear();
		for( int i=0; i<m_numThread; ++i )
			thread.Add( new Thread() );
	}

	//マネージャ群の作成状態のパーセンテージ取得
	public int ReadyPercent()
	{
		// Only meaningful during InitAllManager; e.g. 40 managers created of 80 gives 50, and
		// outside that window it reports 100.
		if( mIsReady )
		{
			float p = ((float)m_readyCount / DataBase.DataDefine.AllManager.Length);
			int per = (int)(p * 100);
			return per;
		}
		else
		{
			return 100;
		}
	}

	//何か一つでも動いているかどうか
	public bool Preparation()
	{
		// True if any load, decode, save or setup flag or any worker slot is busy; PreCheckAll
		// throws on this.
		return mIsLoading || mIsDecoding || mIsSaving || m_isSetuping || IsWorkngBootOfMulti() || IsWorkngNotBootOfMulti();
	}

	//足マスタ以外の動作
	public bool PreparationSetupOther()
	{
		// Same as Preparation but ignores m_isSetuping, so a setup coroutine that has raised that
		// flag can still wait on its own worker slots with this check.
		return mIsLoading || mIsDecoding || mIsSaving || IsWorkngBootOfMulti() || IsWorkngNotBootOfMulti();
	}


	//足マスタについてのみ直列で解凍
	public bool IsLoginStart()
	{
		// Reports whether the PcFootballerDataManager captured in InitAllManager is ready; false
		// if that type was not among the managers.
		if( m_pcFootBaller != null )
			return m_pcFootBaller.IsReady;
		return false;
	}

	//複数呼び出し不可
	private void PreCheckAll()
	{
		// Guard for entry points that must not overlap any running work; it throws rather than
		// queueing the request.
		if(Preparation())
		{
			throw new Exception( "PreProcessAll fail is already in progress" );
		}
	}
	private void PreCheckSetupOther()
	{
		if(PreparationSetupOther())
		{
			throw new Exception( "PreCheckSetupOther fail is already in progress" );
		}
	}

	//全てのデータをセーブする
	public void SaveAll()
	{
		// Raises the saving flag before the coroutine starts, so PreCheckAll blocks overlapping
		// calls from this point.
		PreCheckAll();

		mIsSaving = true;
		StartCoroutine(SaveAllProcess());
	}

	private IEnumerator SaveAllProcess()
	{
		foreach (DataBase.IManagerBase managerBase in m_totalList)
		{
			yield return null;
		}
	}

	//全てのバイナリデータをロードする
	public void LoadAll()
	{
		PreCheckAll();

		mIsLoading = true;
		StartCoroutine(LoadAllProcess());
	}


	/// <summary>
	/// Loads one manager's binary per frame to spread the cost, then clears the loading flag after
	/// the last one.
	/// </summary>
	private IEnumerator LoadAllProcess()
	{
		bool	result = false;

		foreach (DataBase.IManagerBase managerBase in m_totalList)
		{
			result = managerBase.LoadBinary();

			yield return null;
		}

		mIsLoading = false;
	}

	//解凍
	private void DecodeOf( ref List<Thread> list, int thread_no )
	{
		// Runs as a background job; a slot already flagged as working makes the second job for it
		// throw instead of running the same items twice.
		if( list[thread_no].working == true )
			throw new Exception( "PreProcessAll fail is already in progress" );

		list[thread_no].working = true;
		list[thread_no].cancel = false;

		bool resultDecode = false;
		int test = 0;
		foreach( ThreadData data in list[thread_no].dataList )
		{
			// Cancel is checked only between items, so a request takes effect after the current
			// Decode returns; the slot's flags are reset before throwing so it does not stay busy.
			if( list[thread_no].cancel == true )
			{
				WorkingEndOf( ref list, thread_no );
				throw new Exception( "decode cancel." );
			}
			// 解凍処理
			resultDecode = data.body.Decode( data.isNeed, data.id );

			++test;
		}
		// The shared count is raised once per slot after its whole list, so decode progress moves
		// in per-slot steps.
		m_decodeCount += test;
		//次に進めて良いかどうかのセット
		if( thread_no < list.Count )
			list[thread_no].working = false;
	}
	/// <summary>
	/// Releases a slot so Preparation and PreparationSetupOther can report idle again after a
	/// cancel or a failed setup.
	/// </summary>
	private void WorkingEndOf( ref List<Thread> list, int thread_no )
	{
		list[thread_no].working = false;
		list[thread_no].cancel = false;
	}

	//動作キャンセル//main呼び出し
	public void WorkngCancelNotBootOfMulti()
	{
		// Only flags slots currently working; idle slots keep cancel false so their next run
		// starts normally.
		WorkngCancelOfMulti( ref m_notBootListThreads );
	}
	private void WorkngCancelOfMulti( ref List<Thread> list )
	{
		foreach( Thread thread in list )
		{
			if( thread.working )
				thread.cancel = true;
		}
		MasterSaveLoadAsync.GetInstance().ResetSourceDatas();
	}

	//動作中//main呼び出し
	private bool IsWorkngBootOfMulti()
	{
		return IsWorkingOfMulti( m_bootListThreads );
	}
	private bool IsWorkngNotBootOfMulti()
	{
		return IsWorkingOfMulti( m_notBootListThreads );
	}
	/// <summary>
	/// Any single busy slot makes the whole list count as working.
	/// </summary>
	private bool IsWorkingOfMulti( List<Thread> list )
	{
		foreach( Thread thread in list )
		{
			if( thread.working )
				return true;
		}
		return false;
	}

	//就寝マスタ以外のロード
	public void LoadBinaryNotBoot()
	{
		// Runs synchronously despite the loading flag; LoadBinaryAllProcess clears it before
		// returning.
		PreCheckAll();

		mIsLoading = true;
		LoadBinaryAllProcess( m_notBootList );
	}

	//多重マルチスレッド解凍//開始から終わりまで見える
	public void DecodeNotBootOfMulti()
	{
		PreCheckAll();

		m_decodeCount = 0;
		// Starts one job per slot; each job walks only its own slot's items, so the slot
		// assignment from InitAllManager decides how work is split.
		Sys.ThreadManager.Run( ()=>DecodeOf( ref m_notBootListThreads, 0 ) );
		Sys.ThreadManager.Run( ()=>DecodeOf( ref m_notBootListThreads, 1 ) );
		Sys.ThreadManager.Run( ()=>DecodeOf( ref m_notBootListThreads, 2 ) );
		Sys.ThreadManager.Run( ()=>DecodeOf( ref m_notBootListThreads, 3 ) );
		Sys.ThreadManager.Run( ()=>DecodeOf( ref m_notBootListThreads, 4 ) );
		Sys.ThreadManager.Run( ()=>DecodeOf( ref m_notBootListThreads, 5 ) );
		Sys.ThreadManager.Run( ()=>DecodeOf( ref m_notBootListThreads, 6 ) );
		Sys.ThreadManager.Run( ()=>DecodeOf( ref m_notBootListThreads, 7 ) );
	}


	//就寝マスタのロード
	public void LoadBinaryBoot()
	{
		PreCheckAll();

		mIsLoading = true;
		LoadBinaryAllProcess( m_bootList );
	}

	/// <summary>
	/// Slot for the k-th boot manager, used by InitAllManager; e.g. the fourth boot manager (k = 3)
	/// goes to slot 1.
	/// </summary>
	private static int[] bootThreadNo = { 0, 3, 5, 1, 2, 2, 3, 4, 5, 6, 1, 4, 1, 3, 7, 5, 6, 7 };
	//多重マルチスレッド解凍//カップマスタは別カウント//開始から終わりまで見える
	public void DecodeBootOfMulti()
	{
		PreCheckAll();

		m_decodeCount = 0;
		Sys.ThreadManager.Run( ()=>DecodeOf( ref m_bootListThreads, 0 ) );
		Sys.ThreadManager.Run( ()=>DecodeOf( ref m_bootListThreads, 1 ) );
		Sys.ThreadManager.Run( ()=>DecodeOf( ref m_bootListThreads, 2 ) );
		Sys.ThreadManager.Run( ()=>DecodeOf( ref m_bootListThreads, 3 ) );
		Sys.ThreadManager.Run( ()=>DecodeOf( ref m_bootListThreads, 4 ) );
		Sys.ThreadManager.Run( ()=>DecodeOf( ref m_bootListThreads, 5 ) );
		Sys.ThreadManager.Run( ()=>DecodeOf( ref m_bootListThreads, 6 ) );
		Sys.ThreadManager.Run( ()=>DecodeOf( ref m_bootListThreads, 7 ) );
	}


	/// <summary>
	/// Returns only the last manager's LoadBinary result; m_loadCount counts managers processed and
	/// feeds LoadPercent.
	/// </summary>
	private bool LoadBinaryAllProcess( List<DataBase.IManagerBase> list )
	{
		bool	result = false;
		m_loadCount = 0;

		foreach (DataBase.IManagerBase managerBase in list )
		{
			result = managerBase.LoadBinary();

			m_loadCount++;
		}


		mIsLoading = false;
		return result;
	}



	//セットアップ
	private void SetupOf( ref List<Thread> list, int thread_no )
	{
		// Background job for one slot; the whole run is rejected if the slot is already busy, as
		// in DecodeOf.
		if( list[thread_no].working == true )
			throw new Exception( "PreProcessAll fail is already in progress" );

		list[thread_no].working = true;
		list[thread_no].cancel = false;
		bool resultSetup = false;
		foreach( ThreadData data in list[thread_no].dataList )
		{
			if( list[thread_no].cancel == true )
			{
				WorkingEndOf( ref list, thread_no );
				throw new Exception( "setup cancel." );
			}
			string enc = data.body.GetBaseNamePlus() + ".enc";
			// Skipped when the manager already holds the version stamped on the item; that counts
			// as success and the .enc file is still deleted below.
			if( data.body.MasterVersion != data.enc_version )
			{
				Stopwatch stopwatch = new Stopwatch();
				stopwatch.Start();
				resultSetup = data.body.SetupFromEnc( m_storagePath, enc, data.enc_version );
				stopwatch.Stop();
				// Milliseconds spent in SetupFromEnc for this manager, stored on the item.
				data.db_time = stopwatch.ElapsedMilliseconds;
				// Managers not marked in IsStayDB are reset right after setup; items with id -1
				// are exempt.
				if(data.id != -1 && !DataBase.DataDefine.IsStayDB[data.id])
				{
					data.body.Reset();
				}
			}
			else
			{
				resultSetup = true;
			}
			// The .enc file is removed whether setup succeeded or not.
			string path = m_storagePath + enc;
			if( File.Exists( path ) )
				File.Delete( path );
			
			// One failing manager fails the whole run; the flag is shared by all slots and is only
			// ever cleared here.
			if( resultSetup == false )
				m_isSuccessSetup = false;
			

			// Counted per item, unlike DecodeOf, so the polling loops can show progress within a
			// slot's list.
			m_decodeCount++;
		}

		//次に進めて良いかどうかのセット
		if( thread_no < list.Count )
			list[thread_no].working = false;
	}

	//マルチスレッド解凍//開始から終わりまで見える
	public void SetupNotBootOfMulti( bool is_act_0 = true )
	{
		// Passing false leaves slot 0 idle; from InitAllManager's pinning, that slot holds only
		// PcFootballerDataManager when it is a non-boot manager.
		PreCheckSetupOther();

		m_decodeCount = 0;
		if( is_act_0 )
			Sys.ThreadManager.Run( ()=>SetupOf( ref m_notBootListThreads, 0 ) );
		Sys.ThreadManager.Run( ()=>SetupOf( ref m_notBootListThreads, 1 ) );
		Sys.ThreadManager.Run( ()=>SetupOf( ref m_notBootListThreads, 2 ) );
		Sys.ThreadManager.Run( ()=>SetupOf( ref m_notBootListThreads, 3 ) );
		Sys.ThreadManager.Run( ()=>SetupOf( ref m_notBootListThreads, 4 ) );
		Sys.ThreadManager.Run( ()=>SetupOf( ref m_notBootListThreads, 5 ) );
		Sys.ThreadManager.Run( ()=>SetupOf( ref m_notBootListThreads, 6 ) );
		Sys.ThreadManager.Run( ()=>SetupOf( ref m_notBootListThreads, 7 ) );
	}

	//多重マルチスレッド解凍//カップマスタは別カウント//開始から終わりまで見える
	public void SetupBootOfMulti()
	{
		PreCheckSetupOther();

		m_decodeCount = 0;
		Sys.ThreadManager.Run( ()=>SetupOf( ref m_bootListThreads, 0 ) );
		Sys.ThreadManager.Run( ()=>SetupOf( ref m_bootListThreads, 1 ) );
		Sys.ThreadManager.Run( ()=>SetupOf( ref m_bootListThreads, 2 ) );
		Sys.ThreadManager.Run( ()=>SetupOf( ref m_bootListThreads, 3 ) );
		Sys.ThreadManager.Run( ()=>SetupOf( ref m_bootListThreads, 4 ) );
		Sys.ThreadManager.Run( ()=>SetupOf( ref m_bootListThreads, 5 ) );
		Sys.ThreadManager.Run( ()=>SetupOf( ref m_bootListThreads, 6 ) );
		Sys.ThreadManager.Run( ()=>SetupOf( ref m_bootListThreads, 7 ) );
	}


	//ローディング中の解凍ロードのパーセンテージ取得
	public int LoadPercent()
	{
		// Load and decode each count once per manager, hence the doubled total; e.g. 100 managers
		// with 100 loaded and 50 decoded gives 150 / 200 = 75.
		if(mIsLoading || mIsDecoding)
		{
			float p = ((float)(m_loadCount + m_decodeCount) / (m_totalList.Count * 2));
			int per = (int)(p * 100);
			return per;
		}
		else
		{
			return 100;
		}
	}

	//ファイルが存在しているかどうか
	public bool FileExists()
	{
		// Stops at the first manager whose file is missing; true for an empty list.
		foreach (DataBase.IManagerBase managerBase in m_totalList)
		{
			if(!managerBase.FileExists())
			{
				return false;
			}
		}

		return true;
	}

	//セットアップとロードにて追加で読み込んだものを解放する
	public void ClearAll()
	{
		foreach (DataBase.IManagerBase managerBase in m_totalList)
		{
			managerBase.Clear();
		}
		foreach (DataBase.IManagerBase managerBase in m_bootList)
		{
			managerBase.Clear();
		}
	}

	public void DumpLogAll()
	{
		foreach (DataBase.IManagerBase managerBase in m_totalList)
		{
			managerBase.DumpLog();
		}
	}

	#endregion

	//その他のタイプ
	#region バージョンチェック

	protected static bool CheckUpdate( int managerVersion, int newestVersion )
	{
		// With local data in use no update is ever reported; otherwise any difference counts,
		// older or newer.
		if (DataBase.DataDefine.IsUseLocal)
			return false;

		if (managerVersion != newestVersion)
			return true;
		return false;
	}

	//アップデートチェック
	public bool CheckUpdate( List<Network.Versions> versions )
	{
		// Server entries with no matching manager are ignored; null input or no mismatch returns
		// false.
		if( versions != null )
		{
			foreach( Network.Versions data in versions )
			{
				int i = -1;
				if( ( i = m_totalList.FindIndex( x => x.DatabaseName == data.data_name ) ) != -1 )
				{
					if( CheckUpdate( m_totalList[i].MasterVersion, data.version ) )
						return true;
				}

			}
		}
		return false;
	}

    //アップデートチェック
    public bool CheckUpdateAll( List<Network.Versions> versions, bool useSavedata = false )
    {
        // A manager absent from the server list counts as needing an update unless local data is
        // used; useSavedata compares the version in save data instead of the manager's loaded one.
        if( versions != null )
        {
            foreach( DataBase.IManagerBase data in m_totalList )
            {
                int i = -1;
                string databaseName = data.DatabaseName;

				if ((i = versions.FindIndex(x => x.data_name == databaseName)) == -1 && !DataBase.DataDefine.IsUseLocal)
				{
					return true;
				}

                if (i == -1)
                    continue;
                int newestVersion = versions[i].version;
                int masterVersion = (useSavedata) ?
                    SaveDataManager.GetInstance().GetMasterVersion(databaseName) : data.MasterVersion;

                if (CheckUpdate(masterVersion, newestVersion))
                    return true;
            }
        }
        return false;
    }

	//アップデートチェック
	public bool CheckUpdateFromDataBaseName( List<Network.Versions> versions, string checkDatabaseName, bool useSavedata = false )
	{
		// Same rules as CheckUpdateAll, applied only to managers whose name equals
		// checkDatabaseName; no match returns false.
		if( versions != null )
		{
			foreach( DataBase.IManagerBase data in m_totalList )
			{
				int i = -1;
				string databaseName = data.DatabaseName;

				if( databaseName == checkDatabaseName )
				{
					if( ( i = versions.FindIndex( x => x.data_name == databaseName ) ) == -1 && !DataBase.DataDefine.IsUseLocal )
					{
						return true;
					}
					if( i == -1 )
						continue;
					int newestVersion = versions[i].version;
					int masterVersion = (useSavedata) ?
						 SaveDataManager.GetInstance().GetMasterVersion(databaseName) : data.MasterVersion;

					if (CheckUpdate(masterVersion, newestVersion))
						return true;
				}
			}
		}
		return false;
	}

	#endregion


	#region 状態真似者
	/// <summary>
	/// The wait limit is refreshed from configuration here, in thousandths, so each file gets the
	/// current value before Update starts counting.
	/// </summary>
	IEnumerator StartDownloadFile( string url, string file_name, bool progress_on )
	{
		m_dlState = DL_STATE.START;

		WAIT_LIMIT = A.bj.bwl() / 1000.0f;
		m_waitTime = WAIT_LIMIT;
		m_isProgressUpdate = false;
		m_progress = 0.0f;
		m_is_download_progress_on = progress_on;

		// The URL is escaped before the request, so callers pass it unescaped.
		m_www = new WWW(Uri.EscapeUriString(url));

		yield return m_www;

		// Null here means Update has already timed the request out and disposed it; the state then
		// stays TIMEOUT.
		if(m_www != null)
		{
			if(m_www.error != null)
			{
				m_dlState = DL_STATE.FAIL;
				m_is_download_progress_on = false;
			}
			else
			{
				string directory = m_storagePath;
				if(!System.IO.Directory.Exists(directory))
				{
					System.IO.Directory.CreateDirectory(directory);
				}

				// SUCCESS is set before writing, and a failed write below turns it back into FAIL.
				m_dlState = DL_STATE.SUCCESS;
				m_is_download_progress_on = false;
				
				directory += file_name;
				try
				{
					// Saved as m_storagePath + file_name, which unzipFile and the clean-up steps
					// later read back by the same name.
					File.WriteAllBytes(directory, m_www.bytes);

				}
				catch( System.Exception e )
				{
					m_dlState = DL_STATE.FAIL;
					m_is_download_progress_on = false;
				}
			}

			// Disposed on both success and failure, releasing the downloaded bytes.
			m_www.Dispose();
			m_www = null;
		}
	}
	#endregion

	/// <summary>
	/// With use_pack, every file in the storage path is handed to save data as a blob and each
	/// manager whose version differs from the server's is set up from its .pack; it then runs boot
	/// and non-boot setup and reports success or shows an error dialog.
	/// </summary>
	IEnumerator SetupAllProcess(List<Network.Versions> versions, bool is_ignore=false, bool use_pack = false )
	{
		int collectionCount = 0;
		collectionCount = System.GC.CollectionCount( 0 );


		DataBase.IManagerBase[] managerBaseArray = m_totalList.ToArray();
		if(use_pack)
		{
			// パスをロード
			string[] filePath = System.IO.Directory.GetFiles(m_storagePath, "*.*");

			// Sorted by string.CompareTo so the files are handed over in name order.
			Array.Sort(filePath, delegate(string p1, string p2)
{
	return p1.CompareTo(p2);
});
			foreach(string parh in filePath)
			{
				UnityEngine.Debug.LogWarning ("path = "+parh);
			}
			
			// 展開
			foreach(string path in filePath)
			{
				SaveDataManager.mInstance.SetMasterFromBlobAsync (path);
			}
			
			
			// For each server entry the first manager with the same name is set up if its version
			// differs; a failure here is only logged and does not clear m_isSuccessSetup.
			foreach(Network.Versions version in versions)
			{
				for(int i = 0; i < DataBase.DataDefine.AllManager.Length; i++)
				{
					if(version.data_name == managerBaseArray[i].DatabaseName)
					{
						if( managerBaseArray[i].MasterVersion != version.version )
						{
							// パスを保存
							if(!managerBaseArray[i].SetupFromEnc(m_storagePath, managerBaseArray[i].GetBaseNamePlus()+".pack", version.version))
							{
								// セットアップ失敗の場合は、RetryでDL実行.
								UnityEngine.Debug.LogWarning ("setupfail! ="+version.data_name);
							}
						}
						break;
					}
				}
			}

			
			// 中身を消す
			foreach(string path in filePath)
			{
				// Deletes every file found in the storage path earlier, packs included.
				System.IO.File.Delete( path );
			}
		
		}
		
		m_isSetuping = true;
		mIsDlAstMaster = false;

		m_setupState = SETUP_STATE.INVALID;
		
		// Set before any worker runs, because workers can only clear it.
		m_isSuccessSetup = true;

		m_decodeCount = 0;
		if(!use_pack)
			setProgress(
				PROGRESS_TABLE[(int)ProgressState.BOOT_MASTER_SETUP],
				PROGRESS_TABLE[(int)ProgressState.NON_BOOT_MASTER_SETUP],
				0.0f );

		{
		//asマスタが遅いので一つにしてあげる
			SetupOf( ref m_bootListThreads, 3 );
			while( PreparationSetupOther() )
				yield return 0;
			// On failure all boot slots are released so later precondition checks see them as
			// idle.
			if( m_isSuccessSetup == false )
			{
				for( int i=0; i<m_numThread; ++i )
					WorkingEndOf( ref m_bootListThreads, i );
			}
			else
			{
				// Example: 6 items done out of a 24-manager boot list gives p = 0.25, placing the
				// bar at 50 + (int)(0.25 * 50) = 62.
				float p = ((float)m_decodeCount / m_bootList.Count);
				if( p > 1.0f ) p = 1.0f;
				setProgress(
					PROGRESS_TABLE[(int)ProgressState.BOOT_MASTER_SETUP],
					PROGRESS_TABLE[(int)ProgressState.NON_BOOT_MASTER_SETUP],
					p );
			}
		}
		if( m_isSuccessSetup == true )
		{
			// The single yield gives the new jobs a frame to raise their working flags before the
			// loop polls them; a job that has not started yet reads as idle.
			SetupNotBootOfMulti();
			yield return 0;
			while( PreparationSetupOther() )
				yield return 0;
		}
		if( m_isSuccessSetup == true )
		{
			float p = ((float)m_decodeCount / m_notBootList.Count);
			if( p > 1.0f ) p = 1.0f;
			setProgress(
				PROGRESS_TABLE[(int)ProgressState.NON_BOOT_MASTER_SETUP],
				PROGRESS_TABLE[(int)ProgressState.END],
				p );
		}
		
	
		// 中身の.encファイルを削除
		string[] filePaths = System.IO.Directory.GetFiles(m_storagePath, "*.enc");
		// Removes leftover .enc files whether setup succeeded or not.
		foreach(string filePath in filePaths)
		{
			System.IO.File.Delete( filePath );
		}
		
		//失敗ダイアログ
		if( m_isSuccessSetup == false )
		{
			// On failure the state stays INVALID, so IsSetupSuccess stays false; pressing OK
			// returns to the title.
			string text = StringUtility.Format(TextDataManager.Change ("MSG_MASTERGET_D_ERROR_UNREADABLE"), 24000);
			//マスタの種類がひとつでも悪いので不幸な出来事を起こすため前準備
			DialogManager.mInstance.CallAppliDialogBase(
				text,
				BaseDialog.ButtonType.Ok,
				delegate(Dialog dialog, int result)
				{
					if( result == 0 )
						GameStateManager.GotoTitle(false, false);
				},
				true);

			m_isSetuping = false;
			yield break;
		}
		

		

		//行動完了
		m_setupState = SETUP_STATE.SUCCESS;
		// Success is recorded before this flag drops, so IsSetupSuccess turns true only once both
		// are set.
		m_isSetuping = false;

		SaveDataManager.Save();

		
	}

	#region アプリ外からのダウンロード処理
	/// <summary>
	/// ダウンロードトライ
	/// </summary>
	private void retryDownloadFromTimeout()
	{
		// The download loop calls this every frame while in TIMEOUT; the open-dialog check keeps
		// it to one dialog, and OK resets the state to INVALID so the same file is downloaded
		// again.
		if( DialogManager.mInstance.IsExistDialogAll == false )
		{
			DialogManager.mInstance.CallAppliDialogError(
				TextDataManager.Change ("MSG_TIMEOUT_D_AGAIN"),
				BaseDialog.ButtonType.Ok,
				delegate(Dialog dialog, int result)
				{
					if( result == 0 )
					{
						m_dlState = DL_STATE.INVALID;
						m_is_download_progress_on = false;
						GameStateManager.GetInstance().SetLoadingCircle( true, true );
					}
				},
				Network.StatusCode.REQUEST_TIMEOUT,
				true,
				TextDataManager.Change ("MSG_COMMON_B_RETRY"));
		}
	}

	/// <summary>
	/// ダウンロードエラー時のシーン移動
	/// 
	/// Ver.アプリ外でマスターセットアップ
	/// </summary>
	private void sceneChangeAfterDlFail()
	{
		// The failure dialog's OK goes back to the title from the title scene and to the TOP scene
		// from anywhere else.
		if( SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.TITLE )
		{
			string baseText = StringUtility.Format(TextDataManager.Change("MSG_MASTERGET_D_ERROR_TITLE"), 22000);
			DialogManager.mInstance.CallAppliDialogBase(
				baseText,
				BaseDialog.ButtonType.Ok,
				delegate(Dialog dialog, int result)
				{
					if( result == 0 )
						GameStateManager.GotoTitle(false, false);
				},
				true );
		}
		else
		{
			string baseText = StringUtility.Format(TextDataManager.Change("MSG_MASTERGET_D_ERROR_BASIC"), 23000);
			DialogManager.mInstance.CallAppliDialogBase(
				baseText,
				BaseDialog.ButtonType.Ok,
				delegate(Dialog dialog, int result)
				{
					if( result == 0 )
						SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TOP, true);
				},
				true );
		}
	}

	/// <summary>
	/// ファイルを解凍して保存
	/// </summary>
	/// <param name="src_path"></param>
	/// <param name="dst_folder_path"></param>
	private void unzipFile( string src_path, string dst_folder_path )
	{
		// The base directory gets a trailing separator so the prefix test below cannot match a
		// sibling: with base "data/", a target in "data2/" fails the test.
		string baseDir = Path.GetFullPath( string.IsNullOrEmpty( dst_folder_path ) ? "." : dst_folder_path );
		if( !baseDir.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
			baseDir += Path.DirectorySeparatorChar;

		using (var zip = new ZipFile(src_path))
		{
			foreach( ZipEntry entry in zip )
			{
				// Every entry's resolved path is checked before anything is written, so one entry
				// resolving outside the folder throws IOException and nothing is extracted.
				string target = Path.GetFullPath( Path.Combine( baseDir, entry.FileName.Replace( '\\', '/' ) ) );
				if( !target.StartsWith( baseDir, StringComparison.Ordinal ) )
					throw new IOException( "zip entry outside of destination folder: " + entry.FileName );
			}
			// Existing files of the same name are replaced without prompting.
			zip.ExtractExistingFile = ExtractExistingFileAction.OverwriteSilently;
			zip.ExtractAll(dst_folder_path);
		}
	}

	/// <summary>
	/// セットアップ完了ならTrue
	/// </summary>
	/// <returns></returns>
	public bool IsSetupSuccess(){ return m_isSetuping == false && (m_setupState == SETUP_STATE.SUCCESS); }

	/// <summary>
	/// アプリ外ダウンロードからの一括セットアップ
	/// </summary>
	/// <param name="versions"></param>
	/// <param name="is_ignore">cupmaster以外</param>
	/// <param name="pack_dl_list"></param>
	public void SetupAll( List<Network.Versions> versions, bool is_ignore=false, List<string> pack_dl_list=null )
	{
		// The setup flags are raised here, before any branch, so PreCheckAll rejects further calls
		// at once even if the coroutine starts later.
		PreCheckAll();

		m_isSetuping = true;
		mIsDlAstMaster = false;
		
		m_setupState = SETUP_STATE.INVALID;

		if(pack_dl_list == null)
		{
			GameStateManager.GetInstance().SetProgress(0);
			StartCoroutine(SetupAllProcess(versions, is_ignore));			
		}
		else
		{
			if(m_isSuccessLoad)
			{
				GameStateManager.GetInstance().SetProgress(0);
				StartCoroutine(SetupAllProcess(versions, is_ignore));

			}
			else
			{
				// The pack path is taken only when this starts true and then either a manager file
				// is missing (also clearing the saved flag) or the saved flag is not set; files
				// present with the flag set fall back to SetupAllProcess.
				bool first_packboot = A.bj.bwo();
				if( first_packboot )
				{
					if( !mInstance.FileExists() )
					{
						first_packboot = true;
						if( SaveDataManager.Data.first_packboot_saved )
						{
							SaveDataManager.Data.first_packboot_saved = false;
						}
					}
					else if( SaveDataManager.Data.first_packboot_saved )
					{
						first_packboot = false;
					}
				}
				
				if( first_packboot )
				{
					// A null pack list never reaches here; SetupAllProcessUseThread itself falls
					// back to SetupAllProcess when the list is empty.
					StartCoroutine( SetupAllProcessUseThread( versions, pack_dl_list ) );		
				}
				else
				{
					StartCoroutine(SetupAllProcess(versions, is_ignore));
				}
			}
		}

	}


	/// <summary>
	/// Serial counterpart of the threaded path: downloads and extracts each pack, writes the server
	/// versions to save data, then hands the extracted files to SetupAllProcess with use_pack.
	/// </summary>
	IEnumerator SetupAllProcessUnuseThread( List<Network.Versions> versions, List<string> pack_dl_list )
	{
		int collectionCount = 0;
		collectionCount = System.GC.CollectionCount( 0 );

		if( pack_dl_list != null && pack_dl_list.Count != 0 )
		{
			var progress = GameStateManager.GetInstance();
			progress.SetProgressActive(true);
			progress.SetProgress(0);
			progress.SetLoadingCircle( true, true );
			m_zipDownLoadMaxCount = pack_dl_list.Count;
			
			for( int i=0; i<pack_dl_list.Count; ++i )
			{
				m_zipDownLoadCount = i+1;
				// The file name is the URL's last path segment, e.g. "a/b/c.zip" gives "c.zip".
				string[] array = pack_dl_list[i].Split('/');
				string file_name = array[array.Length - 1];
				string url = pack_dl_list[i];
				m_dlState = DL_STATE.INVALID;
				// State loop: INVALID starts a download and waits for it, TIMEOUT shows the retry
				// dialog and waits a frame, SUCCESS or FAIL leaves the loop.
				while( true )
				{
					bool is_break = false;
					switch(m_dlState)
					{
					case DL_STATE.INVALID:
						yield return StartCoroutine(StartDownloadFile(url, file_name, true));

						break;
					case DL_STATE.TIMEOUT:
						retryDownloadFromTimeout();
						break;
					case DL_STATE.SUCCESS:
					case DL_STATE.FAIL:
						is_break = true;
						break;
					}
					
					if( is_break )
					{
						break;
					}
					else
					{
						yield return 0;
					}
				}

				if(m_dlState == DL_STATE.FAIL)
				{
					sceneChangeAfterDlFail();
					m_isSetuping = false;
					progress.SetLoadingCircle( false, true );
					yield break;
				}
				
				//ダウンロードデータを解凍シマス
				string path = m_storagePath + file_name;
				// Unlike the threaded path, an extraction error here is not caught and ends the
				// coroutine with the exception.
				unzipFile( path, m_storagePath );
				
				//cab削除で走り続けるスペースよくなぁい????
				if( System.IO.File.Exists( path ) )
					System.IO.File.Delete( path );
				
			}
			
			//dbとの合いの子を取成す
			DataBase.IManagerBase[] managerBaseArray = m_totalList.ToArray();

			foreach( Network.Versions ver in versions )
			{
				for( int i=0; i<DataBase.DataDefine.AllManager.Length; ++i )
				{
					if(ver.data_name == managerBaseArray[i].DatabaseName)
					{
						SaveDataManager.mInstance.SetMasterVersion( ver.data_name, ver.version );
						break;
					}
				}
			}

			SaveDataManager.Data.first_packboot_saved = true;
			SaveDataManager.Save ();

			yield return StartCoroutine(SetupAllProcess(versions, false, true));
			string[] filePaths = System.IO.Directory.GetFiles(m_storagePath, "*.enc");
			foreach(string filePath in filePaths)
			{
				System.IO.File.Delete( filePath );
			}

			collectionCount = System.GC.CollectionCount( 0 );
		}
	}
	IEnumerator SetupAllProcessUseThread( List<Network.Versions> versions, List<string> pack_dl_list )
	{
		int collectionCount = 0;
		if( pack_dl_list != null && pack_dl_list.Count != 0 )
		{
			collectionCount = System.GC.CollectionCount( 0 );
			var progress = GameStateManager.GetInstance();
			// -1 and -2 are Unity's SleepTimeout.NeverSleep and SystemSetting; each exit inside
			// this branch sets the screen back to the system setting.
			UnityEngine.Screen.sleepTimeout = -1;//スリープしない成り
			m_setupCount = 0;
			progress.SetProgressActive(true);
			progress.SetProgress(0);
			progress.SetLoadingCircle( true, true );
			// Also sets the slice width Update uses for the per-file bar.
			m_zipDownLoadMaxCount = pack_dl_list.Count;

			for( int i=0; i<pack_dl_list.Count; ++i )
			{
				m_zipDownLoadCount = i+1;

				string[] array = pack_dl_list[i].Split('/');
				string url = pack_dl_list[i];
				string file_name = array[array.Length - 1];
				string path = m_storagePath + file_name;

				m_dlState = DL_STATE.INVALID;
				while( true )
				{
					bool is_break = false;
					switch(m_dlState)
					{
						case DL_STATE.INVALID:
							yield return StartCoroutine(StartDownloadFile(url, file_name, true));
							break;
						case DL_STATE.TIMEOUT:
							retryDownloadFromTimeout();
							break;
						case DL_STATE.SUCCESS:
						case DL_STATE.FAIL:
							is_break = true;
							break;
					}
					
					if( is_break )
						break;
					else yield return 0;					
				}
				
				if(m_dlState == DL_STATE.FAIL)

				{
					// A failed download ends the run, dropping the download bar and loading circle
					// before the scene change dialog appears.
					sceneChangeAfterDlFail();
					m_isSetuping = false;
					m_is_download_progress_on = false;
					progress.SetLoadingCircle( false, true );
					progress.SetProgressActive(false);
				UnityEngine.Screen.sleepTimeout = -2;
					yield break;
				}
				
				//ダウンロードデータを解凍シマス
				try
				{
					// An extraction failure, including an entry resolving outside the folder,
					// takes the same exit as a failed download.
					unzipFile( path, m_storagePath );
				}
				catch( Exception )
				{
					sceneChangeAfterDlFail();
					m_isSetuping = false;
					m_is_download_progress_on = false;
					progress.SetLoadingCircle( false, true );
					progress.SetProgressActive(false);
					UnityEngine.Screen.sleepTimeout = -2;
					yield break;
				}
				
				//cab削除で走り続けるスペースよくなぁい????
				if( System.IO.File.Exists( path ) )
					System.IO.File.Delete( path );
				
			}
			
			// Stamps the server version onto the first matching item in each list, so SetupOf can
			// skip managers already at that version and read the right .enc; the version is also
			// written to save data.
			foreach( Network.Versions ver in versions )
			{
				int index = -1;
				foreach( Thread thread in m_bootListThreads )
				{
					index = thread.dataList.FindIndex( x=>x.body.DatabaseName == ver.data_name );
					if( index != -1 )
					{
						thread.dataList[index].SetEncVersion( ver.version );
						SaveDataManager.mInstance.SetMasterVersion(ver.data_name, ver.version);
						break;
					}
				}
				foreach( Thread thread in m_notBootListThreads )
				{
					index = thread.dataList.FindIndex( x=>x.body.DatabaseName == ver.data_name );
					if( index != -1 )
					{
						thread.dataList[index].SetEncVersion( ver.version );
						SaveDataManager.mInstance.SetMasterVersion(ver.data_name, ver.version);
						break;
					}
				}
			}
			m_isSuccessSetup = true;

			// Saved before setup starts, so if the app stops before setup ends and the files are
			// present, SetupAll later takes the non-pack path.
			SaveDataManager.Data.first_packboot_saved = true;
			SaveDataManager.Save ();
			
			// All eight boot slots run as background jobs; the loop below maps their per-item
			// count onto 30..50 of the bar.
			SetupBootOfMulti();
			yield return 0;
			m_setupCount = 0;
			m_setupNum = m_bootList.Count;
			while( PreparationSetupOther() )
			{
				// A failure stops polling and releases the boot slots, skipping non-boot setup;
				// the error dialog further down handles the rest.
				if( m_isSuccessSetup == false )
				{
					for( int i=0; i<m_numThread; ++i )
						WorkingEndOf( ref m_bootListThreads, i );
					break;
				}
				float p = ((float)m_decodeCount / m_bootList.Count);
				// Published through getSetupCount for "done of total" display, alongside
				// m_setupNum.
				m_setupCount = m_decodeCount;
				if( p > 1.0f ) p = 1.0f;
				setProgress(
					PROGRESS_TABLE[(int)ProgressState.DOWNLOAD],
					PROGRESS_TABLE[(int)ProgressState.BOOT_MASTER_SETUP],
					p );
				yield return 0;
			}
			if( m_isSuccessSetup == true )
			{
				// The bar jumps to 50 before non-boot setup, which then maps its own count onto
				// 50..100.
				progress.SetProgress( PROGRESS_TABLE[(int)ProgressState.BOOT_MASTER_SETUP] );
				SetupNotBootOfMulti();
				yield return 0;
				m_setupCount = 0;
				m_setupNum = m_notBootList.Count;
				while( PreparationSetupOther() )
				{
					if( m_isSuccessSetup == false )
					{
						for( int i=0; i<m_numThread; ++i )
							WorkingEndOf( ref m_notBootListThreads, i );
						break;
					}
					float p = ((float)m_decodeCount / m_notBootList.Count);
					m_setupCount = m_decodeCount;
					if( p > 1.0f ) p = 1.0f;
					setProgress(
						PROGRESS_TABLE[(int)ProgressState.BOOT_MASTER_SETUP],
						PROGRESS_TABLE[(int)ProgressState.NON_BOOT_MASTER_SETUP],
						p );
					yield return 0;
				}
			}

			// 中身の.encファイルを削除
			string[] filePaths = System.IO.Directory.GetFiles(m_storagePath, "*.enc");
			// Leftover .enc files are removed whether setup succeeded or not, as in
			// SetupAllProcess.
			foreach(string filePath in filePaths)
			{
				System.IO.File.Delete( filePath );
			}

			//失敗ダイアログ
			if( m_isSuccessSetup == false )
			{
				string text = StringUtility.Format(TextDataManager.Change("MSG_MASTERGET_D_ERROR_UNREADABLE"), 24000);

				//マスタの種類がひとつでも悪いので不幸な出来事を起こすため前準備
				DialogManager.mInstance.CallAppliDialogBase(
					text,
					BaseDialog.ButtonType.Ok,
					delegate(Dialog dialog, int result)
					{
						if( result == 0 )
							GameStateManager.GotoTitle(false, false);
					},
					true);
				
				m_isSetuping = false;
				progress.SetLoadingCircle( false, true );
				progress.SetProgressActive(false);
			UnityEngine.Screen.sleepTimeout = -2;
				yield break;
			}
			// Two frames are yielded after the bar reaches 100 before the success state is
			// published.
			progress.SetProgress( PROGRESS_TABLE[(int)ProgressState.END] );
			yield return 0;
			yield return 0;
		
			//行動完了
			m_setupState = SETUP_STATE.SUCCESS;

			// The unpacked tables have been set up and their files deleted: no setup waits on them,
			// so a later update takes the packs again (the non-pack path reads those files).
			SaveDataManager.Data.first_packboot_saved = false;
			SaveDataManager.Save ();

			// Dropped only after the success state and save, so IsSetupSuccess turns true in one
			// step.
			m_isSetuping = false;
			progress.SetLoadingCircle( false, true );
			progress.SetProgressActive(false);
			UnityEngine.Screen.sleepTimeout = -2;
		}
		else
			yield return StartCoroutine(SetupAllProcess(versions));
		yield break;
	}
	#endregion
}
