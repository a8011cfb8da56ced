/*
 * Drives staged asset bundle downloads from a lazily created singleton component whose LateUpdate
 * runs a small state machine. DLStart picks a stage and calls start(), which makes the first
 * CheckAssetBundles call and moves to WAIT. In WAIT the same check repeats every frame with that
 * stage's bundle list. callbackAssetBundle turns loader results into state changes: success leads
 * to QUIT, either directly or through the SetupData coroutine, while a failure either opens an
 * error dialog at once or only sets m_isFail for ErrorMessageDialog to report later. quit() then
 * moves m_tutorial on to the next stage until a START stage or an all-type stage has finished.
 */
using UnityEngine;
using System.Collections;

public class AsyncAssetBundleDownload : MonoBehaviour
{
	private static AsyncAssetBundleDownload m_instance = null;

	public static string PREFAB_NAME = "Common/AssetBundleLoader/AsyncAssetBundleDownload";
	/// <summary>
	/// Created on first access by instantiating the prefab from Resources; if the prefab is missing
	/// or lacks this component the result is null, and the load is tried again on the next access.
	/// </summary>
	public static AsyncAssetBundleDownload mInstance
	{
		get
		{
			if( m_instance == null )
			{
				string prefab_name = PREFAB_NAME;
				var loadObject = Resources.Load( prefab_name ) as GameObject;
				if( loadObject != null )
				{
					var newObject = Instantiate<GameObject>( loadObject );
					m_instance = newObject.GetComponent<AsyncAssetBundleDownload>();
					if( m_instance != null )
					{
						m_instance.gameObject.SetActive( true );
					}
				}
			}
			return m_instance;
		}
	}

	//---インスタンスは残しているか？
	public static bool IsExistInstance()
	{
		// Checks for an instance without creating one, unlike mInstance.
		return( m_instance != null );
	}


	//---AssetBundleLoaderクラスへの参照
	public static AsyncAssetBundleDownload GetInstance()
	{
		return( mInstance );
	}

	//---インスタンス破棄
	public static void InstanceDestroy()
	{
		if( m_instance != null )
		{
			// Destroys the whole prefab object; clearing the field lets the next mInstance access
			// build a fresh one.
			Destroy( m_instance.gameObject );
			m_instance = null;
		}
	}

	//---アセットチェック
	private bool m_isSetup = false;
	/// <summary>
	/// Set when a download fails; while it is true wait() stops polling the loader, and the
	/// IsDownloadFail queries report it.
	/// </summary>
	private bool m_isFail = false;
	/// <summary>
	/// Last failure kind, kept so ErrorMessageDialog can show the matching dialog later; SUCCESS
	/// means there is nothing to report.
	/// </summary>
	private AssetBundleLoader.DownloadResult m_result = AssetBundleLoader.DownloadResult.SUCCESS;

	/// <summary>
	/// Stops a second error dialog from opening for the same failure; start() clears it for START
	/// and ALL, and restart() and Reset() also clear it.
	/// </summary>
	private bool m_isDialog = false;
	private bool m_pauseRequest = false;
	private bool m_introductionGame = false;

	private enum STATE
	{
		[Label("IDLE")] IDLE,
		[Label("START")] START,
		[Label("WAIT")] WAIT,
		[Label("QUIT")] QUIT,
		[Label("PAUSE")] PAUSE,
		[Label("NONE")] NONE,
	}
	/// <summary>
	/// NONE until Start() moves it to IDLE; LateUpdate dispatches on this every frame.
	/// </summary>
	private STATE m_nowState = STATE.NONE;
	/// <summary>
	/// State at the end of the previous LateUpdate, used by IsLoading to require WAIT on two frames
	/// in a row.
	/// </summary>
	private STATE m_oldState = STATE.NONE;

	// 追加DLファイルリスト
	public enum TUTORIAL
	{
		/// <summary>
		/// Declaration order matters because quit() advances with ++ and DLStart compares stages
		/// with &lt;, so DEMO_01 is followed by GAME and then DEMO_02A.
		/// </summary>
		[Label( "NONE" )] NONE,
		[Label( "START" )] START,
		[Label( "DEMO_01" )] DEMO_01,
		[Label( "GAME" )] GAME,
		[Label( "DEMO_02A" )] DEMO_02A,
		[Label( "ALL" )] ALL,
	}
	/// <summary>
	/// Stage being downloaded now.
	/// </summary>
	private TUTORIAL m_tutorial = TUTORIAL.NONE;
	/// <summary>
	/// Stage most recently passed to DLStart; the result queries branch on it, and restart()
	/// resumes from it.
	/// </summary>
	private TUTORIAL m_startTutorial = TUTORIAL.NONE;

