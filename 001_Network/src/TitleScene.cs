using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using Network;
using TrackingServices;
using System;
using System.Diagnostics;
using PlayerAvatar;
using DataBase;

public class TitleScene : SceneBase
{
	/// <summary>
	/// 継続してゲーム起動をし続けている状態を表すフラグ
	/// </summary>
	private static bool s_isOpeningEnd = false;

	/// <summary>
	/// ゲームセンターのログイン待ち時間
	/// </summary>
	private static readonly int GAME_CENTER_LOGIN_START_COUNT = 150;

	private static bool s_isLoadingDisable = false;

	/// <summary>
	/// 継続してゲーム起動をし続けている状態を表すフラグプロパティ
	/// </summary>
	public static bool IsOpeningEnd
	{
		get {
			return s_isOpeningEnd;
		} 
		set {
			s_isOpeningEnd = value;
		}
	}

	[SerializeField]
	public GameObject e_Language;

	[SerializeField]
	public NationalityWindow e_Nationality;

	[SerializeField]
	public AgreementWindow e_AgreementWindow;

	[SerializeField]
	public DeviceChangeView e_LoginDeviceChangeView;

	[SerializeField]
	public GameObject e_LoginDeviceChangeViewObject;

	[SerializeField]
	public Image e_TitleBgImage;

	[SerializeField]
	public ImageLocalize e_TitleBgImageLocalize;

	[SerializeField]
	public GameObject e_Initialize;

	[SerializeField]
	public GameObject e_Title;

	[SerializeField]
	public GameObject e_CanvasObj;

	[SerializeField]
	public GameObject e_CanvasObjFirstTime;

	[SerializeField]
	public AnimationControler e_AnimCon;

	[SerializeField]
	public AnimationControler e_AnimConFirstTime;

	[SerializeField]
	public GameObject e_LogoObjAllData;

	[SerializeField]
	public GameObject e_LogoObjCY;

	[SerializeField]
	public GameObject e_LogoObjSYLAVO;

	[SerializeField]
	public List<CustomText> eTitleTextList = new List<CustomText>();

	[SerializeField]
	public GameObject e_DivisionObj;

	[Space(10)]
	public SNSDeviceSelect e_SNSDeviceSelect;
	/// <summary>
	/// シーンの状態
	/// </summary>
	private State m_state;
	
	/// <summary>
	/// ロゴオブジェクト
	/// </summary>
	private GameObject m_logoObjData;

	/// <summary>
	/// ロゴのステート
	/// </summary>
	private LogoState m_logoState;

	/// <summary>
	/// ロゴの表示時間
	/// </summary>
	private float m_logoTime;

	/// <summary>
	/// セーブデータチェックのステートはステート
	/// </summary>
	private SaveDataLoadingState m_saveDataLoadingState;

	/// <summary>
	/// ロードのステート
	/// </summary>
	private LoadingState m_loadingState;

	/// <summary>
	/// マスターロードのステート
	/// </summary>
	private LoadingMasterProc m_loadingMasterProc;

	/// <summary>
	/// ブートロードのステート
	/// </summary>
	private LoadingBootProc m_loadingBootProc;

	/// <summary>
	/// サウンドロードのステート
	/// </summary>
	private LoadingSoundProc m_loadingSoundProc;

	/// <summary>
	/// 言語変更のステート
	/// </summary>
	private ChangeLanguageState m_changeLanguageState;

	/// <summary>
	/// スタートボタンを押した後ののステート
	/// </summary>
	private StartAfterState m_startAfterState;

	/// <summary>
	/// ニュースボタンを押した後ののステート
	/// </summary>
	private NewsAfterState m_newsAfterState;

	/// <summary>
	/// 端末引き継ぎボタンを押した後ののステート
	/// </summary>
	private DeviceAfterState m_deviceAfterState;

	/// <summary>
	/// 何度目の起動かのステート
	/// </summary>
	private DivisionAfterState m_divisionAfterState;

	/// <summary>
	/// 初回起動か
	/// </summary>
	private bool m_isFirstTime = false;

	/// <summary>
	/// 起動時のアニメーションコントロール
	/// </summary>
	private AnimationControler m_animCon;

	/// <summary>
	/// セッションID
	/// </summary>
	private string m_sessionId;
	
	/// <summary>
	/// 規約バージョン
	/// </summary>
	private int m_useAgreement;

	/// <summary>
	/// バージョンファイル
	/// </summary>
	private List<Versions> mVersionsList;

	/// <summary>
	/// CDNから持ってくるパック（マスターデータ）の個数
	/// </summary>
	private List<string> mMasterPackUrlList;

	/// <summary>
	/// CDNから持ってくるパック（マスターデータ）のフラグ
	/// </summary>
	private bool m_hasMasterVersion = false;

	/// <summary>
	/// マスターセットアップ中か
	/// </summary>
	private bool m_isSetupMaster = false;

	/// <summary>
	/// 地域マスターセットアップ中か
	/// </summary>
	private bool m_isSetupRegions = false;

	/// <summary>
	/// スタートボタンを押したか
	/// </summary>
	private bool m_isPushStartButton = false;

	/// <summary>
	/// 描き込みステップ
	/// </summary>
	private AssetDownloadStep m_step;

	/// <summary>
	/// 待ちフレーム数
	/// </summary>
	private int m_assetWaitFrame;

	// News遷移時の埋め込みURL
	private string m_newUrl;

	// リセットする場合
	private bool m_isReset = false;
	private bool m_isDelete = false;
	
	private static bool m_isGetUrlRedirect;

	/// <summary>
	/// メンテナンス状態のフラグ
	/// </summary>
	private bool m_isMaintenance = false;
	private bool m_isStartGameCenterLogin = false;
	private int m_gameCenterLoginCount = 0;

	private bool m_isActive = false;

	private StartGameInfo m_startGameData = new StartGameInfo();

	/// <summary>
	/// アプリ起動時の全体状態
	/// </summary>
	public enum State
	{
		[Label( "LOGO_CY" )]
		LOGO_CY,
		[Label( "CHANGE_LANGUAGE" )]
		CHANGE_LANGUAGE,
		[Label( "LOADING" )]
		LOADING,
		[Label( "LANGUAGE" )]
		LANGUAGE,
		[Label( "TITLE" )]
		TITLE,
		[Label( "AFTER_START_BTN" )]
		AFTER_START_BTN,
		[Label( "AFTER_NEWS_BTN" )]
		AFTER_NEWS_BTN,
		[Label( "AFTER_RE_DOWNLOAD_BTN" )]
		AFTER_RE_DOWNLOAD_BTN,
		[Label( "AFTER_SUPPORT_BTN" )]
		AFTER_SUPPORT_BTN,
		[Label( "AFTER_DEVICE_CHANGE_BTN" )]
		AFTER_DEVICE_CHANGE_BTN,
		[Label( "AFTER_DIVISION_CHANGE_BTN" )]
		AFTER_DIVISION_CHANGE_BTN,
		[Label( "ROOTED_DIALOG_WAIT" )]
		ROOTED_DIALOG_WAIT,
	};
	
	/// <summary>
	/// ロゴ表示時間より長い場合
	/// </summary>
	private static float LOGO_FADE_TIME;
	/// <summary>
	/// ロゴのフェードインの時間
	/// </summary>
	private static float LOGO_FADEIN_TIME;
	/// <summary>
	/// ロゴのフェードアウトの時間
	/// </summary>
	private static float LOGO_FADEOUT_TIME;
	/// <summary>
	/// タイトル背景のパス
	/// </summary>
	private static string TITLE_BG_PATH_BASE;

	/// <summary>
	///  ロゴ状態
	/// </summary>
	private enum LogoState
	{
		[Label( "INIT" )]
		INIT,
		[Label( "FADE_IN" )]
		FADE_IN,
		[Label( "WAIT" )]
		WAIT,
		[Label( "FADE_OUT" )]
		FADE_OUT,
	};
	
	/// <summary>
	///  ロード状態
	/// </summary>
	private enum LoadingState
	{
		[Label("INIT")]
		INIT,
		[Label("WAIT")]
		WAIT,
		[Label("EXIT")]
		EXIT,
	};
	
	/// <summary>
	/// boot ロード状態
	/// </summary>
	private enum LoadingMasterProc
	{
		[Label( "INIT" )]
		INIT,
		[Label( "BOOT_EXIT" )]
		BOOT_EXIT,
		[Label( "DECODE_WAIT" )]
		DECODE_WAIT,
		[Label( "EXIT" )]
		EXIT,
	};
	
	/// <summary>
	/// マスター ロード状態
	/// </summary>
	private enum LoadingBootProc
	{
		[Label("INIT")]
		INIT,
		[Label("BOOT_EXIT")]
		EXIT,
	};
	
	/// <summary>
	/// サウンド ロード状態
	/// </summary>
	private enum LoadingSoundProc
	{
		[Label("INIT")]
		INIT,
		[Label("WAIT")]
		WAIT,
		[Label("EXIT")]
		EXIT,
	};

	/// <summary>
	/// 言語変更 ロード状態
	/// </summary>
	private enum ChangeLanguageState
	{
		[Label( "INIT" )]
		INIT,
		[Label( "WAIT" )]
		WAIT,
		[Label( "EXIT" )]
		EXIT,
	};

	/// <summary>
	/// セーブデータ ロード状態
	/// </summary>
	private enum SaveDataLoadingState
	{
		[Label("INIT")]
		INIT,
		[Label("SAVE_CHECK_WAIT")]
		SAVE_CHECK_WAIT,
		[Label("EXIT")]
		EXIT,
	};

	private enum StartAfterState
	{
		[Label( "ANIM_WAIT" )]
		ANIM_WAIT,
		[Label( "GET_URL_REDIRECT" )]
		GET_URL_REDIRECT,
		[Label( "WAIT_GET_URL_REDIRECT" )]
		WAIT_GET_URL_REDIRECT,
		[Label( "GET_APPLICATION_STATUS" )]
		GET_APPLICATION_STATUS,
		[Label( "WAIT_GET_APPLICATION_STATUS" )]
		WAIT_GET_APPLICATION_STATUS,
		[Label( "LOGIN" )]
		LOGIN,
		[Label( "WAIT_LOGIN" )]
		WAIT_LOGIN,
		[Label( "SUCCESS_LOGIN" )]
		SUCCESS_LOGIN,
		[Label( "AFTER_LOGIN" )]
		AFTER_LOGIN,
		[Label( "GET_MASTER_PACKS" )]
		GET_MASTER_PACKS,
		[Label( "SET_UP_MASTER_INIT" )]
		SET_UP_MASTER_INIT,
		[Label( "SET_UP_MASTER_INIT_WAIT" )]
		SET_UP_MASTER_INIT_WAIT,
		[Label( "SET_UP_MASTER_WAIT" )]
		SET_UP_MASTER_WAIT,
		[Label( "SET_UP_USER" )]
		SET_UP_USER,
		[Label( "OWNER_NOT_FOUND" )]
		OWNER_NOT_FOUND,
		[Label( "SET_UP_REGION_MASTER_INIT" )]
		SET_UP_REGION_MASTER_INIT,
		[Label( "SET_UP_REGION_MASTER_INIT_WAIT" )]
		SET_UP_REGION_MASTER_INIT_WAIT,
		[Label( "SET_UP_REGION_MASTER_WAIT" )]
		SET_UP_REGION_MASTER_WAIT,
		[Label( "ASSET_DOWNLOADING" )]
		ASSET_DOWNLOADING,
		[Label( "CREATE_DUMMY_USER" )]
		CREATE_DUMMY_USER,
		[Label( "WAIT_CREATE_DUMMY_USER" )]
		WAIT_CREATE_DUMMY_USER,
		[Label( "INITIALIZE_TEAM_START_WAIT" )]
		INITIALIZE_TEAM_START_WAIT,
		[Label( "INITIALIZE_TEAM" )]
		INITIALIZE_TEAM,
		[Label( "NATIONALITY" )]
		NATIONALITY,
		[Label( "AGREEMENT_RENEW" )]
		AGREEMENT_RENEW,
		[Label( "AGREEMENT" )]
		AGREEMENT,
		[Label( "AGREEMENT_SAVE_WAIT" )]
		AGREEMENT_SAVE_WAIT,
		[Label( "GAME_CENTER_LOGIN_WAIT" )]
		GAME_CENTER_LOGIN_WAIT,
		[Label( "NOTHING" )]
		NOTHING,
	};

	private enum NewsAfterState
	{
		[Label( "GET_URL_REDIRECT" )]
		GET_URL_REDIRECT,
		[Label( "WAIT_GET_URL_REDIRECT" )]
		WAIT_GET_URL_REDIRECT,
		[Label( "GET_MASTER_VERSIONS" )]
		GET_MASTER_VERSIONS,
		[Label( "WAIT_GET_MASTER_VERSIONS" )]
		WAIT_GET_MASTER_VERSIONS,
		[Label( "WEBVIEW" )]
		WEBVIEW,
		[Label( "NOTHING" )]
		NOTHING,
	};

	private enum DeviceAfterState
	{
		[Label( "GET_URL_REDIRECT" )]
		GET_URL_REDIRECT,
		[Label( "WAIT_GET_URL_REDIRECT" )]
		WAIT_GET_URL_REDIRECT,
		[Label( "GET_APPLICATION_STATUS" )]
		GET_APPLICATION_STATUS,
		[Label( "WAIT_GET_APPLICATION_STATUS" )]
		WAIT_GET_APPLICATION_STATUS,
		[Label( "DEVICE_CHANGE" )]
		DEVICE_CHANGE,
		[Label( "NOTHING" )]
		NOTHING,
	};

