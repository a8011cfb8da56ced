/*
 * Drives the guild cup top menu screen. Each time the screen is shown, init tears down leftover
 * info and ranking panels, switches the game mode to Guild, and fills the title and remaining-time
 * display from the current schedule; it also recreates the situation panel under eUnionMainObj and
 * arms the tutorial. Button handlers either change scene or open a child panel while hiding
 * eUnionMainObj; each panel's back callback shows it again and restores BackToScene as the return
 * handler. Ranking is asynchronous: ClickRanking sends the request and sets m_state, and
 * updateMessage, called from Update, reads the result once the messenger is idle. While
 * GameStateManager.mIsClubInformation is set, init and exit leave existing panels in place.
 */
using UnityEngine;
using UnityEngine.UI;
using Network;

namespace UnionCup
{
	public class GuildCupTopMenuScene : SceneBaseInMenuCommon
	{
		/// <summary>
		/// 通信ステート.
		/// </summary>
		private enum NetworkState
		{
			NONE = 0,
			GET_GUILD_CUP_RANKING,		// ギルド杯開催情報取得
			ERROR,
		}

		// ギルド杯に関する残り時間描画用パネル
		public Image		eTimePanelImage;
		// ギルド杯の残り時間表示テキスト
		public RemainingTime	eRemainingTime;
		// ギルド杯のタイトル表示テキスト
		public Text			eGuildCupTitleText;
		// 拠点に行くボタン
		public Button		eBtnLobby;
		// ギルド杯を受け取るボタン
		public Button		eBtnGetReady;
		// 順位表Prefab
		public GameObject eRankingPrefab;
		// 順位表
		private UnionCupRanking mUnionCupRanking;
		// ギルド杯開催情報画面Prefab
		public GameObject eUnionCupInfoPrefab;
		// ギルド杯開催情報画面
		private GameObject m_unionCupInfoObj;

		/// <summary>
		/// 通信ステート.
		/// </summary>
		private NetworkState m_state;

		private GuildCupTopMenuSceneTutorial m_tutorial;


		// データマネージャへの参照
		private UnionCupDataManager m_manager;

        /// <summary>
        /// Looks up the manager lazily and caches it; it stays null while no UnionCupDataManager
        /// instance exists, so every user checks it first.
        /// </summary>
        private UnionCupDataManager m_Manager
        {
            get
            {
                if (m_manager == null && UnionCupDataManager.HasInstance())
                {
                    m_manager = UnionCupDataManager.GetInstance();
                }

                return m_manager;
            }
        }

        /// <summary>
        /// Null whenever m_Manager is null.
        /// </summary>
        private Messanger m_Messanger
        {
            get
            {
                if (m_Manager != null)
                {
                    return m_Manager.mMessanger;
                }

                return null;
            }
        }

		// ギルド杯メインのオブジェクト
		public GameObject eUnionMainObj;
        // ギルド杯の状況を示すパネル prefab
        public GameObject eUnionCupSituationPrefab;
		// ギルド杯の状況を示すパネル
		private UnionCupSituation m_unionCupSituation;

		/// <summary>
		/// Whether today's round is over: the current day's play time has run out (between two
		/// days, or outside the cup), or there is no current cup.
		/// </summary>
		public bool mIsClosedRound
		{
			get
			{
				if (m_Messanger == null || m_Messanger.mCurrentGuildCupScheduleId == null)
				{
					return true;
				}
				// A remaining time of exactly zero already counts as closed.
				return m_Messanger.GetLimitTime(m_Messanger.mCurrentGuildCupScheduleId.Value, false).TotalSeconds <= 0;
			}
		}

        // アプリ終了
        void OnApplicationQuit()
        {
            Destroy(this);	
        }

        protected virtual void OnDestroy()
        {
			m_tutorial = null;
			m_manager = null;
        }

        void Awake()
		{
			// Registers with SceneChanger before hiding itself, so the scene can later be
			// activated by name.
			SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.UNION_CUP_TOP_MENU, this);

			//初期状態はOFFにしておく
			ActivateScene(false, false);
		}
	
