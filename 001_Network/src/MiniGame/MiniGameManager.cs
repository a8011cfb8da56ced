/*
 * Runs one mini-game session as a state machine that Update advances each frame. Reset refreshes
 * the campaign rate, result screens and header, then StartCut plays the start animation. The game
 * runs until FinishCut is called, and the end of the finish animation sends the result to the
 * server. The result screen then either changes scene or sends a start request; once that
 * succeeds, Reset and the registered reset callback run again. Network callbacks only set flags or
 * m_state, and mDailyTrainingGameId being nonzero picks the daily path over the
 * individual-training path at each step.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using Network;
using A;

namespace MiniGame
{
	// ミニゲームのマネージャー
	public class MiniGameManager : MonoBehaviour
	{
		/* ミニゲーム共通 */
		private MenuType m_gameType = MenuType.NONE;

		// ヘッダー(スコアやタイマー表示)
		public Header eHeader;

		// ボタンマネージャー
		public ButtonManager eButton;

		/// <summary>
		/// StartGradeEffect uses e_GradeInSide when _side is true and eGrade otherwise;
		/// ResetGradeEffect clears both.
		/// </summary>
		public GradeEffectManage eGrade;
		public GradeEffectManage e_GradeInSide;

        /* 基礎トレ */

		// スタート
		public GameObject eStart;
		/// <summary>
		/// Cached in Awake from eStart. Update reads m_startAnimCtr.m_IsFinish in the START state,
		/// so the start object needs an AnimationControler.
		/// </summary>
		private Animator m_startAnim;
        private AnimationControler m_startAnimCtr;

		// フィニッシュ
		public GameObject eFinish;
        /// <summary>
        /// Cached in Awake from eFinish. Update reads m_finishAnimCtr.m_IsFinish in the FINISH
        /// state to move on to sending the result.
        /// </summary>
        private Animator m_finishAnim;
        private AnimationControler m_finishAnimCtr;

		/// <summary>
		/// The daily path shows eResult and the individual path shows eIndividualResult. Awake and
		/// Reset hide both, and neither is null-checked, so both must be assigned.
		/// </summary>
		public Result eResult;
        public IndividualResult eIndividualResult;

		// ポーズ
		public Pause ePause;

		// ターゲットリング
		public TargetRing eRing;

		// タッチリング
		public TouchRing eTouchRing;

		// コンボ
		public Combo eCombo;

		// ゴールエフェクト
		public GoalEffectManage eGoal;

		// フリック警告
		public FlickNotice eFlickNotice;

        // 鬼ドリ
        public HardChaserGauge eHardChaserGauge;
        /// <summary>
        /// DispHardChaserStamina shows or hides the stamina display and the line renderer together.
        /// </summary>
        public HardChaserStamina eHardChaserStamina;
        public HardChaserLineRender eHardChaserLine;

        // 重フリ
        public LiftingGauge eLiftingGauge;
        /// <summary>
        /// InitUI activates the lifting gauge, target and tap effect only for
        /// MenuType.DAILY_LIFTING.
        /// </summary>
        public LiftingTarget eLiftingTarget;
        public LiftingTapEffect eLiftingTapEffect;

        /// <summary>
        /// InitUI hides the cut-in and the description for every menu type, and nothing in this
        /// class turns them back on.
        /// </summary>
        public TrickModeCutIn eTrickModeCutIn;
        public GameObject e_TrickDescription;

		// ロングフィード
		public LongFeedGauge eLongFeedGauge;
		/// <summary>
		/// InitUI activates the long-feed gauge and target only for MenuType.DAILY_KEEP.
		/// </summary>
		public LongFeedTarget eLongFeedTarget;

		// 状態
		State m_state;

		/// <summary>
		/// Cleared before a save request is sent and set by its callback whether or not the save
		/// succeeded, so MESSAGEWAIT always moves on once any reply arrives.
		/// </summary>
		private bool m_is_result_message; // 結果通信中
		/// <summary>
		/// Set only by a successful start response. CONTINUEWAIT waits on it before calling Reset.
		/// </summary>
		private bool m_is_continue_message; // コンティニュー通信中
		/// <summary>
		/// Set together with State.SCHEDULE_OVER when the daily start request returns
		/// INVALID_REQUEST_BODY. It is cleared only when the schedule dialog is closed.
		/// </summary>
		private bool m_is_schedule_over;
		/// <summary>
		/// Becomes true once a master-version response succeeds. ProcMasterVersionCheck does
		/// nothing in MASTER_CHECK_WAIT until then.
		/// </summary>
		private bool m_is_master_check;
		/// <summary>
		/// True when the master response carried a version list and SetupAll was started.
		/// ProcMasterVersionCheck clears it after GameTotalDataManager reports that setup
		/// succeeded.
		/// </summary>
		private bool m_is_master_setup;
		public bool IsMasterSetup { get { return m_is_master_setup; } }

        /// <summary>
        /// Invoked right after Reset when a continue succeeds. It is called without a null check,
        /// so SetResetCallback must run before a continue reaches CONTINUEWAIT.
        /// </summary>
        public delegate void OnResetCallback();
        private OnResetCallback m_resetCallback;

        /// <summary>
        /// Time of the last day-boundary check, taken when the object is created. Reset compares it
        /// with the current time to decide whether the header refreshes its daily values.
        /// </summary>
        DateTime m_date = GameStateManager.GetTimeZoneTypeTime(1);
		/// <summary>
		/// Makes FlickHandOut play only once until FlickHandIn, FlickHandDisable or ResetFlick
		/// clears the flag again.
		/// </summary>
		bool m_is_flick_out;
		public void SetResetCallback( OnResetCallback _reset )
		{
            m_resetCallback = _reset;
        }
        
        /// <summary>
        /// Static, so every instance shares it and it outlives any one instance.
        /// SetCampaignScheduleIds stores the caller's list reference, so later changes to that list
        /// are seen here.
        /// </summary>
        private static List<int> m_campaign_schedule_ids = new List<int>();
		/// <summary>
		/// Product of the target values of the active campaign schedules. checkCampaignRate resets
		/// it to 1 on every Reset, and it stays 1 outside daily training. The header receives it
		/// with each score and grade point.
		/// </summary>
		private float m_campaign_rate = 1.0f;

		/// <summary>
		/// Indexed by eval_index in the score methods below. For example, an evaluation of 0 reads
		/// index 0 (value 1), and an evaluation of 2 skips ahead to index 3 (value 4).
		/// </summary>
		private readonly int[] EVALUATION_TBL = { 1, 2, 3, 4, 5 };
		/// <summary>
		/// A false flag reads index 0 (value 1) and a true flag reads index 1 (value 2).
		/// TRICK_MODE_TBL below is used the same way for trick_mode.
		/// </summary>
		private readonly int[] CHANCE_BALL_TBL = { 1, 2 };
		private readonly int[] TRICK_MODE_TBL = { 1, 2 };

        // 初期化
        void Awake()
		{
			// m_gameType starts as NONE, so this call always runs InitUI for the training layout.
			// It also runs GameManager.InitGame and pushes the campaign schedule ids.
			SetMenuType(MenuType.TRAINING);

			if( eStart )
			{
				m_startAnim = eStart.GetComponent<Animator>();
                m_startAnimCtr = eStart.GetComponent<AnimationControler>();
				// The start and finish objects stay hidden until StartCut or FinishCut shows them.
				eStart.SetActive(false);
			}

			if( eFinish )
			{
				m_finishAnim = eFinish.GetComponent<Animator>();
                m_finishAnimCtr = eFinish.GetComponent<AnimationControler>();
                eFinish.SetActive(false);
			}

			eResult.gameObject.SetActive(false);
            eIndividualResult.gameObject.SetActive(false);

			// Update ignores INVALID, so nothing happens until Reset calls StartCut and sets
			// START.
			m_state = State.INVALID;
		}

		// バックボタン監視オブジェクトリストに登録する
		void OnEnable()
		{
			// The object is registered on every enable but removed only through
			// BackBtnManDeleteRegObj(false).
			BackButtonManager.Instance.AddList(gameObject);
		}
		// バックボタン監視オブジェクトリストに登録を削除する
		public void BackBtnManDeleteRegObj( bool active )
		{
			// Passing true leaves the registration in place.
			if( !active )
			{
				// バックボタン監視オブジェクトリストから削除する
				BackButtonManager.Instance.DeleteList(gameObject);
			}
		}

        // 更新
        void Update()
        {
            //バックボタン
            BackButtonManager.Instance.BackButtonProc(gameObject, () => {
                //ダイアログが開いていない場合はポーズボタン反応
                if (!DialogManager.mInstance.IsExistDialogAll)
                {
                    // The back button acts as the pause button only while no dialog is open.
                    ePause.OnClickPause();
                }
            });




            // Used only by the RESULT case to leave for the daily or individual training scene.
            SceneChanger sceneChanger = SceneChanger.Instance;

			// Normal order is START, GAME, FINISH, MESSAGEWAIT, RESULT, then either a scene change
			// or CONTINUEWAIT, which returns to START through Reset. GAME has no case: an outside
			// call to FinishCut ends it. END also has no case, so Update stops acting once it is
			// reached.
			switch (m_state)
			{
            // ゲームのスタート中
            case State.START:
					// Leaves START only after the start animation reports that it has finished.
					if (m_startAnimCtr.m_IsFinish == true)
					{
						if (eStart != null)
						{
							eStart.SetActive(false);
						}
						m_state = State.GAME;
					}
					break;
            // ゲームの終了中
            case State.FINISH:
					// When the finish animation ends, the save request is sent: the daily save if
					// mDailyTrainingGameId is nonzero, otherwise the individual-training save.
					if (m_finishAnimCtr.m_IsFinish == true)
					{
						m_is_result_message = false;

						if (GameStateManager.mDailyTrainingGameId != 0)
						{
							SendMessageSaveDailyTraining();
						}
						else
						{
                            SendMessageSaveIndividualTrainingLifting();
                        }

						// Update waits here until a save callback sets m_is_result_message.
						m_state = State.MESSAGEWAIT;
					}
					break;
            // ゲームのリザルト処理終了
            case State.MESSAGEWAIT:
					// The save callback sets this flag even on failure, so the result screen opens
					// either way, filled with header values when the server gave none.
					if (m_is_result_message == true)
					{
						if (eFinish != null)
						{
							eFinish.SetActive(false);
						}

						// The daily save callback clears mDailyTrainingGameId on
						// DAILY_TRAINING_CHANGE_DATE. In that case this check fails and
						// eIndividualResult is shown instead.
						if (GameStateManager.mDailyTrainingGameId != 0)
						{
							eResult.gameObject.SetActive(true);

							// チュートリアル用の処理
							bool flag = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_SAVE_DAILY_TRAINING" );
							if( !flag )
							{
								SaveDataManager.Data.m_TutorialEventData.SetEventFlag( "TUTORIAL_STATUS_SAVE_DAILY_TRAINING" );
								
								if( TutorialData.Define.SERVER_SAVE == false )
								{
									SaveDataManager.Data.m_TutorialEventData.SendUserSaveData( null );
								}
							}
						}
						else
						{
                            eIndividualResult.gameObject.SetActive(true);
						}

						m_state = State.RESULT;
					}
					break;

				// ゲームのリザルト表示中
				case State.RESULT:
					// The end check comes first, so it wins if a screen reports both end and
					// continue.
					if (eResult.IsEnd() || eIndividualResult.IsEnd())
					{
						// 終了の場合
						if (GameStateManager.mDailyTrainingGameId != 0)
						{
							sceneChanger.SceneChange(SceneChanger.SceneName.DAILY_TRAINING, true);
						}
						else
						{
							sceneChanger.SceneChange(SceneChanger.SceneName.INDIVIDUAL_TRAINING, true);
						}

					}
					else if (eResult.IsContinue() || eIndividualResult.IsContinue())
                    {
						// Cleared before sending so CONTINUEWAIT waits for this request's own
						// reply.
						m_is_continue_message = false;

						if (GameStateManager.mDailyTrainingGameId != 0)
						{
							SendMessageStartDailyTraining();
						}
						else
						{
							SendMessageStartIndividualTraining();
                        }
						
						// If the start request fails, the callback may instead move the state to
						// SCHEDULE_OVER or MASTER_CHECK. Otherwise the state stays here.
						m_state = State.CONTINUEWAIT;
					}
					break;

				// ゲームコンティニューの通信中
				case State.CONTINUEWAIT:
					// Only a successful start response sets the flag.
					if( m_is_continue_message )
					{
						// Reset runs StartCut, which sets START, before the reset callback runs,
						// so the callback sees the new session's state.
						Reset();
						m_resetCallback();
					}
					break;
			// Polled every frame. ProcScheduleOver opens its dialog only when no dialog is already
			// open.
			case State.SCHEDULE_OVER:
				{
					ProcScheduleOver();
				}
				break;
			// Both states go to the same method, which sends the request in MASTER_CHECK and polls
			// for the reply in MASTER_CHECK_WAIT.
			case State.MASTER_CHECK:
			case State.MASTER_CHECK_WAIT:
				{
					ProcMasterVersionCheck();
				}
				break;
				
			}
        }

		// 開始演出
		private void StartCut()
		{
			// The BGM starts only for daily training, while the start sound plays for both modes.
			bool is_daily = GameStateManager.mDailyTrainingGameId != 0;

			if( is_daily ) 
			{
                Sound.Play(Sound.BGM.ID_001, true);
			}
			
			Sound.Play(Sound.SE.ID_010);

			// START is set before the animation starts so Update begins polling it on the next
			// frame.
			m_state = State.START;

			if (eStart != null)
			{
				eStart.SetActive(true);
				// m_IsFinish is cleared after Play, so the START case waits until it becomes true
				// again.
				m_startAnim.Play("Start02");
				m_startAnimCtr.m_IsFinish = false;
			}
			else if (m_startAnimCtr != null)
			{
				m_startAnimCtr.m_IsFinish = true;
			}
		}
		
		// 共通スタートチェック
		public bool IsCommonStart()
		{
			// True only during the start animation, not while the game is running.
			return m_state == State.START;
		}

		// 終了演出
		public void FinishCut()
		{
			// Called from outside when play ends. Setting FINISH here makes Update start waiting
			// for the finish animation.
			m_state = State.FINISH;

			Sound.Play(Sound.SE.ID_010);

			if (eFinish != null)
			{
				eFinish.SetActive(true);
				m_finishAnim.Play("Start02");
				m_finishAnimCtr.m_IsFinish = false;
			}
			else if (m_finishAnimCtr != null)
            {
                m_finishAnimCtr.m_IsFinish = true;
            }
		}

		// 共通終了チェック
		public bool IsCommonFinish()
		{
			return m_state == State.FINISH;
		}

		// ゲームの種類指定
		public void SetMenuType(MenuType _type, bool _app_root_start = true)
		{
			// InitUI runs only when the type changes, but InitGame and the schedule-id update run
			// on every call.
			if (m_gameType != _type)
			{
				m_gameType = _type;

				// 各アイテムの表示物を作成
				InitUI (m_gameType);
			}

			// ゲーム設定
			GameManager.Instance().InitGame(_type);

			// キャンペーンIDのリストを設定
			GameManager.Instance().SetSchduleIdList(GetCampaignScheduleIds());
		}

		// グレードポイントの開始
		public void StartGradePoint(int _point)
		{
			// Skipped without a header. The campaign rate is passed along with the points.
			if (eHeader != null)
				eHeader.StartGradePoint(_point, m_campaign_rate);
		}

		// グレードポイントのリセット
		public void ResetGradePoint()
		{
			// スコアリセット
			if (eHeader != null)
				eHeader.ResetGradePoint();
		}

		// ゲーム終了したかどうか
		public bool IsGameOver()
		{
			// Unlike most header calls, this one has no null check, so eHeader must be assigned.
			return eHeader.IsGameOver();
		}

		// ポーズ状態かどうか
		public bool IsPause()
		{
			return ePause.IsPause();
		}

		// 命を増やす
		public void AddLife(int _add)
		{
			if( eHeader != null )
            {
				eHeader.AddLife(_add);
            }
        }

		// 命を設定する
		public void SetLife(int _num)
        {
			if( eHeader != null )
            {
				eHeader.SetLife(_num);
            }
        }

		// タイムアップしたかどうか
		public bool IsTimeUp()
		{
			// Without a header this returns true, so the game is treated as timed up at once.
			if (eHeader != null)
				return eHeader.IsTimeUp();

			return true;
		}

		// カウントタイマーの開始
		public void TimerStart()
		{
			if (eHeader != null)
				eHeader.TimerStart();
		}

		// カウントタイマーの終了
		public void TimerStop()
		{
			if (eHeader != null)
				eHeader.TimerStop();
		}

		// アルファベット演出を開始
		public void StartGradeEffect(ca.ce _grade, bool _side = false)
		{
			// Only the chosen display plays the effect, and a missing display is silently skipped.
			if (_side)
			{
				if (e_GradeInSide != null)
				{
					e_GradeInSide.StartEffect(_grade);
				}
			}
			else
			{
				if (eGrade != null)
				{
					eGrade.StartEffect(_grade);
				}
			}
		}

		// アルファベット演出を出して終了
		public void ResetGradeEffect()
		{
			// Both displays are reset with ca.ce.NONE.
			if (eGrade != null)
				eGrade.ResetEffect(ca.ce.NONE);

			if (e_GradeInSide != null)
			{
				e_GradeInSide.ResetEffect(ca.ce.NONE);
			}
		}

		// ゴールエフェクトの開始
		public void StartGoalEffect()
		{
			if (eGoal != null)
				eGoal.StartEffect();
		}

		// ゴールエフェクトを出して終了
		public void ResetGoalEffect()
		{
			if (eGoal != null)
				eGoal.ResetEffect();
		}

		// ターゲットリング(拡縮)開始
		public void StartTargetRing(GameObject _target, float _time, Camera _target_camera = null)
        {
			if (eRing)
			{
				eRing.StartTargetRing(_target, _time, _target_camera);
			}
		}
		
		// ターゲットリング(拡縮)を終了
		public void EndTargetRing()
		{
			if (eRing)
			{
				eRing.EndTargetRing();
			}
		}

		// タッチリングの表示設定
		public void SetVisibleTouchRing(bool visible)
        {
			if (eTouchRing)
			{
				eTouchRing.SetVisible(visible);
			}
		}
		
		// タッチリングのサイズ設定
		public void SetSizeTouchRing(Vector2 size)
        {
			if (eTouchRing)
			{
				eTouchRing.SetSize(size);
			}
		}
		
		// タッチリング追従開始
		public void StartTouchRing(GameObject _ball, Camera _ball_camera)
		{
			if (eTouchRing)
			{
				eTouchRing.StartTouchRing(_ball, _ball_camera);
			}
		}
		
		// タッチリング追従を終了
		public void EndTouchRing()
		{
			if (eTouchRing)
			{
				eTouchRing.EndTouchRing();
			}
		}

		// スコア追加
		public void AddScorePoint(int _point)
		{
			// The header receives the point together with the campaign rate, while GameManager
			// receives only the raw point.
			if (eHeader != null)
				eHeader.AddScorePoint(_point, m_campaign_rate);

			GameManager.Instance().AddScorePoint(_point);
		}

		// コンボ追加
		public void AddComboCount(int count)
		{
			if (eCombo)
			{
				eCombo.Add(count);
			}

    		// GameManager's combo count is updated after every add. It becomes 0 when there is no
    		// combo component.
    		GameManager.Instance().SetComboCount(GetComboCount());
		}

		// コンボ取得
		public int GetComboCount()
		{
			if (eCombo)
			{
				return eCombo.mComboCount;
			}
			
			return 0;
		}
        
		// コンボがつながって無い事
		public void ResetCombo()
        {
			// Unlike a direct InitCombo call, this also pushes the reset count to GameManager.
			InitCombo();

    		GameManager.Instance().SetComboCount(GetComboCount());
		}

		// コンボ初期化
		public void InitCombo()
        {
			if (eCombo)
			{
				eCombo.Reset();
			}
		}

		// フリック通知をリセット
		public void ResetFlick()
        {
			if(eFlickNotice)
            {
				// Clearing the flag lets the next FlickHandOut play again.
				m_is_flick_out = false;
				eFlickNotice.Reset();
            }
        }
        
		// フリックかの通知の枠を出す
		public void FlickBarIn()
        {
			if (eFlickNotice)
            {
				eFlickNotice.FlickBarIn();
            }
        }
		
		// フリックかの通知の枠を引っ込める
		public void FlickBarOut()
        {
			if (eFlickNotice)
            {
				eFlickNotice.FlickBarOut();
            }
        }
		
		// フリックかの通知の枠を非表示にする
		public void FlickBarDisable()
        {
			if (eFlickNotice)
            {
				eFlickNotice.FlickBarDisable();
            }
        }
		
		// フリックかの通知の指を出す
		public void FlickHandIn()
        {
			if (eFlickNotice)
            {
				m_is_flick_out = false;
				eFlickNotice.FlickHandIn();
            }
        }
		
		// フリックかの通知の指を引っ込める
		public void FlickHandOut()
        {
			// Only the first call after FlickHandIn, FlickHandDisable or ResetFlick plays the
			// hand-out animation; repeated calls do nothing.
			if (eFlickNotice && !m_is_flick_out)
            {
				m_is_flick_out = true;
				eFlickNotice.FlickHandOut();
            }
        }
		
		// フリックかの通知の指を非表示にする
		public void FlickHandDisable()
        {
			if (eFlickNotice)
            {
				m_is_flick_out = false;
				eFlickNotice.FlickHandDisable();
            }
        }

        // 鬼ドリのラインゲージリセット
        public void ResetHardChaserGauge()
        {
            if (eHardChaserGauge)
            {
                eHardChaserGauge.Reset();
            }
        }
        // 鬼ドリのラインゲージゲージ開始
        public void StartHardChaserGauge(int no)
        {
            if (eHardChaserGauge)
            {
                eHardChaserGauge.StartGauge(no);
            }
        }
        // 鬼ドリのラインゲージゲージ停止
        public int StopHardChaserGauge()
        {
            // Returns 0 points when there is no gauge component.
            int point = 0;
            if (eHardChaserGauge)
            {
                point = eHardChaserGauge.StopGauge();
            }
            
            return point;
        }
        // 鬼ドリのラインゲージゲージ時間セット
        public void SetTimeHardChaserGauge(float sectime)
        {
            if (eHardChaserGauge)
            {
                eHardChaserGauge.SetGaugeTime(sectime);
            }
        }
        // 鬼ドリのラインゲージゲージフェードモード設定
        public void SetFadeHardChaserGauge(bool modeflag)
        {
            if (eHardChaserGauge)
            {
                eHardChaserGauge.FadeSetting(modeflag);
            }
        }
        // 鬼ドリのスタミナ値リセット
        public void ResetHardChaserStamina()
        {
            if (eHardChaserStamina)
            {
                eHardChaserStamina.Reset();
            }
        }
        // 鬼ドリのスタミナ値減算
        public int SubHardChaserStamina(int point)
        {
            // Returns 0 when there is no stamina component, so callers see empty stamina.
            int stamina = 0;
            if (eHardChaserStamina)
            {
                stamina = eHardChaserStamina.SubStamina(point);
            }

            return stamina;
        }
        // 鬼ドリのスタミナ値取得
        public int GetHardChaserStamina()
        {
            int stamina = 0;
            if (eHardChaserStamina)
            {
                stamina = eHardChaserStamina.GetStamina();
            }
            return stamina;
        }

        // 鬼ドリのスタミナ表示ON/OFF
        public void DispHardChaserStamina(bool flag)
        {
            // Each object is toggled only if it is assigned, so one missing object does not stop
            // the other.
            if (eHardChaserStamina)
            {
                eHardChaserStamina.gameObject.SetActive(flag);
            }
            if (eHardChaserLine)
            {
                eHardChaserLine.gameObject.SetActive(flag);
            }
        }

		// キャンペーン倍率を設定
		private void checkCampaignRate()
        {
			// For example, two daily score-up schedules with target values 1.5 and 2 give a rate
			// of 3.0. A rookie schedule of 1.2 on top gives 3.6. Null entries and null arrays
			// leave the rate unchanged.
			m_campaign_rate = 1f;

			bool is_daily = GameStateManager.mDailyTrainingGameId != 0;
			if (is_daily)
			{
				//開催中のイベントからレート計算(日替わりトレーニング)
				int c_type = GameConstantDataManager.Get("CAMPAIGN_TYPE_DAILY_SCORE_UP").intValue;
				CampaignSchedulesData[] campaign_data = CampaignSchedulesDataManager.GetSchduleDataArray(c_type);

				if (campaign_data != null)
				{ 
					for (int i = 0; i < campaign_data.Length; i++)
					{
						if (campaign_data[i] != null)
						{
							m_campaign_rate *= campaign_data[i].target_value;
						}
					}
				}

				//新兵（クラブレベルが規定以下）限定イベント
				int limit_lv = GameConstantDataManager.Get("ROOKIE_LIMIT_CLUB_LEVEL").intValue;
				// Rookie schedules apply only when the user level is at or below
				// ROOKIE_LIMIT_CLUB_LEVEL.
				if (GameStateManager.mUserData.mValue.level <= limit_lv)
				{
					c_type = GameConstantDataManager.Get("CAMPAIGN_TYPE_DAILY_ROOKIE_SCORE_UP").intValue;

					campaign_data = CampaignSchedulesDataManager.GetSchduleDataArray(c_type);

					if (campaign_data != null)
					{
						for (int i = 0; i < campaign_data.Length; i++)
						{
							if (campaign_data[i] != null)
							{
								m_campaign_rate *= campaign_data[i].target_value;
							}
						}
					}
				}
			}
		}

		// リセット
		public void Reset()
		{
			// The campaign rate is refreshed before the header reset and StartCut, so the new
			// session scores with the current rate.
			checkCampaignRate();

			// 0時チェック
			bool is_update = false;
			// Both dates are moved back by LOGIN_HOUR before their calendar days are compared, so
			// the day boundary falls at the login hour rather than at midnight. When the days
			// differ, m_date is set to the current time and the header is told to refresh its daily values.
			int time_zone = -GameStateManager.LOGIN_HOUR;
			DateTime next = m_date.AddHours(time_zone);
			DateTime now = GameStateManager.GetTimeZoneTypeTime(1).AddHours(time_zone);
			if (next.Date != now.Date)
			{
				// This stores the current time from GetTimeZoneTypeTime(1), the same source
				// m_date was first taken from.
				m_date = GameStateManager.GetTimeZoneTypeTime(1);
				is_update = true;
			}

			// Unlike Awake, these calls have no null checks, so eStart and eFinish must be
			// assigned before Reset.
			eStart.SetActive(false);
			eFinish.SetActive(false);

            // シーン周りで互換が取れないためこちらで表示をONにして初期化を行う
			eResult.gameObject.SetActive(true);
			// eResult is reset while active and then hidden again. eIndividualResult is only
			// hidden.
			eResult.Reset();
			eResult.gameObject.SetActive(false);
            eIndividualResult.gameObject.SetActive(false);

			// Passing is_update true tells the header that the day boundary has been crossed since
			// the last check.
			if (eHeader != null)
				eHeader.Reset(is_update);

			if (eCombo)
			{
				eCombo.Reset();
			}

			// Reset always ends by starting the start animation, which puts the state into START.
			StartCut();
		}

		/* ボタンマネージャ周り */

		// リスナーを付ける
		public void SetBtnListener(ButtonManager.Type _type, ButtonManager.OnClickCallback _click)
		{
			// These button methods forward to eButton without null checks.
			eButton.SetBtnListener(_type, _click);
		}

		// ボタンの表示を変更する
		public void ChangeShowBtn(ButtonManager.Type _type)
		{
			eButton.ChangeShowBtn(_type);
		}

		// ボタンの反応を有効、無効にする
		public void SetEnableBtn(ButtonManager.Type _type, bool enable)
		{
			eButton.SetEnableBtn(_type, enable);
		}

		// 個人練のマスターハッシュを計算する
		public void CalcIndividualTrainingMasterHash()
		{
			GameManager.Instance().CalcIndividualTrainingMasterHash();
		}

		// 日替わりのマスターハッシュを計算する
		public void CalcDailyTrainingMasterHash()
		{
			GameManager.Instance().CalcDailyTrainingMasterHash();
		}

		/* 各ゲームの表示切り替え */

		// ゲームの種類に応じて表示物を切り替える
		void InitUI(MenuType _type)
		{
			// Every optional component is hidden first, and the switch then turns on only those
			// the given type needs. A type with no case keeps them all hidden. eHeader.Init runs
			// for every type.
			MenuType next_type = _type;

			// The header starts from the stored daily total point, whatever the menu type.
			int score = GameStateManager.mDailyTrainingTotalPoint;
			bool tsixel_flag = true;

			bool lifting_flag = false;
			float gauge_time = 0;

			eButton.ChangeBtnText(_type);

			if (eRing)
				eRing.gameObject.SetActive(false);
			if (eButton)
				eButton.gameObject.SetActive(false);
			if (eTouchRing)
				eTouchRing.gameObject.SetActive(false);
			if (eCombo)
				eCombo.gameObject.SetActive(false);
			if (eGoal)
				eGoal.gameObject.SetActive(false);
			if (eFlickNotice)
				eFlickNotice.gameObject.SetActive(false);

			if (eHardChaserGauge)
				eHardChaserGauge.gameObject.SetActive(false);
            if (eHardChaserStamina)
                eHardChaserStamina.gameObject.SetActive(false);
            if (eHardChaserLine)
                eHardChaserLine.gameObject.SetActive(false);
            if (eLiftingGauge)
                eLiftingGauge.gameObject.SetActive(false);
            if (eLiftingTarget)
				eLiftingTarget.gameObject.SetActive( false );
			if( eLiftingTapEffect )
				eLiftingTapEffect.gameObject.SetActive( false );

			if(eTrickModeCutIn)		eTrickModeCutIn.gameObject.SetActive( false );
			if(e_TrickDescription)	e_TrickDescription.SetActive( false );
			if(eLongFeedGauge)		eLongFeedGauge.gameObject.SetActive( false );
			if(eLongFeedTarget)		eLongFeedTarget.gameObject.SetActive( false );
			
			// Every type except DAILY_LIFTING keeps lifting_flag false, gauge_time 0 and
			// tsixel_flag true.
			switch (next_type)
			{
				// 基礎トレのレイアウト
				case MenuType.TRAINING:
					if (eRing)
						eRing.gameObject.SetActive(true);
					if (eButton)
						eButton.gameObject.SetActive(true);
					break;
				// 日替わりR１のレイアウト
				case MenuType.DAILY_SHOT:
					if (eButton)
						eButton.gameObject.SetActive(true);
					break;
                // 鬼ドリのレイアウト
                case MenuType.DAILY_HARDCHASER:
						if (eButton)
							eButton.gameObject.SetActive(true);
                        // Each combo layout also calls Init(0) after activating the combo.
                        if (eCombo)
                            eCombo.gameObject.SetActive(true);
                        if (eCombo)
                            eCombo.Init(0);
                        if (eHardChaserGauge)
                            eHardChaserGauge.gameObject.SetActive(true);
                        if (eHardChaserStamina)
                            eHardChaserStamina.gameObject.SetActive(true);
                        if (eHardChaserLine)
                            eHardChaserLine.gameObject.SetActive(true);
                        break;
                // 日替わりフリックのレイアウト
                case MenuType.DAILY_FLICK:
						if (eButton)
							eButton.gameObject.SetActive(true);
						// The flick layout activates the button object but then hides all of its
						// buttons.
						if (eButton)
							eButton.AllNonVisible();
						if (eTouchRing)
							eTouchRing.gameObject.SetActive(true);
						if (eCombo)
							eCombo.gameObject.SetActive(true);
						if (eCombo)
							eCombo.Init(0);
						if (eGoal)
							eGoal.gameObject.SetActive(true);
						if (eFlickNotice)
							eFlickNotice.gameObject.SetActive(true);
						break;
				// 日替わりキープのレイアウト
				case MenuType.DAILY_KEEP:
						if (eButton)
							eButton.gameObject.SetActive(true);
						if (eLongFeedGauge)
							eLongFeedGauge.gameObject.SetActive(true);
						if (eLongFeedTarget)
							eLongFeedTarget.gameObject.SetActive(true);
						break;
                // 日替わりリフティングのレイアウト
                case MenuType.DAILY_LIFTING:
						if (eCombo)
							eCombo.gameObject.SetActive(true);
						if (eCombo)
							eCombo.Init(0);
						if (eButton)
							eButton.gameObject.SetActive(true);
                        if (eLiftingGauge)
                            eLiftingGauge.gameObject.SetActive(true);
                        if (eLiftingTarget)
                            eLiftingTarget.gameObject.SetActive(true);
						if(eLiftingTapEffect)
							eLiftingTapEffect.gameObject.SetActive(true);

						lifting_flag = true;
                        // Only the lifting layout passes a nonzero gauge time to the header.
                        gauge_time = 30.0f;
                        tsixel_flag = false;
                        
						break;
			}

			// The last argument is the negation of lifting_flag, so it is false only for
			// DAILY_LIFTING.
			eHeader.Init(score, lifting_flag, gauge_time, tsixel_flag, !lifting_flag );
		}

		/* 通信関連 */

		/* 日替わり */

		// 開始メッセージ送信
		void SendMessageStartDailyTraining()
		{
			// Both flags are cleared before sending, so the previous request's results cannot
			// satisfy CONTINUEWAIT or ProcScheduleOver.
			m_is_continue_message = false;
			m_is_schedule_over = false;

			var user_footballers_hash = SceneDefine.GetMessageStartDailyTrainingMasterVersions();
			var campaigns_id_list = GetCampaignScheduleIds();
			new MessageStartDailyTraining(
				this.CallbackMessageStartDailyTraining,
				GameStateManager.mDailyTrainingGameId,
				user_footballers_hash,
                campaigns_id_list
				).Send();

			// After the daily start request is sent, the individual game id is cleared, so later
			// checks take the daily path.
			GameStateManager.mIndividualTrainingGameId = 0;
		}

		// 開始コールバック
		bool CallbackMessageStartDailyTraining(Core.NetworkMessage message)
		{
			// Returns true on success and for the two statuses it handles itself. CAMPAIGN_EXPIRED
			// and any other status give false.
			MessageStartDailyTraining mes = (MessageStartDailyTraining)message;
			if (mes.IsSuccess)
			{
				m_is_continue_message = true;
				// The transaction key from this response is sent back with the daily save request.
				GameStateManager.mDailyTrainingTransactionKey = mes.transaction_key;
				GameManager.Instance().ApplyDailyTrainingMasterHash(mes.master_versions_hash);
                GameManager.Instance().SetSchduleIdList(GetCampaignScheduleIds());
                return true;
			}
			switch (mes.Status)
			{
				// This status is treated as the end of the daily schedule: Update then shows the
				// schedule-update dialog.
				case StatusCode.INVALID_REQUEST_BODY:
					m_is_schedule_over = true;
					m_state = State.SCHEDULE_OVER;
					return true;
				case StatusCode.CAMPAIGN_EXPIRED:
					break;    // 落としておく
				case StatusCode.DAILY_TRAINING_MASTER_NOT_MATCH:
					// A master mismatch starts the master-version check on the next frame.
					m_state = State.MASTER_CHECK;
					return true;
			}
			return false;
		}

		// 結果通知メッセージ送信
		void SendMessageSaveDailyTraining()
		{
			// Cleared again here so that only this request's callback lets MESSAGEWAIT proceed.
			m_is_result_message = false;

			int total_point = GameManager.Instance().GetDailyTrainingTotalPoint();
			string master = GameManager.Instance().GetDailyTrainingMasterVersionString();
			// The dictionary has one entry, keyed by the master version string and holding the
			// total point.
			var master_versions_hash = new Dictionary<string, int>()
			{
				{ master, total_point },
			};

			DailyTrainingStatus daily_training_status = new DailyTrainingStatus();
			string game_master = GameManager.Instance().GetDailyTrainingGames();
			daily_training_status.daily_training_games = game_master;

			string result_master = GameManager.Instance().GetDailyTrainingResults();
			daily_training_status.daily_training_results = result_master;

			List<DailyTrainingResult> daily_training_result_list = GameManager.Instance().GetDailyTrainingResultList();
			new MessageSaveDailyTraining(
				this.CallbackMessageSaveDailyTraining,
				GameStateManager.mDailyTrainingTransactionKey,
				GameStateManager.mDailyTrainingGameId,
				daily_training_result_list,
				daily_training_status,
				master_versions_hash
				).Send();
		}

		// 結果通知コールバック
		bool CallbackMessageSaveDailyTraining(Core.NetworkMessage message)
		{
			// The result flag is set before any status check, so MESSAGEWAIT ends even on failure.
			MessageSaveDailyTraining mes = (MessageSaveDailyTraining)message;

			m_is_result_message = true;

			bool is_change_record = false;

			if (mes.IsSuccess)
			{
				// A success with any status other than NOTHING falls through to the header-based
				// result below.
				if (mes.Status == StatusCode.NOTHING)
				{
					// For example, with a stored best of 800 and a server best of 950,
					// is_change_record is true.
					is_change_record = mes.maxPoint > GameStateManager.mDailyTrainingMaxPoint;
					GameStateManager.mDailyTrainingTotalPoint = mes.totalPoint;
					GameStateManager.mDailyTrainingMaxPoint = mes.maxPoint;

					// On success the result screen is filled from the server totals and the method
					// returns. is_change_record tells whether the day's best rose.
					eResult.Init(this.eHeader.Score, mes.maxPoint, mes.totalPoint, is_change_record, mes.daily_training_status, mes.transaction_status);

					return true;
				}
			}
			else
			{
				// On a date change, a dialog that returns to the previous scene is shown if no
				// dialog is open, and the daily game id is cleared.
				if (mes.Status == StatusCode.DAILY_TRAINING_CHANGE_DATE)
				{
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_DAILY_D_SCHEDULEUPDATE"), BaseDialog.ButtonType.Ok, (Dialog dialog, int result) => { SceneChanger.Instance.GotoPrevScene(); }, true);
					}

					GameStateManager.mDailyTrainingGameId = 0;
					is_change_record = true;
				}
			}

			// Fallback result: header score, zero max point, header total and no status objects.
			// The method returns false.
			eResult.Init(this.eHeader.Score, 0, this.eHeader.Total, is_change_record, null, null);

			return false;
		}

		/* 個人練 */

		// 開始メッセージ送信
		void SendMessageStartIndividualTraining()
		{
			// Cleared first so CONTINUEWAIT does not proceed on a stale flag.
			m_is_continue_message = false;

			// While traveling, no request is sent and only the daily game id is cleared.
			if (City.GetAnotherTown().IsTraveling())
			{
                GameStateManager.mDailyTrainingGameId = 0;
				return;
            }
			
			var user_footballers_hash = SceneDefine.GetMessageStartIndividualTrainingMasterVersions();

			var campaigns_id_list = GetCampaignScheduleIds();
			// The special-cost flag is stored before sending, from IndividualTrainingScene.
			GameStateManager.mIndividualTrainingSpecialCostFlag = IndividualTrainingScene.IsSpecialCost();
			new MessageStartIndividualTraining(
				this.CallbackMessageStartIndividualTraining,
				GameStateManager.mIndividualTrainingGameId,
				GameStateManager.mIndividualTrainingPlayerId,
				GameStateManager.mIndividualTrainingCoefficeient,
				GameStateManager.mIndividualTrainingClubExpItemId,
				GameStateManager.mIndividualTrainingFootballerExpItemId,
				GameStateManager.mIndividualTrainingGuildPointItemId,
				user_footballers_hash,
				campaigns_id_list
				).Send();

            // The daily game id is cleared after sending, so later checks take the individual
            // path.
            GameStateManager.mDailyTrainingGameId = 0;
        }

		// 開始コールバック
		bool CallbackMessageStartIndividualTraining(Core.NetworkMessage message)
		{
			// Success stores the transaction key for the later save, applies the master hash and
			// re-pushes the campaign ids before signalling CONTINUEWAIT.
			MessageStartIndividualTraining mes = (MessageStartIndividualTraining)message;
			if (mes.IsSuccess)
			{
				GameStateManager.mIndividualTrainingTransactionKey = mes.transaction_key;
				GameManager.Instance().ApplyIndividualTrainingMasterHash(mes.master_versions_hash);
				GameManager.Instance().SetSchduleIdList(GetCampaignScheduleIds());

				m_is_continue_message = true;

				return true;
			}

            // Only the statuses that set message_str show a dialog that returns to the previous
            // scene. The other listed statuses, except the master mismatch, return false.
            string message_str = string.Empty;
			switch (mes.Status)
			{
				case StatusCode.USER_FOOTBALLER_NOT_FOUND:
					break;   // 落としておく
				case StatusCode.CAMPAIGN_EXPIRED:
					break;    // 落としておく
				case StatusCode.NOT_ENOUGH_TRAINING_POINT:
					message_str = TextDataManager.Change("MSG_COMMON_D_SHORTAGE02");
					break;				
				case StatusCode.TRAINING_FOOTBALLER_MAX_LEVEL:
					break;				
				case StatusCode.CANNOT_TRAINING_ON_ABROAD:
					break;
				case StatusCode.CANNOT_TRAINING_ON_TRADE:
					break;	
                case StatusCode.CLUB_EXP_UP_ITEM_TIME_OVER:
                    message_str = TextDataManager.Change("MSG_ERROR_127");
                    break;
                case StatusCode.FOOTBALLER_EXP_UP_ITEM_TIME_OVER:
                    message_str = TextDataManager.Change("MSG_ERROR_127");
                    break;
                case StatusCode.GUILD_POINT_UP_ITEM_TIME_OVER:
                    message_str = TextDataManager.Change("MSG_ERROR_127");
                    break;

                // A master mismatch starts the master-version check on the next frame, the same as
                // in the daily callback.
                case StatusCode.INDIVIDUAL_TRAINING_MASTER_NOT_MATCH:
					m_state = State.MASTER_CHECK;
					return true;
			}

			if (!string.IsNullOrEmpty(message_str))
			{
				DialogManager.mInstance.CallAppliDialogBase(message_str, BaseDialog.ButtonType.Ok, (Dialog dialog, int result) => {
					SceneChanger.Instance.GotoPrevScene();
				}, true);
				return true;
			}

            return false;
		}

		// 結果通知メッセージ送信(リフティング用)
		void SendMessageSaveIndividualTrainingLifting()
		{
			// The master_versions_hash entry is built from GameManager's daily total point and
			// daily master version string, as in SendMessageSaveDailyTraining.
			m_is_result_message = false;

			int total_point = GameManager.Instance().GetDailyTrainingTotalPoint();
			string master = GameManager.Instance().GetDailyTrainingMasterVersionString();
			var master_versions_hash = new Dictionary<string, int>()
			{
				{ master, total_point },
			};

			IndividualTrainingStatus individual_training_status = new IndividualTrainingStatus();
			string game_master = GameManager.Instance().GetIndividualTrainingGames();
			individual_training_status.individual_training_games = game_master;

			string result_master = GameManager.Instance().GetIndividualTrainingResults();
			individual_training_status.individual_training_results = result_master;

			List<IndividualTrainingResult> individual_training_result_list = GameManager.Instance().GetIndividualTrainingResultList();
			// The individual transaction key comes from the start response handled in
			// CallbackMessageStartIndividualTraining.
			new MessageSaveIndividualTraining(
				this.CallbackMessageSaveIndividualTrainingLifting,
				GameStateManager.mIndividualTrainingTransactionKey,
				GameStateManager.mIndividualTrainingGameId,
				GameStateManager.mIndividualTrainingPlayerId,
				GameStateManager.mIndividualTrainingCoefficeient,
				individual_training_result_list,
				individual_training_status,
				master_versions_hash
				).Send();
		}

		// 結果通知コールバック(リフティング用)
		bool CallbackMessageSaveIndividualTrainingLifting(Core.NetworkMessage message)
		{
			// The result flag is set before checking success, so MESSAGEWAIT ends in both cases.
			MessageSaveIndividualTraining mes = (MessageSaveIndividualTraining)message;

            m_is_result_message = true;

            IndividualResult.ResultParam param = new IndividualResult.ResultParam();

            param.m_Score = this.eHeader.Score;

            if (mes.IsSuccess)
            {
                // The stored footballer is looked up before OverwriteOwnedFootballerData and
                // passed as m_UserFootballerOld next to the returned footballer. It stays null
                // when no returned footballer exists or its id is not stored.
                OwnedFootballerData ofd = null;
                if (mes.finallyOwnedFootballer != null)
                {
                    long id = mes.finallyOwnedFootballer.id;
                    if (GameStateManager.mOwnedFootballerData.mValue.ContainsKey(id))
                    {
                        ofd = GameStateManager.mOwnedFootballerData.mValue[id];
                    }
                }

                GameStateManager.OverwriteOwnedFootballerData(mes.finallyOwnedFootballer);

				// The team parameters are reloaded after the overwrite so they include the
				// returned footballer.
				TeamManager.mInstance.ReloadPlayerTeamParameter();

                param.m_UserFootballerOld = ofd;
                param.m_UserFootballer = mes.finallyOwnedFootballer;
                param.m_Cost = mes.cost;
                param.m_TrainingNum = mes.trainingNum;
                param.m_LevelRate = mes.levelRate;
                // For example, a grade rate of 1.5 and a campaign rate of 2 give m_Rate 3.
                param.m_Rate = mes.gradeRate * mes.campaignRate;
                param.m_FootballerExp = mes.addFootballerExp;
                param.m_ClubExp = mes.addClubExp;
                // The guild point is set only when the response carries a guild point list.
                if (mes.guildPointList != null)
                {
                    param.m_GuildPoint = mes.guildPointList.addGuildPoint;
                }

				eIndividualResult.Init(param);
				return true;
            }
            else
            {
				// On failure the result screen gets only the header score.
				eIndividualResult.Init(param);
            }

            return false;
		}

		/* マスターバージョンチェック */

		// マスターバージョンメッセージ送信
		void SendMessageMasterCheck()
		{
			// Both flags are cleared so MASTER_CHECK_WAIT waits for this request's reply.
			m_is_master_check = false;
			m_is_master_setup = false;

			// Index 23 into SceneDefine.m_MasterCheckList is used by default, and index 5 when a
			// daily game is active.
			int scene = 23;
			if(GameStateManager.mDailyTrainingGameId != 0 )
			{
				scene = 5;
			}

			new MessageGetMaster(this.CallbackMessageMasterCheck, SceneDefine.m_MasterCheckList[scene]).Send();
		}

		// マスターバージョンコールバック
		bool CallbackMessageMasterCheck(Core.NetworkMessage message)
		{
			// A null or unsuccessful message leaves both flags false and returns false.
			bool result = false;
			if (message == null)
			{
				return result;
			}

			MessageGetMaster mes = message as MessageGetMaster;
			if (mes != null && mes.IsSuccess == true)
			{
				m_is_master_check = true;
				// A successful response without a version list sets m_is_master_check but not
				// m_is_master_setup. ProcMasterVersionCheck then treats the check as failed.
				if (mes.VersionList != null)
				{
					GameTotalDataManager.mInstance.SetupAll(mes.VersionList, true);
					m_is_master_setup = true;
				}
				else
				{
					m_is_master_setup = false;
				}
				result = true;
			}

			return result;
		}

		// マスターバージョンチェック処理
		void ProcMasterVersionCheck()
		{
			// MASTER_CHECK sends the request and moves to MASTER_CHECK_WAIT. The wait state then
			// does nothing until the callback sets m_is_master_check.
			if (m_state == State.MASTER_CHECK)
			{
				SendMessageMasterCheck();
				m_state = State.MASTER_CHECK_WAIT;
			}
			else if (m_is_master_check)
			{
				bool is_failure = false;

				// If setup started but GameTotalDataManager has not yet reported success, nothing
				// changes and the check repeats on the next frame.
				if (m_is_master_setup)
				{
					if (GameTotalDataManager.mInstance.IsSetupSuccess())
					{
						m_is_master_setup = false;

						// Both outcomes open a dialog and set END, after which Update stops
						// handling states.
						if (GameTotalDataManager.mInstance.mIsDlAstMaster == true)
						{
							// DL-astマスターなら、バージョンアップへ
							DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_COMMON_D_VER_UP_02"), BaseDialog.ButtonType.Ok, (Dialog dialog, int result) => 
							{
								if (result == 0)
								{
									// The dialog's callback goes to the title only when result is
									// 0.
									GameStateManager.GotoTitle(false, false);
								}
							}, true);
							m_state = State.END;
							return;
						}
						else
						{
							string str = "MSG_MASTER_CHECK_INDIVIDUAL_TRAINING";
							if (GameStateManager.mDailyTrainingGameId != 0)
							{
								str = "MSG_MASTER_CHECK_DAILY_TRAINING";
							}
							DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change(str), BaseDialog.ButtonType.Ok, (Dialog dialog, int result) => {
								if (result == 0)
								{
									// Closing this dialog with result 0 clears the daily game id
									// and returns to the previous scene.
									GameStateManager.mDailyTrainingGameId = 0;

									SceneChanger.Instance.GotoPrevScene();
								}
							}, true);
							m_state = State.END;
							return;
						}
					}
				}
				else
				{
					is_failure = true;
				}

				if (is_failure)
				{
					// When no master setup was started, the state returns to RESULT so the result
					// screen can be used again.
					m_state = State.RESULT;
				}
			}
		}


		// 日替わり大会の終了
		void ProcScheduleOver()
		{
			// The dialog opens only when no other dialog exists, so one is shown at a time. The
			// flag stays set until the dialog closes.
			if (m_is_schedule_over)
			{
				if(!DialogManager.mInstance.IsExistDialogAll)
				{
					DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_DAILY_D_SCHEDULEUPDATE"), BaseDialog.ButtonType.Ok, (Dialog dialog, int result) => 
					{ 
						m_is_schedule_over = false;
						GameStateManager.mDailyTrainingGameId = 0;
					
						SceneChanger.Instance.GotoPrevScene(); 
					}, true);
				}
			}
		}

		/* キャンペーンスケジュール周りの処理 */
		public static void SetCampaignScheduleIds(List<int> campaign_schedule_ids)
		{
			// Stores the list reference itself, not a copy.
			m_campaign_schedule_ids = campaign_schedule_ids;
		}

		public static List<int> GetCampaignScheduleIds()
		{
			return m_campaign_schedule_ids;
		}

        // 計算処理は通信後も使うので分離
        public int CalcIndividualTrainingScore(
			int score, 
			int combo_bonus, 
			int combo, 
			ca.ce evaluation, 
			bool chance_ball, 
			bool trick_mode,
			int trick_gauge_progress,
			int chance_ball_rate,
			int campaign_rate)
		{
			// For example, evaluation 0 gives index 0 (value 1), 1 gives index 2 (value 3) and 3
			// gives index 4 (value 5). The chance-ball and trick-mode flags pick index 1 when
			// true.
			int eval_index = ((int)evaluation) > 0 ? ((int)evaluation) + 1 : (int)evaluation;
			int result = GameManager.Instance().CalcIndividualTrainingScore(
				score,
				combo_bonus,
				combo,
				EVALUATION_TBL[eval_index],
				CHANCE_BALL_TBL[chance_ball ? 1 : 0],
				TRICK_MODE_TBL[trick_mode ? 1 : 0],
				trick_gauge_progress,
				chance_ball_rate,
				campaign_rate);

			return result;
		}


		/// <summary>
		/// Shares the lookup tables with CalcIndividualTrainingScore and has no trick-mode terms.
		/// </summary>
		public int CalcDailyTrainingScore(
			int score,
			int combo_bonus,
			int combo,
			ca.ce evaluation,
			bool chance_ball,
			int chance_ball_rate,
			bool goal = false)
		{
			// goal forces the one-step shift even at evaluation 0. For example, evaluation 0 with
			// goal reads index 1 (value 2), and without goal reads index 0 (value 1).
			int eval_index = ((int)evaluation) > 0 || goal ? ((int)evaluation) + 1 : (int)evaluation;
			int result = GameManager.Instance().CalcDailyTrainingScore(
				score,
				combo_bonus,
				combo,
				EVALUATION_TBL[eval_index],
				CHANCE_BALL_TBL[chance_ball ? 1 : 0],
				chance_ball_rate);

			return result;
		}

		/// <summary>
		/// Returns the rate from the last checkCampaignRate call, which is 1 before any Reset.
		/// </summary>
		public float GetCampaignRate()
		{
			return m_campaign_rate;
		}
        
		/// <summary>
		/// The game pauses itself only in the GAME state and only if it is not already paused.
		/// </summary>
		void OnApplicationPause(bool pause)
		{
			if(m_state == State.GAME)
			{
				if(pause && !IsPause())
				{
					ePause.OnClickPause();
				}
			}
		}

		// 状態
		private enum State
		{
			/// <summary>
			/// INVALID is the state set in Awake. Update has no case for INVALID, GAME, END or ALL,
			/// so those states change only through other calls.
			/// </summary>
			INVALID = -1,
			START = 0,
			GAME = 1,
			FINISH = 2,
			MESSAGEWAIT = 3,
			RESULT = 4,
			CONTINUEWAIT = 5,
			SCHEDULE_OVER = 6,
			MASTER_CHECK = 7,
			MASTER_CHECK_WAIT = 8,
			END = 9,
			ALL = 10,
		}
	}
}