	/// <summary>
	/// Bundle names for the START stage, passed by both start() and wait(); DEMO_02A and ALL pass
	/// null instead of a list.
	/// </summary>
	private readonly string[] TUTORIAL_START = new string[]
	{
		"sound",
		"opening_demo1",
		"opening_demo2",
		"animator_openingdemo",
		"model_body_0000_0049",
		"tex_skin_0000_0199",
		"motion_legacy_common",
	};
	private readonly string[] TUTORIAL_DEMO_01 = new string[]
	{
		"animator_goalperformance",
		"animator_ltoc_groundercross",
		"animator_ltoc_volley",
		"animator_ltol_onetwothree",
		"animator_ltor_farsidevolley",
		"animator_l_indirectfreekick",
		"animator_r_shortcorner",
		"animator_ltoc_decoy",
		"animator_result_win",

			"motion_legacy"
	};
	private readonly string[] TUTORIAL_GAME = new string[] {
		"animator_championship",

	};

	public void Awake()
	{
	}

	public void OnEnable()
	{
	}

	public void OnApplicationPause( bool bPause )
	{
	}

	public void OnApplicationQuit()
	{
	}

	public void Start()
	{
		m_nowState = STATE.IDLE;
	}

	public void LateUpdate()
	{
		// A handler's state change takes effect on the next frame, unless the handler calls
		// start() itself as quit() does.
		switch( m_nowState )
		{
		case STATE.IDLE:
			idle();
			break;
		case STATE.START:
			start();
			break;
		case STATE.WAIT:
			wait();
			break;
		case STATE.QUIT:
			quit();
			break;
		case STATE.PAUSE:
			pause();
			break;
		case STATE.NONE:
			none();
			break;
		}

		// Recorded after the handler runs so IsLoading can tell whether WAIT has lasted beyond one
		// frame.
		m_oldState = m_nowState;
	}