		// Update is called once per frame
		void Update()
		{
			// チュートリアルチェック
			if (m_tutorial != null)
			{
				bool r = m_tutorial.TutorialProc();
				if (r == false)
				{
					// The flag is saved once, after which the object is dropped, so the next
					// TutorialCheck in init finds the flag set and skips the guide.
					m_tutorial.SaveTutorialFlag();
					m_tutorial = null;
				}
			}

			// Back-button handling runs only while no dialog is open, including the tutorial
			// dialog.
			if (DialogManager.mInstance.IsExistDialogAll == false)
			{
				BackButtonManager.Instance.BackButtonProc(gameObject);
			}

			//---------------------------------
			// メッセンジャーの状態チェック
			//---------------------------------
			updateMessage();
		}

		/// <summary>
		/// メッセージの更新処理.
		/// </summary>
		private void updateMessage()
		{
			//----------------------------------------
			// データマネージャチェック
			//----------------------------------------
            if (m_Manager == null)
            {
				return;
			}

			//----------------------------------------
			// 通信中はメッセージ更新を行わない
			//----------------------------------------
			if (m_Messanger.IsConnect())
			{
				// m_state is left untouched here, so the same check repeats on later frames until
				// the request finishes.
				return;
			}

			//----------------------------------------
			// 通信完了後のメッセージチェック
			//----------------------------------------
			switch (m_state)
			{
				case NetworkState.NONE:
					break;
				case NetworkState.GET_GUILD_CUP_RANKING:

					//----------------------------------------
					// 順位を取得
					//----------------------------------------

					// 通信からの完了
					//ギルド杯順位の更新をかける
					Messanger m = UnionCupDataManager.GetInstance().mMessanger;
					// A successful ranks response and GUILD_CUP_RANKING_NOT_FOUND both open the
					// ranking panel; any other result only resets m_state without showing
					// anything.
					if ((m.mCommand == Common.ApiType.GetGuildCupRanks && m.mStatusCode == StatusCode.OK) ||
						m.mStatusCode == StatusCode.GUILD_CUP_RANKING_NOT_FOUND)
					{
						//順位表Prefabを表示して処理を行う
						if (mUnionCupRanking == null)
						{
							// The first time, the panel is instantiated under this scene's
							// transform; an existing one is regenerated and reactivated instead.
							GameObject obj = Object.Instantiate(eRankingPrefab) as GameObject;
							obj.transform.SetParent(this.transform, false);
							mUnionCupRanking = obj.GetComponent<UnionCupRanking>();
						}
						else
						{
							mUnionCupRanking.RegeneratePanels();
							mUnionCupRanking.gameObject.SetActive(true);
						}
						mUnionCupRanking.Init(backFromRanking, false);
						eUnionMainObj.SetActive(false);
					}
					// The reset runs for every finished request, so one click produces at most one
					// panel update.
					m_state = NetworkState.NONE;
					break;
			}
		}

		/// <summary>
		/// 順位表から戻って来た時の処理.
		/// </summary>
		public void backFromRanking()
		{
			eUnionMainObj.SetActive(true);
			// The panel is destroyed rather than hidden, so the next ClickRanking instantiates a
			// fresh one.
			Destroy(mUnionCupRanking.gameObject);
			mUnionCupRanking = null;
			MenuCommon.Instance.SetOnButtonClickReturnCallback(BackToScene);
		}

		public void Clear()
		{
		}

		protected override void init()
		{
			// ギルド杯が土台にいる状況であるのかチェック
			bool outtaLine = false;

			// メニューの種類を、FooterなしのOtherにする
			MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);

			// ギルド杯開催情報から来た場合はインスタンスを壊さない
			if (GameStateManager.mIsClubInformation)
			{
				// The return handler is reset only when no ranking panel is open, so an open
				// ranking panel keeps whatever handler it has.
				if (mUnionCupRanking == null)
				{
					//順位表から戻るボタンを押した時の処理をセット
					MenuCommon.Instance.SetOnButtonClickReturnCallback(BackToScene);
				}
				return;
			}

			// 開催情報表示画面があれば破壊する
			if (m_unionCupInfoObj != null)
			{
				// クリア処理
				m_unionCupInfoObj.GetComponent<UnionCupInfo>().Exit();
				Destroy(m_unionCupInfoObj);
				m_unionCupInfoObj = null;
			}

			//順位表があればここでインスタンスを破壊しておく
			if (mUnionCupRanking != null)
			{
				mUnionCupRanking.finalize();
				Destroy(mUnionCupRanking.gameObject);
				mUnionCupRanking = null;
			}

			// ここから基底クラス通りの処理
			base.init();

			// ゲームモードをギルドに変更。
			GameStateManager.GameMode gameMode = GameStateManager.GameMode.Guild;
			GameStateManager.mGameMode = gameMode;