	private enum DivisionAfterState
	{
		[Label( "GET_URL_REDIRECT" )]
		GET_URL_REDIRECT,
		[Label( "WAIT_GET_URL_REDIRECT" )]
		WAIT_GET_URL_REDIRECT,
		[Label( "DIVISION_CHANGE" )]
		DIVISION_CHANGE,
		[Label( "NOTHING" )]
		NOTHING,
	};

	private enum AssetDownloadStep
	{
		[Label( "START" )]
		START,
		[Label( "WAIT" )]
		WAIT,
		[Label( "QUIT" )]
		QUIT,
		[Label( "NONE" )]
		NONE,
	};

	/// <summary>
	/// Awake.
	/// </summary>
	public void Awake()
	{
		// system/フォントデータを取得する処理
		fonts = getFontNames();
		if(e_Title != null)
		{
			e_Title.SetActive( false );
		}
		BellevoFlurryManager.Create();
		m_state = State.LOGO_CY;
		// 課金管理クラスのの起動
		InAppPurchaseManager iapMan = InAppPurchaseManager.GetInstance();
		m_logoObjData = e_LogoObjCY;
		if(m_logoObjData == null)
		{
			return;
		}

		// 待ちフレーム数の設定
		m_assetWaitFrame = 0;

		// 必要なオブジェクトを非アクティブ化していく
		e_CanvasObj.SetActive(false);
		e_CanvasObjFirstTime.SetActive(false);
		e_LogoObjAllData.SetActive(false);
		m_logoObjData.SetActive(false);
		e_LoginDeviceChangeViewObject.SetActive(true);
		e_LoginDeviceChangeView.gameObject.SetActive(false);
		e_Language.SetActive(false);
		e_Nationality.gameObject.SetActive(false);
		e_AgreementWindow.gameObject.SetActive(false);
		setupDefaultTitleBgTexture();

		// シーン登録
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.TITLE, this);
		ActivateScene(false, false);
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		// 2014/12/16 分析タグをON
		TrackingManager.sInstance.Init();
		// 2015/09/20 チャットの設定
		KonnectChatInterface.CreateInstance();
	}

	/// <summary>
	/// シーンのアクティブ状態を切り替える
	/// </summary>
	/// <param name="isActive">アクティブ状態</param>
	public override void SetActive(bool active)
	{
		bool isActive = gameObject.activeSelf;
		gameObject.SetActive(active);

		// 変更があるときは
		if (isActive != active)
		{
			// アクティブの場合はList追加
			if (active)
			{
				BackButtonManager.Instance.AddList(gameObject);
				m_isActive = true;
			}
			else
			{
				// NowLoading解除
				if (s_isLoadingDisable)
				{
					s_isLoadingDisable = false;
					NowLoadingImage.Instance.Disable(true);
				}

				// アクティブの場合はList削除
				if (m_isActive)
				{
					BackButtonManager.Instance.DeleteList(gameObject);
					m_isActive = false;
				}
			}

		}
	}

	void OnApplicationPause(bool bPause)
	{
	}

	void Update()
	{
		switch ( m_state )
		{
			// ロゴ状態
			case State.LOGO_CY:
				logoProc();
				break;
			// 言語変更状態
			case State.CHANGE_LANGUAGE:
				changeLanguageProc();
				break;
			// ロード状態
			case State.LOADING:
				loadingProc();
				break;
			// 言語状態
			case State.LANGUAGE:
				languageProc();
				break;
			// タイトル状態
			case State.TITLE:
				titleProc();
				break;
			// スタートボタンを押した後状態
			case State.AFTER_START_BTN:
				afterStartProc();
				break;
			// アセットの再ダウンロード後状態
			case State.AFTER_RE_DOWNLOAD_BTN:
				afterReDownloadProc();
				break;
			// ニュースを押した後状態
			case State.AFTER_NEWS_BTN:
				newsProc();
				break;
			// サポートを押した後状態
			case State.AFTER_SUPPORT_BTN:
				supportProc();
				break;
			// 端末引き継ぎを押した後状態
			case State.AFTER_DEVICE_CHANGE_BTN:
				deviceProc();
				break;
			// 端末引き継ぎを押した後状態
			case State.AFTER_DIVISION_CHANGE_BTN:
				divisionProc();
				break;
			// ダイアログの返答待ちの場合
			case State.ROOTED_DIALOG_WAIT:
				break;
		}
	}

	List<string> fonts;
	private List<string> getInstalledFontNames(string[] orders)
	{
		string[] fontnames = Font.GetOSInstalledFontNames();
		List<string> installedFonts = new List<string>();
		foreach (string order in orders)
		{
			foreach (string fontname in fontnames)
			{
				if (order == fontname)
				{
					installedFonts.Add(order);
				}
			}
		}

		return installedFonts;
	}
	private List<string> getFontNames()
	{
		SystemLanguage lang = Application.systemLanguage;
		// 日本語用
		if (lang == SystemLanguage.Japanese)
		{
			string[] order = { "Noto Sans CJK JP", "Droid Sans Japanese", "MotoyaLCedar", "MotoyaLMaru", "RobotoSansFallback", "Droid Sans Fallback" };
			return getInstalledFontNames(order);
		}
		// 中国語用
		else if (lang == SystemLanguage.Chinese)
		{
			// 指定のフォントは持っていないのでシステムフォント
			string[] order = { "Noto Sans CJK", "Droid Sans Fallback", "MotoyaLCedar", "MotoyaLMaru", "RobotoSansFallback" };
			return getInstalledFontNames(order);
		}

		return null;
	}
	public void OnGUI()
	{
		if (fonts != null)
		{
			if (fonts.Count != 0)
			{
				GUI.skin.font = Font.CreateDynamicFontFromOSFont(fonts[0], 12);
			}
			fonts = null;
		}
	}

	/// <summary>
	/// タイトル状態の初期化
	/// </summary>
	void initTitleStatus()
	{
		// タイトル状態に戻る
		ResetState(State.TITLE);
		// 追加ステートを戻す
		resetAfterState();

		// 起動終了フラグをリセット
		IsOpeningEnd = false;
	}

	/// <summary>
	/// Init.
	/// </summary>
	protected override void init()
	{
		// タイトルに戻ってきたら
		PlayerAvatar.AvatarGenerator.Instance.GenerateEnable = false;
		if (IsOpeningEnd)
		{
			// 戻ってきたときの処理
			AsyncAssetBundleDownload instance = AsyncAssetBundleDownload.GetInstance();
			if (instance != null)
			{
				// 金策フロー
				m_startAfterState = StartAfterState.ASSET_DOWNLOADING;	// 最初に戻る
				instance.SetTutorialStateAll();

				// ダウンロードに失敗していた場合ダイアログを表示
				if (instance.IsDownloadFail())
				{
					instance.ErrorMessageDialog();
				}
			}
			else
			{
				// 通常フロー
				if (m_isGetUrlRedirect)
				{
					// アセット再DL開始
					m_startAfterState = StartAfterState.GET_APPLICATION_STATUS;
				}
				else
				{
					// アセット再DL開始
					m_startAfterState = StartAfterState.GET_URL_REDIRECT;
				}
			}

			// NowLoading設定
			NowLoadingImage nowLoading = NowLoadingImage.Instance;
			if (nowLoading != null)
			{
				nowLoading.SetProgressActive(true);
				nowLoading.SetTipsActive(true);
				nowLoading.SetTipsType(1);
				nowLoading.Enable();
			}

			m_step = AssetDownloadStep.START;	// 最初に戻る
			m_assetWaitFrame = 15;	// 退場待ち
			return;
		}
		else
		{
			if (GameStateManager.IsExistInstance)
			{
				// タイトルに戻る処理
				if (GameStateManager.Instance.mIsBackToTitle)
				{
					// 呼び出し対象のタイトルは表示するので
					e_Title.SetActive(true);
					m_isGetUrlRedirect = true;
					// アニメーションオブジェクトの受け渡し
					m_animCon = e_AnimCon;
					if (GameStateManager.Instance.mIsMaintenance)
					{
						// ニュースへ
						ResetState(State.AFTER_NEWS_BTN);
					}
					else
					{
						ResetState(State.TITLE, GameStateManager.Instance.m_IsCashDelete);
					}

					GameStateManager.Instance.mIsBackToTitle = false;
					GameStateManager.Instance.mIsMaintenance = false;
				}
				else if (GameStateManager.Instance.mIsChangeRegion)
				{
					m_isGetUrlRedirect = true;
					// アニメーションオブジェクトの受け渡し
					m_animCon = e_AnimCon;
					ResetState(State.CHANGE_LANGUAGE, true);
					GameStateManager.Instance.mIsChangeRegion = false;
				}

				// 最後に、ロードしたものを使用するように
				setupTitleBgTexture();
			}

			if (m_state == State.TITLE || m_state == State.CHANGE_LANGUAGE || m_state == State.AFTER_NEWS_BTN)
			{
				if (m_isReset == true)
				{
					// シーンをリセットをする
					SceneChanger.Instance.SceneReset();
					if (GameStateManager.GetInstance().mTitleScene == null)
					{
						GameStateManager.GetInstance().mTitleScene = gameObject;
					}

					// サインアップ前かどうか
					bool IsFirstBoot = !SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SIGN_UP");
					if (IsFirstBoot)
					{
						// AsyncAssetBundleDownloadの破棄
						AsyncAssetBundleDownload instance = AsyncAssetBundleDownload.GetInstance();
						if(instance != null)
						{
							AsyncAssetBundleDownload.InstanceDestroy();
						}
					}
					else
					{
						if (MenuCommon.IsInstance)
						{
							MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.HIDE);
						}
					}

					m_isReset = false;
					m_isDelete = GameStateManager.Instance.m_IsCashDelete;
					GameStateManager.Instance.m_IsCashDelete = false;	// 変な判定を回避しておく

					// チーム初期化待ちステートでMenuCommonをONにするので、
					// 最初はOFFする
					if (MenuCommon.IsInstance)
					{
						MenuCommon.Instance.SetCurrentFooterMenu(MenuCommon.FOOTER_MENUS.TOP);
					}
					if (TeamManager.IsExistInstance)
					{
						TeamManager.DestroyManager();
					}

					// キャッシュクリアの時
					if (m_isDelete == true)
					{
						// オフラインにしておくので
						AssetBundleLoader.mInstance.UnLoadAssetBundle();

						if (m_state == State.TITLE)
						{
							//　セーブデータを全削除する（マスターデータはチェックが入るので削除しない）
							string assetSavePath = PathUtil.GetSaveDirectoryPath();
							DirectoryInfo saveDir = new DirectoryInfo(assetSavePath);
							if (saveDir.Exists == true)
							{
								// ファイルのみを影響範囲とする
								FileInfo[] saveFiles = saveDir.GetFiles();
								foreach (FileInfo file in saveFiles)
								{
									if (file.Name.Contains(AssetBundleLoader.EXTENSION_SAVE))
									{
										string filepath = assetSavePath + file.Name;
										File.Delete(filepath);
									}
								}
							}
						}
						else if (m_state == State.CHANGE_LANGUAGE)
						{
							if (MenuCommon.IsInstance)
							{
								MenuCommon.InstanceClear();
							}
							dlDataClear();
						}
					}
					else
					{
						setupTitleBgTexture();
					}

					// 強制的に入れる
					Sound.Play(Sound.BGM.ID_000, true);
				}
			}

			if (e_DivisionObj != null)
			{
				if (GameStateManager.IsDisableDivision)
				{
					e_DivisionObj.SetActive(false);
				}
				else
				{
					e_DivisionObj.SetActive(true);
				}
			}
		}

		initPlugin();
	}

	private AndroidJavaObject m_pluginObject = null;
	/// <summary>
	/// Androidのプラグインを初期化する。
	/// </summary>
	private void initPlugin()
	{
		// 2重に通知を行わない
		if (m_pluginObject == null)
		{
			// Get unity activity
			AndroidJavaObject activity = NativeUtility.GetUnityActivity();
			m_pluginObject = new AndroidJavaObject("jp.co.miladex.pluginproject.PluginProject");
			m_pluginObject.Call("Init", activity);
		}
	}

	/// <summary>
	/// マスターロードループ
	/// </summary>
	private IEnumerator loadingMasterProc()
	{
		// 非同期読込
		StartCoroutine( LoadingBootProcMain() );

		// ログ出力するか
		bool isChangeLog = Debug.m_LogFileIsWritable;
		Debug.m_LogFileIsWritable = false;

		MasterSaveLoadAsync asyncBinaryLoader = MasterSaveLoadAsync.GetInstance();
		GameTotalDataManager gtdm = GameTotalDataManager.GetInstance();
		gtdm.InitAllManager();
		yield return 0;

		asyncBinaryLoader = MasterSaveLoadAsync.GetInstance();
		LanguageDataManager.GetInstance().LocalSetup();
		localDBSetUp();
		yield return 0;

		gtdm.LoadBinaryBoot();
		yield return 0;
		gtdm.DecodeBootOfMulti();
		yield return 0;

		while ( gtdm.Preparation() )
		{
			yield return 0;
		}
		m_loadingMasterProc = LoadingMasterProc.BOOT_EXIT;

		gtdm.LoadBinaryNotBoot();
		yield return 0;
		gtdm.DecodeNotBootOfMulti();
		yield return 0;

		// マスターDLは今回あるかどうか
		m_loadingMasterProc = LoadingMasterProc.DECODE_WAIT;
		while ( gtdm.Preparation() )
		{
			yield return 0;
		}

		// エンド
		m_loadingMasterProc = LoadingMasterProc.EXIT;

		// ログ出力の設定を戻す
		Debug.m_LogFileIsWritable = isChangeLog;
	}

	/// <summary>
	/// バックグラウンドでのロードループ
	/// </summary>
	private IEnumerator loadingBackgroundProc()
	{
		// サウンド読込
		StartCoroutine( LoadingSoundProcMain() );

		// セーブデータチェック
		saveCheckProc();
		while ( m_saveDataLoadingState != SaveDataLoadingState.EXIT )
		{
			yield return 0;
		}

		// マスター読込
		yield return StartCoroutine( loadingMasterProc() );
	}

	/// <summary>
	/// ブートロードループ
	/// </summary>
	/// <returns></returns>
	public IEnumerator LoadingBootProcMain()
	{
		Stopwatch stopwatch = new Stopwatch();
		stopwatch.Start();
		e_Initialize.SetActive( false );
		e_Title.SetActive( true );
		yield return 0;

		//マスターから読みこんで、デフォルト値でセーブデータを更新していく
		ApplicationChecker.Initialize();
		yield return 0;
		//セーブ後はフラグが初期化されるので、データクラス内とフラグ比較
		if( !SaveDataManager.Data.first_boot_saved )
		{
			// 初回起動
			m_isFirstTime = true;
		}
		else
		{
			// 二回目以降起動
			m_isFirstTime = false;
		}

		// アニメーションオブジェクトの受け渡し
		if( !m_isFirstTime )
		{
			// 二回目以降起動
			m_animCon = e_AnimCon;
		}
		else
		{
			// 初回起動
			m_animCon = e_AnimConFirstTime;
		}
		yield return 0;
		
		// ローカルDB初期化
		TextDataManager.GetInstance().LocalSetup();

		// 文字置換リストを更新
		foreach (CustomText text in eTitleTextList)
		{
			text.ClearLanguage();
			text.TextUpdate();
		}

		e_CanvasObj.SetActive( !m_isFirstTime );
		e_CanvasObjFirstTime.SetActive( m_isFirstTime );
		GameStateManager.GetInstance().mTitleScene = gameObject;
		yield return 0;

		// 永続化されるパス情報の取得
		Core.FileStorage.SavePath = Application.dataPath;
		yield return 0;
		DialogManager.GetInstance();

		m_loadingBootProc = LoadingBootProc.EXIT;

		while(!Sound.mIsSoundLoad)
		{
			yield return 0;
		}

		if(Sound.mIsSoundLoad)
		{
			Sound.Play( Sound.BGM.ID_000, true );
		}
		yield return 0;
	}		

	/// <summary>
	/// サウンドロードループ
	/// </summary>
	/// <returns></returns>
	public IEnumerator LoadingSoundProcMain()
	{
		m_loadingSoundProc = LoadingSoundProc.WAIT;
		
		Sound sound = Sound.GetInstance();
		String sSoundFile = AssetBundleData.GetAssetFileName(AssetBundleData.ASSET_TYPE.SOUND);
		AssetBundleLoader loader = AssetBundleLoader.Clone();
		if (loader.IsExistFile(sSoundFile))
		{
			AssetBundle assetbundle = loader.LoadAssetBundleFromLocal(sSoundFile);
			yield return StartCoroutine(sound.SetupSound(assetbundle));
		}
		else
		{
			yield return StartCoroutine(sound.SetupLocalSound());
		}

		loader.UnLoadAssetBundle();
		loader = null;
		m_loadingSoundProc = LoadingSoundProc.EXIT;
	}

	/// <summary>
	/// ローカルDB初期設定
	/// </summary>
	void localDBSetUp()
	{
		// 対象言語のデータベースが残っていない時
		if ( TextDataManager.IsSetup() == false )
		{
			// データが残っていないならローカルに飛んで設定
			TextDataManager.GetInstance().Load();
			// まだ残っていないなら、国と言語の差分ありで再試行
			if( TextDataManager.IsSetup() == false )
			{
				DataBase.Language lang = SaveDataManager.Data.m_LanguageID;
				SaveDataManager.Data.m_LanguageID = SaveDataManager.Data.m_OldLanguageID;
				TextDataManager.GetInstance().Load();
				SaveDataManager.Data.m_LanguageID = lang;
				// それでも残っていない時（地域間の差分に失敗）
				if ( TextDataManager.IsSetup() == false )
				{
					TextDataManager.GetInstance().LocalSetup();

					// それでも残っていない時（国と言語の差分で合っているか分からない）
					if ( TextDataManager.IsSetup() == false )
					{
						DataBase.Language lang2 = SaveDataManager.Data.m_OldLanguageID;
						SaveDataManager.Data.m_LanguageID = Language.Kind;
						TextDataManager.GetInstance().LocalSetup();
						SaveDataManager.Data.m_LanguageID = lang;
						SaveDataManager.Data.m_OldLanguageID = lang2;
					}
				}
			}
		}

		if ( GameConstantDataManager.IsSetup() == false )
		{
			GameConstantDataManager.GetInstance().Load();
			if ( GameConstantDataManager.IsSetup() == false )
			{
				GameConstantDataManager.GetInstance().LocalSetup();
			}
		}

		if ( DivisionDataManager.IsSetup() == false )
		{
			DivisionDataManager.GetInstance().Load();
			if ( DivisionDataManager.IsSetup() == false )
			{
				DivisionDataManager.GetInstance().LocalSetup();
			}
		}

		if ( NationalityDataManager.IsSetup() == false )
		{
			NationalityDataManager.GetInstance().Load();
			if ( NationalityDataManager.IsSetup() == false )
			{
				NationalityDataManager.GetInstance().LocalSetup();
				// それでも残っていない時（地域間の差分に失敗）
				if ( NationalityDataManager.IsSetup() == false )
				{
					DataBase.Language lang = SaveDataManager.Data.m_LanguageID;
					DataBase.Language lang2 = SaveDataManager.Data.m_OldLanguageID;
					SaveDataManager.Data.m_LanguageID = Language.Kind;
					NationalityDataManager.GetInstance().LocalSetup();
					SaveDataManager.Data.m_LanguageID = lang;
					SaveDataManager.Data.m_OldLanguageID = lang2;
				}
			}
		}

		if( RegionGroupDataManager.IsSetup() == false )
		{
			RegionGroupDataManager.GetInstance().Load();
			if( RegionGroupDataManager.IsSetup() == false )
			{
				RegionGroupDataManager.GetInstance().LocalSetup();
			}
		}

		if ( RegionDataManager.IsSetup() == false )
		{
			RegionDataManager.GetInstance().Load();
			if ( RegionDataManager.IsSetup() == false )
			{
				RegionDataManager.GetInstance().LocalSetup();
				// それでも残っていない時（地域間の差分に失敗）
				if ( RegionDataManager.IsSetup() == false )
				{
					DataBase.Language lang = SaveDataManager.Data.m_LanguageID;
					DataBase.Language lang2 = SaveDataManager.Data.m_OldLanguageID;
					SaveDataManager.Data.m_LanguageID = Language.Kind;
					RegionDataManager.GetInstance().LocalSetup();
					SaveDataManager.Data.m_LanguageID = lang;
					SaveDataManager.Data.m_OldLanguageID = lang2;
				}
			}
		}

		if (SaveDataManager.Data.first_boot_saved == true)
		{
			if (WebViewUrlDataManager.IsSetup() == false)
			{
				WebViewUrlDataManager.GetInstance().Load();
				if (WebViewUrlDataManager.IsSetup() == false)
				{
					WebViewUrlDataManager.GetInstance().LocalSetup();
				}
			}
		}

		if (TutorialsDataManager.IsSetup() == false)
		{
			TutorialsDataManager.GetInstance().Load();
			if (TutorialsDataManager.IsSetup() == false)
			{
				TutorialsDataManager.GetInstance().LocalSetup();
			}
		}

		if (AssistantDataManager.IsSetup() == false)
		{
			AssistantDataManager.GetInstance().Load();
		}

		if (AssistantTextsDataManager.IsSetup() == false)
		{
			AssistantTextsDataManager.GetInstance().Load();
		}

		if (TipsDataManager.IsSetup() == false)
		{
			TipsDataManager.GetInstance().Load();
		}

		if (CampaignSchedulesDataManager.IsSetup() == false)
		{
			CampaignSchedulesDataManager.GetInstance().Load();
		}
	}

	/// <summary>
	/// ルート端末の場合trueを返す
	/// </summary>
	/// <returns></returns>
	private bool isRooted()
	{
		// ブラックリスト、またはビルド改造端末か
		bool isBlackClient = DeviceChecker.IsBlackListClient() || DeviceChecker.IsModifiedBuild();

		// ルート権限による切断フラグがあれば
		bool isCutOffByRooted = RootCheckManager.GetInstance().IsCutOffByRooted();
		
		if (isCutOffByRooted || isBlackClient)
		{
			//「改造が疑われる端末で続行できません。」
			//「アプリを終了します。」
			GameObject dialog = DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change(EncodedStrings.Get(22300)),
				BaseDialog.ButtonType.Ok, (Dialog db, int result) =>
				{
				}, true);
			return true;
		}

		return false;
	}

	/// <summary>
	/// 改造が疑われる端末の場合trueを返す
	/// </summary>
	/// <returns></returns>
	private bool isRootBreak()
	{
		// チェック対象でなければ除外
		if (GameStateManager.maintenanceInformationFlag == false)
		{
			return false;
		}

		bool isCheatDetected = ApplicationChecker.IsCheatDetected();
		bool isRootedDevice = DeviceChecker.IsRooted() || DeviceChecker.IsJailbroken();
		return isCheatDetected || isRootedDevice;
	}

	/// <summary>
	/// 言語変更処理
	/// </summary>
	void languageProc()
	{
		// 言語選択後
		if (!e_Language.gameObject.activeInHierarchy)
		{
			// リストは表示して初期化
			m_state = State.TITLE;
			e_Initialize.SetActive(false);
			setupTitleBgTexture();
			e_Title.SetActive(true);

			// ローカルDB初期化
			TextDataManager.GetInstance().LocalSetup();

			e_CanvasObj.SetActive( !m_isFirstTime );
			e_CanvasObjFirstTime.SetActive( m_isFirstTime );

			// 文字置換リストを更新
			foreach (CustomText text in eTitleTextList)
			{
				text.TextUpdate();
			}
		}

		BackButtonManager.Instance.BackButtonProc(gameObject, () =>
		{
			Application.Quit();
		});
	}

	/// <summary>
	/// 続ける・最初から処理
	/// </summary>
	void titleProc()
	{
		BackButtonManager.Instance.BackButtonProc(gameObject, () =>
		{
			if(!isButtonClickCancel())
			{
				if(!DialogManager.mInstance.IsExistDialogAll)
				{
					string sMessage = TextDataManager.Change("MSG_TITLE_01_01");
					DialogManager.mInstance.CallAppliDialogBase( StringUtility.Format(TextDataManager.Change("MSG_COMMON_D_CLOSE"), sMessage), BaseDialog.ButtonType.YesNoClose, (Dialog dialog, int result) =>
					{
						if(result == 1)
						{
							Application.Quit();
						}
					});
				}
			}
		});

		// 非同期待ち
		if (AsyncAssetBundleDownload.IsExistInstance() == false)
		{
			// Instance取得
			AsyncAssetBundleDownload download = AsyncAssetBundleDownload.GetInstance();

			// ここはわざと…
			download.Nop();
		}
	}

	/// <summary>
	/// マスター処理中か
	/// </summary>
	/// <returns></returns>
	bool isMasterLoading()
	{
		return m_loadingBootProc != LoadingBootProc.EXIT || m_loadingMasterProc != LoadingMasterProc.EXIT || m_loadingSoundProc != LoadingSoundProc.EXIT;
	}

	/// <summary>
	/// ロゴの処理
	/// </summary>
	void logoProc()
	{
		Fader fader = Fader.Instance;
		switch ( m_logoState )
		{
			// 初期化
			case LogoState.INIT:
				BootFlowManager.Initialize();

				// 次の状態へ
				m_logoState = LogoState.FADE_IN;

				// フェードスピード
				fader.FadeStart( Fader.Type.FADE_IN, 0.25f, true );

				// 必要なオブジェクトをアクティブにする
				e_LogoObjAllData.SetActive( true );
				m_logoObjData.SetActive( true );

				// ロード開始
				StartCoroutine( loadingBackgroundProc() );
				break;
			// フェードイン
			case LogoState.FADE_IN:
				// フェードが終ったらタイマーをセット
				if ( !fader.IsFade() )
				{
					// 次の状態へ
					m_logoState = LogoState.WAIT;

					// ロゴ表示時間
					m_logoTime = 1f;
				}
				break;
			// 待機
			case LogoState.WAIT:
				// ロゴの表示時間をクドクドと
				m_logoTime -= Time.deltaTime;

				// 時間経過し、ロードが終ったらフェードアウトする
				if ( m_logoTime < 0 && m_saveDataLoadingState == SaveDataLoadingState.EXIT )
				{
					// 次の状態へ
					m_logoState = LogoState.FADE_OUT;

					// フェードアウト
					fader.FadeStart( Fader.Type.FADE_OUT, 0.25f, false );
				}
				break;
			// フェードアウト
			case LogoState.FADE_OUT:
				// フェードが終ったらロード後状態へ
				if ( !fader.IsFade() )
				{
					m_state = State.LOADING;
				}
				break;
		}
	}

	/// <summary>
	/// 言語変更の処理
	/// </summary>
	void changeLanguageProc()
	{
		switch ( m_changeLanguageState )
		{
			// 初期化
			case ChangeLanguageState.INIT:
				NowLoadingImage nowLoading = NowLoadingImage.Instance;
				if ( nowLoading != null )
				{
					nowLoading.SettingBgTexure();
					nowLoading.SetProgressActive( false );
					nowLoading.Enable();
				}

				// ロード開始
				StartCoroutine( loadingMasterProc() );

				// 次の状態へ
				m_changeLanguageState = ChangeLanguageState.WAIT;
				break;

			// 待機
			case ChangeLanguageState.WAIT:
				// ロードが終ったらロード後状態へ
				if ( !isMasterLoading() )
				{
					// NowLoading解除
					nowLoading = NowLoadingImage.Instance;
					if ( nowLoading != null )
					{
						nowLoading.Disable( true );
					}

					m_state = State.LOADING;

					// 次の状態へ
					m_changeLanguageState = ChangeLanguageState.EXIT;
				}
				break;

			// 終了
			case ChangeLanguageState.EXIT:
				break;
		}
	}

	/// <summary>
	/// ロード状態
	/// </summary>
	void loadingProc()
	{
		switch ( m_loadingState )
		{
			// 初期化
			case LoadingState.INIT:
				// 次の状態へ
				m_loadingState = LoadingState.WAIT;
				break;
			// 待機
			case LoadingState.WAIT:
				// ロードが終ったら
				if ( m_loadingBootProc == LoadingBootProc.EXIT )
				{
					// どっちもチェックしないと早くなりすぎて死ぬ
					if ( m_loadingMasterProc == LoadingMasterProc.BOOT_EXIT ||
						 m_loadingMasterProc == LoadingMasterProc.DECODE_WAIT ||
						 m_loadingMasterProc == LoadingMasterProc.EXIT )
					{
						{
							// 待機ロゴ用オブジェクトを無効にする
							e_LogoObjAllData.SetActive( false );
							m_logoObjData.SetActive( false );

							if ( SaveDataManager.Data.m_LanguageID != Language.Kind )
							{
								// 最後に、ロードしたものを使用するように
								setupTitleBgTexture();
							}
							// フェードイン
							Fader.Instance.FadeStart( Fader.Type.FADE_IN, 0.25f, false );

							// 次の状態へ
							m_loadingState = LoadingState.EXIT;
						}
					}
				}
				break;
			// 終了
			case LoadingState.EXIT:
				// フェードが終ったら
				if ( !Fader.Instance.IsFade() )
				{
					bool it = false;
					if ( SaveDataManager.Data.m_LanguageID == Language.Kind )
					{
						it = true;
					}

					if ( it )
					{
						// 言語選択処理へ
						m_state = State.LANGUAGE;
						e_Language.SetActive( true );
						e_Title.SetActive( true );
					}
					else
					{
						// タイトル処理へ
						m_state = State.TITLE;
						e_Initialize.SetActive( false );
						e_Title.SetActive( true );
						e_CanvasObj.SetActive( !m_isFirstTime );
						e_CanvasObjFirstTime.SetActive( m_isFirstTime );
					}
				}
				break;
		}
	}

	/// <summary>
	/// セーブデータ読み込みループ
	/// </summary>
	void saveCheckProc()
	{
		SaveDataManager sdm;
		sdm = SaveDataManager.GetInstance();
		// データが生成されていないなら
		if ( SaveDataManager.Load() == false )
		{
			// 初期値を生成
			SaveDataManager.DeleteFile();
			SaveDataManager.Data = (new SaveData()).InitialSetup();

			// 言語データマネージャーインスタン設定
			if ( !LanguageDataManager.IsSetup() )
				LanguageDataManager.GetInstance().LocalSetup();
			GameCommonManager.SystemLanguageParam osLang = GameCommonManager.GetOsLanguageParam();
			SaveDataManager.Data.m_LanguageID = osLang.m_saveLanguage;

			// テキストデータマネージャーインスタン設定
			TextDataManager textMan = TextDataManager.GetInstance();
			textMan.LocalSetup();
			if ( !TextDataManager.IsSetup() )
			{
				SaveDataManager.Data.m_LanguageID = Language.EN;
				textMan.LocalSetup();
			}

			//LocalDB破壊WARNING
			m_saveDataLoadingState = SaveDataLoadingState.SAVE_CHECK_WAIT;
			DialogManager mDM = DialogManager.GetInstance();
			mDM.CallAppliDialogBase( TextDataManager.Change( "MSG_ERR_D_BREAKDATA" ), BaseDialog.ButtonType.Ok, (Dialog dialog, int _result ) =>
			{
				m_saveDataLoadingState = SaveDataLoadingState.EXIT;

				DataBase.ManagerBase<TextDataManager, TextData>.Instance.Reset();
				GameObject.Destroy(DataBase.ManagerBase<TextDataManager, TextData>.Instance.gameObject);

				DataBase.ManagerBase<LanguageDataManager, LanguageData>.Instance.Reset();
				GameObject.Destroy(DataBase.ManagerBase<LanguageDataManager, LanguageData>.Instance.gameObject);

			}, true );
		}
		else
		{
			// 読み込めたらチームインスタンスだけ作っておく
			SaveDataManager.Data.CheckMemberInstance();
			m_saveDataLoadingState = SaveDataLoadingState.EXIT;
		}
	}

	/// <summary>
	/// スタートボタンを押した後ののループ
	/// </summary>
	void afterStartProc()
	{
		switch ( m_startAfterState )
		{
			// アニメ終了待ち
			case StartAfterState.ANIM_WAIT:
				if (m_animCon != null)
				{
					if( m_animCon.m_IsFinish )
					{
						if ( m_isGetUrlRedirect )
						{
							// URL-R実行後の場合
							m_startAfterState = StartAfterState.GET_APPLICATION_STATUS;
						}
						else
						{
							// URL-R実行後ではない場合
							m_startAfterState = StartAfterState.GET_URL_REDIRECT;
						}
					}
				}
				break;

			// URLリダイレクト通信実行
			case StartAfterState.GET_URL_REDIRECT:
				new MessageGetURLRedirect( isBuiltForStoreRelease() ? 1 : 0 , SaveDataManager.Data.region_id, callbackMessage ).Send();

				// 通信待ち状態へ
				m_startAfterState = StartAfterState.WAIT_GET_URL_REDIRECT;
				break;

			// URLリダイレクト通信待ち状態
			case StartAfterState.WAIT_GET_URL_REDIRECT:
				break;

			// アプリケーションステータスAPI実行
			case StartAfterState.GET_APPLICATION_STATUS:
				new MessageGetApplicationStatus( callbackMessage ).Send();
				// 通信待ち状態へ
				m_startAfterState = StartAfterState.WAIT_GET_APPLICATION_STATUS;
				break;

			// アプリケーションステータスAPI通信待ち状態
			case StartAfterState.WAIT_GET_APPLICATION_STATUS:
				break;

			// ログインAPI実行
			case StartAfterState.LOGIN:
				{
					if (isRootBreak())
					{
						openRootBreakDialog();
						initTitleStatus();
						return;
					}

					// マスターの処理が終わっているか、ログインを開始した後ならログインする
					bool isLogin = isMasterLoading() == false || GameTotalDataManager.mInstance.IsLoginStart();

					// 待っている間はNowLoadingを出す
					GameStateManager.GetInstance().SetLoadingCircle(!isLogin, true);

					if (isLogin)
					{
						new MessageLogin( callbackMessage ).Send();
						m_startAfterState = StartAfterState.WAIT_LOGIN;
					}
				}
				break;

			// ログインAPI通信待ち状態
			case StartAfterState.WAIT_LOGIN:
				break;

			// ログイン成功後
			case StartAfterState.SUCCESS_LOGIN:
				{
					UserData userData = m_startGameData.mUserData;
					GameStateManager.SetUserId( userData.user_id );

					// division_id更新
					SaveDataManager.Data.division_id = userData.division_id;

					SaveDataManager.Save();

					NetworkManager.Instance.SetSessionId( m_sessionId );

					// Chat用
					KonnectChatInterface.SetAccount(KonnectUser.GetUserId(userData.invitation_id, userData.division_id), KonnectUser.GetPassword(m_sessionId));
					KonnectChatInterface.Connect();

					// アシスタント情報上書き
					AssistantImage.SetAssistantId(userData);

					m_startAfterState = StartAfterState.AFTER_LOGIN;
				}
				break;

			// ログイン成功し、以下工事
			case StartAfterState.AFTER_LOGIN:
				{
					UserData userData = m_startGameData.mUserData;

					// 仮登録前
					int createDummyUserTutorialStatusId = TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_CREATE_DUMMY_USER");
					// 利用規約のチュートリアルの中でサインアップしている場合のステータスID
					int saveUseAgreementTutorialStatusId = TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_SAVE_USE_AGREEMENT");
					if (userData.tutorial_status == createDummyUserTutorialStatusId ||
						userData.tutorial_status == saveUseAgreementTutorialStatusId)
					{
						m_startAfterState = StartAfterState.GET_MASTER_PACKS;
					}
					else
					{
						SaveDataManager.Data.first_boot_saved = true;
						SaveDataManager.Save();
						// ログイン済みの時
						m_startAfterState = StartAfterState.GET_MASTER_PACKS;
					}
				}
				break;

			// バージョン情報取得開始
			case StartAfterState.GET_MASTER_PACKS:
				bool is_download_resource = A.bj.bwo();
				if (is_download_resource)
				{
					new MessageGetMasterPacks( callbackMessage ).Send();
				}
				else
				{
					new MessageGetMaster(callbackMessage, null).Send();
				}

				// バージョン情報取得完了待ち状態へ
				m_startAfterState = StartAfterState.SET_UP_MASTER_INIT;
				break;

			// マスターセットアップの初期設定
			case StartAfterState.SET_UP_MASTER_INIT:
				if (m_hasMasterVersion)
				{
					//　表示用の読み込みをここで行いつつ、以下のセットアップを待つ
					//　バージョン情報の取得に時間がかかったことに伴い、ここでセットアップが終了している可能性が出てきたため
					if (GameTotalDataManager.mInstance.FileExists() == false || GameTotalDataManager.mInstance.CheckUpdateAll(mVersionsList, true))
					{
						// マスターセットアップ開始
						m_startAfterState = StartAfterState.SET_UP_MASTER_INIT_WAIT;
					}
					else
					{
						m_startAfterState = StartAfterState.SET_UP_USER;
					}
				}
				break;

			// マスターセットアップの初期設定の待機
			case StartAfterState.SET_UP_MASTER_INIT_WAIT:
				if (m_hasMasterVersion && !isMasterLoading())
				{
					//　バージョンの読み込みが終るまでマスターを起動させない
					GameTotalDataManager.mInstance.SetupAll(mVersionsList, false, mMasterPackUrlList);
					m_isSetupMaster = true;

					// マスターセットアップ完了待ち状態へ
					m_startAfterState = StartAfterState.SET_UP_MASTER_WAIT;
				}
				break;

			// マスターセットアップ完了待ち
			case StartAfterState.SET_UP_MASTER_WAIT:
				if (m_isSetupMaster && GameTotalDataManager.mInstance.IsSetupSuccess())
				{
					// セットアップ成功時以下実行
					m_isSetupMaster = false;

					// 優先して向かうflowを先頭に移動
					BootFlowManager.MovePriorityFlowToTop();

					if (isRooted())
					{
						// ルート端末音
						initTitleStatus();
						return;
					}

					//　新規でDLするならログインいらない
					if( m_startGameData != null && m_startGameData.mUserData == null )
					{
						// 仮アカウント登録へ
						m_startAfterState = StartAfterState.CREATE_DUMMY_USER;
					}
					else
					{
						// アセット情報をローカルから読むように、ロードのみ開始する
						DataBase.ManagerBase<UseAgreementDataManager, UseAgreementData>.Instance.Load(-1);

						// 利用規約バージョンが違っていたら規約を表示して処理中断
						RegionData userRegionData = RegionDataManager.Get( SaveDataManager.Data.region_id );
						if ( userRegionData.use_agreement_version != m_useAgreement )
						{
							m_startAfterState = StartAfterState.AGREEMENT_RENEW;
							e_AgreementWindow.gameObject.SetActive( true );
							e_AgreementWindow.SetInit();
						}
						else
						{
							// ファアクセウトエラーページに推移したら、再接続で有効なURLを遷移できる様にする
							NetworkManager.Instance.SetSessionId(m_sessionId);
							//　非同期アセットDL開始
							checkNormalAssetBundleDownload();
						}
					}
				}
				break;

			// セットアップ中
			case StartAfterState.SET_UP_USER:
				// 優先して向かうflowを先頭に移動
				BootFlowManager.MovePriorityFlowToTop();

				if (isRooted())
				{
					// ルート端末音
					initTitleStatus();
					return;
				}

				if( m_startGameData != null && m_startGameData.mUserData != null )
				{
					// 既にユーザーデータがある時
					DataBase.ManagerBase<UseAgreementDataManager, UseAgreementData>.Instance.Load( -1 );

					// 利用規約バージョンが違っていたら規約を表示して処理中断
					RegionData regionData = RegionDataManager.Get( SaveDataManager.Data.region_id );
					if ( m_useAgreement != regionData.use_agreement_version )
					{
						m_startAfterState = StartAfterState.AGREEMENT_RENEW;
						e_AgreementWindow.gameObject.SetActive( true );
						e_AgreementWindow.SetInit();
					}
					else
					{
						// ファアクセウトエラーページに推移したら、再接続で有効なURLを遷移できる様にする
						NetworkManager.Instance.SetSessionId(m_sessionId);
						checkNormalAssetBundleDownload();
					}
				}
				else
				{
					m_startAfterState = StartAfterState.CREATE_DUMMY_USER;
				}
				break;

			// ドメインエラー、または地域情報の未設定
			case StartAfterState.OWNER_NOT_FOUND:
				// 地域設定マスター
				List<string> names = new List<string>();
				names.Add( RegionDataManager.GetDatabaseName() );
				names.Add( NationalityDataManager.GetDatabaseName() );
				new MessageGetMaster( callbackMessageMasterBefore_Nationality, names ).Send();

				// 設定変遷完了待ち状態へ
				m_startAfterState = StartAfterState.SET_UP_REGION_MASTER_INIT;
				break;

			// 地域設定初期
			case StartAfterState.SET_UP_REGION_MASTER_INIT:
				if( m_isSetupRegions )
				{
					GameTotalDataManager.mInstance.WorkngCancelNotBootOfMulti();
					m_startAfterState = StartAfterState.SET_UP_REGION_MASTER_INIT_WAIT;
				}
				break;

			// 地域設定初期の待機
			case StartAfterState.SET_UP_REGION_MASTER_INIT_WAIT:
				if (m_isSetupRegions && !GameTotalDataManager.mInstance.Preparation())
				{
					//　バージョンの読み込みが終るまでマスターを起動させない
					GameTotalDataManager.mInstance.SetupAll(mVersionsList, true, null);

					// 設定変遷完了待ち状態へ
					m_startAfterState = StartAfterState.SET_UP_REGION_MASTER_WAIT;
				}
				break;

			// 設定変遷完了の待機
			case StartAfterState.SET_UP_REGION_MASTER_WAIT:
				if ( m_isSetupRegions && GameTotalDataManager.mInstance.IsSetupSuccess() )
				{
					m_isSetupRegions = false;

					// 地域変更ダイアログ
					startNationalityDialog();
				}
				break;

			// アセットのDL中
			case StartAfterState.ASSET_DOWNLOADING:
				updateAssetDownloading();
				break;

			// 仮アカウント作成
			case StartAfterState.CREATE_DUMMY_USER:
				new MessageCreateDummyUser( callbackMessage ).Send();

				m_startAfterState = StartAfterState.WAIT_CREATE_DUMMY_USER;
				break;

			// 仮アカウント作成待ち
			case StartAfterState.WAIT_CREATE_DUMMY_USER:
				break;

			//----- ここからチェックして終了か、ユーザーデータ作った後か -----

			// アセットDL終域と初期化待ち
			case StartAfterState.INITIALIZE_TEAM_START_WAIT:
				updateInitializeTeamStartWait();
				break;

			// アセットDL終域と初期化待ち
			case StartAfterState.INITIALIZE_TEAM:
				updateInitializeTeam();
				break;

			// 地域め設定チュートリアル
			case StartAfterState.NATIONALITY:
				if ( !e_Nationality.gameObject.activeInHierarchy )
				{
					// 処理終了
					if ( e_Nationality.mResult == NationalityWindow.RESULT.CLOSE )
					{
						// 前処理なのでRegionのマスター情報しか読み込まない
						m_startAfterState = StartAfterState.SET_UP_MASTER_INIT;
						bool isDownloadResource = A.bj.bwo();
						if (isDownloadResource)
						{
							new MessageGetMasterPacks( callbackMessage ).Send();
						}
						else
						{
							new MessageGetMaster(callbackMessage, null).Send();
						}
					}
					else
					{
						m_state = State.TITLE;
						resetAfterState();
					}
				}
				break;

				// URLリダイレクト終了後のログイン後の場合
			case StartAfterState.AGREEMENT_RENEW:
			case StartAfterState.AGREEMENT:// URLリダイレクト終了後のログイン前の場合
				if ( !e_AgreementWindow.gameObject.activeInHierarchy )
				{
					switch ( e_AgreementWindow.mResult )
					{
						// 処理終了
						case AgreementWindow.RESULT.OK:
							// サーバー通信
							if (m_startAfterState == StartAfterState.AGREEMENT)
							{
								m_isStartGameCenterLogin = true;
								m_gameCenterLoginCount = GAME_CENTER_LOGIN_START_COUNT;
							}
							RegionData agreementRegionData = RegionDataManager.Get( SaveDataManager.Data.region_id );
							m_useAgreement = agreementRegionData.use_agreement_version;
							m_startAfterState = StartAfterState.AGREEMENT_SAVE_WAIT;
							new MessageSaveUseAgreement( callbackMessage ).Send();
							break;
						// 処理をキャンセル
						default:
							// メンテナンスに入った時対策
							if (m_startAfterState == StartAfterState.AGREEMENT)
							{
								e_Nationality.mSelectNationalityID = 0;	
							}		
							m_state = State.TITLE;
							resetAfterState();
							break;
					}
				}
				break;

			// 規約保存APIの待ち中
			case StartAfterState.AGREEMENT_SAVE_WAIT:
				break;

			//  GameCenterコールのあと
			case StartAfterState.GAME_CENTER_LOGIN_WAIT:
				if (GameStateManager.GetInstance().IsActiveLoadingCircle() == false)
				{
					GameStateManager.GetInstance().SetLoadingCircle(true, true);
				}

				m_gameCenterLoginCount--;
				if (m_isStartGameCenterLogin == false || m_gameCenterLoginCount < 0)
				{
					GameStateManager.GetInstance().SetLoadingCircle(false, true);
					m_startAfterState = StartAfterState.SET_UP_MASTER_INIT;
				}
				break;
		}
	}

	/// <summary>
	/// リセット押下後に向かう処理
	/// </summary>
	void afterReDownloadProc()
	{
		// 準備が終わったらデータをクリアしてタイトルへ戻す
		if ( !GameTotalDataManager.mInstance.Preparation() )
		{
			dlDataClear();
			m_state = State.TITLE;
		}
	}

	/// <summary>
	/// ニュースボタンを押した後ののループ
	/// </summary>
	void newsProc()
	{
		switch (m_newsAfterState)
		{
			// URLリダイレクト通信実行
			case NewsAfterState.GET_URL_REDIRECT:
				if (m_isGetUrlRedirect)
				{
					// マスター更新判定へ飛ばす
					m_newsAfterState = NewsAfterState.GET_MASTER_VERSIONS;
				}
				else
				{
					new MessageGetURLRedirect(isBuiltForStoreRelease() ? 1 : 0, SaveDataManager.Data.region_id, callbackMessage).Send();
					// 通信待ち状態へ
					m_newsAfterState = NewsAfterState.WAIT_GET_URL_REDIRECT;
				}
				break;

			// URLリダイレクト通信待ち状態
			case NewsAfterState.WAIT_GET_URL_REDIRECT:
				break;

			// バージョン取得実行
			case NewsAfterState.GET_MASTER_VERSIONS:
				List<string> masterName = new List<string>();
				masterName.Add(WebViewUrlDataManager.GetDatabaseName());
				new MessageGetMaster(callbackMessage, masterName).Send();
				m_newsAfterState = NewsAfterState.WAIT_GET_MASTER_VERSIONS;
				break;

			// バージョン取得通信待ち状態
			case NewsAfterState.WAIT_GET_MASTER_VERSIONS:
				break;

			// ニュース処理
			case NewsAfterState.WEBVIEW:
				news();
				break;

			case NewsAfterState.NOTHING:
				break;
		}
	}

	/// <summary>
	/// サポートボタンを押した後ののループ
	/// </summary>
	void supportProc()
	{
		support();
	}

	/// <summary>
	/// 端末引き継ぎボタンを押した後ののループ
	/// </summary>
	void deviceProc()
	{
		switch ( m_deviceAfterState )
		{
			// URLリダイレクト通信実行
			case DeviceAfterState.GET_URL_REDIRECT:
				if ( m_isGetUrlRedirect )
				{
					// リダイレクト代わり
					deviceChange();

				}
				else
				{
					new MessageGetURLRedirect( isBuiltForStoreRelease() ? 1 : 0, SaveDataManager.Data.region_id, callbackMessage ).Send();
					// 通信待ち状態へ
					m_deviceAfterState = DeviceAfterState.WAIT_GET_URL_REDIRECT;
				}
				break;

			// URLリダイレクト通信待ち状態
			case DeviceAfterState.WAIT_GET_URL_REDIRECT:
				break;

			// アプリケーションステータスAPI実行
			case DeviceAfterState.GET_APPLICATION_STATUS:
				new MessageGetApplicationStatus( callbackMessage ).Send();
				// 通信待ち状態へ
				m_deviceAfterState = DeviceAfterState.WAIT_GET_APPLICATION_STATUS;
				break;

			// アプリケーションステータスAPI通信待ち状態
			case DeviceAfterState.WAIT_GET_APPLICATION_STATUS:
				break;

			// ログインAPI実行
			case DeviceAfterState.DEVICE_CHANGE:
				if (isRootBreak())
				{
					openRootBreakDialog();
					initTitleStatus();
					return;
				}

				deviceChange();
				break;

			case DeviceAfterState.NOTHING:
				if (!e_LoginDeviceChangeView.gameObject.activeSelf)
				{
					m_state = State.TITLE;
				}
				break;
		}
	}

	/// <summary>
	/// ディビジョン変更ボタンを押した後ののループ
	/// </summary>
	void divisionProc()
	{
		switch ( m_divisionAfterState )
		{
			// URLリダイレクト通信実行
			case DivisionAfterState.GET_URL_REDIRECT:
				if ( m_isGetUrlRedirect )
				{
					// リダイレクト代わり
					divisionChange();

				}
				else
				{
					new MessageGetURLRedirect( isBuiltForStoreRelease() ? 1 : 0, SaveDataManager.Data.region_id, callbackMessage ).Send();
					// 通信待ち状態へ
					m_divisionAfterState = DivisionAfterState.WAIT_GET_URL_REDIRECT;
				}
				break;

			// URLリダイレクト通信待ち状態
			case DivisionAfterState.WAIT_GET_URL_REDIRECT:
				break;

			// ログインAPI実行
			case DivisionAfterState.DIVISION_CHANGE:
				divisionChange();
				break;

			case DivisionAfterState.NOTHING:
				break;
		}
	}

	//////////////////
	// ボタン押下判定
	//////////////////

	// スタートボタン処理
	public void OnButtonClickStart()
	{
		// キャンセルチェック(起動画面用)
		if ( isButtonClickCancel() )
			return;

		// 必要条件
		if (m_state != State.TITLE)
			return;

		// 音
		if ( Sound.mIsSoundLoad )
		{			
			Sound.PlayDecideSE();
			Sound.Play( Sound.SE.ID_026);
		}

		// アニメが終了する前にスキップできる様に状態を変更
		m_startAfterState = StartAfterState.ANIM_WAIT;

		// 次の状態へ
		m_state = State.AFTER_START_BTN;
		m_isPushStartButton = true;
	}

	// ニュースボタン処理
	public void OnButtonClickNews()
	{
		// キャンセルチェック
		if ( isButtonClickCancel() )
			return;

		// 必要条件
		if ( m_state != State.TITLE )
			return;

		// 音
		if ( Sound.mIsSoundLoad )
		{
			Sound.PlayDecideSE();
		}

		// 次の状態へ
		m_state = State.AFTER_NEWS_BTN;
		m_newsAfterState = NewsAfterState.GET_URL_REDIRECT;
	}

	// ニュース処理
	void news()
	{
		// キャンセルチェック
		if (isButtonClickCancel())
			return;

		// 準備
		m_newsAfterState = NewsAfterState.NOTHING;

		// URL
		setNewsUrl();

		DialogManager.mInstance.CallWebViewDialog(WebViewDialog.ButtonType.Close, TextDataManager.Change("MSG_WEBNEWS_T_TITLE_TOP"), string.Empty, m_newUrl, false, (Dialog dialog, int result) =>
		{
			// タイトルに戻る
			m_state = State.TITLE;
		});
	}

	// 端末引き継ぎボタン処理
	public void OnButtonClickDeviceChange()
	{
		// キャンセルチェック
		if ( isButtonClickCancel() )
			return;

		// 必要条件
		if ( m_state != State.TITLE )
			return;

		// 音
		if ( Sound.mIsSoundLoad )
		{
			Sound.PlayDecideSE();
		}

		if (isRooted())
		{
			initTitleStatus();
			return;
		}

		// 次の状態へ
		m_state = State.AFTER_DEVICE_CHANGE_BTN;
		m_deviceAfterState = DeviceAfterState.GET_URL_REDIRECT;
	}

	// 端末引き継ぎ処理
	void deviceChange()
	{
		// 準備
		m_deviceAfterState = DeviceAfterState.NOTHING;

		if (e_SNSDeviceSelect != null)
		{
			e_SNSDeviceSelect.SNSSelectButtonClick();
		}
	}

	/// <summary>
	/// 端末引き継ぎパスワード表示
	/// </summary>
	public void devicePasswordChange()
	{
		if(e_LoginDeviceChangeView != null)
		{
			e_LoginDeviceChangeView.OpendWindow(CallbackCloseWindow);
		}
	}

	// 再ダウンロードボタン処理
	public void OnButtonClickReDownLoad()
	{
		// キャンセルチェック
		if ( isButtonClickCancel() )
			return;

		// 必要条件
		if ( m_state != State.TITLE )
			return;

		// 音
		if ( Sound.mIsSoundLoad )
		{
			Sound.PlayDecideSE();
		}

		// 確認ダイアログ
		DialogManager.mInstance.CallAppliDialogBase( TextDataManager.Change("MSG_REDOWNLOAD_D_001"), BaseDialog.ButtonType.YesNoClose, (Dialog dialog, int result) =>
		{
			if (result == 1)
			{
				// 画質選択ダイアログ
				DialogManager.mInstance.CallAppliDialogChangeButtonBase( TextDataManager.Change("MSG_ASSET_D_DLERROR02"), BaseDialog.ButtonType.LeftRightClose, TextDataManager.Change("MSG_ASSET_B_HIGH"), TextDataManager.Change("MSG_ASSET_B_LOW"), (Dialog resolution_dialog, int resolution_result) =>
				{
					if (resolution_result == 3)
					{
						// Closeの時は操作停止
						return;
					}
					else if (resolution_result == 4)
					{
						SaveDataManager.Data.m_Resolution = CommonParam.RESOLUTION.HIGH_SPEC;
					}
					else
					{
						SaveDataManager.Data.m_Resolution = CommonParam.RESOLUTION.NORMAL_SPEC;
					}
					SaveDataManager.Save();

					// Queueを最初からセットアップコメットを消しておく
					GameTotalDataManager.mInstance.WorkngCancelNotBootOfMulti();

					// 再ダウンロード状態へ
					ResetState(State.AFTER_RE_DOWNLOAD_BTN);

					DialogManager.mInstance.CallAppliDialogBase( TextDataManager.Change("MSG_REDOWNLOADED_D_001"), BaseDialog.ButtonType.Ok, (Dialog after_dialog, int after_result) =>
					{
						DataBase.ManagerBase<LanguageDataManager, LanguageData>.Instance.LocalSetup();
					});
				});
			}
		}, true );
	}
	
	// ディビジョンボタン押下時の処理
	public void OnButtonClickDivisionChange()
	{
		// キャンセルチェック
		if ( isButtonClickCancel() )
			return;

		// 必要条件
		if ( m_state != State.TITLE )
			return;

		// 音
		if ( Sound.mIsSoundLoad )
		{
			Sound.PlayDecideSE();
		}

		// 次の状態へ
		m_state = State.AFTER_DIVISION_CHANGE_BTN;
		m_divisionAfterState = DivisionAfterState.GET_URL_REDIRECT;
	}

	// ディビジョンボタン処理
	void divisionChange()
	{
		// 準備
		m_divisionAfterState = DivisionAfterState.NOTHING;

		DialogManager.mInstance.CallDivisionDialog((Dialog dialog, int result) =>
		{
			// タイトルに戻る
			m_state = State.TITLE;
		});
	}

	// サポートボタン処理
	public void OnButtonClickSupport()
	{
		// 必要条件
		if ( m_state != State.TITLE )
			return;

		// 音
		if ( Sound.mIsSoundLoad )
		{
			Sound.PlayDecideSE();
		}

		// 次の状態へ
		m_state = State.AFTER_SUPPORT_BTN;
	}	

	// サポート処理
	void support()
	{
		BelleVoZendeskBridge.GetInstance( this ).ShowChoiceDialog( true );
		m_state = State.TITLE;
	}

	/// <summary>
	/// ドメイン変更ウィンドウの閉じるボタン
	/// </summary>
	public void CallbackCloseButtonChangeDomainWindow()
	{
		CallbackCloseWindow(0);
	}

	//////////////////////
	// 共通の処理の関数群
	//////////////////////

	/// <summary>
	/// ボタン連打防止
	/// </summary>
	/// <returns></returns>
	bool isButtonClickCancel()
	{
		// 起動終了判定
		if (IsOpeningEnd)
		{
			return true;
		}

		// ダイアログ表示していたら
		if ( DialogManager.mInstance.IsExistNewsDialog )
			return true;

		// 端末引き継ぎ表示していたら
		if(e_LoginDeviceChangeView.gameObject.activeSelf )
		{
			return true; 
		}

		// 起動待ち
		if (m_isPushStartButton)
		{
			return true;
		}

		// ボタンを押した時点で、起動画面か最初から押した場合のみ処理OK
		if ( m_state != State.TITLE && m_state != State.AFTER_NEWS_BTN )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// ルート端末に戻りダイアログを表示する
	/// </summary>
	private void openRootBreakDialog()
	{
		// アプリを終了する
		DialogManager.mInstance.CallAppliDialogError(TextDataManager.Change("MSG_CHEAT_D_APPDISABLE"), BaseDialog.ButtonType.Ok,
			(Dialog dialog, int result) =>
			{
				Application.Quit();
			}, Network.StatusCode.SUCCESS);
	}

	// アセットDL関連処理
	void updateAssetDownloading()
	{
		// あったことにする
		NowLoadingImage nowLoading = NowLoadingImage.Instance;
		if (AsyncAssetBundleDownload.IsExistInstance())
		{
			AsyncAssetBundleDownload aabd = AsyncAssetBundleDownload.GetInstance();

			// キャッシュクリア以外のASyncAssetBundle達の異常は表示しない
			if (aabd != null)
			{
				// 全部信頼できないので、
				// ・金策フローで
				// ・全部画面に関するアセットの読みこみを行った上で
				// ・リスタートでエラー処理が発生したら
				// 何もせず読み直しをする
				if (        // 全部の読みこみ失敗を判定
					aabd.IsAllDownloadFail() ||					// 全部失敗してたら失敗確定..
					(
						aabd.IsDownloadFail() && 				// とりあえず起動段階で失敗して
						aabd.GetTutorialState() == AsyncAssetBundleDownload.TUTORIAL.START	// 最初を読んでいた時は無視する
					)
				  )
				{
					// ダメ
					return;
				}
				else
				{
					// 読み終わった
					if( aabd.IsLoadEnd() )
					{
						// 金策フローで読みこみを行い、それを読み終えた場合
						if( aabd.GetTutorialState() == AsyncAssetBundleDownload.TUTORIAL.START )
						{
							m_step = AssetDownloadStep.QUIT;
						}
						// 読み終わった上で、全部使うかどうか変更してない場合
						else if( aabd.GetTutorialState() != AsyncAssetBundleDownload.TUTORIAL.ALL )
						{
							aabd.SetTutorialStateAll();
						}
						// 変更した上で終わっていたら
						else
						{
							m_step = AssetDownloadStep.QUIT;
						}
					}
				}
			}
		}
		else
		{
			if ( m_step == AssetDownloadStep.START )
			{
				// 開始してなくて、aabd nullで戻って来てる人は笑う
				m_step = AssetDownloadStep.QUIT;
			}
		}

		// 場合分け無しのNoWロードの進捗サブレーチン
		if ( nowLoading != null )
		{
			nowLoading.SetProgress(getAssetBundleDownloadProgress());
		}

		// ステップ毎に
		switch ( m_step )
		{
			case AssetDownloadStep.START:
				if ( AsyncAssetBundleDownload.IsExistInstance() && !AsyncAssetBundleDownload.GetInstance().IsLoading() )
				{

				}
				else
				{
					// 初期の方
					e_Initialize.SetActive( true );

					if ( nowLoading != null )
					{
						nowLoading.SetProgressActive( true );
						nowLoading.SetTipsActive(true);
						nowLoading.SetTipsType(1);
						nowLoading.Enable();
					}

					// 表示をOFFする
					e_CanvasObj.SetActive( true );
					e_Title.SetActive( false );

					// ダイアログネットワーク開始
					m_step = AssetDownloadStep.WAIT;
				}
				break;

			case AssetDownloadStep.QUIT:
				if ( m_assetWaitFrame > 0 )
				{
					// 再描画抜けが終わってないので待つ
					m_assetWaitFrame--;
				}
				else
				{
					// 表示をOFFする
					e_CanvasObj.SetActive( false );
					e_Initialize.SetActive( false );

					// 最後に、ロードしたものを使用するように
					setupTitleBgTexture();

					e_Title.SetActive( true );

					DialogManager.mInstance.SetObjectMarkNetworkAccessActive(true);

					// アセットのDLは二つに分かれてるので、都合が良い所に抜けを飛ばす
					if ( ( AsyncAssetBundleDownload.IsExistInstance() && AsyncAssetBundleDownload.GetInstance().IsLoadEnd() )
						 || !AsyncAssetBundleDownload.IsExistInstance() )
					{
						// SetLoadingCircle連打事故防止
						DialogManager.mInstance.AddNetworkAccess();

						// meiで中断して起動してAssetBundleがネットワーク未DLの時、ダイアログが出てると死ぬので
						if ( m_startGameData != null &&
							 m_startGameData.mUserData != null )
						{
							GameStateManager.StartGame( m_startGameData );
						}

						// 全部読み終わっているかどうか
						if (AsyncAssetBundleDownload.IsExistInstance() && 
							AsyncAssetBundleDownload.GetInstance().GetTutorialState() == AsyncAssetBundleDownload.TUTORIAL.ALL)
						{
							// AsyncAssetBundleDownload設定終了
							AsyncAssetBundleDownload.InstanceDestroy();
						}

						// 次の状態へ
						m_startAfterState = StartAfterState.INITIALIZE_TEAM_START_WAIT;		// 思う処理抜けで引っ掛かる

						// ここで呼ばないと消えてしまう
						m_step = AssetDownloadStep.NONE;
					}
				}
				break;
			case AssetDownloadStep.NONE:
				break;
		}
	}

	int getAssetBundleDownloadProgress()
	{
		// とりあえずDL途中なので終わっていないことにする
		int r = AssetBundleLoader.mInstance.GetDownloadPercent();
		if ( m_step == AssetDownloadStep.QUIT || m_step == AssetDownloadStep.NONE)
		{
			r = 100;
		}

		// aabdがnull出ない場合、金策プログレスバーに色を付けて抜ける
		AsyncAssetBundleDownload aabd = AsyncAssetBundleDownload.GetInstance();
		if ( aabd != null )
		{
			// 全部なら色を付けてよし
			if ( aabd.GetTutorialState() == AsyncAssetBundleDownload.TUTORIAL.NONE ||
				 aabd.GetTutorialState() == AsyncAssetBundleDownload.TUTORIAL.START ||
				 aabd.GetTutorialState() == AsyncAssetBundleDownload.TUTORIAL.DEMO_02A ||
				 aabd.GetTutorialState() == AsyncAssetBundleDownload.TUTORIAL.ALL )
			{
				// OK
			}
			else
			{
				// プログレスバーに色を付けない
				r = 0;
			}
		}

		return r;
	}


	// アセットDL
	void updateInitializeTeamStartWait()
	{
		NowLoadingImage nowLoading = NowLoadingImage.Instance;
		if ( nowLoading != null )
		{
			nowLoading.SetProgressActive( false );
		}

		// アセットDLが閉まったらシーンから抜けるよ
		if( AsyncAssetBundleDownload.IsExistInstance() == false || AsyncAssetBundleDownload.GetInstance().IsLoadEnd() )
		{
			m_startAfterState = StartAfterState.INITIALIZE_TEAM;
		}
	}

	// チームIDの取得開始前の必須チェック
	void updateInitializeTeam()
	{
		// 読み込みが終わっていないときはしない
		if ( m_loadingMasterProc != LoadingMasterProc.DECODE_WAIT && m_loadingMasterProc != LoadingMasterProc.EXIT )
		{
			return;
		}

		DialogManager.mInstance.SubNetworkAccess();
		DialogManager.mInstance.SetObjectMarkNetworkAccessActive(false);

		if( IsOpeningEnd )
		{
			// 最初にラグを減らすのに
			// ゲーム起動の持ち出しデータを作る前から
			// TeamManagerを動かしているため、
			// Lobbyに戻ってきたことを検知して
			// TeamManagerのデータを先回りで作成を行う
			s_isLoadingDisable = true;
			TeamManager.GetInstance();
		}

		// 初期化終了フラグをここで建てる
		IsOpeningEnd = false;

		// ゲーム起動
		GameStateManager.StartGame();

		// 追加ステートを戻す
		resetAfterState();

		// ステートを戻す
		GameStateManager.GetInstance().SetLoadingCircle(false, true);
	}

	/// <summary>
	/// ビルドアプリを配布用かを判定
	/// </summary>
	/// <returns>The built for store release.</returns>
	public static bool isBuiltForStoreRelease()
	{
		bool flag = false;
#if DEVELOPMENT
		flag = false;
#else
		flag = true;
#endif //DEVELOPMENT

		return flag;
	}

	/// <summary>
	/// Callbacks the message.
	/// </summary>
	/// <returns><c>true</c>, if message was callbacked, <c>false</c> otherwise.</returns>
	/// <param name="iMsg">I message.</param>
	private bool callbackMessage( Core.NetworkMessage message )
	{
		bool result = false;

		// ボタン系を初期化する
		m_isPushStartButton = false;

		switch (message.Api)
		{
			case Common.ApiType.GetUrlRedirect:
				Network.MessageGetURLRedirect msgGetURLRedirect = message as Network.MessageGetURLRedirect;
				if (msgGetURLRedirect == null)
				{
					return result;
				}
				else
				{
					if (msgGetURLRedirect.IsSuccess)
					{
						// こいつが成功したら他はいらないよね
						m_isGetUrlRedirect = true;

						// URLを渡して、GetApiを起動
						NetworkManager.Instance.SetProtocolInfo(
							msgGetURLRedirect.mApiUrl,
							msgGetURLRedirect.mAssetUrl,
							msgGetURLRedirect.mWebviewUrl,
							msgGetURLRedirect.mOtherUrl,
							msgGetURLRedirect.mEnv,
							msgGetURLRedirect.m_KonnectURL);

						KonnectChatInterface.Initialize();

						// 状態を戻す
						switch (m_state)
						{
							// スタートボタンを押した後の処理
							case State.AFTER_START_BTN:
								// 次の状態へ
								m_startAfterState = StartAfterState.GET_APPLICATION_STATUS;
								break;
							case State.AFTER_NEWS_BTN:
								m_newsAfterState = NewsAfterState.GET_MASTER_VERSIONS;
								break;
							case State.AFTER_SUPPORT_BTN:
								break;
							case State.AFTER_DEVICE_CHANGE_BTN:
								m_deviceAfterState = DeviceAfterState.GET_APPLICATION_STATUS;
								break;

							case State.AFTER_DIVISION_CHANGE_BTN:
								m_divisionAfterState = DivisionAfterState.DIVISION_CHANGE;
								break;
						}

						return true;
					}
				}
				break;
			case Common.ApiType.GetApplicationStatus:
				MessageGetApplicationStatus msgGetApplicationStatus = message as MessageGetApplicationStatus;
				if (msgGetApplicationStatus == null)
				{
					return result;
				}
				else
				{
					if (msgGetApplicationStatus.IsSuccess)
					{
						// メンテナンス情報を保存
						GameStateManager.maintenanceFlag = msgGetApplicationStatus.mMaintenanceFlag;
						GameStateManager.maintenanceStart = msgGetApplicationStatus.mMaintenanceStart;
						GameStateManager.maintenanceEnd = msgGetApplicationStatus.mMaintenanceEnd;
						GameStateManager.maintenanceConnectionFlag = msgGetApplicationStatus.mMaintenanceConnectionFlag == 1 ? true : false;
						GameStateManager.maintenanceInformationFlag = msgGetApplicationStatus.mMaintenanceInformationFlag == 1 ? true : false;
						GameStateManager.maintenanceTapedecksystemFlag = msgGetApplicationStatus.mMaintenanceTapedecksystemFlag == 1 ? true : false;
						GameStateManager.maintenanceFreedialTransitionFlag = msgGetApplicationStatus.mMaintenanceFreedialTransitionFlag == 1 ? true : false;

						// 時間を保存
						DateTime serverTime = msgGetApplicationStatus.ServerTime;
						GameStateManager.UpdateServerTime(serverTime.ToString());
						// サーバーとの時間差
						TimeSpan diff = GameStateManager.GetCurrentTime() - msgGetApplicationStatus.ServerTime;
						NetworkManager.Instance.SetDiffServerTime(diff);

						// 状態を戻す
						switch (m_state)
						{
							// スタートボタンを押した後の処理
							case State.AFTER_START_BTN:
								// ログインAPIへ推移
								m_startAfterState = StartAfterState.LOGIN;
								break;
							case State.AFTER_DEVICE_CHANGE_BTN:
								// ログインAPI
								m_deviceAfterState = DeviceAfterState.DEVICE_CHANGE;
								break;
						}

						return true;
					}
				}
				break;
			case Common.ApiType.GetMasterVersions:
				MessageGetMaster msgGetVersions = message as MessageGetMaster;
				if (msgGetVersions == null)
				{
					return result;
				}
				else
				{
					if (msgGetVersions.IsSuccess)
					{
						// ニュース用のバージョン取得ならニュース表示へ
						if (m_newsAfterState == NewsAfterState.WAIT_GET_MASTER_VERSIONS)
						{
							m_newsAfterState = NewsAfterState.WEBVIEW;
							return true;
						}

						//　バージョン情報を保存
						//　ここでTable定義ファイルも落としておく
						mVersionsList = msgGetVersions.VersionList;
						m_hasMasterVersion = true;
						return true;
					}
				}
				break;

			case Common.ApiType.GetMasterPacks:
				Network.MessageGetMasterPacks msgGetMasterPacks = message as Network.MessageGetMasterPacks;
				if (msgGetMasterPacks == null)
				{
					return result;
				}
				else
				{
					if (msgGetMasterPacks.IsSuccess)
					{
						//　バージョン情報を保存
						//　ここでTable定義ファイルも落としておく
						mVersionsList = msgGetMasterPacks.mVersionsList;
						mMasterPackUrlList = msgGetMasterPacks.mPackDlUrlList;
						m_hasMasterVersion = true;
						return true;
					}
				}
				break;

			case Common.ApiType.CreateDummyUser:
				Network.MessageCreateDummyUser msgCreateDummyUser = message as Network.MessageCreateDummyUser;
				if (msgCreateDummyUser == null)
				{
					return result;
				}
				else
				{
					if (msgCreateDummyUser.IsSuccess)
					{
						m_sessionId = msgCreateDummyUser.mSessionId;

						if (m_startGameData != null)
						{
							m_startGameData.mUserData = msgCreateDummyUser.User;
						}
						GameStateManager.SetUserId( msgCreateDummyUser.User.user_id );
						NetworkManager.Instance.SetSessionId( m_sessionId );

						SaveDataManager.Data.CreateUserInit();
						SaveDataManager.Data.m_OldLanguageID = SaveDataManager.Data.m_LanguageID;
						SaveDataManager.Save();
						DataBase.ManagerBase<UseAgreementDataManager, UseAgreementData>.Instance.Load( -1 );

						// 規約を表示
						m_startAfterState = StartAfterState.AGREEMENT;
						e_AgreementWindow.gameObject.SetActive( true );
						e_AgreementWindow.SetInit();

						return true;
					}
					// データ生成エラーを出す。
					else
					{
						//情報がない場合
						if (msgCreateDummyUser.Status == StatusCode.PUBLISHER_NOT_MATCH)
						{
							DialogManager.mInstance.CallAppliDialogError(TextDataManager.Change("MSG_ERROR_01"),
								BaseDialog.ButtonType.Ok,
								(Dialog dialog, int dialogResult) =>
								{
									ResetState(State.TITLE);
								},
								msgCreateDummyUser.Status);
							return true;
						}
					}
				}
				break;

			case Common.ApiType.SaveUseAgreement:
				Network.MessageSaveUseAgreement msgSaveUseAgreement = message as Network.MessageSaveUseAgreement;
				if (msgSaveUseAgreement == null)
				{
					return result;
				}
				else
				{
					if (msgSaveUseAgreement.IsSuccess)
					{
						// 利用規約バージョンを保存
						RegionData regionData = RegionDataManager.Get( SaveDataManager.Data.region_id );
						m_useAgreement = regionData.use_agreement_version;

						SaveDataManager.Save();

						// GameCenterログイン待ちがあるか確認
						if (ExternalAchievementManager.GetIsLogin() == false && m_isStartGameCenterLogin == true)
						{
							// Connectしているかをチェック
							GameStateManager.GetInstance().SetLoadingCircle(true, true);

							// 次の状態へ
							m_startAfterState = StartAfterState.GAME_CENTER_LOGIN_WAIT;
							// GameCenterコール
							ExternalAchievementManager.SignIn(delegate (bool value) {
								m_isStartGameCenterLogin = false;
								ExternalAchievementManager.ProcessAuthenticate(value);
							});
						}
						else
						{
							m_isStartGameCenterLogin = false;
							// 次の状態へ
							m_startAfterState = StartAfterState.SET_UP_MASTER_INIT;
						}

						return true;
					}
				}
				break;

			default:
				break;
		}

		// ログイン
		if ( message.Api == Common.ApiType.Login )
		{
			Network.MessageLogin msg = message as Network.MessageLogin;
			if ( msg == null )
			{
				return result;
			}
			else
			{
				if ( msg.IsSuccess )
				{
					if (msg.mLimitLevel.HasValue == true)
					{
						// 警告レベル1
						if (msg.mLimitLevel.Value == GameConstantDataManager.Get("BLACKLIST_LIMIT_LEVEL_WARNING").intValue)
						{
							// ダイアログ表示
							DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_COMMON_D_WARNING_LEVEL_1"),
								BaseDialog.ButtonType.Ok, (dialog, dialogResult) =>
							{
								// ログインAPIへ戻る
								procSuccessLoginApi(msg);
							}, true);
						}
						// 警告レベル2
						else if (msg.mLimitLevel.Value == GameConstantDataManager.Get("BLACKLIST_LIMIT_LEVEL_RECIDIVIST").intValue)
						{
							// ダイアログ表示
							DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_COMMON_D_WARNING_LEVEL_2")
								, BaseDialog.ButtonType.Ok, (dialog, dialogResult) =>
								{
									// ログインAPIへ戻る
									procSuccessLoginApi(msg);
								}, true);
						}
						// 警告レベル3
						else if (msg.mLimitLevel.Value == GameConstantDataManager.Get("BLACKLIST_LIMIT_LEVEL_FELON").intValue)
						{
							// ダイアログ表示
							DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_COMMON_D_WARNING_LEVEL_3"),
								BaseDialog.ButtonType.Ok, (dialog, dialogResult) =>
								{
									// ログインAPIへ戻る
									procSuccessLoginApi(msg);
								}, true);
						}
						else
						{
							// ログインAPIへ戻る
							procSuccessLoginApi(msg);
						}
					}
					else
					{
						// ログインAPIへ戻る
						procSuccessLoginApi(msg);
					}
					return true;
				}
				else
				{
					// 失敗の場合のStatusCodeによって分岐してエラーメッセージ付与
					switch (msg.Status)
					{
						case StatusCode.LOGIN_BLACKLIST:
							// ダイアログ表示
							DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_COMMON_D_BAN"),
								BaseDialog.ButtonType.Ok, (dialog, dialogResult) =>
								{
								}, true);

							return true;
						case StatusCode.OWNER_NOT_FOUND:
						case StatusCode.USER_NOT_FOUND:
							m_startAfterState = StartAfterState.OWNER_NOT_FOUND;
							return true;
						default:
							break;
					}
				}
			}
		}

		if ( !message.IsSuccess )
		{
			// 失敗していると抜ける
			m_state = State.TITLE;
		}

		// リトライ途中で成功が飛んで来たら中断
		if (NetworkManager.Instance.IsRetry)
		{
			// 再送処理を破棄
			NetworkManager.Instance.ClearRetryProcess();
		}

		return result;
	}

	/// <summary>
	/// ログインAPIの成功処理
	/// </summary>
	/// <param name="msg"></param>
	private void procSuccessLoginApi(Network.MessageLogin msg)
	{
		// ログインした上のユーザーデータがあったらやっと処理再開
		if (msg.User != null)
		{
			// セッションを確保しないと古いセッションが入り、サインアップで落ちる！
			m_sessionId = msg.mSessionId;
			m_useAgreement = msg.mUseAgreement;

			//　今ログイン中のユーザーの使用言語と様子が変わっているようなら、ここでローカルDBマスターを更新する
			if (SaveDataManager.Data.m_LanguageID != SaveDataManager.Data.m_OldLanguageID)
			{
				//　遅延しているので、いったん上げる
				SaveDataManager.Data.m_OldLanguageID = SaveDataManager.Data.m_LanguageID;
				dlDataClear();
			}

			//　ログインが成功して、前回と言語が変わっていない場合はそのままスタートデータに送り込む
			setStartGameData(msg);
			m_startAfterState = StartAfterState.SUCCESS_LOGIN;
		}
		else
		{
			// 仮登録待ちでダウンロードを始める。
			m_startAfterState = StartAfterState.GET_MASTER_PACKS;
		}
		m_isMaintenance = false;
	}

	/// <summary>
	/// マスターを更新しようとしていた地域設定のコールバック
	/// </summary>
	/// <param name="iMsg"></param>
	/// <returns></returns>
	bool callbackMessageMasterBefore_Nationality( Core.NetworkMessage message )
	{
		bool result = false;
		MessageGetMaster msg = message as MessageGetMaster;
		if ( msg == null )
		{
			return result;
		}

		if ( msg.IsSuccess )
		{
			bool isUpdate = false;
			// バージョン情報を保存
			// ここでTable定義ファイルも落としておく
			if ( msg.VersionList != null )
			{
				// ダウンロードファイルの十分なチェック
				Network.Versions regionVersion = msg.GetVersion( RegionDataManager.GetDatabaseName() );
				if ( regionVersion != null && regionVersion.version != RegionDataManager.Instance.MasterVersion )
				{
					isUpdate = true;
				}
				Network.Versions natiVersion = msg.GetVersion( NationalityDataManager.GetDatabaseName() );
				if ( natiVersion != null && natiVersion.version != NationalityDataManager.Instance.MasterVersion )
				{
					isUpdate = true;
				}

				if ( isUpdate )
				{
					// いったんOwnerマスター以外を反映
					m_startAfterState = StartAfterState.SET_UP_REGION_MASTER_INIT;
					mVersionsList = msg.VersionList;
					mMasterPackUrlList = null;
					m_isSetupRegions = true;
				}
			}

			// 更新なしで地域選択へ
			if ( !isUpdate )
			{
				startNationalityDialog();
			}

			return true;
		}

		return result;
	}

	/// <summary>
	/// ウィンドウが閉じた時
	/// </summary>
	public void CallbackCloseWindow(int result)
	{
		m_isPushStartButton = false;
	}

	/// <summary>
	/// 必要に応じてアセットDLを行う
	/// </summary>
	void checkNormalAssetBundleDownload()
	{
		int tutorialStatusAgreementSaved = TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_SAVE_USE_AGREEMENT");

		if ( m_startGameData != null )
		{
			if (m_startGameData.mUserData == null ||
				m_startGameData.mUserData.tutorial_status <= tutorialStatusAgreementSaved)
			{
				AsyncAssetBundleDownload.GetInstance().DLStart(AsyncAssetBundleDownload.TUTORIAL.START);
			}
			else
			{
				AsyncAssetBundleDownload.GetInstance().DLStart(AsyncAssetBundleDownload.TUTORIAL.ALL);
			}
		}
		else
		{
			AsyncAssetBundleDownload.GetInstance().DLStart(AsyncAssetBundleDownload.TUTORIAL.ALL);
		}
		// アセットDL開始
		m_startAfterState = StartAfterState.ASSET_DOWNLOADING;
	}

	/// <summary>
	/// データを読み込み、クリアする
	/// </summary>
	void dlDataClear()
	{
		// オフラインにしておく
		AssetBundleLoader.mInstance.Abort();

		// DLしたものをどうにかしてクリア
		GameTotalDataManager.mInstance.ClearAll();

		// DL情報クリア
		{
			string assetSavePath = PathUtil.GetSaveDirectoryPath();
			DirectoryInfo saveDir = new DirectoryInfo( assetSavePath );

			if( saveDir.Exists == true )
			{
				// ファイルのみを影響範囲とする

				FileInfo[] saveFiles = saveDir.GetFiles();
				foreach( FileInfo file in saveFiles )
				{
					// 圧縮ファイル削除対応
					string filepath = assetSavePath + file.Name;
					File.Delete( filepath );
				}
			}
		}

		// 再度セットアップし直す
		localDBSetUp();
	}

	/// <summary>
	/// ニュースのURLを設定
	/// </summary>
	void setNewsUrl()
	{
		// 初期状態はJPで入れておく
		bool worldDBFlag = false;
		if ( !WebViewUrlDataManager.IsSetup() )
		{
			WebViewUrlDataManager.GetInstance().Load();
			if( !WebViewUrlDataManager.IsSetup() )
			{
				// データが残っていないならローカルに飛んで設定
				bool resetRegionFlag = false;
				if (SaveDataManager.Data.region_id == 0)
				{
					// 国別バージョン表示に対応していないのでニュースを出せない状態の場合
					// Localで日本を設定するために変更して設定後戻す
					SaveDataManager.Data.region_id = 1;
					resetRegionFlag = true;
				}
				WebViewUrlDataManager.GetInstance().LocalSetup();
				worldDBFlag = true;

				// 戻す
				if (resetRegionFlag)
				{
					SaveDataManager.Data.region_id = 0;
				}
			}
		}

		bool constantDBFlag = false;
		// 設定値DBがなければ
		if( !GameConstantDataManager.IsSetup() )
		{
			GameConstantDataManager.GetInstance().Load();
			if( !GameConstantDataManager.IsSetup() )
			{
				// LocalDBからセット
				GameConstantDataManager.GetInstance().LocalSetup();
				constantDBFlag = true;
			}
		}

		// DIVISIONとREGIONでセットアップ済みのマスターを用意して
		// REGIONのサイトタイプからURLを取得する
		int divisionId = SaveDataManager.Data.division_id;
		int[] regionGroupId = null;

		RegionGroupData[] regionGroupDataArray = RegionGroupDataManager.GetFromRegionId(SaveDataManager.Data.region_id);
		if (regionGroupDataArray != null && regionGroupDataArray.Length > 0)
		{
			regionGroupId = new int[regionGroupDataArray.Length];
			int index = 0;
			foreach (RegionGroupData data in regionGroupDataArray)
			{
				regionGroupId[index] = data.region_group;
				++index;
			}
		}

		WebViewUrlData urlData = WebViewUrlDataManager.GetUrlFromUrlType(divisionId, regionGroupId, GameConstantDataManager.Get("URL_WEBVIEW_TYPE_NEWS").intValue, true);
		if (urlData != null)
		{
			m_newUrl = urlData.GetURLbyReferenceSaveData(SaveDataManager.Data, m_isMaintenance);
		}

		// 消す
		if(GameConstantDataManager.IsExistInstance && constantDBFlag)
		{
			GameConstantDataManager.GetInstance().Reset();
		}

		if(WebViewUrlDataManager.IsExistInstance && worldDBFlag)
		{
			WebViewUrlDataManager.GetInstance().Reset();
		}
	}

	/// <summary>
	/// 地域変更の初期化
	/// </summary>
	void startNationalityDialog()
	{
		m_startAfterState = StartAfterState.NATIONALITY;
		e_Nationality.gameObject.SetActive( true );
		e_Nationality.SetInit();
	}

	/// <summary>
	/// リセットゲーム起動ステート
	/// </summary>
	public void ResetState(State state, bool isDelete = false)
	{
		m_startGameData = new StartGameInfo();

		m_isPushStartButton = false;
		m_isReset = true;
		m_isDelete = isDelete;

		m_isMaintenance = false;

		m_isStartGameCenterLogin = false;

		// マスターパックステートを変えているので、翻訳データなどとまかり間違わないように
		m_hasMasterVersion = false;
		// セットアップマスターステートを変えているので、翻訳データなどとまかり間違わないように
		m_isSetupMaster = false;
		m_isSetupRegions = false;

		// ゲームステートにもキャッシュクリアの可否を渡しておく
		GameStateManager.Instance.m_IsCashDelete = m_isDelete;

		// 状態を戻しておく
		resetAfterState();

		switch(state)
		{
			case State.CHANGE_LANGUAGE:
				// 再ダウンロード状態へ変更する
				m_state = State.CHANGE_LANGUAGE;
				m_step = AssetDownloadStep.START;
				// 状態を初期化
				m_changeLanguageState = ChangeLanguageState.INIT;
				m_loadingState = LoadingState.INIT;
				m_loadingBootProc = LoadingBootProc.INIT;
				m_loadingMasterProc = LoadingMasterProc.INIT;
				// サウンドは取り直す必要が無いので完了に
				m_loadingSoundProc = LoadingSoundProc.EXIT;

				// NowLoading周りをOFF
				e_Initialize.SetActive(true);
				e_Title.SetActive( false );

				break;

			case State.TITLE:
				// タイトル状態へ推移
				m_state = State.TITLE;
				m_step = AssetDownloadStep.START;
				// 状態を初期化
				// ロードの状態を戻す
				m_loadingState = LoadingState.EXIT;
				m_loadingBootProc = LoadingBootProc.EXIT;
				m_loadingMasterProc = LoadingMasterProc.EXIT;
				// サウンドは取り直す必要が無いので完了に
				m_loadingSoundProc = LoadingSoundProc.EXIT;

				// 表示の時の準備と同じ
				e_CanvasObj.SetActive( !m_isFirstTime );
				e_CanvasObjFirstTime.SetActive( m_isFirstTime );
				break;

			case State.AFTER_NEWS_BTN:
				// ニュースを押した後状態へ推移
				m_state = State.AFTER_NEWS_BTN;

				// ニュースをクリックしたらマスター更新判定を見るので
				m_newsAfterState = NewsAfterState.GET_URL_REDIRECT;
				m_step = AssetDownloadStep.START;

				// 文字置換ワードをクリア
				m_newUrl = null;

				// メンテナンスフラグを入れる
				m_isMaintenance = true;

				// 表示の時の準備と同じ
				e_CanvasObj.SetActive( !m_isFirstTime );
				e_CanvasObjFirstTime.SetActive( m_isFirstTime );
				break;

			case State.AFTER_RE_DOWNLOAD_BTN:
				// 再ダウンロード状態へ変更する
				m_state = State.AFTER_RE_DOWNLOAD_BTN;
				m_step = AssetDownloadStep.START;

				// 状態を初期化
				// ロードの状態を戻す
				m_loadingState = LoadingState.EXIT;
				m_loadingBootProc = LoadingBootProc.EXIT;
				m_loadingMasterProc = LoadingMasterProc.EXIT;
				// サウンドは取り直す必要が無いので完了に
				m_loadingSoundProc = LoadingSoundProc.EXIT;

				// 表示の時の準備と同じ
				e_CanvasObj.SetActive( !m_isFirstTime );
				e_CanvasObjFirstTime.SetActive( m_isFirstTime );
				break;
		}
	}

	/// <summary>
	/// 各ステートを戻す
	/// </summary>
	void resetAfterState()
	{
		m_startAfterState = StartAfterState.NOTHING;
		m_newsAfterState = NewsAfterState.NOTHING;
		m_deviceAfterState = DeviceAfterState.NOTHING;
		m_divisionAfterState = DivisionAfterState.NOTHING;
	}

	/// <summary>
	/// タイトル背景のテクスチャの再設定
	/// </summary>
	void setupTitleBgTexture()
	{
		setupDefaultTitleBgTexture();

		int divisionId = SaveDataManager.Data.division_id;
		// イベントデータのセットアップがなければ
		if(CampaignSchedulesDataManager.IsSetup() == false)
		{
			CampaignSchedulesDataManager.GetInstance().Load();
		}

		CampaignSchedulesData data = CampaignSchedulesDataManager.GetDataOpeningTitle(divisionId);

		// zip読み込みに失敗した時Resorcesからデフォルト画像に変更する
		if(data != null && e_TitleBgImageLocalize != null )
		{
			e_TitleBgImageLocalize.LoadTexture(data.image, data.assetbundle_no);
		}
	}

	/// <summary>
	/// タイトル背景のテクスチャのデフォルトに再設定する
	/// </summary>
	void setupDefaultTitleBgTexture()
	{
		if(e_TitleBgImage != null )
		{
			string filepath = string.Empty;
			int titleBgIdx = 1;
			titleBgIdx = 1;
			filepath = StringUtility.Format("Common/Bg/TitleBG{0}", titleBgIdx);
			Sprite sprite = Resources.Load<Sprite>( filepath );
			if( sprite != null )
			{
				e_TitleBgImage.sprite = sprite;
			}
		}
	}

	/// <summary>
	/// ゲーム起動用のゲームデータを作成
	/// </summary>
	private void setStartGameData(Network.MessageLogin msg)
	{
		if (m_startGameData != null && msg != null)
		{
			m_startGameData.mUserData = msg.User;
			m_startGameData.mLoginBonusAll = msg.mLoginBonusAll;
			m_startGameData.mUserBadges = msg.mUserBadges;
			m_startGameData.mTeamDataList = msg.mTeamDataList;
			m_startGameData.mOwnedFootballers = msg.mOwnedFootballers;
			m_startGameData.mFormations = msg.mFormations;
			m_startGameData.mEntryCups = msg.mEntryCups;
		}
	}

	/// <summary>
	/// ゲーム起動用のゲームデータを作成（SignUp専用）
	/// </summary>
	public void SetStartGameData(Network.MessageSignUp msg)
	{
		if (m_startGameData != null && msg != null)
		{
			m_startGameData.mUserData = msg.User;
			m_startGameData.mLoginBonusAll = msg.mLoginBonusAll;
			m_startGameData.mUserBadges = msg.mUserBadges;
			m_startGameData.mTeamDataList = msg.mUserTeams;
			m_startGameData.mOwnedFootballers = msg.mUserFootballers;
			m_startGameData.mFormations = msg.mUserFormations;
			m_startGameData.mEntryCups = null;  // SignUp時はEntryCupsなし。
		}
	}

	/// <summary>
	/// シーン終了関数
	/// </summary>
	protected override void exit()
	{
		base.exit();
		
		NowLoadingImage nowLoading = NowLoadingImage.Instance;
		if (nowLoading != null && nowLoading.IsEnable())
		{
			nowLoading.Disable();
		}
		
		PlayerAvatar.AvatarGenerator.Instance.GenerateEnable = true;
	}

	/// <summary>
	/// 破棄
	/// </summary>
	protected override void terminate()
	{
		base.terminate();

		GameStateManager.GetInstance().mTitleScene = null;
	}
}