	private void callbackAssetBundle( AssetBundleLoader.DownloadResult result )
	{
		// Undoes the NeverSleep that start() set, whenever the loader reports back.
		UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.SystemSetting;

		switch( result )
		{
		case AssetBundleLoader.DownloadResult.SUCCESS:
			// Branches on the requested stage, not the current one, so a chain begun at DEMO_01
			// keeps taking the direct QUIT path after quit() has moved m_tutorial on to GAME.
			switch( m_startTutorial )
			{
			case TUTORIAL.NONE:
			case TUTORIAL.START:
			case TUTORIAL.ALL:
			default:
				if( IsAllAssetDl() )
				{
					// m_isSetup keeps a repeated SUCCESS callback from starting SetupData a second
					// time; SetupData sets QUIT itself when it finishes.
					if( !m_isSetup )
					{
						StartCoroutine( SetupData() );
					}
				}
				break;
			case TUTORIAL.DEMO_01:
			case TUTORIAL.GAME:
			case TUTORIAL.DEMO_02A:
				if( IsAllAssetDl() )
				{
					m_nowState = STATE.QUIT;
				}
				break;
			}
			break;
		case AssetBundleLoader.DownloadResult.FAIL_NETWORK:
			m_result = result;

			switch( m_startTutorial )
			{
			case TUTORIAL.NONE:
			case TUTORIAL.START:
			case TUTORIAL.ALL:
			default:
				// Staying in IDLE halts per-frame polling until the player retries; the dialog
				// button calls restart(), which resumes from m_startTutorial.
				m_nowState = STATE.IDLE;
				if( m_isDialog == false )
				{
					m_isDialog = true;
					m_nowState = STATE.IDLE;
					m_oldState = STATE.IDLE;
					DialogManager.mInstance.CallAppliDialogError(TextDataManager.Change( "MSG_TIMEOUT_D_AGAIN" ), BaseDialog.ButtonType.Ok,
						delegate ( Dialog dialog, int _result )
						{
							restart();
						}
						, Network.StatusCode.SUCCESS, true, TextDataManager.Change( "MSG_COMMON_B_RETRY" ) );
				}
				break;
			case TUTORIAL.DEMO_01:
			case TUTORIAL.GAME:
			case TUTORIAL.DEMO_02A:
				// Later stages only flag the failure and leave the dialog to ErrorMessageDialog.
				m_isFail = true;
				break;
			}
			break;
		case AssetBundleLoader.DownloadResult.FAIL_WRITE:
			m_result = result;
			switch( m_startTutorial )
			{
			case TUTORIAL.NONE:
			case TUTORIAL.START:
			case TUTORIAL.ALL:
			default:
				m_nowState = STATE.IDLE;

				if( m_isDialog == false )
				{
					m_isDialog = true;
					// A write failure offers no retry: dismissing the dialog marks the download as
					// failed and parks the machine in IDLE.
					DialogManager.mInstance.CallAppliDialogError(TextDataManager.Change( "MSG_ASSET_D_NOSHORTAGE" ), BaseDialog.ButtonType.Ok,
						delegate ( Dialog dialog, int _result )
						{
							m_isFail = true;
							m_nowState = STATE.IDLE;
							m_oldState = STATE.IDLE;
						}
						, Network.StatusCode.SUCCESS, true, null );
				}
				break;
			case TUTORIAL.DEMO_01:
			case TUTORIAL.GAME:
			case TUTORIAL.DEMO_02A:
				m_isFail = true;
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Shows the dialog for a failure that callbackAssetBundle only recorded in m_result, guarded
	/// by m_isDialog so it opens once. A network failure offers a retry through restart(), and a
	/// write failure returns to the title screen.
	/// </summary>
	public void ErrorMessageDialog()
	{
		switch( m_result )
		{
		case AssetBundleLoader.DownloadResult.SUCCESS:
			break;
		case AssetBundleLoader.DownloadResult.FAIL_NETWORK:
			if( m_isDialog == false )
			{
				m_isDialog = true;
				m_nowState = STATE.IDLE;
				m_oldState = STATE.IDLE;
				DialogManager.mInstance.CallAppliDialogError(TextDataManager.Change( "MSG_TIMEOUT_D_AGAIN" ), BaseDialog.ButtonType.Ok,
				delegate ( Dialog dialog, int _result )
				{
					restart();
				}
						, Network.StatusCode.SUCCESS, true, TextDataManager.Change( "MSG_COMMON_B_RETRY" ) );
			}
			break;
		case AssetBundleLoader.DownloadResult.FAIL_WRITE:
			if( m_isDialog == false )
			{
				m_isDialog = true;
				DialogManager.mInstance.CallAppliDialogError(TextDataManager.Change( "MSG_ASSET_D_NOSHORTAGE" ), BaseDialog.ButtonType.Ok,
				delegate ( Dialog dialog, int _result )
				{
					m_nowState = STATE.IDLE;
					m_oldState = STATE.IDLE;
					GameStateManager.GotoTitle( false, false );
				}
							, Network.StatusCode.SUCCESS, true, null );
			}
			break;
		}
	}

	public IEnumerator SetupData()
	{
		// Set first so callbackAssetBundle cannot start this coroutine again while it is still
		// running.
		m_isSetup = true;

		if( SaveDataManager.Data.m_ChangeLanguage )
		{
			SaveDataManager.Data.m_ChangeLanguage = false;
			SaveDataManager.Save();
		}

		// A newly downloaded loading background is applied, then one frame is yielded, since Unity
		// waits a frame for a value it does not treat as a yield instruction.
		if( AssetBundleLoader.mInstance.mIsDownloadLoadingBg )
		{
			AssetBundleLoader.mInstance.mIsDownloadLoadingBg = false;
			NowLoadingImage.Instance.SettingBgTexure();
			yield return false;
		}

		// New sound data makes the loaded sound stale, so playback stops and mIsSoundLoad is
		// cleared to force the reload below.
		if( AssetBundleLoader.mInstance.mIsDownloadSound )
		{
			AssetBundleLoader.mInstance.mIsDownloadSound = false;
			if( Sound.mIsSoundLoad )
			{
				Sound.StopBgm();
				Sound.StopJingle();
				Sound.StopSe();
				Sound.mIsSoundLoad = false;
			}
		}

		// Reloads sound only if the sound bundle file exists locally; otherwise setup still
		// finishes with sound unloaded.
		if( Sound.mIsSoundLoad == false )
		{
			string file = AssetBundleData.GetAssetFileName( AssetBundleData.ASSET_TYPE.SOUND );
			if( AssetBundleLoader.mInstance.IsExistFile( file ) )
			{
				AssetBundle bundle;
				bundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal( file );
				if( bundle != null )
				{
					// Old sound assets are dropped and the unload awaited before SetupSound reads
					// the new bundle, which is unloaded once setup completes.
					Sound.GetInstance().DeleteAssetsSound();
					AsyncOperation operation = Resources.UnloadUnusedAssets();
					while( !operation.isDone ) 
					{
						yield return null;
					}
					yield return StartCoroutine( Sound.GetInstance().SetupSound( bundle ) );
					AssetBundleLoader.UnLoadCurrentAssetBundle();
					bundle = null;
				}
			}
		}

		Resources.UnloadUnusedAssets();

		yield return false; // フリーズ対策

		// Returns control to the state machine, where quit() decides whether another stage
		// follows.
		m_nowState = STATE.QUIT;
	}

	//---IDLE
	private void idle()
	{
		m_introductionGame = false;
		m_pauseRequest = false;
	}
	//---START
	private void start()
	{
		// Keeps the screen awake during the download; callbackAssetBundle restores the system
		// setting.
		UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;

		var assetBundleLoader = AssetBundleLoader.mInstance;
		// With no loader the state stays START, so LateUpdate calls this again next frame.
		if( assetBundleLoader == null )
		{
			return;
		}

		assetBundleLoader.ResetDownloadPercent();

		//---START
		m_nowState = STATE.WAIT;

		// start() passes true and wait() passes false for the same list. START and ALL reset the
		// failure, dialog and setup flags, DEMO_01 resets only the failure flag and result, and
		// GAME and DEMO_02A reset nothing.
		switch( m_tutorial )
		{
		case TUTORIAL.NONE:
		default:
			break;
		case TUTORIAL.START:
			m_isSetup = false;
			m_isFail = false;
			m_isDialog = false;
			m_result = AssetBundleLoader.DownloadResult.SUCCESS;
			assetBundleLoader.CheckAssetBundles( new AssetBundleLoader.SetupCallback( callbackAssetBundle ), true, TUTORIAL_START );
			break;
		case TUTORIAL.DEMO_01:
			m_isFail = false;
			m_result = AssetBundleLoader.DownloadResult.SUCCESS;
			assetBundleLoader.CheckAssetBundles( new AssetBundleLoader.SetupCallback( callbackAssetBundle ), true, TUTORIAL_DEMO_01 );
			break;
		case TUTORIAL.GAME:
			assetBundleLoader.CheckAssetBundles( new AssetBundleLoader.SetupCallback( callbackAssetBundle ), true, TUTORIAL_GAME );
			break;
		case TUTORIAL.DEMO_02A:
			assetBundleLoader.CheckAssetBundles( new AssetBundleLoader.SetupCallback( callbackAssetBundle ), true, null );
			break;
		case TUTORIAL.ALL:
			m_isSetup = false;
			m_isFail = false;
			m_isDialog = false;
			m_result = AssetBundleLoader.DownloadResult.SUCCESS;
			assetBundleLoader.CheckAssetBundles( new AssetBundleLoader.SetupCallback( callbackAssetBundle ), true, null );
			break;
		}
	}
	//---WAIT
	private void wait()
	{
		if( ( m_nowState != STATE.NONE ) )
		{
			// After a failure the stage sits in WAIT without polling until restart() clears the
			// flag.
			if( m_isFail )
			{
				return;
			}

			//---PAUSE
			if( m_pauseRequest )
			{
				// PAUSE is entered only from WAIT.
				m_nowState = STATE.PAUSE;
			}
			else
			{
				switch( m_tutorial )
				{
				case TUTORIAL.NONE:
				default:
					break;
				case TUTORIAL.START:
					AssetBundleLoader.mInstance.CheckAssetBundles( new AssetBundleLoader.SetupCallback( callbackAssetBundle ), false, TUTORIAL_START );
					break;
				case TUTORIAL.DEMO_01:
					AssetBundleLoader.mInstance.CheckAssetBundles( new AssetBundleLoader.SetupCallback( callbackAssetBundle ), false, TUTORIAL_DEMO_01 );
					break;
				case TUTORIAL.GAME:
					AssetBundleLoader.mInstance.CheckAssetBundles( new AssetBundleLoader.SetupCallback( callbackAssetBundle ), false, TUTORIAL_GAME );
					break;
				case TUTORIAL.DEMO_02A:
				case TUTORIAL.ALL:
					AssetBundleLoader.mInstance.CheckAssetBundles( new AssetBundleLoader.SetupCallback( callbackAssetBundle ), false, null );
					break;
				}
			}
		}
	}
	//---QUIT
	private void quit()
	{
		m_nowState = STATE.NONE;

		// Chaining stops after a START stage or an all-type stage, checking both the requested and
		// the current stage. For example, DLStart(DEMO_01) runs DEMO_01, then GAME, then DEMO_02A,
		// and stops there in NONE.
		if( IsDlStateAll() == false &&
			IsDlStateStart() == false )
		{
			++m_tutorial;

			m_nowState = STATE.START;
			start();  // 一括で、DLする。
		}
	}
	//---PAUSE
	private void pause()
	{
		if( m_pauseRequest )
		{
			Resources.UnloadUnusedAssets();

			// A deactivated component gets no LateUpdate, so the machine stays in PAUSE until
			// EndIntroductionGame reactivates it and sets WAIT.
			this.gameObject.SetActive( false );
		}
		m_pauseRequest = false;
	}
	//---NONE
	private void none()
	{
		m_introductionGame = false;
		m_pauseRequest = false;
	}
	//---RESTART
	private void restart()
	{
		// Resumes from the stage the caller requested, not from the stage that failed.
		m_tutorial = m_startTutorial;	// 終わったところから、再開する
		m_nowState = STATE.START;
		m_oldState = STATE.IDLE;
		start();
		// Cleared after start() because start() resets them for only some stages.
		m_isFail = false;
		m_isDialog = false;
		m_result = AssetBundleLoader.DownloadResult.SUCCESS;
		AssetBundleLoader.mInstance.Index = 0;
		AssetBundleLoader.mInstance.ResetDownloadPercent();
	}

	//---StartDownload
	public void DLStart( TUTORIAL tutorial = TUTORIAL.ALL )
	{
		// A later stage is accepted only from IDLE or NONE, the same stage only from IDLE, and an
		// earlier stage never. For example, with m_tutorial at DEMO_01 and the state NONE,
		// DLStart(GAME) starts GAME but DLStart(DEMO_01) does nothing.
		bool result = false;

		if( m_tutorial < tutorial )
		{
			if( ( m_nowState == STATE.IDLE ) ||
			    ( m_nowState == STATE.NONE ) )
			{
				result = true;
				m_tutorial = tutorial;
			}
		}
		else if( m_tutorial == tutorial )
		{
			if( m_nowState == STATE.IDLE )
			{
				result = true;
			}
		}
		else if( m_tutorial > tutorial )
		{
			result = false;
		}

		// Recorded even when the request is rejected, so the result queries then judge progress
		// against this stage.
		m_startTutorial = tutorial;

		if( result )
		{
			m_nowState = STATE.START;
			start();
		}
	}

	//---AllAssetのDL終了
	public bool IsAllAssetDl()
	{
		return AssetBundleLoader.mInstance.IsAllAssetDl();
	}

	//---IsLoading
	public bool IsLoading()
	{
		// The frame in which start() runs reports false, because m_oldState has not yet become
		// WAIT.
		return( ( m_nowState == STATE.WAIT ) && ( m_oldState == STATE.WAIT ) );
	}
	//---IsLoadEnd
	public bool IsLoadEnd()
	{
		// For an all-type request the end is the NONE state. For an earlier request, reaching any
		// later stage counts as done, because quit() only advances after a success;
		// DLStart(DEMO_01) reports done once m_tutorial reaches GAME.
		if( IsStartDlStateAll() )
		{
			return ( m_nowState == STATE.NONE );
		}
		else if( ( IsStartDlStateAll() == false ) &&
			( m_startTutorial < m_tutorial ) )
		{
			return true;
		}
		else if( IsNowDlStateAll() &&
		         m_startTutorial != TUTORIAL.ALL )
		{
			return false;
		}

		return ( m_nowState == STATE.NONE );
	}
	//---IsDownloadFail
	public bool IsAllDownloadFail()
	{
		// Only an all-type request can report failure here.
		return ( IsStartDlStateAll() && m_isFail );
	}
	//---IsDownloadFail
	public bool IsDownloadFail()
	{
		// A failure in a stage chained after the requested one does not count as failure of the
		// request.
		if( IsStartDlStateAll() )
		{
			return m_isFail;
		}
		else if( ( IsStartDlStateAll() == false ) &&
			( m_startTutorial < m_tutorial ) )
		{
			return false;
		}
		else if( IsNowDlStateAll() &&
		         m_startTutorial != TUTORIAL.ALL )
		{
			return false;
		}

		return m_isFail;
	}
	public bool IsDownloadFailNow()
	{
		return m_isFail;
	}

	public TUTORIAL GetStartTutorialState()
	{
		return m_startTutorial;
	}
	public TUTORIAL GetTutorialState()
	{
		return m_tutorial;
	}
	public void SetTutorialStateAll()
	{
		// Promotes DEMO_02A to ALL and clears m_isSetup so the next successful check can run
		// SetupData again.
		if( m_tutorial == TUTORIAL.DEMO_02A )
		{
			if( m_startTutorial != TUTORIAL.ALL )
			{
				m_startTutorial = TUTORIAL.ALL;
				m_tutorial = TUTORIAL.ALL;
				m_isSetup = false;
			}
		}
	}

	//---Nop
	public void Nop()
	{
	}

	//---Abort
	public void Abort()
	{
		AssetBundleLoader.mInstance.Abort();
	}

	//---StartIntroductionGame
	public void StartIntroductionGame()
	{
		m_introductionGame = true;
	}

	//---EndIntroductionGame
	public void EndIntroductionGame()
	{
		m_introductionGame = false;
		this.gameObject.SetActive( true );
		m_pauseRequest = false;
		if( m_nowState == STATE.PAUSE )
		{
			m_nowState = STATE.WAIT;
		}
	}
	//---IsIntroductionGame
	public bool IsIntroductionGame()
	{
		return m_introductionGame;
		
	}

	//---IsPause
	public bool IsPause()
	{
		return ( m_pauseRequest || ( m_nowState == STATE.PAUSE ) );
	}

	//---リセット
	public void Reset()
	{
		// Leaves m_tutorial unchanged, so afterwards DLStart refuses the same stage from NONE and
		// accepts only a later one.
		m_nowState = STATE.NONE;
		m_oldState = STATE.NONE;

		m_isSetup = false;
		m_isFail = false;
		m_isDialog = false;
		m_result = AssetBundleLoader.DownloadResult.SUCCESS;
		AssetBundleLoader.mInstance.Index = 0;
		AssetBundleLoader.mInstance.ResetDownloadPercent();
	}

	/// <summary>
	/// True when either the requested or the current stage is START, which stops quit() from
	/// chaining.
	/// </summary>
	private bool IsDlStateStart()
	{
		if( m_startTutorial == TUTORIAL.START || m_tutorial == TUTORIAL.START )
		{
			return true;
		}
		return false;
	}
	private bool IsDlStateAll()
	{
		if( m_startTutorial == TUTORIAL.DEMO_02A ||
			m_startTutorial == TUTORIAL.ALL ||
			m_tutorial == TUTORIAL.DEMO_02A ||
			m_tutorial == TUTORIAL.ALL )
		{
			return true;
		}
		return false;
	}
	private bool IsStartDlStateAll()
	{
		if( m_startTutorial == TUTORIAL.DEMO_02A ||
			m_startTutorial == TUTORIAL.ALL )
		{
			return true;
		}
		return false;
	}
	private bool IsNowDlStateAll()
	{
		if( m_tutorial == TUTORIAL.DEMO_02A ||
			m_tutorial == TUTORIAL.ALL )
		{
			return true;
		}
		return false;
	}

	public bool IsErrorDialog()
	{
		return m_isDialog;
	}

	//---AssereDataFileを削除する
	private void deleteCachePathAssetData()
	{
		// Resets the resolution setting, then deletes files in the save directory whose extension
		// matches the loader's save extension; subfolders are not searched.
		SaveDataManager.Data.m_Resolution = CommonParam.RESOLUTION.NORMAL_SPEC;
		SaveDataManager.Save();

		string path = PathUtil.GetSaveDirectoryPath();
		System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo( path );

		if( directoryInfo.Exists )
		{
			System.IO.FileInfo[] subFiles = directoryInfo.GetFiles();
			foreach( var subFile in subFiles )
			{
				// ダウンロードファイルかどうか確認
				if( subFile.Extension == AssetBundleLoader.EXTENSION_SAVE )
				{
					System.IO.File.Delete( path + subFile.Name );
				}
			}
		}
	}
}