            int cupTypeID = 0;
            GuildCupSchedulesData CupSchedules = null;

            if (m_Manager != null)
            {
                Messanger messanger = m_Messanger;
                if (null != messanger)
                {
                    // ギルド杯開催結果
                    GuildCupResult resultData = messanger.mCurrentGuildCupResult;
                    if (null != resultData)
                    {
                        // With no current schedule, cupTypeID falls back to 0; it also stays 0
                        // when there is no result data, and that value is still passed to the
                        // situation panel.
                        cupTypeID = messanger.mCurrentGuildCupScheduleId != null ? messanger.mCurrentGuildCupScheduleId.Value : 0;
						messanger.GetGuildCupDay(cupTypeID);

                        CupSchedules = GuildCupSchedulesDataManager.Get(cupTypeID);
                        // An unknown schedule id leaves the title and timer untouched.
                        if (CupSchedules != null)
                        {
							// ギルド杯開催中
							if (eRemainingTime != null)
							{
								// The timer is always shown, with its warning set to HOUR_1.
								eRemainingTime.SetType(RemainingTime.RemainingType.ALWAYS, RemainingTime.WarningType.HOUR_1);
								eRemainingTime.SetTimer(messanger.GetLimitTime(cupTypeID, false), true);
							}
                        
                            int day = messanger.GetGuildCupDay(cupTypeID);
                            // For day 2 the telop template is filled with the schedule name and
                            // "2"; a day of 0 or less shows the name alone.
                            if (day > 0 )
                            {
								eGuildCupTitleText.text = string.Format(TextDataManager.Change("MSG_COMMON_T_TELOPDEFAULT01"), CupSchedules.name, day.ToString());
                            }
                            else
                            {
                                eGuildCupTitleText.text = CupSchedules.name;
                            }
                        }
                    }
                }
            }

			// クラブ全体結果
            if (m_Manager != null)
			{
				// 準備用パネルがインスタンスを持っていたらここで破壊する
				if (m_unionCupSituation != null)
				{
					// The previous situation panel is destroyed first, so repeated init calls do
					// not stack panels.
					Destroy(m_unionCupSituation.gameObject);
					m_unionCupSituation = null;
				}

				// 準備用パネルのインスタンス化
				GameObject obj = Object.Instantiate(eUnionCupSituationPrefab) as GameObject;

				if (obj != null)
                {
					if (eUnionMainObj != null)
					{
						// Parenting under eUnionMainObj makes the situation panel hide along with
						// the main view when a child panel opens.
						obj.transform.SetParent(eUnionMainObj.transform, false);
					}

					m_unionCupSituation = obj.GetComponent<UnionCupSituation>();

					if (m_unionCupSituation != null)
					{
						m_unionCupSituation.gameObject.SetActive(true);
                        // The result passed here may be null, and cupTypeID may be 0.
                        m_unionCupSituation.Init(this, m_Messanger.mGuild, cupTypeID, m_Messanger.mCurrentGuildCupResult);
					}
				}
			}

			// 拠点に帰還できない状態なら、メニュー描画をoffにする
			eBtnLobby.gameObject.SetActive(!outtaLine);
			eBtnGetReady.gameObject.SetActive(!outtaLine);

			// 順位表インスタンスを持っていないとき
			eUnionMainObj.SetActive(true);

			MenuCommon.Instance.SetOnButtonClickReturnCallback(BackToScene);

