/*
 * Runs the per-frame state machines of the cup menu scene: the last-rank result display shown
 * after a cup phase, the tutorial shown after the beginner cup is cleared, and the championship
 * sub-scene. It also builds the phase panel scroll. Each Update method reads its own state field
 * and moves it at most a step or two per call. They hand over to one another through
 * SetStateAndObj. For example, FADE in the last-rank machine sends a top-three result to
 * CHAMPIONSHIP, whose END1 calls SetLastRank and whose END2 returns to LAST_RANK_RESULT. The
 * result entries in m_lastCupResult are walked in order, with m_lastCupListId as the cursor shared
 * by these methods.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Ionic.Zlib;
using DataBase;
using Network;
using GameCommon;

public partial class CupScene : SceneBaseInMenuCommon {
    /// <summary>
    /// Advances the last-rank result display by one step per call, switching on m_lastRankState. It
    /// does nothing at all while BackButtonManager.Instance is null.
    /// </summary>
    private void UpdateLastRankResult() {
		BackButtonManager bbm = BackButtonManager.Instance;
		if (bbm != null)
		{
			switch (m_lastRankState)
			{
				case LAST_RANK_STATE.START:
					// START waits until no screen fade is running, so the slide-in is not played
					// behind the fader.
					if (!Fader.Instance.IsFade())
					{
						m_lastRankState = LAST_RANK_STATE.SLIDE_IN;
						e_lastResultAnimObj.obj.SetActive(true);
						// m_isLastRankInGrade picks the animation clip. The SLIDE_IN case then
						// polls animCtrl.m_IsFinish to learn when the clip has ended.
						if (m_isLastRankInGrade)
						{
							e_lastResultAnimObj.anim.Play("LastRankNew_Rank");
						}
						else
						{
							e_lastResultAnimObj.anim.Play("LastRankNew");
						}
						// The flag is reset before SLIDE_IN polls it, so a finished flag from an
						// earlier entry cannot end the new slide-in at once.
						e_lastResultAnimObj.animCtrl.m_IsFinish = false;
						// The result object is registered with the back button manager here and
						// removed with DeleteList when the scene returns to cup select.
						bbm.AddList(e_lastResultAnimObj.obj, false);
						
						// 3位以内のときに紙吹雪を出す
						if (m_lastCupResult != null && m_lastCupResult.Count > 0) {
							// Any ranking of 3 or less starts the coroutine with that ranking and
							// plays the white flash; for example, ranking 2 gets both, while
							// ranking 4 gets neither.
							int kamiArea = m_lastCupResult[m_lastCupListId].phase_ranking;
							if (kamiArea <= 3) {
								StartCoroutine(PlayKamifubuki(kamiArea));
								
								// 白フラッシュを表示させる
							    GameObject flash = this.transform.Find("WhiteFlash/WhiteFlash").gameObject;
							    flash.GetComponent<Animator>().Play("WhiteFlash");
							}
						}

						Sound.Play(Sound.JINGLE.ID_002);
						Sound.Play(Sound.BGM.ID_006, true);
					}
					break;
				case LAST_RANK_STATE.SLIDE_IN:
					// SLIDE_IN stays put until the animation reports finish, then moves to WAIT,
					// hides the flash and enables mPostTrigger if there is one.
					if (e_lastResultAnimObj.animCtrl.m_IsFinish)
					{
						m_lastRankState = LAST_RANK_STATE.WAIT;
						// 白フラッシュを非表示に
						this.transform.Find("WhiteFlash").gameObject.SetActive(false);
						
						if ( mPostTrigger != null )
						{
							mPostTrigger.IsActive = true;
						}
					}
                    break;
                // GRADE waits for the animation, then records in m_isPlayLastRankInGrade that the
                // grade animation has been played.
                case LAST_RANK_STATE.GRADE:
                    if( e_lastResultAnimObj.animCtrl.m_IsFinish )
                    {
                        m_lastRankState = LAST_RANK_STATE.GRADE_COMMNET;
                        m_isPlayLastRankInGrade = true;
                    }
                    break;
                case LAST_RANK_STATE.GRADE_COMMNET:
						// GRADE_COMMNET, WAIT, COMMENT, GET and CAMPAIGN_GET only route the back
						// button to ClickLastResultButton; this method never changes
						// m_lastRankState in these states.
						bbm.BackButtonProc(e_lastResultAnimObj.obj, this.ClickLastResultButton);
                    break;
                case LAST_RANK_STATE.WAIT:
						bbm.BackButtonProc(e_lastResultAnimObj.obj, this.ClickLastResultButton);
                    break;
                case LAST_RANK_STATE.COMMENT:
						bbm.BackButtonProc(e_lastResultAnimObj.obj, this.ClickLastResultButton);
                    break;
                case LAST_RANK_STATE.GET:
						bbm.BackButtonProc(e_lastResultAnimObj.obj, this.ClickLastResultButton);
                    break;
                case LAST_RANK_STATE.CAMPAIGN_GET:
						bbm.BackButtonProc(e_lastResultAnimObj.obj, this.ClickLastResultButton);
                    break;
				// FADE acts once the exit animation has finished. It either moves on to the next
				// result entry or, after the last entry, leaves for cup select or the special
				// paths for cup types 4 and 5.
				case LAST_RANK_STATE.FADE:
					if (e_lastResultAnimObj.animCtrl.m_IsFinish)
					{
						StopKamifubuki();
						// A further entry exists; for example, with Count 3, id 1 moves on to id
						// 2, while id 2 takes the else branch below.
						if (m_lastCupResult.Count > m_lastCupListId + 1)
						{
							m_lastCupListId++;
							// An entry whose match was not played clears the pending finished
							// result and campaign item. It may also set the lost-entry flag in
							// save data, then returns straight to cup select without showing any
							// later entries.
							if (!(m_lastCupResult[m_lastCupListId].IsPlayMatch()))
							{
								// 出場取り消し.
								GameStateManager.mCurrentCupData.possibilityCupInfo.finished_cup_result			= null;
								GameStateManager.mCurrentCupData.possibilityCupInfo.campaign_item					= null;

								if ( m_posCupInfo.IsLoseCup(m_lastCupResult[m_lastCupListId].cup_type, m_lastCupResult[m_lastCupListId].target_schedule_value) )
								{
									SaveDataManager.Data.m_IsLostEntryCup = true;
									SaveDataManager.Save();
								}

								Sound.Play(Sound.BGM.ID_006, true);
								SetStateAndObj(STATE.CUP_SELECT);
								FirstInfomationCupSelect();
								MenuCommon.Instance.SetOnButtonClickReturnCallback(MenuCommon.Instance.DefaultOnButtonClickReturn);
								bbm.DeleteList(e_lastResultAnimObj.obj);
							}
							else
							{
								// Rankings 1 to 3, or a win without playing, go through the
								// championship sub-scene first. Other rankings hide panel 14 and
								// use RESTART to show the next entry directly.
								if (((m_lastCupResult[m_lastCupListId].phase_ranking >= 1) && (m_lastCupResult[m_lastCupListId].phase_ranking <= 3)) || m_lastCupResult[m_lastCupListId].is_win_without_playing)
								{
									SetStateAndObj(STATE.CHAMPIONSHIP);
								}
								else
								{
									e_cupObjAll[14].baseObj.SetActive(false);
									m_lastRankState = LAST_RANK_STATE.RESTART;
								}
							}
						}
						else
						{
							// 出場取り消し.
							GameStateManager.mCurrentCupData.possibilityCupInfo.finished_cup_result			= null;
							GameStateManager.mCurrentCupData.possibilityCupInfo.campaign_item					= null;
							
							Sound.Play(Sound.BGM.ID_006, true);
							// チャレンジ杯
							if( m_lastCupResult[m_lastCupListId].cup_type == 4 )
							{
								SetStateAndObj(STATE.WAIT_RESPONSE);
								
								MessageSaveUser message = new MessageSaveUser( CallbackMessageTutorial, GameStateManager.mUserData.mValue.tutorial_status, GameStateManager.mUserData.mValue.game_status );
								message.Send();
								
								break;
							}

							// 初心者杯
							if( m_lastCupResult[m_lastCupListId].cup_type == 5 )
							{
								// Both nullable fields are read with .Value, so for cup type 5
								// they must hold values, or an InvalidOperationException is
								// thrown.
								BeginnerCupPhaseData data = BeginnerCupPhaseDataManager.GetData( m_lastCupResult[m_lastCupListId].target_schedule_value.Value, m_lastCupResult[m_lastCupListId].target_phase_id.Value );
								// Only the final beginner phase checks the pass border. A ranking
								// at or below upper_user_count passes; for example, a border of 10
								// and a ranking of 7 pass.
								if( (data != null) && (data.phase_number == FINAL_PHASE_BEGINNER) )
								{
									// 2次予選の突破チェック
									if( m_lastCupResult[m_lastCupListId].phase_ranking <= data.upper_user_count )
									{
										// ローカルセーブへの登録
										SaveDataManager.Data.m_TutorialEventData.SetFirstFlag( "beginner_cup_phase2_guide_end" );								// 初心者杯で２次予選を勝ち抜いたときのチュートリアル
										SaveDataManager.Data.m_TutorialEventData.SetEventFlag( "TUTORIAL_STATUS_BEGINNERS_CUP_PHASE_2_END" );
										// When the tutorial is not saved by the server, the local
										// tutorial data is sent here explicitly.
										if( TutorialData.Define.SERVER_SAVE == false ) {
											SaveDataManager.Data.m_TutorialEventData.SendUserSaveData( null );
										}

										// On a pass the next call opens BEGINNER_CLEAR_TUTORIAL.
										// The back button entry stays registered until that
										// tutorial's END case deletes it.
										m_lastRankState = LAST_RANK_STATE.BEGINNER_END_INFO;
										SetScreenTitle( STATE.CUP_SELECT );
										e_lastResultAnimObj.obj.SetActive( false );
										break;
									}

									// A fail in the final beginner phase sets
									// m_isBeginnerCupPhase2Lose and then falls through to the
									// normal return to cup select.
									m_isBeginnerCupPhase2Lose = true;
								}
							}

							// ＴＯＰメニュー
							SetStateAndObj(STATE.CUP_SELECT);
							FirstInfomationCupSelect();
							MenuCommon.Instance.SetOnButtonClickReturnCallback(MenuCommon.Instance.DefaultOnButtonClickReturn);
							bbm.DeleteList(e_lastResultAnimObj.obj);
						}
					}
					break;
				case LAST_RANK_STATE.RESTART:
					// フェードをスキップしたときに来る
					SetLastRank();
					SetStateAndObj(STATE.LAST_RANK_RESULT);
					break;
				case LAST_RANK_STATE.BEGINNER_END_INFO:
					SetStateAndObj(STATE.BEGINNER_CLEAR_TUTORIAL);
					break;
			}
		}
    }

    /// <summary>
    /// Runs the tutorial shown after the beginner cup is cleared. It reveals each message of
    /// CLEAR_TUTORIAL_DEMO_MSG a few characters per frame and swaps the pictures as messages
    /// advance. It then sets the tutorial flags, may show a practice advice dialog, and returns to
    /// cup select.
    /// </summary>
    private void UpdaterBeginnerClearTutorial()
    {
		switch (m_clearTutorialState)
		{
		case CLEAR_TUTORIAL_STATE.START:
			e_cupObjAll[14].baseObj.SetActive(false);

			SetScreenTitle( STATE.CUP_SELECT );

			m_tutorial_msg_cnt = 0;
			m_clearTutorialState = CLEAR_TUTORIAL_STATE.DEMO_MSG;
			// Number of characters revealed on each frame of DEMO_MSG_ONE_CHARA.
			m_msgCharaNum = SecretaryManager.MessageLetterCount;

			e_tutorialCupSecretaryText.text = string.Empty;
			e_tutorialCupCanvas.SetActive( true );
			e_tutorialCupCanvasCamera.SetActive( true );

			e_tutorialCupPictures[ 0 ].gameObject.SetActive( false );

			break;
		case CLEAR_TUTORIAL_STATE.DEMO_MSG:
			// DEMO_MSG loads message m_tutorial_msg_cnt, starts it at zero visible characters, and
			// hands over to the reveal state.
			m_tutorialCupMessage = GameStateManager.GetAssistantMessage(CLEAR_TUTORIAL_DEMO_MSG[m_tutorial_msg_cnt]);

			//最初は何も書かないからインデックスを０にしておく
			m_tutorialCupMessageCount = 0;
			e_tutorialCupSecretaryText.text = SecretaryManager.MessageTagCheck(m_tutorialCupMessage, m_tutorialCupMessageCount);

			m_clearTutorialState = CLEAR_TUTORIAL_STATE.DEMO_MSG_ONE_CHARA;			

			// The down arrow appears only when a later message exists; with 5 messages it shows
			// for indices 0 to 3.
			bool isNext = ( m_tutorial_msg_cnt < (CLEAR_TUTORIAL_DEMO_MSG.Length - 1) );
			e_tutorialCupSecWindowButtonDown.SetActive( isNext );

			break;
		case CLEAR_TUTORIAL_STATE.DEMO_MSG_ONE_CHARA:
			// Each frame adds m_msgCharaNum characters. With length 10 and a step of 3 the count
			// goes 3, 6, 9, then 12 is clamped to 11 and the full text is shown.
			if (m_tutorialCupMessageCount < m_tutorialCupMessage.Length)
			{
				m_tutorialCupMessageCount += m_msgCharaNum;

				//インデックスを越えてしまった場合は、表示してください文字数に達します
				if (m_tutorialCupMessageCount >= m_tutorialCupMessage.Length)
				{
					// Length + 1 marks the message as complete. The touch check below uses this to
					// tell a finished message from one still being revealed.
					m_tutorialCupMessageCount = m_tutorialCupMessage.Length + 1;
					e_tutorialCupSecretaryText.text = m_tutorialCupMessage;
				}
				else
				{
					e_tutorialCupSecretaryText.text = SecretaryManager.MessageTagCheck(m_tutorialCupMessage, m_tutorialCupMessageCount);
				}
			}

			if (DialogManager.IsTouchBegan())
			{
				// A touch during the reveal shows the whole message. A touch after the reveal
				// moves on to the next message.
				if (m_tutorialCupMessageCount <= m_tutorialCupMessage.Length)
				{
					m_tutorialCupMessageCount = m_tutorialCupMessage.Length + 1;
					e_tutorialCupSecretaryText.text = m_tutorialCupMessage;
				}
				else
				{
					m_tutorial_msg_cnt ++;

					// The picture changes follow the index of the message just reached: picture 0
					// at 1, its frame at 2, picture 1 at 3 and picture 2 at 4.
					if( m_tutorial_msg_cnt == 1 ) {
						e_tutorialCupPictures[ 0 ].gameObject.SetActive( true );
					} else if( m_tutorial_msg_cnt == 2 ) {
						e_tutorialCupPictures00Frame.gameObject.SetActive( true );
					} else if( m_tutorial_msg_cnt == 3 ) {
						e_tutorialCupPictures[ 0 ].gameObject.SetActive( false );
						e_tutorialCupPictures[ 1 ].gameObject.SetActive( true );
						e_tutorialCupPictures00Frame.gameObject.SetActive( false );
					} else if( m_tutorial_msg_cnt == 4 ) {
						e_tutorialCupPictures[ 1 ].gameObject.SetActive( false );
						e_tutorialCupPictures[ 2 ].gameObject.SetActive( true );
					}

					//まだメッセージがある場合は次に行く
					if (m_tutorial_msg_cnt < CLEAR_TUTORIAL_DEMO_MSG.Length)
					{
						m_clearTutorialState = CLEAR_TUTORIAL_STATE.DEMO_MSG;
					}
					else
					{
						m_clearTutorialState = CLEAR_TUTORIAL_STATE.TRAINING_CHECK;

						e_tutorialCupCanvas.SetActive( false );
						e_tutorialCupCanvasCamera.SetActive( false );
					}
				}
			}
			break;
		case CLEAR_TUTORIAL_STATE.TRAINING_CHECK:

			// TUTORIAL_STATUS_CUP_DESCRIPTION と同時に TUTORIAL_STATUS_COMPLETE にもセットする.
			SaveDataManager.Data.m_TutorialEventData.SetEventFlag( "TUTORIAL_STATUS_CUP_DESCRIPTION" );
			SaveDataManager.Data.m_TutorialEventData.SetEventFlag( "TUTORIAL_STATUS_COMPLETE" );

			// If the practice guide has already ended, the tutorial goes straight to END;
			// otherwise it shows the practice advice. The save data is sent in both cases.
			bool practiceFlag = SaveDataManager.Data.m_TutorialEventData.GetFirstFlag( "one_practice_guide_end" );
			if( practiceFlag != false )
			{
				m_clearTutorialState = CLEAR_TUTORIAL_STATE.END;
			}
			else
			{
				m_tutorial_msg_cnt = 0;
				m_clearTutorialState = CLEAR_TUTORIAL_STATE.TRAINING_MSG;
			}

			SaveDataManager.Data.m_TutorialEventData.SendUserSaveData( null );

			break;
		case CLEAR_TUTORIAL_STATE.TRAINING_MSG:
			{
				// The two assistant messages are joined with SecretaryManager.CODE_NEW_PAGE
				// between them into one dialog body.
				StringBuilder aveMessage = new StringBuilder();
				aveMessage.Append( GameStateManager.GetAssistantMessage( "MSG_TUTORIAL_S_SECRETARY30020" ) );
				aveMessage.Append( SecretaryManager.CODE_NEW_PAGE );
				aveMessage.Append( GameStateManager.GetAssistantMessage( "MSG_TUTORIAL_S_SECRETARY30030" ) );

				DialogManager.mInstance.CallSecretaryDialogClear( TextDataManager.Change( "MSG_TOP_S_ADVICE" ), aveMessage.ToString(),
					( Dialog dialog, int result ) =>
					{
						// The callback moves to END only when a TutorialManager instance exists;
						// otherwise the state stays in MSG_WAIT.
						TutorialManager tmgr = TutorialManager.GetInstance();
						if( tmgr != null ) {
							m_clearTutorialState = CLEAR_TUTORIAL_STATE.END;
						}
					},
					false );
			}
			// The state is set right after the dialog call, so the dialog is not opened again on
			// the next frame. MSG_WAIT then idles until the callback fires.
			m_clearTutorialState = CLEAR_TUTORIAL_STATE.MSG_WAIT;
			break;
		case CLEAR_TUTORIAL_STATE.MSG_WAIT:
			break;
		case CLEAR_TUTORIAL_STATE.END:
			// END restores the footer buttons, lock info, return callback and back button list,
			// then reopens cup select.
			SetStateAndObj( STATE.CUP_SELECT );
			MenuCommon mc = MenuCommon.Instance;
			mc.setFooterBtnDisable( false );
			mc.UpdateLockInfo();
			mc.SetOnButtonClickReturnCallback(mc.DefaultOnButtonClickReturn);
			BackButtonManager bbm = BackButtonManager.Instance;
			bbm.DeleteList(e_lastResultAnimObj.obj);
			FirstInfomationCupSelect();
			break;
		}
	}
	
    /// <summary>
    /// Drives the championship sub-scene. It waits for the scene to load, activates it, then gets
    /// its ChampionshipController and calls Init once. It then waits for ChampionshipEndCallback,
    /// tears the scene down and returns to LAST_RANK_RESULT. It does nothing while
    /// SceneChanger.Instance is null.
    /// </summary>
    private void UpdateChampionship()
    {
		SceneChanger sceneChanger = SceneChanger.Instance;
		if (sceneChanger != null)
		{
			switch (m_championshipState)
			{
				case CHAMPIONSHIP_STATE.START:
					if (sceneChanger.IsLoaded(SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER))
					{
						if (!(sceneChanger.IsActive(SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER)))
						{
							sceneChanger.SceneSetActive(SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER, true);
						}
						
						// Once the controller is held, START only waits for IsInitEnd before
						// moving to WAIT. The frame that first finds the controller calls Init and
						// breaks at the end, so it stays in START.
						if (m_championship_ctrl != null)
						{
							if (!m_championship_ctrl.IsInitEnd())
							{
								break;
							}
						}
						else
						{
							GameObject scene = sceneChanger.GetScene(SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER);
							if (scene != null)
							{
								m_championship_ctrl = scene.GetComponent<ChampionshipController>();
								if (m_championship_ctrl != null)
								{
									int stadiumId = 0;
									string comment = string.Empty;
									int place = 1;

									// A tutorial championship clears its flag so that it applies
									// only once. It uses opponent 2 once the tutorial send id has
									// reached TUTORIAL_STATUS_BEGINNER_CUP, and opponent 1 before
									// that, and always uses place 1.
									if( GameStateManager.mCurrentCupData.mIsTutorialChampionship )
									{
										GameStateManager.mCurrentCupData.mIsTutorialChampionship = false;
										int tuturialSendId = SaveDataManager.Data.m_TutorialEventData.GetSendEventId();
										int opponentId = 1;
										if( tuturialSendId >= TUTORIAL_STATUS_BEGINNER_CUP ) {
											opponentId = 2;
										}
										TutorialCupOpponentData tutorialData = TutorialCupOpponentDataManager.Get( opponentId );
										if( tutorialData != null ) {
											stadiumId = tutorialData.stadium_type;
											// A stadium id of 0 is replaced with a random stadium
											// id.
											if( stadiumId == 0 ) {
												stadiumId = StadiumManager.GetRandomStadiumId( true );
											}
											comment = m_lastCupResult[ m_lastCupListId ].GetCupPhaseName();
										}
										place = 1;
									}
									else
									{
										stadiumId = GetStadiumId(m_lastCupResult[m_lastCupListId].cup_type, m_lastCupResult[m_lastCupListId].target_schedule_value, m_lastCupResult[m_lastCupListId].target_phase_id);
										if (stadiumId == 0)
										{
											stadiumId = StadiumManager.GetRandomStadiumId(true);
										}
										comment = m_lastCupResult[m_lastCupListId].GetCupPhaseName();
										
										// A win without playing is shown as place 1, whatever
										// phase_ranking holds.
										if (true == m_lastCupResult[m_lastCupListId].is_win_without_playing)
										{
											place = 1;
										}
										else
										{
											place = m_lastCupResult[m_lastCupListId].phase_ranking;
										}
									}
									
									// 試合場がいずれかどうか
									ChampionshipController.PART cham_part = ChampionshipController.PART.A;
									// Place 1 uses PART.A and any other place uses PART.B; for
									// example, ranking 3 gives PART.B.
									if (place != 1)
									{
										cham_part = ChampionshipController.PART.B;
									}
									
									m_championship_ctrl.Init(ChampionshipEndCallback, place, cham_part, stadiumId, comment, null, null);
								}
								break;
							}
						}
					}
					else
					{
						break;
					}
					m_championshipState = CHAMPIONSHIP_STATE.WAIT;
					break;
				case CHAMPIONSHIP_STATE.WAIT:
					break;
				case CHAMPIONSHIP_STATE.END1:
					// END1 is set by ChampionshipEndCallback. The controller reference is cleared
					// along with the deleted scene, so the next championship fetches a fresh one
					// in START.
					m_championshipState = CHAMPIONSHIP_STATE.END2;
					
					sceneChanger.SceneSetActive(SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER, false);
					sceneChanger.DeleteScene(SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER);
					m_championship_ctrl = null;
					MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER);
					
					SetLastRank();
					break;
				
				case CHAMPIONSHIP_STATE.END2:
					// END2 runs on the next call. MAX has no case, so the method does nothing
					// until another caller resets m_championshipState.
					m_championshipState = CHAMPIONSHIP_STATE.MAX;
					SetStateAndObj(STATE.LAST_RANK_RESULT);

					Fader.Instance.FadeStart( Fader.Type.FADE_IN, 0.25f, false );
					break;
			}
		}
	}
	
	// マッチ終了コールバック
    private void ChampionshipEndCallback()
    {
		// Passed to ChampionshipController.Init as its end callback; it only flags END1, and the
		// teardown happens in UpdateChampionship.
		m_championshipState = CHAMPIONSHIP_STATE.END1;
    }

    /// <summary>
    /// Picks the tutorial, beginner or regular panel setup. That setup fills phase_num, the 1-based
    /// current phase, and may change m_phasePanelNum from its default of 2. The scroll content is
    /// then sized and shifted so the current phase panel is in view.
    /// </summary>
    private void SetPhasePanel()
    {
		m_phasePanelNum = 2;
		int phase_num = 1;
		
		if (m_cupProgressState == CUP_STATE.TUTORIAL)
		{
			SetPhasePanelTutorialCup(out phase_num);
		}
		else if (m_cupProgressState == CUP_STATE.BEGINNER)
		{
			SetPhasePanelBeginnersCup(out phase_num);
		}
		else
		{
			SetPhasePanelCup(out phase_num);
		}
		
		e_cupObjAll[9].mainPanelId = phase_num - 1;
		
		GameObject rect_obj = e_cupObjAll[9].scrollObjChild;
		RectTransform rect = rect_obj.GetComponent<RectTransform>();
		int panel_width = 0;
		// The content width covers the steps between panels; 4 panels give 3 * PANEL_WIDTH, and
		// fewer than 2 give 0.
		if (m_phasePanelNum >= 2)
		{
			panel_width = PANEL_WIDTH * (m_phasePanelNum - 1);
		}
		rect.sizeDelta = new Vector2(panel_width, rect.sizeDelta.y);
		
		// 平行移動を設定
		int pos_next = e_cupObjAll[9].mainPanelId * PANEL_WIDTH;
		rect.anchoredPosition3D = new Vector3(-pos_next, 0, 0);
		// アニメーション開始
		StartAnimPhasePanel(e_cupObjAll[9].mainPanelId, -1, true, true);
    }

    /// <summary>
    /// Fills the phase panels for a regular or regulation cup, chosen by m_cupSelectPanelTypeList
    /// for the selected panel. Panel count, textures and text come from the schedule and phase
    /// data. Panels from m_phasePanelNum up to PHASE_MAX are hidden.
    /// </summary>
    private void SetPhasePanelCup(out int phase_num)
    {
		int scheduleId = m_cupSelectPanelIdList[m_cupSelectPanelId];
		CupScheduleData schedule_data = null;
		RegulationCupScheduleData regulation_schedule_data = null;
		phase_num = 1;
		
		string image_phase_base_name = string.Empty;
		AssetBundle assetBundle = null;
		bool is_tournament_display = false;
		if (m_cupSelectPanelTypeList[m_cupSelectPanelId] == CupType.CUP)
		{
			schedule_data = CupScheduleDataManager.Get(scheduleId);
			phase_num = CupPhaseDataManager.GetPhaseNumber(m_selectCurrentCup.target_phase_id.Value);
			// In-country cups use FINAL_PHASE_IN_COUNTRY panels. Every other world cup type uses
			// FINAL_PHASE_CONTINENT and adds a grade line to the current phase panel.
			if (schedule_data.world_cup_type == (int)CupScheduleData.WorldCupType.IN_COUNTRY)
			{
				m_phasePanelNum = FINAL_PHASE_IN_COUNTRY;
			}
			else
			{
				m_phasePanelNum = FINAL_PHASE_CONTINENT;
				is_tournament_display = true;
			}
			// For a world_cup_type outside these three cases, assetBundle stays null and the panel
			// textures are left unchanged.
			switch ((CupScheduleData.WorldCupType)schedule_data.world_cup_type)
			{
				case CupScheduleData.WorldCupType.IN_COUNTRY:
					assetBundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(CUP_ASSET_PHASE_NATIONAL_PANEL_NAME);
					image_phase_base_name = CUP_IMAGE_PHASE_NATIONAL_BASE_NAME;
					break;
				case CupScheduleData.WorldCupType.CONTINENT:
					assetBundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(CUP_ASSET_PHASE_CONTINENT_PANEL_NAME);
					image_phase_base_name = CUP_IMAGE_PHASE_CONTINENT_BASE_NAME;
					break;
				case CupScheduleData.WorldCupType.GLOBAL:
					assetBundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(CUP_ASSET_PHASE_WORLD_PANEL_NAME);
					image_phase_base_name = CUP_IMAGE_PHASE_WORLD_BASE_NAME;
					break;
			}
		}
		else
		{
			regulation_schedule_data = RegulationCupScheduleDataManager.Get(scheduleId);
			phase_num = RegulationCupPhaseDataManager.GetPhaseNumber(m_selectCurrentCup.target_phase_id.Value);
			m_phasePanelNum = FINAL_PHASE_REGULATION;
			assetBundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(CUP_ASSET_PHASE_REGULATION_PANEL_NAME);
			image_phase_base_name = CUP_IMAGE_PHASE_REGULATION_BASE_NAME;
		}
		
		for (int i = 0; i < PHASE_MAX; ++i)
		{
			// Panels are found by the names CupPhasePanel1 up to CupPhasePanel{PHASE_MAX} under
			// the scroll content, and each of them must exist.
			GameObject objCupPhasePanel = e_cupObjAll[9].scrollObjChild.transform.Find("CupPhasePanel" + (i + 1)).gameObject;
			CupTopPanel panel           = objCupPhasePanel.GetComponent<CupTopPanel>();
			
			panel.SetPattern(CupTopPanel.PATTERN.PHASE_NOW);
			panel.SetVisibleSchedule(false);
			
			if (i < m_phasePanelNum)
			{
				// パネルのサムネイルを変更
				objCupPhasePanel.SetActive(true);
				
				string phase_name = string.Empty;
				int max_games = 0;
				int upper_user_count = 0;
				int time_zone = 0;
				string entry_start = string.Empty;
				string entry_end = string.Empty;
				
				string phasePeriodStart = string.Empty;
				string phasePeriodEnd = string.Empty;
				CupPhaseData data = null;
				RegulationCupPhaseData regulation_data = null;
				
				
				// The texture name is the base name plus the 1-based phase index.
				string image_phase_name = image_phase_base_name + (i + 1);
				if (assetBundle != null)
				{
					objCupPhasePanel.GetComponent<RawImage>().texture = assetBundle.LoadAsset(image_phase_name, typeof(Texture2D)) as Texture2D;
				}
				if (m_cupSelectPanelTypeList[m_cupSelectPanelId] == CupType.CUP)
				{
					data = CupPhaseDataManager.GetData(scheduleId, i + 1);
					phase_name = data.GetPhaseName();
					max_games = data.max_games;
					upper_user_count = data.upper_user_count;
					time_zone = schedule_data.time_zone_type;
					entry_start = schedule_data.entry_start_at;
					entry_end = schedule_data.entry_end_at;
					phasePeriodStart = data.start_at;
					phasePeriodEnd = data.end_at;
				}
				else
				{
					regulation_data = RegulationCupPhaseDataManager.GetData(scheduleId, i + 1);
					phase_name = regulation_data.GetPhaseName();
					max_games = regulation_data.max_games;
					upper_user_count = regulation_data.upper_user_count;
					time_zone = regulation_schedule_data.time_zone_type;
					entry_start = regulation_schedule_data.entry_start_at;
					entry_end = regulation_schedule_data.entry_end_at;
					phasePeriodStart = regulation_data.start_at;
					phasePeriodEnd = regulation_data.end_at;
				}
				
				// 残り時間表示
				GameObject objTime = panel.e_TimeBase;
				// Remaining time is shown only while the current time falls inside this phase's
				// period.
				if (GameStateManager.IsWithinTheTime(time_zone, phasePeriodStart, phasePeriodEnd))
				{
					GameObject objTimeText = panel.e_TimeBase.transform.Find("Text_Date").gameObject;
					SetRemainTime(objTimeText, time_zone, phasePeriodEnd);
					objTime.SetActive(true);
				}
				else
				{
					objTime.SetActive(false);
				}
				
				NOTICE_STATE notice = NOTICE_STATE.RECEIVE;
				
				int rank = m_nowCupResult.GetRanking(i + 1);
				
				if ((i + 1) == phase_num)
				{
					// 現在のフェーズ
					if (GameStateManager.IsWithinTheTime(time_zone, entry_start, entry_end))
					{
						// エントリー開始からエントリー締め切りまで
						if (m_registPanelId == -1)
						{
							// 申し込まれていなければ受付中
							notice = NOTICE_STATE.RECEIVE;
						}
						else
						{
							notice = NOTICE_STATE.REGIST;
						}
					}
					else if (GameStateManager.IsWithinTheTime(time_zone, entry_end, phasePeriodStart))
					{
						// 締め切りから
						notice = NOTICE_STATE.REGIST_AFTER;
					}
					else if (GameStateManager.IsWithinTheTime(time_zone, phasePeriodStart, phasePeriodEnd))
					{
						notice = NOTICE_STATE.PHASE_OPEN;
					}
					else
					{
						notice = NOTICE_STATE.PHASE_END;
					}
					// バッジを設定
					panel.e_Badge_Notice.SetActive(true);
					if (notice == NOTICE_STATE.PHASE_END)
					{
						// フェーズ終了後は画像を暗く
						panel.e_PicBlack.SetActive(true);
					}
					else
					{
						panel.e_PicBlack.SetActive(false);
					}
					setPhasePanelRanking(objCupPhasePanel, true, rank, false);
				}
				else if ((i + 1) < phase_num)
				{
					// 終了したフェーズは順位を表示
					panel.e_PicBlack.SetActive(true);
					notice = NOTICE_STATE.PHASE_END;
					panel.e_Badge_Notice.SetActive(true);
					setPhasePanelRanking(objCupPhasePanel, true, rank, true);
				}
				else
				{
					// 終了していない
					panel.e_PicBlack.SetActive(true);
					notice = NOTICE_STATE.PHASE_BEFORE;
					panel.e_Badge_Notice.SetActive(true);
					panel.SetVisibleSchedule(true);
					
					string sStartTmp = phasePeriodStart;
					string sEndTmp = phasePeriodEnd;
					// DateTime.Parse throws a FormatException if a period string cannot be parsed;
					// each parsed time is then converted with getTimeUserTimeZone.
					DateTime as_start = System.DateTime.Parse(sStartTmp);
					as_start = getTimeUserTimeZone(time_zone, as_start);
					DateTime as_end = System.DateTime.Parse(sEndTmp);
					as_end = getTimeUserTimeZone(time_zone, as_end);
					panel.SetSchedule(as_start, as_end);
					
					setPhasePanelRanking(objCupPhasePanel, false, rank, false);
				}
				GameObject badge_text = panel.e_Badge_Notice.transform.Find("Text").gameObject;
				SetBadgeStr(badge_text, notice);
				panel.e_Text_Title.GetComponent<Text>().text = phase_name;
				
				string dispStr = string.Empty;
				
				string tournamentStr = string.Empty;
				// The grade line appears only on the current phase of a tournament-display cup,
				// with GRADE_WORD indexed by target_rank_group.
				if (is_tournament_display && ((i + 1) == phase_num))
				{
					tournamentStr = StringUtility.Format(TextDataManager.Change("MSG_CUPTOP_T_GRADE"), new object[] { GRADE_WORD[m_nowCupResult.target_rank_group] });
				}
				
				if (is_tournament_display == false)
				{
					// Without tournament display, the current phase shows the game count and the
					// pass border from upper_user_count, except the last phase, which has no
					// border. Earlier phases pick their text from the result: no games gives T_27,
					// a rank within the border gives T_16, and any other rank gives T_26.
					if ((i + 1) == phase_num)
					{
						if ((i + 1) == PHASE_MAX)
						{
							dispStr += StringUtility.Format(TextDataManager.Change("MSG_PHASEMENU_T_16_NOBORDER"), new object[] { m_nowCupResult.GetDispGameCount((i + 1), max_games), max_games });
						}
						else
						{
							dispStr += StringUtility.Format(TextDataManager.Change("MSG_PHASEMENU_T_17"), new object[] { m_nowCupResult.GetDispGameCount((i + 1), max_games), max_games, GetRankStr(upper_user_count) });
						}
					}
					else if ((i + 1) < phase_num)
					{
						string text = string.Empty;
						if (m_nowCupResult.GetGames(i + 1) == 0)
						{
							text = "MSG_PHASEMENU_T_27";
						}
						else if (rank <= upper_user_count)
						{
							text = "MSG_PHASEMENU_T_16";
						}
						else
						{
							text = "MSG_PHASEMENU_T_26";
						}
						dispStr += StringUtility.Format(TextDataManager.Change(text), new object[] { m_nowCupResult.GetDispGameCount((i + 1), max_games), max_games });
					}
					else
					{
						dispStr += StringUtility.Format(TextDataManager.Change("MSG_PHASEMENU_T_16_NOBORDER"), new object[] { m_nowCupResult.GetDispGameCount((i + 1), max_games), max_games });
					}
				}
				else
				{
					// Tournament-display cups never show a pass border. Only an earlier phase with
					// no games gets different text.
					if ((i + 1) == phase_num)
					{
						dispStr += StringUtility.Format(TextDataManager.Change("MSG_PHASEMENU_T_16_NOBORDER"), new object[] { m_nowCupResult.GetDispGameCount((i + 1), max_games), max_games });
					}
					else if ((i + 1) < phase_num)
					{
						string text = string.Empty;
						if (m_nowCupResult.GetGames(i + 1) == 0)
						{
							text = "MSG_PHASEMENU_T_27";
						}
						else
						{
							text = "MSG_PHASEMENU_T_16_NOBORDER";
						}
						dispStr += StringUtility.Format(TextDataManager.Change(text), new object[] { m_nowCupResult.GetDispGameCount((i + 1), max_games), max_games });
					}
					else
					{
						dispStr += StringUtility.Format(TextDataManager.Change("MSG_PHASEMENU_T_16_NOBORDER"), new object[] { m_nowCupResult.GetDispGameCount((i + 1), max_games), max_games });
					}
				}
				
				// When a grade line exists it is merged above the game text with the newline merge
				// format.
				if (string.IsNullOrEmpty(tournamentStr) == false)
				{
					dispStr = StringUtility.Format(TextDataManager.Change("MSG_COMMON_TEXTMERGE_NEWLINE"), new object[] { tournamentStr, dispStr });
				}
				
				panel.e_Text_Main_Info.GetComponent<Text>().text = dispStr;
				panel.e_Text_Main_Info.SetActive(true);
				panel.e_Text_Info_Center.SetActive(false);
			}
			else
			{
				// 表示しない時は非表示設定にする
				objCupPhasePanel.SetActive(false);
			}
		}
    }


    /// <summary>
    /// Shows the ranking icon and text on one phase panel. During tutorial steps CUP_1_1 or CUP_2_1
    /// only the text for GetRankStr(0) is shown. Otherwise, when is_visible is false both parts are
    /// hidden. Ranks 1 to 3 show only the icon, and rank 0 shows the rank string in an open phase
    /// or T_07 once the phase has ended. Ranks up to RANK_OUT_BOARDER show the rank string, and any
    /// higher rank shows T_07.
    /// </summary>
    private void setPhasePanelRanking( GameObject parent_obj, bool is_visible, int rank, bool is_end )
    {
		CupTopPanel cupTopPanel = parent_obj.GetComponent<CupTopPanel>();
		GameObject objRanking = cupTopPanel.e_Ranking;
		GameObject result = cupTopPanel.e_Ranking.transform.Find("TextResult").gameObject;
		if (objRanking != null && result != null)
		{
			int tutorialSendId = SaveDataManager.Data.m_TutorialEventData.GetSendEventId();
			if( tutorialSendId == TUTORIAL_STATUS_CUP_1_1 || tutorialSendId == TUTORIAL_STATUS_CUP_2_1 )
			{
				result.SetActive(true);
				result.GetComponent<Text>().text = GetRankStr(0);
			}
			else
			{
				if( is_visible )
				{
					GameCommonManager.SetRankingIconImage( objRanking, rank );
					objRanking.SetActive(true);
					if(1 <= rank && rank <= 3)
					{
						//金銀銅は順位アイコンのみ表示する
						result.SetActive(false);
					}
					else if( rank == 0 )
					{
						if( is_end == false )
						{
							result.SetActive( true );
							result.GetComponent<Text>().text = GetRankStr(rank);
						}
						else
						{
							result.SetActive( true );
							result.GetComponent<Text>().text = TextDataManager.Change("MSG_PHASERESULT_T_07"); // 順位アイコンの下にテキストを表示する
						}
					}
					else if (rank <= RANK_OUT_BOARDER)
					{
						result.SetActive(true);
						result.GetComponent<Text>().text = GetRankStr(rank);
					}
					else
					{
						result.SetActive( true );
						result.GetComponent<Text>().text = TextDataManager.Change("MSG_PHASERESULT_T_07"); // 順位アイコンの下にテキストを表示する
					}
				}
				else
				{
					objRanking.SetActive(false);
					result.SetActive(false);
				}
			}	
		}
    }
}
