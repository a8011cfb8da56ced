/*
 * Runs the top menu scene as a per-frame state machine. It first runs the cheat tool check, then
 * fetches badge counts from the server, then handles an unreceived login bonus (logging in again
 * if the bonus data is missing), then preloads the formation scene, and finally runs the top menu.
 * In the top state, a touch resets an idle countdown; when the countdown runs out, the menu
 * animates out and the advertise view takes over until it is cancelled. Replies for login, badges
 * and master versions all arrive through one callback, which advances the state or changes scene.
 * A prefab loaded in Awake supplies the animated body, the five top buttons and their badge
 * windows, and tutorial data can enable or disable those buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TopScene : SceneBaseInMenuCommon
{
	/// <summary>
	/// Seconds of idle time on the top menu before the advertise view opens by itself; m_timer is
	/// reset to this value whenever the countdown should restart.
	/// </summary>
	public float e_AdvertiseStartTime;
	/// <summary>
	/// Minimum seconds the loading image stays up before the advertise demo is started, even if its
	/// first load finished earlier. For example, with the default 2.0, a demo loaded after 0.5 s
	/// still waits until 2.0 s.
	/// </summary>
	public float e_AdvertiseLoadingImageTime = 2.0f;
	private float m_timer;
	private MenuCommon m_menuCommon;
	[SerializeField]
	Advertise m_advertiseDemo;
	/// <summary>
	/// Set once m_advertiseDemo.Start has been called; it gates the loading-image timer in Update
	/// and decides whether ReloadAdvertise and exit must call Stop.
	/// </summary>
	private bool m_isAdvertiseStarted;

	public GameObject e_TopMain;
	public GameObject e_Advertise;
	public GameObject e_AdvertiseLoadingImage;
	public GameObject e_Secretary;
	public SecretaryManager e_SecretaryManager;

	private GameObject m_Body;
	private Animator m_BodyAnim;
	private AnimationControler m_BodyAnimCtrl;
	private float m_advertiseLoadingImageTimer;

	private GameObject m_bodyButton;
	/// <summary>
	/// Indexed by TopButtonName and filled by LoadAndBindBodyButton from s_bodyButtonName in the
	/// same order; SetTopMenuButtonDisable enables or disables the Button on each entry.
	/// </summary>
	private GameObject[] m_TopButton = new GameObject[(int)TopButtonName.NUM]
		{
			null, null, null, null, null
		};
	/// <summary>
	/// One tap cursor per top button, in TopButtonName order; setTopMenuButtonTapCursor shows at
	/// most one of them.
	/// </summary>
	public GameObject[] e_TopButtonTapCursor = new GameObject[(int)TopButtonName.NUM]
		{
			null, null, null, null, null
		};
	private GameObject m_NewsWindow;
	private GameObject m_EventWindow;
	private GameObject m_BoxWindow;
	private GameObject m_AchievementWindow;
	private Text m_NewsWindowText;
	private Text m_BoxWindowText;
	/// <summary>
	/// Badge counts above this are shown as this value, so 1500 unread notices display as 999.
	/// </summary>
	private readonly int BADGE_TEXT_NUM_MAX = 999;
	private TopSceneTutorial m_topSceneTutorial;
	/// <summary>
	/// True while TutorialManager reports disabled buttons; it blocks entry to the advertise view
	/// and hides the secretary.
	/// </summary>
	private bool m_isTutorial;

	/// <summary>
	/// Set when a master version list has been handed to SetupAll; while it is true,
	/// masterSetupUpdateProc holds topProc until setup succeeds.
	/// </summary>
	private bool m_isSetupMaster;

	/// <summary>
	/// Set in Awake together with m_isCallGetBadge, so the first UPDATE_BADGE pass does not send a
	/// second badge request while the one from Awake is still pending.
	/// </summary>
	private bool m_isGetBadge;
	/// <summary>
	/// True while a badge request is in flight; the GetBadge branch of callbackMessage clears it.
	/// </summary>
	private bool m_isCallGetBadge;

	private State m_state;
	//7->8　中に入る前のアニメーション
	private AdvertiseChangeState m_advertiseChangeState;
	/// <summary>
	/// Scene to change to once master setup finishes, copied from m_nextScene when the version
	/// reply carries a list.
	/// </summary>
	private SceneChanger.SceneName m_afterMasterSetupScene = SceneChanger.SceneName.INVALID;
	private SceneChanger.SceneName m_nextScene = SceneChanger.SceneName.INVALID;
	/// <summary>
	/// Assigned in Awake, so Instance is null until the scene object has woken.
	/// </summary>
	static private TopScene m_instance = null;

	/// <summary>
	/// Child names under BodySet, in TopButtonName order; the array index of each name is the
	/// button index used everywhere else.
	/// </summary>
	static readonly string[] s_bodyButtonName = new string[] {
		"News_Btn",
		"Event_Btn",
		"Box_Btn",
		"Achievement_Btn",
		"Web_Btn"
		};

	/// <summary>
	/// Static requests set from outside; topProc consumes them. While either is set, or a re-login
	/// is pending, the login bonus is not shown.
	/// </summary>
	public static bool mTraningOpen = false;
	public static bool mAchievementOpen = false;
	// リロードかどうかを確認
	private bool mReLogin = false;

	static public TopScene Instance
	{
		get
		{
			return m_instance;
		}
	}

	public TopSceneTutorial GetTopSceneTutorialInstance()
	{
		return m_topSceneTutorial;
	}

	void Awake()
	{
		// The common menu is hidden here and shown again in Start/init, so it does not appear
		// before the scene is ready.
		m_menuCommon = MenuCommon.Instance;
		m_menuCommon.SetActive(false);
		e_TopMain.SetActive(true);
		e_Advertise.SetActive(false);
		e_AdvertiseLoadingImage.SetActive(true);
		m_instance = this;

		// Must run before updateBadgeIconAll below, because the badge windows it updates are
		// created and cached here.
		LoadAndBindBodyButton();

		m_topSceneTutorial = new TopSceneTutorial();

		m_advertiseDemo = new Advertise();
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.TOP, this);

		// The flags are set before the request is sent, so the UPDATE_BADGE state will not send a
		// duplicate while this reply is pending.
		ActivateScene(false, false);

		// START アイコン周りの更新を通信開始時に早めに行う
		m_isGetBadge = true;
		m_isCallGetBadge = true;

		new Network.MessageGetBadge(callbackMessage).Send();

		// Draws badges from whatever GameStateManager.mUserBadge already holds; the reply to the
		// request above redraws them.
		updateBadgeIconAll();
		// END
	}

	void Start()
	{
		mReLogin = false;
		// Restarts the state machine from the cheat tool check; init repeats these resets when the
		// scene is re-entered through the base class.
		m_state = State.CHEAT_TOOL_CHECK;
		m_advertiseChangeState = AdvertiseChangeState.MENU_OUT;
		m_timer = e_AdvertiseStartTime;
		m_menuCommon.SetActive(true);
		m_menuCommon.ChangeMenuType( MenuCommon.MENU_TYPE.TOP );

		BelleVoZendeskBridge.SetUp();
	}

	void OnEnable()
	{
		GameStateManager.m_advertiseModeTimerEnable = true;

		// Re-enabling the scene restarts the idle countdown. When a secretary is configured, the
		// global advertise timer flag is switched off after its message is reset, and
		// isPossibleAdvertiseMode then stops the countdown.
		m_timer = e_AdvertiseStartTime;

		if (e_Secretary != null && e_SecretaryManager != null)
		{
			e_SecretaryManager.InitMessage();
			GameStateManager.m_advertiseModeTimerEnable = false;
		}

		Sound.Play(Sound.BGM.ID_000, true);
	}
	/// <summary>
	/// Stops a running demo and clears the started flag, so Update waits through the loading-image
	/// delay again before restarting it.
	/// </summary>
	public void ReloadAdvertise(){
		if (m_isAdvertiseStarted)
		{
			if (m_advertiseDemo != null)
			{
				m_advertiseDemo.Stop();
			}
			m_isAdvertiseStarted = false;
		}
		StartCoroutine(advertiseStart());
	}
	/// <summary>
	/// Waits until master data preparation ends and TeamManager has finished setting up its models,
	/// then hides the player team and loads the demo. Resetting the loading-image timer makes
	/// Update count e_AdvertiseLoadingImageTime from this point.
	/// </summary>
	IEnumerator advertiseStart()
	{
		if (GameTotalDataManager.mInstance.Preparation())
		{
			while (GameTotalDataManager.mInstance.Preparation())
			{
				yield return null;
			}
			TeamManager.GetInstance();
		}
		e_AdvertiseLoadingImage.SetActive(true);
		while (!TeamManager.GetInstance().IsTeamManagerSettingFinishWithModel)
		{
			yield return null;
		}
		if (TeamManager.IsExistInstance && TeamManager.GetInstance().mPlayerTeam != null)
		{
			TeamManager.GetInstance().mPlayerTeam.HidePlayers();
		}
		if (m_advertiseDemo != null)
		{
			m_advertiseDemo.Load();
		}
		m_advertiseLoadingImageTimer = 0.0f;
		yield return null;
	}

	void Update()
	{
		// While master data is still being prepared, Update shows the loading circle and returns
		// early every frame, so no state or demo work runs. Once preparation ends, the TeamManager
		// instance is fetched and the circle is hidden.
		if (GameTotalDataManager.mInstance.Preparation())
		{
			GameStateManager.GetInstance().SetLoadingCircle(true);
			while (GameTotalDataManager.mInstance.Preparation())
			{
				return;
			}
			TeamManager.GetInstance();
			GameStateManager.GetInstance().SetLoadingCircle(false);
		}

		switch (m_state)
		{
			case State.CHEAT_TOOL_CHECK:
				// A true result parks the machine in CHEAT_TOOL_CHECK_WAIT, which does nothing in
				// this class; otherwise badge fetching starts.
				if (CheatToolCheck.mInstance.UpdateCheat())
				{
					m_state = State.CHEAT_TOOL_CHECK_WAIT;
				}
				else
				{
					m_state = State.UPDATE_BADGE;
				}
				break;

			case State.CHEAT_TOOL_CHECK_WAIT:
				//何もしない
				break;

			case State.UPDATE_BADGE:
				// START バッジだけサーバーから取ってアイコン表示更新
				if (!m_isGetBadge && !m_isCallGetBadge)
				{
					new Network.MessageGetBadge(callbackMessage).Send();
					m_isCallGetBadge = true;
				}
				m_isGetBadge = false;
				// END
				break;

			case State.LOGIN_BONUS:
				if (GameStateManager.IsUnreceivedLoginBonus)
				{
					//何かのダイアログが出ていたらログインボーナスは表示しない
					if (!mTraningOpen && !mAchievementOpen&& !mReLogin)
					{
						// If the bonus data is already held, it is shown only after the compulsory
						// tutorial has ended, otherwise it is discarded. Either way the unreceived
						// flag is cleared, so the next frame moves on to SCENE_PRE_LOAD.
						if (LoginBonusScene.mLoginBonusAll != null)
						{
							if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPULSORY_END"))
							{
								SceneChanger.Instance.SceneChange(SceneChanger.SceneName.LOGIN_BONUS, true);
							}
							else
							{
								//ログインボーナスを飛ばす
								LoginBonusScene.mLoginBonusAll = null;
							}
							GameStateManager.IsUnreceivedLoginBonus = false;
						}
						else
						{
							// Without bonus data, a login request fetches it. mReLogin stops this
							// branch from resending every frame, and the Login reply in
							// callbackMessage finishes the work.
							new Network.MessageLogin(callbackMessage).Send();
							mReLogin = true;
						}
					}
				}
				else
				{
					m_state = State.SCENE_PRE_LOAD;
				}
				break;

			case State.SCENE_PRE_LOAD:
				//画面の先読み
				StartCoroutine(ScenePreLoader.Instance.ScenePreLoad(SceneChanger.SceneName.FORMATION));
				m_state = State.TOP;
				break;

			//トップメニュー
			case State.TOP:
				topProc();
				break;
			//トップメニュー→中に入る時のアニメ
			case State.ADVERTISE_CHANGE:
				advertiseChangeProc();
				break;
			case State.ADVERTISE:
				advertiseProc();
				break;
			case State.ADVERTISE_CANCEL:
				advertiseCancelProc();
				break;

			default:
				break;
		}

		// Until the demo is started, the loading-image timer accumulates; the demo starts only
		// when its first load is done and at least e_AdvertiseLoadingImageTime has passed. Update
		// on the demo runs every frame whether or not it has started.
		if (m_advertiseDemo != null)
		{
			if (!m_isAdvertiseStarted)
			{
				m_advertiseLoadingImageTimer += Time.deltaTime;
				if (m_advertiseDemo.Is1stLoaded() && m_advertiseLoadingImageTimer >= e_AdvertiseLoadingImageTime)
				{
					e_AdvertiseLoadingImage.SetActive(m_advertiseDemo.ForceActivateLoadingImage);
					m_advertiseDemo.Start();
					m_isAdvertiseStarted = true;
				}
			}
			m_advertiseDemo.Update();
		}
	}

	protected override void init()
	{
		base.init();
		e_TopMain.SetActive(true);
		e_Advertise.SetActive(false);
		mReLogin = false;
		m_state = State.CHEAT_TOOL_CHECK;
		m_advertiseChangeState = AdvertiseChangeState.MENU_OUT;
		m_timer = e_AdvertiseStartTime;
		m_menuCommon.SetActive(true);
		// Once the compulsory tutorial has ended, the skip button on the common menu is hidden.
		if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPULSORY_END"))
		{
			m_menuCommon.e_SkipButton.SetActive(false);
		}
		m_menuCommon.ChangeMenuType( MenuCommon.MENU_TYPE.TOP );
	}

	protected override void afterInit()
	{
		base.afterInit();
		// The button states and tutorial check are applied before the secretary check, which reads
		// TutorialManager to decide m_isTutorial.
		SetTopMenuButtonDisable();
		m_topSceneTutorial.TutorialCheck();
		CheckTopMenuSecretary();
		m_isAdvertiseStarted = false;
		// チュートリアルが終わらない場合は
		bool isAdvertise_DemoOpen = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ADVERTISE_DEMO_OPEN");
		// Until the advertise demo tutorial flag is set, the loading image stays up and no demo is
		// loaded.
		if (isAdvertise_DemoOpen == false)
		{
			e_AdvertiseLoadingImage.SetActive(true);
		}
		else
		{
			StartCoroutine(advertiseStart());
		}

		#region WEBVIEW URL
		//WEBVIEW 情報がはいっていないので取得
		if (WebViewUrlDataManager.Count == 0)
		{
			//必ず凍結しているタイミングなので使用
			WebViewUrlDataManager.Instance.Load();
		}
		#endregion

	}
	/// <summary>
	/// Stops the demo only if it was started, shows the player team that advertiseStart hid, and
	/// resets the web view URL data loaded in afterInit.
	/// </summary>
	protected override void exit()
	{
		base.exit();
		if (m_isAdvertiseStarted && m_advertiseDemo != null)
		{
			m_advertiseDemo.Stop();
		}
		if (TeamManager.IsExistInstance && TeamManager.GetInstance().mPlayerTeam != null)
		{
			TeamManager.GetInstance().mPlayerTeam.ShowPlayers();
		}

		#region WEBVIEW URL
		if (WebViewUrlDataManager.IsExistInstance)
		{
			WebViewUrlDataManager.Instance.Reset();
		}
		#endregion
	}

	private void topProc()
	{
		// While master setup is pending, nothing else on the top menu runs, including the idle
		// countdown and the back button.
		if (masterSetupUpdateProc())
		{
			return;
		}
		if (mTraningOpen)
		{
			mTraningOpen = false;
			// 練習画面を開く
			m_menuCommon.OnPointerDownFooterMenu(2);
			m_menuCommon.OnPointerUpFooterMenu();
			return;
		}
		else if (mAchievementOpen)
		{
			// The achievement request is held until no dialog is open and no network access is
			// running; only then is the flag cleared and the list opened.
			if (!DialogManager.mInstance.IsExistDialogAll && !DialogManager.mInstance.IsNetworkAccess)
			{
				mAchievementOpen = false;
				OnButtonClickAchievement();
			}
			return;
		}
		else if (Input.touchCount > 0)
		{
			// Any touch restarts the idle countdown and skips the tutorial and back button
			// handling for that frame.
			m_timer = e_AdvertiseStartTime;
			return;
		}
		else if (isPossibleAdvertiseMode())
		{
			// The countdown only runs while isPossibleAdvertiseMode holds; otherwise m_timer keeps
			// its value until a touch or a state change resets it.
			m_timer -= Time.deltaTime;
			if (m_timer < 0.0f)
			{
				OnButtonClickAdvertiseStart();
				return;
			}
		}
		// Tutorial steps are held while a re-login for the login bonus is pending.
		if (!mReLogin)
		{
			m_topSceneTutorial.TutorialProc();
		}
		backToTitle();
	}

	public void OnButtonClickAdvertiseStart()
	{
		// Ignored outside the top menu or during a tutorial, so a second tap or the idle timer
		// cannot restart a transition already running.
		if (m_state != State.TOP)
		{
			return;
		}

		if (m_isTutorial)
		{
			return;
		}

		m_state = State.ADVERTISE_CHANGE;
		m_advertiseChangeState = AdvertiseChangeState.MENU_OUT;
		m_timer = e_AdvertiseStartTime;

		if (e_SecretaryManager != null)
		{
			e_SecretaryManager.SetAnimationControler(false);
			e_SecretaryManager.SetAnimationTrigger(SecretaryManager.AnimTrigger.OUT);
		}

		// The finish flag is cleared before the "out" trigger, so advertiseChangeProc waits for
		// this animation rather than seeing an earlier finish.
		m_BodyAnimCtrl.m_IsFinish = false;
		m_BodyAnim.SetTrigger("out");

		m_menuCommon.SetActiveMenu(false);
		m_menuCommon.CloseCostWindow();
	}

	private void advertiseChangeProc()
	{
		switch (m_advertiseChangeState)
		{
			case AdvertiseChangeState.MENU_OUT:
				// The view swap waits until the secretary, the body animation and the common menu
				// have all finished hiding. Then the advertise menu type is shown and the
				// advertise root replaces the top main root.
				if ((isEndAnimSecretary() && m_BodyAnimCtrl.m_IsFinish) && m_menuCommon.IsSetActiveEnd())
				{
					m_advertiseChangeState = AdvertiseChangeState.MENU_IN;

					m_menuCommon.ChangeMenuType(MenuCommon.MENU_TYPE.ADVERTISE);
					m_menuCommon.SetActiveMenu(true);

					e_TopMain.SetActive(false);
					e_Advertise.SetActive(true);

					//バックボタン設定
					BackButtonManager.Instance.AddList(e_Advertise, false);
				}
				break;

			case AdvertiseChangeState.MENU_IN:
				// Enters ADVERTISE only after the advertise menu has finished appearing, and
				// restarts the idle countdown.
				if (m_menuCommon.IsSetActiveEnd())
				{
					m_state = State.ADVERTISE;
					m_timer = e_AdvertiseStartTime;
				}
				break;
		}
	}

	private void backToTitle()
	{
		// Hands the back button for this scene's object to the manager, which calls
		// confirmBackToTitle.
		BackButtonManager.Instance.BackButtonProc(gameObject, confirmBackToTitle);
	}

	private void confirmBackToTitle()
	{
		// Asks for confirmation only when no other dialog is open; result 1 (Yes) returns to the
		// title.
		if (!DialogManager.mInstance.IsExistDialogAll)
		{
			DialogManager.mInstance.CallAppliDialogBase(
				TextDataManager.Change("MSG_BACK_D_001"),
				BaseDialog.ButtonType.YesNoClose,
				(dialog, result) =>{
					if(result == 1)//YES
					{
						GameStateManager.GotoTitle(false);
					}
				});
		}
	}

	public void OnButtonClickNews()
	{
		Sound.PlayDecideSE();
		callNewsDialog();
	}

	public void OnButtonClickEvent()
	{
		Sound.PlayDecideSE();
		OpenSchedule();
	}

	public void OpenSchedule()
	{
		//URL
		WebViewUrlData urlData = WebViewUrlDataManager.GetUrlFromUrlType(GameStateManager.mUserData.mValue.division_id, GameStateManager.mUserRegionGroup, GameConstantDataManager.Get("URL_WEBVIEW_TYPE_SCHEDULE").intValue);
		// Looks up the schedule URL for the user's division and region group; with no matching
		// entry, no dialog opens.
		if (urlData != null)
		{
			string session_id = NetworkManager.Instance.getCurrentSessionID();

			string url = string.Format(urlData.GetURL() + "&user_id={1}", NetworkManager.Instance.mUserID, session_id);
			DialogManager.mInstance.CallWebViewDialog(WebViewDialog.ButtonType.UpClose, TextDataManager.Change("MSG_WEBSCHEDULE_T_TITLE_TOP"), TextDataManager.Change("MSG_WEBSCHEDULE_B_TODAYBUTTON"), url, false,
				(dialog, result) =>{
					// Result 1 opens the event page instead, so the two web views can switch back
					// and forth. Result 0 returns to UPDATE_BADGE so the badges are fetched again.
					if (result == 1) {
						OpenEvent();
					}
					else if (result == 0) {
						m_state = State.UPDATE_BADGE;
					}
				});
		}
	}

	public void OpenEvent()
	{
		//URL
		WebViewUrlData urlData = WebViewUrlDataManager.GetUrlFromUrlType(GameStateManager.mUserData.mValue.division_id, GameStateManager.mUserRegionGroup, GameConstantDataManager.Get("URL_WEBVIEW_TYPE_EVENT").intValue);
		if (urlData != null)
		{
			string session_id = NetworkManager.Instance.getCurrentSessionID();

			string url = string.Format(urlData.GetURL() + "&user_id={1}", NetworkManager.Instance.mUserID, session_id);
			DialogManager.mInstance.CallWebViewDialog(WebViewDialog.ButtonType.UpClose, TextDataManager.Change("MSG_WEBTODAY_T_TITLE_TOP"), TextDataManager.Change("MSG_WEBTODAY_B_SCHEDULEBUTTON"), url, true,
				(dialog, result) =>{
					// Mirrors OpenSchedule: result 1 switches to the schedule page, and result 0
					// refreshes the badges.
					if (result == 1) {
						OpenSchedule();
					}
					else if (result == 0) {
						m_state = State.UPDATE_BADGE;
					}
				});
		}
	}

	public void OnButtonClickBox()
	{
		Sound.PlayDecideSE();
		// The target scene is stored first, because the master version reply in callbackMessage
		// decides whether to change to it at once or after master setup.
		m_nextScene = SceneChanger.SceneName.USER_BOX;
		new Network.MessageGetMaster(callbackMessage, SceneDefine.m_MasterCheckList[82]).Send();
	}

	public void OnButtonClickAchievement() 
	{
		Sound.PlayDecideSE();
		DialogManager.mInstance.CallAchievementListDialog(
			(dialog, result) =>
			{
				// On result 3, the top and footer buttons, the badges and the tutorial state are
				// refreshed, then the badges are fetched again.
				if (result == 3)
				{
					SetTopMenuButtonDisable();
					MenuCommon.Instance.setFooterBtnDisable(false);
					MenuCommon.Instance.UpdateBadgeInfo();
					m_topSceneTutorial.TutorialCheck();
					m_state = State.UPDATE_BADGE;
				}
			});
	}

	public void OnButtonClickWeb() 
	{
		Sound.PlayDecideSE();
		string url = null;
		WebViewUrlData urlData = null;
		// Opens the portal URL in the external browser only when both the constant and a URL entry
		// for the user's division and region exist; otherwise nothing happens.
		GameConstantData gameConstantData = GameConstantDataManager.Get("URL_WEBVIEW_TYPE_PORTAL");
		if(gameConstantData!=null)
		{
			urlData = WebViewUrlDataManager.GetUrlFromUrlType(GameStateManager.mUserData.mValue.division_id, GameStateManager.mUserRegionGroup, gameConstantData.intValue);
		}
		if (urlData != null) 
		{
			url = urlData.GetURL();
		}
		if ( null != url )
		{
			Application.OpenURL(url);
		}
	}

	private void callNewsDialog()
	{
		DialogManager.mInstance.CallNewsDialog((dialog, result) => {
			// Result 0 returns to UPDATE_BADGE, so the badges are fetched again and redrawn.
			if (result == 0) {
				// バッジを表示するため
				m_state = State.UPDATE_BADGE;
			}
		});
	}

	// 4種類のバッジを全更新
	private void updateBadgeIconAll()
	{
		updateBadgeIconNews();
		updateBadgeIconEvent();
		updateBadgeIconBox();
		updateBadgeIconAchivement();
	}

	// 「おしらせ」のバッジ更新処理
	private void updateBadgeIconNews()
	{
		// Shows the count window only when user_notice_cnt is positive, clamping the text at
		// BADGE_TEXT_NUM_MAX. A null badge object or a count of zero hides the window.
		bool badge_flag = false;
		int num = 0;

		var badges = GameStateManager.mUserBadge;
		if (badges != null)
		{
			if (badges.user_notice_cnt > 0)
			{
				badge_flag = true;
				num = badges.user_notice_cnt;
			}
		}

		if (m_NewsWindow != null)
		{
			if (badge_flag)
			{
				if (num > BADGE_TEXT_NUM_MAX)
				{
					num = BADGE_TEXT_NUM_MAX;
				}
				m_NewsWindowText.text = string.Format(TextDataManager.Change("MSG_BADGE_B_NUMBER"), num.ToString());
				m_NewsWindow.SetActive(true);
			}
			else
			{
				m_NewsWindow.SetActive(false);
			}
		}
	}

	// 「イベント」のバッジ更新処理
	private void updateBadgeIconEvent()
	{
		// The event badge has no number; any positive schedule_flag shows the window.
		bool badge_flag = false;

		var badges = GameStateManager.mUserBadge;
		if (badges != null)
		{
			if (badges.schedule_flag > 0)
			{
				badge_flag = true;
			}
		}

		if (m_EventWindow != null)
		{
			if (badge_flag)
			{
				m_EventWindow.SetActive(true);
			}
			else
			{
				m_EventWindow.SetActive(false);
			}
		}
	}

	// 「プレゼント」のバッジ更新処理
	private void updateBadgeIconBox()
	{
		// Same rule as the notice badge, applied to user_box_cnt with the present text.
		bool badge_flag = false;
		int num = 0;

		var badges = GameStateManager.mUserBadge;
		if (badges != null)
		{
			if (badges.user_box_cnt > 0)
			{
				badge_flag = true;
				num = badges.user_box_cnt;
			}
		}

		if (m_BoxWindow != null)
		{
			if (badge_flag)
			{
				m_BoxWindow.SetActive(true);
				if (num > BADGE_TEXT_NUM_MAX)
				{
					num = BADGE_TEXT_NUM_MAX;
				}
				m_BoxWindowText.text = string.Format(TextDataManager.Change("MSG_BADGE_B_PRESENT"), num.ToString());
			}
			else
			{
				m_BoxWindow.SetActive(false);
			}
		}
	}

	// 「実績」のバッジ更新処理
	private void updateBadgeIconAchivement()
	{
		// Any positive achievement_cnt shows the window; no count is drawn.
		bool badge_flag = false;

		var badges = GameStateManager.mUserBadge;
		if (badges != null)
		{
			if (badges.achievement_cnt > 0)
			{
				badge_flag = true;
			}
		}

		if (m_AchievementWindow != null)
		{
			if (badge_flag)
			{
				m_AchievementWindow.SetActive(true);
			}
			else
			{
				m_AchievementWindow.SetActive(false);
			}
		}
	}

	private void advertiseProc()
	{
		// In the advertise view, the back button uses the advertise root and is ignored while any
		// dialog is open.
		if (!DialogManager.mInstance.IsExistDialogAll)
		{
			BackButtonManager.Instance.BackButtonProc(e_Advertise, confirmBackToTitle);
		}
	}

	public void OnButtonClickAdvertiseCancel()
	{
		// Only valid in ADVERTISE. The menu is hidden first, and advertiseCancelProc waits for
		// that before swapping the roots back.
		if (m_state != State.ADVERTISE)
		{
			return;
		}

		m_state = State.ADVERTISE_CANCEL;
		m_advertiseChangeState = AdvertiseChangeState.MENU_OUT;

		m_menuCommon.SetActiveMenu(false);
	}

	private void advertiseCancelProc()
	{
		switch (m_advertiseChangeState)
		{
			case AdvertiseChangeState.MENU_OUT:
				// Once the advertise menu has hidden, the top roots are restored and the "in"
				// animations are triggered, with the finish flag cleared first so the MENU_IN step
				// waits for them.
				if (m_menuCommon.IsSetActiveEnd())
				{
					m_advertiseChangeState = AdvertiseChangeState.MENU_IN;

					m_menuCommon.ChangeMenuType(MenuCommon.MENU_TYPE.TOP);
					m_menuCommon.SetActiveMenu(true);

					e_TopMain.SetActive(true);
					e_Advertise.SetActive(false);

					if (e_SecretaryManager != null)
					{
						e_SecretaryManager.SetAnimationControler(false);
						e_SecretaryManager.SetAnimationTrigger(SecretaryManager.AnimTrigger.IN);
					}

					m_BodyAnimCtrl.m_IsFinish = false;
					m_BodyAnim.SetTrigger("in");

					//バックボタン設定
					BackButtonManager.Instance.DeleteList(e_Advertise);
				}
				break;

			case AdvertiseChangeState.MENU_IN:
				// Returns to TOP only when the secretary, the body and the menu have all finished
				// appearing, and restarts the idle countdown.
				if ((isEndAnimSecretary() && m_BodyAnimCtrl.m_IsFinish) && m_menuCommon.IsSetActiveEnd())
				{
					m_timer = e_AdvertiseStartTime;
					m_state = State.TOP;
				}
				break;
		}
	}

	/// <summary>
	/// Shared callback for every request sent from this scene; the return value is true only when a
	/// successful reply was handled. A null message returns false.
	/// </summary>
	private bool callbackMessage(Core.NetworkMessage message)
	{
		bool ret = false;

		if (message == null)
		{
			return ret;
		}

		if (message.Api == Common.ApiType.Login){
			if (message.IsSuccess)
			{
				Network.MessageLogin messageLogin = message as Network.MessageLogin;
				if (messageLogin != null)
				{
					// A successful login stores the new session and division and saves them. The
					// bonus is then shown if the compulsory tutorial has ended, otherwise it is
					// discarded and mReLogin is cleared. A failed login skips the bonus and goes
					// straight to preloading.
					NetworkManager.Instance.SetSessionId(messageLogin.mSessionId);
					SaveDataManager.Data.division_id = messageLogin.User.division_id;
					SaveDataManager.Save();

					LoginBonusScene.mLoginBonusAll = messageLogin.mLoginBonusAll;
					if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPULSORY_END"))
					{
						SceneChanger.Instance.SceneChange(SceneChanger.SceneName.LOGIN_BONUS, true);
					}
					else
					{
						//ログインボーナスを飛ばす
						LoginBonusScene.mLoginBonusAll = null;
						mReLogin = false;
					}
					GameStateManager.IsUnreceivedLoginBonus = false;
					ret = true;
				}
			}
			else
			{
				m_state = State.SCENE_PRE_LOAD;
				mReLogin = false;
			}
		}
		// START マイページよりバッジ取得
		else if (message.Api == Common.ApiType.GetBadge)
		{
			if (message.IsSuccess)
			{
				Network.MessageGetBadge messageGetBadge = message as Network.MessageGetBadge;
				if (messageGetBadge != null)
				{
					//バッジ情報取得
					GameStateManager.mUserBadge = messageGetBadge.mUserBadges;
				}

				// アイコン表示更新
				updateBadgeIconAll();

				// footerバッジ更新
				MenuCommon.Instance.UpdateBadgeInfo();

				// バッジがあればナビメッセージを表示
				if (e_SecretaryManager != null && e_SecretaryManager.IsValidBadgeAndNaviMsg())
				{
					e_SecretaryManager.SetNextNaviMessage();
				}

				ret = true;
			}
			// Whether the badge request succeeded or failed, the state moves to LOGIN_BONUS and
			// the in-flight flag clears, so a failure does not stop the scene.
			m_state = State.LOGIN_BONUS;
			m_isCallGetBadge = false;
		}
		// END マイページよりバッジ取得
		else if (message.Api == Common.ApiType.GetMasterVersions)
		{
			if (message.IsSuccess)
			{
				Network.MessageGetMaster messageMasterCheck = message as Network.MessageGetMaster;
				if (messageMasterCheck != null)
				{
					// A version list starts master setup and defers the scene change to
					// masterSetupUpdateProc; with no list, the scene changes at once.
					if (messageMasterCheck.VersionList != null)
					{
						GameTotalDataManager.mInstance.SetupAll(messageMasterCheck.VersionList);
						m_isSetupMaster = true;
						m_afterMasterSetupScene = m_nextScene;
					}
					else
					{
						SceneChanger.Instance.SceneChange(m_nextScene, true);
					}
					ret = true;
				}
			}
		}

		return ret;
	}

	/// <summary>
	/// True when the secretary's message has ended, when there is no secretary manager, or when its
	/// animation controller has finished.
	/// </summary>
	private bool isEndAnimSecretary()
	{
		bool ret = false;

		if (e_SecretaryManager != null && e_SecretaryManager.IsEndMsg())
		{
			ret = true;
		}
		else if (e_SecretaryManager == null || e_SecretaryManager.GetAnimationControlerIsFinish())
		{
			ret = true;
		}

		return ret;
	}

	public void CheckTopMenuSecretary()
	{
		m_isTutorial = false;
		// During a tutorial that disables buttons, the secretary is hidden and the advertise timer
		// is switched off; otherwise the secretary and the body play their "in" animations.
		if (TutorialManager.mInstance.isButtonDisable())
		{
			m_isTutorial = true;
		}

		if (m_isTutorial == false)
		{
			e_Secretary.SetActive(true);

			if (e_SecretaryManager != null)
			{
				e_SecretaryManager.SetAnimationTrigger(SecretaryManager.AnimTrigger.IN);
			}

			if (m_Body != null)
			{
				m_Body.SetActive(true);
				m_BodyAnim.SetTrigger("in");
			}
		}
		else
		{
			e_Secretary.SetActive(false);
			GameStateManager.m_advertiseModeTimerEnable = false;
		}
	}

	public void SetTopMenuButtonDisable()
	{
		// Entries 6 to 10 of the tutorial array map to the five top buttons in TopButtonName
		// order, and 0 means enabled. An empty array leaves the buttons unchanged.
		int[] disableValue = TutorialManager.mInstance.GetButtonDisableValue();
		if (disableValue.Length == 0)
		{
			return;
		}

		//とりあえず大会エリアのチュートリアルが終了していなかったら、TOPボタン周りのチュートリアルを仕込む
		bool isExcellenceEnd = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_EXCELLENCE_AREA_END");
		// When the excellence area tutorial is unfinished but the training tutorial has ended and
		// the top was reached, every entry is zeroed, so all buttons are enabled.
		if (!isExcellenceEnd)
		{
			if (GameStateManager.GetInstance().GetTutorialEntireTrainingEndAndGoneToTop() == true)
			{
				disableValue = new int[disableValue.Length];
				for (int i = 0; i < disableValue.Length; i++)
				{
					disableValue[i] = 0;
				}
			}
		}

		int topButtonDisableValue = 6;

		int activeNum = 0;
		TopButtonName activeTopTop = TopButtonName.NUM;
		// The index advances even for missing buttons. For example, if only entry 7 is 0, only
		// SCHEDULE is enabled and its cursor shows; if several are 0, or none, activeTopTop is NUM
		// and no cursor shows.
		for (int i = 0; i < (int)TopButtonName.NUM; i++)
		{
			if (m_TopButton.Length <= i)
			{
				break;
			}

			GameObject TopButtonObj = m_TopButton[i];
			if (TopButtonObj != null && disableValue.Length > topButtonDisableValue)
			{
				Button TopButton = TopButtonObj.GetComponent<Button>();
				bool raycast = false;
				if (disableValue[topButtonDisableValue] == 0)
				{
					raycast = true;
					activeTopTop = (TopButtonName)i;
					activeNum++;
				}

				if(TopButton!=null)
				{
					TopButton.enabled = raycast;
				}

			}
			topButtonDisableValue++;
		}
		if (activeNum > 1)
		{
			activeTopTop = TopButtonName.NUM;
		}

		setTopMenuButtonTapCursor(activeTopTop);
	}

	private void setTopMenuButtonTapCursor(TopButtonName name)
	{
		if (e_TopButtonTapCursor == null)
		{
			return;
		}

		// NUM equals the cursor count, so passing it turns every cursor off.
		int nameVal = (int)name;
		for (int i = 0; i < e_TopButtonTapCursor.Length; i++)
		{
			if (e_TopButtonTapCursor[i] != null)
			{
				bool isActive = (i == nameVal) ? true : false;
				e_TopButtonTapCursor[i].SetActive(isActive);
			}
		}
	}

	private bool masterSetupUpdateProc()
	{
		if (m_isSetupMaster)
		{
			// Returns true every frame while setup is pending. On success, a restart prompt is
			// shown if the extra asset master was downloaded, whose OK returns to the title;
			// otherwise the stored scene is loaded.
			if (GameTotalDataManager.mInstance.IsSetupSuccess())
			{
				m_isSetupMaster = false;

				if (GameTotalDataManager.mInstance.mIsDlAstMaster)
				{
					//俺得バージョンアップの上書きがあるのでリスタート
					//マスターも後からアストマスターがダウンロードを失敗して追加されている可能性がある
					DialogManager.mInstance.CallAppliDialogBase(
						TextDataManager.Change("MSG_COMMON_D_VER_UP_02"), BaseDialog.ButtonType.Ok,
						(dialog, result) =>{
							if (result == 0)
							{
								GameStateManager.GotoTitle(false);
							}
						});
				}
				else
				{
					if (m_afterMasterSetupScene != SceneChanger.SceneName.INVALID)
					{
						SceneChanger.Instance.SceneChange(m_afterMasterSetupScene, true);
					}
				}
			}
			return true;
		}
		return false;
	}

	private bool isPossibleAdvertiseMode()
	{
		// The idle countdown runs only while the global timer flag is on and no footer menu,
		// dialog or chat window is open.
		return GameStateManager.m_advertiseModeTimerEnable && !m_menuCommon.IsFooterMenuOpen() && !DialogManager.mInstance.IsExistDialogAll && !ChatWindow.IsChatOpen();
	}

	/// <summary>
	/// Builds the body only once while none exists. The prefab is parented under TopMain/Canvas
	/// keeping its local layout, its parts are cached, and the badge windows start hidden until
	/// badge data draws them.
	/// </summary>
	public void LoadAndBindBodyButton()
	{
		// 既存のものが存在するか
		if (m_bodyButton == null)
		{
			// リソースをロードできるか
			Object obj = Resources.Load("Scene/Top/TopBtn");
			GameObject bodyButtonRes = obj as GameObject;
			if (bodyButtonRes == null)
				return;

			// リソースをインスタンス化できるか
			m_bodyButton = (GameObject)GameObject.Instantiate(bodyButtonRes);
			if (m_bodyButton == null)
				return;

			m_bodyButton.transform.SetParent(transform.Find("TopMain/Canvas"), false);

			// リソースのアンロード
			obj = null;
			bodyButtonRes = null;

			m_Body = m_bodyButton;
			m_BodyAnim = m_bodyButton.GetComponent<Animator>();
			m_BodyAnimCtrl = m_bodyButton.GetComponent<AnimationControler>();

			m_NewsWindow = m_bodyButton.transform.Find("BodySet/News_window").gameObject;
			m_EventWindow = m_bodyButton.transform.Find("BodySet/Event_window").gameObject;
			m_BoxWindow = m_bodyButton.transform.Find("BodySet/Box_window").gameObject;
			m_AchievementWindow = m_bodyButton.transform.Find("BodySet/Achievement_window").gameObject;

			m_NewsWindowText = m_NewsWindow.transform.Find("News_Text").gameObject.GetComponent<Text>();
			m_BoxWindowText = m_BoxWindow.transform.Find("Box_Text").gameObject.GetComponent<Text>();

			for (int i = 0; i < m_TopButton.Length; i++)
			{
				m_TopButton[i] = m_bodyButton.transform.Find("BodySet/" + s_bodyButtonName[i]).gameObject;
			}

			if (m_NewsWindow != null)
			{
				m_NewsWindow.SetActive(false);
			}

			if (m_EventWindow != null)
			{
				m_EventWindow.SetActive(false);
			}

			if (m_BoxWindow != null)
			{
				m_BoxWindow.SetActive(false);
			}

			if (m_AchievementWindow != null)
			{
				m_AchievementWindow.SetActive(false);
			}
		}
	}

	public void RemoveBodyButton()
	{
		// Clears every cached reference before destroying the instance, so a later
		// LoadAndBindBodyButton call builds a fresh body.
		if (m_bodyButton != null)
		{
			m_Body = null;
			m_BodyAnim = null;
			m_BodyAnimCtrl = null;
			m_NewsWindow = null;
			m_EventWindow = null;
			m_BoxWindow = null;
			m_AchievementWindow = null;
			m_NewsWindowText = null;
			m_BoxWindowText = null;

			for (int i = 0; i < m_TopButton.Length; i++)
			{
				m_TopButton[i] = null;
			}

			Destroy(m_bodyButton);
			m_bodyButton = null;
		}
	}

	/// <summary>
	/// Update walks these states in declaration order up to TOP; the last three are entered and
	/// left by the advertise start and cancel handlers.
	/// </summary>
	private enum State
	{
		CHEAT_TOOL_CHECK,
		CHEAT_TOOL_CHECK_WAIT,
		UPDATE_BADGE,
		LOGIN_BONUS,
		SCENE_PRE_LOAD,
		TOP,
		ADVERTISE_CHANGE,
		ADVERTISE,
		ADVERTISE_CANCEL,

	}

	//トップメニュー->広告画面切り替えアニメ
	private enum AdvertiseChangeState
	{
		MENU_OUT,
		MENU_IN,
	}

	// トップ画面ボタンの名前
	private enum TopButtonName
	{
		NEWS,
		SCHEDULE,
		PRESENT,
		ACHIEVEMENT,
		WEB,

		/// <summary>
		/// Used both as the number of top buttons and as the "no single active button" value for
		/// the tap cursor.
		/// </summary>
		NUM,
	}
}