			// チュートリアルチェック
			m_tutorial = new GuildCupTopMenuSceneTutorial();
			// The tutorial object is kept only while the flag is unset; Update then drives it
			// until it finishes.
			if (m_tutorial.TutorialCheck() == false)
			{
				// チュートリアル終了
				m_tutorial = null;
			}
		}

		protected override void exit()
		{
			if (GameStateManager.mIsClubInformation)
			{
				// Mirrors init: in club-information mode, panels and base.exit are both skipped.
				return;
			}

			// 開催情報表示画面があれば破壊する
			if (m_unionCupInfoObj != null)
			{
				// クリア処理
				m_unionCupInfoObj.GetComponent<UnionCupInfo>().Exit();
				Destroy(m_unionCupInfoObj);
				m_unionCupInfoObj = null;
			}

			//順位表があれば破壊する
			if (mUnionCupRanking != null)
			{
				mUnionCupRanking.finalize();
				Destroy(mUnionCupRanking.gameObject);
				mUnionCupRanking = null;
			}

			// 基本
			base.exit();
		}

		/// <summary>
		/// シーン戻る
		/// </summary>
		public void BackToScene()
		{
			// If the global button lock cannot be taken, the call does nothing, so rapid taps do
			// not start a second scene change.
			if (!ButtonExclusiveControl.GetInstance().Lock(ButtonExclusiveControl.Layer.Global))
			{
				return;
			}

			// Returns to whichever scene was stored in
			// UnionCupDataManager.mUnionCupTopMenuFromScene.
			SceneChanger.Instance.SceneChange(UnionCupDataManager.mUnionCupTopMenuFromScene, true);
		}

		public void ClickCupInfo()
		{
			// ギルド杯開催情報の表示Prefabをインスタンス化
			if (m_Manager != null)
			{
				// ギルド杯の開催スケジュールIDがnullではないことを確認
                if (m_Messanger.mCurrentGuildCupScheduleId != null)
				{
					// An existing info object is reused; one is instantiated only when none is
					// present.
					if (m_unionCupInfoObj == null)
					{
						m_unionCupInfoObj = Object.Instantiate(eUnionCupInfoPrefab) as GameObject;
						m_unionCupInfoObj.transform.SetParent(this.transform, false);
					}

					if (m_unionCupInfoObj != null)
					{
                        m_unionCupInfoObj.SetActive(true);
                        eUnionMainObj.SetActive(false);
                        // The panel gets the current schedule id and backFromUnionCupInfo as its
                        // back callback.
                        m_unionCupInfoObj.GetComponent<UnionCupInfo>().Init(m_Messanger.mCurrentGuildCupScheduleId.Value, backFromUnionCupInfo);
					}
				}
			}

			// The decide sound plays even when nothing was opened.
			Sound.PlayDecideSE();
		}

		/// <summary>
		/// 開催情報から戻ってきた時の処理
		/// </summary>
		private void backFromUnionCupInfo()
		{
			eUnionMainObj.SetActive(true);
			MenuCommon.Instance.SetOnButtonClickReturnCallback(BackToScene);

			// ギルド杯開催情報の表示Prefabの初期化処理
			UnionCupInfo temp = m_unionCupInfoObj.GetComponent<UnionCupInfo>();
			if (temp != null)
			{
				temp.Exit();
			}
			Destroy(m_unionCupInfoObj);
			m_unionCupInfoObj = null;
		}

		public void ClickLobby()
		{
			// While busy, the scene change is skipped but the sound still plays.
			if (!GameStateManager.mIsBusy)
			{
				SceneChanger.Instance.SceneChange(SceneChanger.SceneName.UNION, true);
			}
			Sound.PlayDecideSE();
		}

		public void ClickRanking()
		{
			if (!GameStateManager.mIsBusy)
			{
				// 通信開始
				if (m_Manager != null)
				{
					// The state is set before the request is sent, so updateMessage knows to read
					// the ranking result once the messenger is idle.
					m_state = NetworkState.GET_GUILD_CUP_RANKING;

                    // Without a current schedule, ranks are requested for id 0.
                    int cupTypeID = m_Messanger.mCurrentGuildCupScheduleId != null ? m_Messanger.mCurrentGuildCupScheduleId.Value : 0;

                    UnionCupDataManager.GetInstance().mMessanger.GetGuildCupRanks(cupTypeID);
				}
			}
			Sound.PlayDecideSE();
		}

		public void ClickGetReady()
		{
			SceneChanger.Instance.SceneChange(SceneChanger.SceneName.UNION_CUP_USER_MENU, true);
			Sound.PlayDecideSE();
		}

		/// <summary>
		/// ギルド杯の報酬受け取りボタン.
		/// </summary>
		public void ClickAward()
		{
            // The callback is the empty CallBackDialogCommon, so pressing OK only closes the
            // dialog.
            DialogManager.mInstance.CallAppliDialogBase("Webビュー", BaseDialog.ButtonType.Ok,
                                                        new Dialog.Callback(CallBackDialogCommon), true, null, false);
			Sound.PlayDecideSE();
		}

		/// <summary>
		/// コールバック処理.
		/// </summary>
		/// <param name="_dialog">Dialog instance.</param>
		/// <param name="_result">Result.</param>
		public static void CallBackDialogCommon(Dialog _dialog, int _result)
		{
		}
	}
}
