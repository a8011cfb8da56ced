/*
 * Builds the cup screen when it opens and then runs the per-frame handlers for its states. CupInit
 * clears saved scroll state and reads the tutorial step to choose normal, tutorial or beginner
 * mode. It builds the cup panels from the server's possibility info and sizes the scroll area to
 * fit them. It then picks the first screen: championship, last rank result, a campaign-only award,
 * beginner clear, or the cup list. In tutorial mode, SetTutorialCupResult and
 * SetTutorialCupPhaseWin build mock results in place of server data. The horizontal-scroll Update
 * methods turn the scroll offset into the nearest panel index, while the others poll child windows
 * and fade to the next state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class CupScene
{

	/// <summary>
	/// Order matters here: the server info is copied first, then SetTutorialCupPhaseWin may replace
	/// m_lastCupResult, and the panel lists are filled before the scroll width is derived from
	/// their count.
	/// </summary>
	void CupInit()
	{
		// Resets only the first 18 entries, so e_cupObjAll must hold at least 18 elements or this
		// loop throws.
		for (int i = 0; i < 18; i++)
		{
			e_cupObjAll[i].mainPanelId = 0;
			e_cupObjAll[i].scrollPosX = 0f;
		}
		m_registPanelId = -1;
		m_chgRegistCupInfo = null;
		m_isRankCup = false;
		m_nextState = STATE.INVALID;
		m_lastCupListId = 0;
		m_isNormalCupEntryPeriod = false;
		m_isOpenWebview = false;
		// -1 marks the campaign counters as unused; only the campaign-only path below sets them to
		// 0.
		m_lastCampaignListCount = -1;
		m_lastCampaignAwardCount = -1;
		m_isLastCampaignOnly = false;

		// チュートリアル通過状況をチェック
		m_cupProgressState = CUP_STATE.NORMAL;
		// Steps from TUTORIAL_STATUS_CUP_STATE up to but not including
		// TUTORIAL_STATUS_BEGINNER_CUP_STATE mean tutorial, exactly that value means beginner, and
		// every other step, earlier or later, stays NORMAL.
		int currentStep = SaveDataManager.Data.m_TutorialEventData.GetSendEventId();
		if (currentStep >= TUTORIAL_STATUS_CUP_STATE && currentStep < TUTORIAL_STATUS_BEGINNER_CUP_STATE)
		{
			m_cupProgressState = CUP_STATE.TUTORIAL;

			// カップ戦情報のモックを作る
			SetTutorialCupResult();
		}
		else if(currentStep == TUTORIAL_STATUS_BEGINNER_CUP_STATE)
		{
			m_cupProgressState = CUP_STATE.BEGINNER;
		}

		// サーバー結果からカップ定義のみ移し替え
		if (GameStateManager.mCurrentCupData.possibilityCupInfo != null)
		{
			// This copy runs only when possibilityCupInfo is present; otherwise both fields keep
			// whatever they held before.
			m_lastCupResult = GameStateManager.mCurrentCupData.possibilityCupInfo.finished_cup_result;
			m_posCupInfo = GameStateManager.mCurrentCupData.possibilityCupInfo;

			// Clears the selection so no cup chosen on an earlier visit stays selected.
			m_selectCurrentCup = null;
		}

		// エントリー期間かどうか
		bool isEntryTerm = !GameStateManager.mCurrentCupData.m_IsTutorialCupResult;

		// When the tutorial cup result flag is set, isEntryTerm is false and no panels are built,
		// and this call swaps m_lastCupResult for a single mocked first-place result that the
		// result check below then reads.
		SetTutorialCupPhaseWin();

		// カップ戦一覧データ作成
		m_cupSelectPanelIdList = new List<int>();
		// The id list and the type list are filled in step, one entry per panel, except for the
		// history panel, which adds only a type.
		m_cupSelectPanelTypeList = new List<CupType>();

		GameObject scrollObj = e_cupObjAll[(int)OBJ.OBJ_TOP].scrollObjChild;
		InitScroll();
		// Destroys panels left from a previous build before new ones are added under the same
		// scroll object.
		DestroyCupSelectPanel(scrollObj);
		// Panel numbers start at 1, so after building, panelNum - 1 is the panel count.
		int panelNum = 1;

		// Outside the entry term no panels are made, panelNum stays 1 and m_selectPanelNum becomes
		// 0.
		if (isEntryTerm)
		{
			switch (m_cupProgressState)
			{
			case CUP_STATE.NORMAL:

				// 期限が残っているカップ戦のみ表示
				if (m_posCupInfo.cup_schedule_ids != null && m_posCupInfo.cup_schedule_ids.Count > 0)
				{
					foreach (int cupId in m_posCupInfo.cup_schedule_ids)
					{
						CupScheduleData cupData = (CupScheduleData)CupScheduleDataManager.Get(cupId);
						// MakeCupSelectPanelCup reports whether it made a panel, and only then is
						// the cup recorded and the panel number advanced.
						if (MakeCupSelectPanelCup(scrollObj, cupData, panelNum, false))
						{
							m_cupSelectPanelIdList.Add(cupId);
							m_cupSelectPanelTypeList.Add(CupType.CUP);

							panelNum++;

							// 開催前のカップをチェック
							List<CupScheduleData> beforeCupList = CupScheduleDataManager.GetListBeforeCup(cupData);
							// Panels for cups not yet started are placed right after their parent
							// cup and are recorded under OLD_CUP_PANEL_ID rather than their own
							// schedule id.
							if (beforeCupList.Count > 0)
							{
								foreach (CupScheduleData beforeCupData in beforeCupList)
								{
									// The same maker is called with true here, unlike the parent
									// cup call, which passes false.
									if (MakeCupSelectPanelCup(scrollObj, beforeCupData, panelNum, true))
									{
										m_cupSelectPanelIdList.Add(OLD_CUP_PANEL_ID);
										m_cupSelectPanelTypeList.Add(CupType.CUP);
										panelNum++;
									}
								}
							}
						}
					}
				}

				// 長期開催のレギュレーション
				if (m_posCupInfo.regulation_cup_schedule_ids != null && m_posCupInfo.regulation_cup_schedule_ids.Count > 0)
				{
					foreach (int cupId in m_posCupInfo.regulation_cup_schedule_ids)
					{
						RegulationCupScheduleData cupData = (RegulationCupScheduleData)RegulationCupScheduleDataManager.Get(cupId);
						// Regulation panels follow all normal cups and their not-yet-started
						// entries.
						if (MakeCupSelectPanelRegulationCup(scrollObj, cupData, panelNum))
						{
							m_cupSelectPanelIdList.Add(cupId);
							m_cupSelectPanelTypeList.Add(CupType.REGULATION);

							panelNum++;
						}
					}
				}

				if (m_posCupInfo.challenge_cup_schedule_id.HasValue)
				{
					// The challenge panel needs both an id from the server and a successful build.
					if (MakeCupSelectPanelChallenge(scrollObj, panelNum))
					{
						int challengeId = m_posCupInfo.challenge_cup_schedule_id.Value;
						m_cupSelectPanelIdList.Add(challengeId);
						m_cupSelectPanelTypeList.Add(CupType.CHALLENGE);

						panelNum++;
					}
				}

				// 大会情報
				MakeCupSelectPanelOldRank(scrollObj, panelNum);
				// The history panel is added in every NORMAL build and gets no id entry, so from
				// here the id list is one shorter than the type list.
				m_cupSelectPanelTypeList.Add(CupType.HISTORY);
				panelNum++;

				break;

			case CUP_STATE.TUTORIAL:
				// The tutorial always shows exactly one panel with the fixed tutorial schedule id.
				MakeCupSelectPanelTutorial(scrollObj, panelNum);
				m_cupSelectPanelIdList.Add(TUTORIAL_CUP_SCHEDULE_ID);
				m_cupSelectPanelTypeList.Add(CupType.TUTORIAL);
				panelNum++;
				break;

			case CUP_STATE.BEGINNER:
				// Without a beginner id from the server, or if the panel isn't made, the beginner
				// state ends with no panels at all.
				if (m_posCupInfo.beginner_cup_schedule_id.HasValue)
				{
					if (MakeCupSelectPanelBeginner(scrollObj, panelNum))
					{
						int cupId = m_posCupInfo.beginner_cup_schedule_id.Value;
						m_cupSelectPanelIdList.Add(cupId);
						m_cupSelectPanelTypeList.Add(CupType.BEGINNER);
						panelNum++;
					}
				}
				break;

			}
		}

		// Example: two cups, one regulation cup and history give panelNum 5 and m_selectPanelNum
		// 4.
		m_selectPanelNum = panelNum - 1;
		RectTransform rectTransform = scrollObj.GetComponent<RectTransform>();

		// パネル数に合わせてスクロールサイズを変更
		int scrollWidth = 0;
		if (m_selectPanelNum >= 2)
		{
			// The content is as wide as the gaps between panels: 4 panels give 3 × PANEL_WIDTH, so
			// the last panel can be scrolled to the center; 0 or 1 panel give width 0.
			scrollWidth = PANEL_WIDTH * (m_selectPanelNum - 1);
		}
		rectTransform.sizeDelta = new Vector2(scrollWidth, rectTransform.sizeDelta.y);

		MenuCommon mCom = MenuCommon.Instance;
		mCom.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER);
		// Restores the default return-button handling; the rental flow later replaces it with
		// ClickBackButton.
		mCom.SetOnButtonClickReturnCallback(mCom.DefaultOnButtonClickReturn);

		// キャンペーン情報作成
		GameObject campaignObj = e_cupObjAll[(int)OBJ.OBJ_TOP].baseObj.transform.Find("Campaign").gameObject;
		// Both the normal and the stretched campaign telop objects get the same setup; Find
		// followed by .gameObject throws if either child is missing.
		GameObject campaignStretchObj = e_cupObjAll[(int)OBJ.OBJ_TOP].baseObj.transform.Find("CampaignStretch").gameObject;
		SetCampaignTelop(campaignObj);
		SetCampaignTelop(campaignStretchObj);

		// 前回の大会が終わったかどうかのチェック
		bool isLastCupFinish = false;
		if (m_lastCupResult != null)
		{
			if (m_lastCupResult.Count > 0)
			{
				// Results are scanned in order, and the first one IsPlayMatch accepts decides the
				// opening screen; entries before it can still set the lose flags below.
				for (int i = 0; i < m_lastCupResult.Count; ++i)
				{
					if (m_lastCupResult[i].IsPlayMatch())
					{
						m_lastCupListId = i;
						// Example: phase_ranking 2 counts as a championship, while 4 or 0 goes to
						// the rank result screen.
						bool IsChampionship = (
							(m_lastCupResult[m_lastCupListId].phase_ranking >= 1) &&
						    (m_lastCupResult[m_lastCupListId].phase_ranking <= 3)
						);
								
						// A win without playing also opens the championship screen, whatever the
						// ranking.
						bool IsWinWithoutPlaying	=	(m_lastCupResult[m_lastCupListId].is_win_without_playing);
						
						// 優勝画面
						if(IsChampionship || IsWinWithoutPlaying)
						{
							SetStateAndObj(STATE.CHAMPIONSHIP);

						}
						else
						{
							// 順位画面
							SetLastRank();
							// SetLastRank runs before the state switch so the rank screen is
							// prepared when it is shown.
							SetStateAndObj(STATE.LAST_RANK_RESULT);
						
						}
						isLastCupFinish = true;
						// Later results are not examined once one has chosen the screen.
						break;
					}
					else
					{
						// 負けるとEntry参加不可となった
						if (m_posCupInfo.IsLoseCup(m_lastCupResult[i].cup_type, m_lastCupResult[i].target_schedule_value))
						{
							SaveDataManager.Data.m_IsLostEntryCup = true;
							// The lost-entry flag is saved at once rather than left for a later
							// save.
							SaveDataManager.Save();
						}
						if ((int)m_lastCupResult[i].cup_type == (int)CupType.BEGINNER)
						{
							var phase = BeginnerCupPhaseDataManager.GetData((int)m_lastCupResult[i].target_schedule_value, (int)m_lastCupResult[i].target_phase_id);
							if (phase != null)
							{
								if(phase.phase_number == FINAL_PHASE_BEGINNER)
								{
									// In the final beginner phase, ranking 0 or any rank past
									// upper_user_count counts as a loss; with upper_user_count 8,
									// rank 9 sets the flag and rank 8 does not.
									if (m_lastCupResult[i].phase_ranking == 0 || m_lastCupResult[i].phase_ranking > phase.upper_user_count)
									{
										m_isBeginnerCupPhase2Lose = true;
									}
								}
							}
						}
					}
				}
			}
		}

		// 終了でResult表示をスキップ
		if (!isLastCupFinish)
		{
			// The campaign-only screen is shown only when no played result claimed the screen and
			// the server sent campaign items.
			if (m_posCupInfo.campaign_item != null && m_posCupInfo.campaign_item.Count > 0)
			{
				// キャンペーンで終わるカップ状態
				isLastCupFinish = true;
				m_isLastCampaignOnly = true;
				m_lastRankState = LAST_RANK_STATE.CAMPAIGN_GET;
				m_lastCampaignListCount = 0;
				// Both counters move from -1 to 0 before the award display is prepared.
				m_lastCampaignAwardCount = 0;

				LastResultSetCampaignAwardGet();

				GameObject ButtonObj = e_lastResultAnimObj.obj.transform.Find("Secretary_Window/ButtonDown").gameObject;
				// Hides the lower button of the secretary window; Find throws if this path is
				// missing.
				ButtonObj.SetActive(false);

				SetStateAndObj(STATE.LAST_RANK_RESULT);
				e_lastResultAnimObj.obj.SetActive(true);
				e_lastResultAnimObj.anim.Play( LAST_RANK_IN_ANIM_NAME_2 );
				// The finish flag is reset to false together with the Play call for the entry
				// animation.
				e_lastResultAnimObj.animCtrl.m_IsFinish = false;
			}
		}
			

		// 前回の大会結果を表示しない場合
		if (!isLastCupFinish)
		{
			// チュートリアルステップ終了の場合
			// 初心者カップ終了状態
			if ( currentStep == TUTORIAL_STATUS_BEGINNER_END )
			{
				// At the end of the beginner tutorial step, the beginner clear screen opens
				// instead of the cup list.
				SetStateAndObj( STATE.BEGINNER_CLEAR_TUTORIAL );
			}
			else
			{
				SetStateAndObj(STATE.CUP_SELECT);
			}
		}
	
		

		// サウンドを有効にする
		Sound.Play(Sound.BGM.ID_006, true);

		// Passes -1 as the previous panel because no panel was shown before this first animation.
		StartAnimTopPanel(e_cupObjAll[(int)OBJ.OBJ_TOP].mainPanelId, -1, true, true);

		// カップ一覧の初回案内
		if (m_nowState == STATE.CUP_SELECT)
		{
			// The first-time guide appears only when the screen opens on the cup list.
			FirstInfomationCupSelect();
		}

		
		GameStateManager.GetInstance().SetLoadingCircle(false, true);
		GameStateManager.GetInstance().ClearCupResultNaviFlg();
		if (m_nowState != STATE.CHAMPIONSHIP)
		{
			// The championship screen starts without this fade-in.
			Fader.Instance.FadeStart(global::Fader.Type.FADE_IN, 0.25f, false);
		}
	}
	
	/// <summary>
	/// Builds a mock m_nowCupResult for the tutorial: the step picks the phase, scores come from
	/// the saved four-value array, and when the saved win count is 0 fixed scores for the current
	/// step are filled in and saved.
	/// </summary>
	void SetTutorialCupResult()
	{
		m_nowCupResult = new CupResult();

		m_nowCupResult.cup_type = (int)CupType.TUTORIAL;

		// not null
		m_nowCupResult.target_schedule_value = 1;

		// 最初はカップ1から
		m_nowCupResult.target_phase_id = 1;

		int currentStep = SaveDataManager.Data.m_TutorialEventData.GetSendEventId();

		// 2回戦
		if (currentStep >= TUTORIAL_STATUS_CUP_2_1 )
		{
			// From TUTORIAL_STATUS_CUP_2_1 on, the mock moves to phase 2.
			m_nowCupResult.target_phase_id = 2;
		}

		// Phase1
		if (m_nowCupResult.target_phase_id == 1)
		{
			if (SaveDataManager.Data.m_TutorialCupScore != null)
			{
				// The saved array is read as win, draw, lose and goal difference, so it must hold
				// at least four values.
				m_nowCupResult.phase_1_win = SaveDataManager.Data.m_TutorialCupScore[0];
				m_nowCupResult.phase_1_draw = SaveDataManager.Data.m_TutorialCupScore[1];
				m_nowCupResult.phase_1_lose = SaveDataManager.Data.m_TutorialCupScore[2];
				m_nowCupResult.phase_1_goal_diff = SaveDataManager.Data.m_TutorialCupScore[3];

			}
			// At the first phase-1 step, any saved win count other than 0, or a missing one, is
			// reset to zeros and saved, because no score exists yet at that point.
			if ((m_nowCupResult.phase_1_win != 0 || m_nowCupResult.phase_1_win == null) && currentStep == TUTORIAL_STATUS_CUP_1_1)
			{
				// カップ戦1の初回はスコアの保存ができていないので
				m_nowCupResult.phase_1_win   = 0;
				m_nowCupResult.phase_1_draw  = 0;
				m_nowCupResult.phase_1_lose = 0;
				m_nowCupResult.phase_1_goal_diff = 0;

				SaveTutorialScore( m_nowCupResult, 1 );
				
			}
			else if (m_nowCupResult.phase_1_win  ==  0 && currentStep >= TUTORIAL_STATUS_CUP_1_2)
			{
				// Each later step writes fixed scores with 4 goal difference per win; for example,
				// TUTORIAL_STATUS_CUP_1_3 gives 2 wins and goal difference 8.
				if(currentStep == TUTORIAL_STATUS_CUP_1_2)
				{
					m_nowCupResult.phase_1_win   = 1;
					m_nowCupResult.phase_1_draw  = 0;
					m_nowCupResult.phase_1_lose  = 0;
					m_nowCupResult.phase_1_goal_diff = 4;
					SaveTutorialScore( m_nowCupResult, 1 );
				}
				else if( currentStep == TUTORIAL_STATUS_CUP_1_3)
				{
					m_nowCupResult.phase_1_win   = 2;
					m_nowCupResult.phase_1_draw  = 0;
					m_nowCupResult.phase_1_lose  = 0;
					m_nowCupResult.phase_1_goal_diff = 8;
					SaveTutorialScore( m_nowCupResult, 1 );
				}
				else if( currentStep == TUTORIAL_STATUS_CUP_1_4)
				{
					m_nowCupResult.phase_1_win   = 3;
					m_nowCupResult.phase_1_draw  = 0;
					m_nowCupResult.phase_1_lose  = 0;
					m_nowCupResult.phase_1_goal_diff = 12;
					SaveTutorialScore( m_nowCupResult, 1 );
				}
				else if( currentStep == TUTORIAL_STATUS_CUP_1_5)
				{
					m_nowCupResult.phase_1_win   = 4;
					m_nowCupResult.phase_1_draw  = 0;
					m_nowCupResult.phase_1_lose  = 0;
					m_nowCupResult.phase_1_goal_diff = 16;
					SaveTutorialScore( m_nowCupResult, 1 );
				}
				else if( currentStep == TUTORIAL_STATUS_CUP_2_1)
				{
					m_nowCupResult.phase_1_win   = 5;
					m_nowCupResult.phase_1_draw  = 0;
					m_nowCupResult.phase_1_lose  = 0;
					m_nowCupResult.phase_1_goal_diff = 20;
					SaveTutorialScore( m_nowCupResult, 1 );
				}
			}

			// ポイント
			m_nowCupResult.phase_1_point = m_nowCupResult.phase_1_win * 3 + m_nowCupResult.phase_1_draw;

			// The ranking is taken after the points above are set at 3 per win plus 1 per draw, so
			// 4 wins and 0 draws give 12.
			if (e_nowRanking != null)
			{
				m_nowCupResult.phase_1_ranking = e_nowRanking.SetupTutorial(m_nowCupResult, currentStep);
			}
		}
		else
		{
			// フェイズ1の勝敗をカップ戦1と同じにする
			m_nowCupResult.phase_1_ranking = 1;
			// Phase 1 is fixed as first place with the maximum number of wins, so only phase 2
			// varies.
			m_nowCupResult.phase_1_win = TUTORIAL_CUP_PHASE_MAX_GAMES;

			// Phase 2
			if (SaveDataManager.Data.m_TutorialCupScore != null)
			{
				m_nowCupResult.phase_2_win = SaveDataManager.Data.m_TutorialCupScore[0];
				m_nowCupResult.phase_2_draw = SaveDataManager.Data.m_TutorialCupScore[1];
				m_nowCupResult.phase_2_lose = SaveDataManager.Data.m_TutorialCupScore[2];
				m_nowCupResult.phase_2_goal_diff = SaveDataManager.Data.m_TutorialCupScore[3];
			}
			// Same reset as phase 1: at TUTORIAL_STATUS_CUP_2_1, a non-zero or missing saved win
			// count becomes zeros and is saved.
			if ((m_nowCupResult.phase_2_win != 0 || m_nowCupResult.phase_2_win == null) && currentStep == TUTORIAL_STATUS_CUP_2_1)
			{
				// カップ戦2の初回はスコアの保存ができていないので
				m_nowCupResult.phase_2_win   = 0;
				m_nowCupResult.phase_2_draw  = 0;
				m_nowCupResult.phase_2_lose = 0;
				m_nowCupResult.phase_2_goal_diff = 0;
				SaveTutorialScore( m_nowCupResult, 2 );

			}
			else if(m_nowCupResult.phase_2_win  ==  0 && currentStep >= TUTORIAL_STATUS_CUP_2_2)
			{
				// Same ladder as phase 1, ending at TUTORIAL_STATUS_BEGINNER_CUP with 5 wins and
				// goal difference 20.
				if( currentStep == TUTORIAL_STATUS_CUP_2_2)
				{
					m_nowCupResult.phase_2_win   = 1;
					m_nowCupResult.phase_2_draw  = 0;
					m_nowCupResult.phase_2_lose = 0;
					m_nowCupResult.phase_2_goal_diff = 4;
					SaveTutorialScore( m_nowCupResult, 2 );
				}
				else if( currentStep == TUTORIAL_STATUS_CUP_2_3)
				{
					m_nowCupResult.phase_2_win   = 2;
					m_nowCupResult.phase_2_draw  = 0;
					m_nowCupResult.phase_2_lose = 0;
					m_nowCupResult.phase_2_goal_diff = 8;
					SaveTutorialScore( m_nowCupResult, 2 );
				}
				else if( currentStep == TUTORIAL_STATUS_CUP_2_4)
				{
					m_nowCupResult.phase_2_win   = 3;
					m_nowCupResult.phase_2_draw  = 0;
					m_nowCupResult.phase_2_lose = 0;
					m_nowCupResult.phase_2_goal_diff = 12;
					SaveTutorialScore( m_nowCupResult, 2 );
				}
				else if( currentStep == TUTORIAL_STATUS_CUP_2_5)
				{
					m_nowCupResult.phase_2_win   = 4;
					m_nowCupResult.phase_2_draw  = 0;
					m_nowCupResult.phase_2_lose = 0;
					m_nowCupResult.phase_2_goal_diff = 16;
					SaveTutorialScore( m_nowCupResult, 2 );
				}
				else if( currentStep == TUTORIAL_STATUS_BEGINNER_CUP)
				{
					m_nowCupResult.phase_2_win   = 5;
					m_nowCupResult.phase_2_draw  = 0;
					m_nowCupResult.phase_2_lose = 0;
					m_nowCupResult.phase_2_goal_diff = 20;
					SaveTutorialScore( m_nowCupResult, 2 );
				}
			}

			// ポイント
			m_nowCupResult.phase_2_point = m_nowCupResult.phase_2_win * 3 + m_nowCupResult.phase_2_draw;

			// The phase-2 ranking also uses the points just computed from wins and draws.
			if (e_nowRanking != null)
			{
				m_nowCupResult.phase_2_ranking = e_nowRanking.SetupTutorial(m_nowCupResult, currentStep);
			}
		}

	}

	/// <summary>
	/// Runs only when the tutorial cup result flag is set, and replaces m_lastCupResult with one
	/// mock entry ranked 1, which CupInit's result loop sends to the championship screen if
	/// IsPlayMatch accepts it.
	/// </summary>
	void SetTutorialCupPhaseWin()
	{
		if (GameStateManager.mCurrentCupData.m_IsTutorialCupResult)
		{
			int currentStep = SaveDataManager.Data.m_TutorialEventData.GetSendEventId();

			// フェイズ勝利用mock
			var cupMock = new FinishedCupResult();
			cupMock.cup_type = (int)CupType.TUTORIAL;

			// not null
			cupMock.target_schedule_value = 1;

			

			// 初心者カップ用
			if (currentStep == TUTORIAL_STATUS_BEGINNER_CUP_STATE)
			{
				// The beginner cup step uses phase 2, and every other step uses phase 1.
				cupMock.target_phase_id = 2;
			}
			else
			{
				cupMock.target_phase_id = 1;
			}
			
			//勝利
			cupMock.phase_ranking = 1;

			cupMock.rank_group = 0;

			// 報酬作る
			cupMock.cup_award_items = null;
			cupMock.cup_phase_award_items = null;

			int tutorialAwardID;
			// Awards come from the tutorial data for TUTORIAL_STATUS_BEGINNER_CUP in the beginner
			// step, and from TUTORIAL_STATUS_CUP_2_1 otherwise.
			if (currentStep == TUTORIAL_STATUS_BEGINNER_CUP_STATE)
			{
				tutorialAwardID = TUTORIAL_STATUS_BEGINNER_CUP;
			}
			else
			{
				tutorialAwardID = TUTORIAL_STATUS_CUP_2_1;
			}
			// 報酬リストセット
			TutorialsData tutorialData = (TutorialsData)TutorialsDataManager.Get(tutorialAwardID);
			{
				// Missing tutorial data or an empty award list leaves cup_award_items null,
				// because the list is only created when the first item is added.
				if (tutorialData != null)
				{
					var awardList = tutorialData.GetAwardList();
					if (awardList != null)
					{
						if (awardList.Count > 0)
						{
							for (int i = 0; i < awardList.Count; i++)
							{
								var item = new AwardItem();
								item.target_type = awardList[i].target_type;
								item.target_value = awardList[i].target_value;
								item.cnt = awardList[i].cnt;
								if (cupMock.cup_award_items == null)
								{
									cupMock.cup_award_items = new List<AwardItem>();
								}
								cupMock.cup_award_items.Add(item);
							}
						}

					}
				}
			}

			// Any result list from the server is dropped in favor of this single mock entry.
			m_lastCupResult = new List<FinishedCupResult>();
			m_lastCupResult.Add(cupMock);
		}
	}

	void UpdateCupSelect()
	{
		// 何番目に近いか
		int oldPanelId = e_cupObjAll[(int)OBJ.OBJ_TOP].mainPanelId;

		GameObject scrollObj = e_cupObjAll[(int)OBJ.OBJ_TOP].scrollObjChild;
		RectTransform rectTransform = scrollObj.GetComponent<RectTransform>();
		e_cupObjAll[(int)OBJ.OBJ_TOP].scrollPosX = rectTransform.anchoredPosition3D.x;
		// Turns the scroll offset into the nearest panel, since the content moves left as the user
		// scrolls right; with width W, x = -1.6W gives (1.6W + 0.5W) / W = 2.1, which truncates to
		// panel 2.
		e_cupObjAll[(int)OBJ.OBJ_TOP].mainPanelId = (int)(((-e_cupObjAll[(int)OBJ.OBJ_TOP].scrollPosX) + (float)PANEL_WIDTH / 2f) / (float)PANEL_WIDTH);
		if (e_cupObjAll[(int)OBJ.OBJ_TOP].mainPanelId < 0)
		{
			e_cupObjAll[(int)OBJ.OBJ_TOP].mainPanelId = 0;
		}
		// The upper clamp runs after the lower one, so with m_selectPanelNum 0 the index ends as
		// -1.
		if (e_cupObjAll[(int)OBJ.OBJ_TOP].mainPanelId > (m_selectPanelNum - 1))
		{
			e_cupObjAll[(int)OBJ.OBJ_TOP].mainPanelId = m_selectPanelNum - 1;
		}

		// The panel animation runs only when the centered panel changes.
		if (oldPanelId != e_cupObjAll[(int)OBJ.OBJ_TOP].mainPanelId)
		{
			// パネルのアニメーション
			StartAnimTopPanel(e_cupObjAll[(int)OBJ.OBJ_TOP].mainPanelId, oldPanelId, true, false);
		}

		// 停止中なら
		if (UpdateAutoScroll(rectTransform))
		{
			// UpdateAutoScroll returning true selects the panel index computed above.
			ClickCupSelectButton(e_cupObjAll[(int)OBJ.OBJ_TOP].mainPanelId);
		}
	}

	/// <summary>
	/// Hides the open web view while the footer menu, the move to top, the shop or young-protect
	/// dialog, or an active chat window covers it, and shows it again once none do and
	/// m_isOpenWebview is set.
	/// </summary>
	void UpdateCupInfo()
	{

		var menuInstance = MenuCommon.Instance;

		// カップ一覧画面のフッターが表示状態のとき Web View オブジェクトを非表示
		if (menuInstance.IsFooterMenuOpen() ||
			menuInstance.IsToTopScene() ||
			DialogManager.mInstance.IsExistShopListDialog ||
			(DialogManager.mInstance.IsExistYoungProtectDialog ||
			 (ChatWindow.IsInstance && ChatWindow.Instance.gameObject.activeSelf)))
		{
			// Only buttons at or after INFO_BTN.WEB_DATE in enum order have a web view, so the
			// enum order matters here.
			if (m_currentBtnId >= INFO_BTN.WEB_DATE)
			{
				if (eInfoWebObj[(int)m_currentBtnId] != null)
				{
					WebViewObject web = eInfoWebObj[(int)m_currentBtnId].web_obj;
					// Visibility is checked before setting it, so SetVisibility is called only on
					// a change and not every frame.
					if (web != null && web.GetVisibility())
					{
						web.SetVisibility(false);
					}
				}
			}
		}
		else if(m_isOpenWebview)
		{
			// The view is brought back only if it was opened, so a web view that was never opened
			// stays hidden.
			if (m_currentBtnId >= INFO_BTN.WEB_DATE)
			{
				if (eInfoWebObj[(int)m_currentBtnId] != null)
				{
					WebViewObject web = eInfoWebObj[(int)m_currentBtnId].web_obj;
					if (web != null && !web.GetVisibility())
					{
						web.SetVisibility(true);
					}
				}
			}
		}
	}

	// フェイズ選択画面
	void UpdatePhaseSelect()
	{
		// 何番目に近いか
		int oldPanelId = e_cupObjAll[(int)OBJ.OBJ_PHASE].mainPanelId;

		GameObject scrollObj = e_cupObjAll[(int)OBJ.OBJ_PHASE].scrollObjChild;
		RectTransform rectTransform = scrollObj.GetComponent<RectTransform>();
		e_cupObjAll[(int)OBJ.OBJ_PHASE].scrollPosX = rectTransform.anchoredPosition3D.x;
		// Uses the same nearest-panel formula as the cup list, bounded by m_phasePanelNum.
		e_cupObjAll[(int)OBJ.OBJ_PHASE].mainPanelId = (int)(((-e_cupObjAll[(int)OBJ.OBJ_PHASE].scrollPosX) + (float)PANEL_WIDTH / 2f) / (float)PANEL_WIDTH);
		if (e_cupObjAll[(int)OBJ.OBJ_PHASE].mainPanelId < 0)
		{
			e_cupObjAll[(int)OBJ.OBJ_PHASE].mainPanelId = 0;
		}
		if (e_cupObjAll[(int)OBJ.OBJ_PHASE].mainPanelId > (m_phasePanelNum - 1))
		{
			e_cupObjAll[(int)OBJ.OBJ_PHASE].mainPanelId = m_phasePanelNum - 1;
		}

		if (oldPanelId != e_cupObjAll[(int)OBJ.OBJ_PHASE].mainPanelId)
		{
			// パネルのアニメーション
			StartAnimPhasePanel(e_cupObjAll[(int)OBJ.OBJ_PHASE].mainPanelId, oldPanelId, true, false);
		}
		// 停止中なら
		if (UpdateAutoScroll(rectTransform))
		{
			ClickPhaseButton(e_cupObjAll[(int)OBJ.OBJ_PHASE].mainPanelId);
		}
	}

	// いままでの大会トップ
	void UpdateRankTop()
	{
		// 何番目に近いか
		int oldPanelId = e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_TOP].mainPanelId;

		GameObject scrollObj = e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_TOP].scrollObjChild;
		RectTransform rectTransform = scrollObj.GetComponent<RectTransform>();
		e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_TOP].scrollPosX = rectTransform.anchoredPosition3D.x;
		e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_TOP].mainPanelId = (int)(((-e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_TOP].scrollPosX) + (float)PANEL_WIDTH / 2f) / (float)PANEL_WIDTH);
		if (e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_TOP].mainPanelId < 0)
		{
			e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_TOP].mainPanelId = 0;
		}
		// The rank top screen always has two panels, so the index is clamped to 0 or 1.
		if (e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_TOP].mainPanelId > 1)
		{
			e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_TOP].mainPanelId = 1;
		}

		if (oldPanelId != e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_TOP].mainPanelId)
		{
			// パネルのアニメーション
			StartAnimRankTopPanel(e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_TOP].mainPanelId, oldPanelId, true, false);
		}

		// 停止中なら
		if (UpdateAutoScroll(rectTransform))
		{
			ClickOldRankTopButton(e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_TOP].mainPanelId);
		}
	}

	// いままでの大会種別選択画面
	void UpdateRankCupSelect()
	{
		// 何番目に近いか
		int oldPanelId = e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_SELECT_CUP].mainPanelId;

		GameObject scrollObj = e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_SELECT_CUP].scrollObjChild;
		RectTransform rectTransform = scrollObj.GetComponent<RectTransform>();
		e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_SELECT_CUP].scrollPosX = rectTransform.anchoredPosition3D.x;
		e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_SELECT_CUP].mainPanelId = (int)(((-e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_SELECT_CUP].scrollPosX) + (float)PANEL_WIDTH / 2f) / (float)PANEL_WIDTH);
		if (e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_SELECT_CUP].mainPanelId < 0)
		{
			e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_SELECT_CUP].mainPanelId = 0;
		}
		// Bounded by m_rankCupPanelNum, which is set outside this method.
		if (e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_SELECT_CUP].mainPanelId > (m_rankCupPanelNum - 1))
		{
			e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_SELECT_CUP].mainPanelId = m_rankCupPanelNum - 1;
		}

		if (oldPanelId != e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_SELECT_CUP].mainPanelId)
		{
			// パネルのアニメーション
			StartAnimRankCupPanel(e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_SELECT_CUP].mainPanelId, oldPanelId, true, false);
		}

		// 停止中なら
		if (UpdateAutoScroll(rectTransform))
		{
			ClickOldRankCupButton(e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_SELECT_CUP].mainPanelId);
		}
	}

	// いままでの大会フェイズ選択画面
	void UpdateRankPhaseSelect()
	{
		// 何番目に近いか
		int oldPanelId = e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_PHASE].mainPanelId;

		GameObject scrollObj = e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_PHASE].scrollObjChild;
		RectTransform rectTransform = scrollObj.GetComponent<RectTransform>();
		e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_PHASE].scrollPosX = rectTransform.anchoredPosition3D.x;
		e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_PHASE].mainPanelId = (int)(((-e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_PHASE].scrollPosX) + (float)PANEL_WIDTH / 2f) / (float)PANEL_WIDTH);
		if (e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_PHASE].mainPanelId < 0)
		{
			e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_PHASE].mainPanelId = 0;
		}
		// Shares m_phasePanelNum with the phase select screen for its upper bound.
		if (e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_PHASE].mainPanelId > (m_phasePanelNum - 1))
		{
			e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_PHASE].mainPanelId = m_phasePanelNum - 1;
		}

		if (oldPanelId != e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_PHASE].mainPanelId)
		{
			// パネルのアニメーション
			StartAnimRankPhasePanel(e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_PHASE].mainPanelId, oldPanelId, true, false);
		}
		// 停止中なら
		if (UpdateAutoScroll(rectTransform))
		{
			ClickOldRankPhaseButton(e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_PHASE].mainPanelId);
		}
	}


	// いままでの大会勇者選択
	void UpdateRankSelectChallenge()
	{
		// 中継地点
		if (e_oldRankSelectChallenge != null)
		{
			// When the selection window ends, the screen waits for the server, and the request
			// parameters are kept in fields for the callback.
			if (e_oldRankSelectChallenge.IsTerm())
			{
				SetStateAndObj(STATE.WAIT_RESPONSE);
				var result = e_oldRankSelectChallenge.GetCupResult();
				m_send_get_cup_rank_users_type = result.cup_type.Value;
				// .Value throws if the result has no cup type or schedule value.
				m_send_get_cup_rank_users_schedule_id = result.target_schedule_value.Value;
				// A null phase id asks for the ranking without naming a phase.
				m_send_get_cup_rank_users_phase_id = null;

				// サーバに問い合わせ
				new Network.MessageGetCupRankUsers(new Core.NetworkMessage.MessageCallback(CallbackMessage),
					m_send_get_cup_rank_users_type,
					m_send_get_cup_rank_users_schedule_id,
					m_send_get_cup_rank_users_phase_id,
					1,
					false).Send();
			}
		}
	}

	// 順位リスト
	void UpdateRankRanking()
	{
		if (e_oldRanking != null)
		{
			if (e_oldRanking.IsNextMatchList())
			{
				// The match list is filled before the fade, so it shows the selected ranking's
				// stats once the fade ends.
				e_matchList.Setup(e_oldRanking.GetCupStats());
				StartFadeOut(STATE.OLD_RANK_MATCH);
			}
		}
	}

	// 対戦リスト
	void UpdateRankMatch()
	{
		if (e_matchList != null)
		{
			// Moves on only when the stats window manager exists to receive the stats.
			if (e_matchList.IsNextMatchStats() && e_statsWindowManager != null)
			{
				e_statsWindowManager.SetCupStats(e_matchList.GetSelectStats());
				StartFadeOut(STATE.MATCH_STATS);
			}
		}
	}

	// 順位リスト
	void UpdateNowRanking()
	{
		if (e_nowRanking != null)
		{
			if (e_nowRanking.IsNextMatchList())
			{
				e_matchList.Setup(e_nowRanking.GetCupStats());
				StartFadeOut(STATE.NOW_RANK_MATCH);
			}
		}
	}


	//----------------------------------------
	// レンタル
	//----------------------------------------
	void UpdateRental()
	{
		// START waits for the rental scene to load and opens HELPER for RENTAL_TO_FRIEND or FRIEND
		// otherwise; WAIT waits for it to close and then returns to the cup menu; END moves to
		// MAX, which no case handles, so later calls do nothing.
		switch (m_rentalState)
		{
			case RENTAL_STATE.START:
				if (RentalPlayer.IsLoaded())
				{
					RentalPlayer.SceneSetActive(true);

					if(m_nowState == STATE.RENTAL_TO_FRIEND)
					{
						RentalPlayer.GetScene().Init(RentalPlayer.WINDOW.HELPER, true);
					}
					else
					{
						RentalPlayer.GetScene().Init(RentalPlayer.WINDOW.FRIEND, true);
					}

					m_rentalState = RENTAL_STATE.WAIT;
				}
				break;

			case RENTAL_STATE.WAIT:
				if (RentalPlayer.IsActive() == false)
				{
					m_rentalState = RENTAL_STATE.END;
					// Puts back the return handler that was in use before the rental screen
					// replaced it, before moving to the cup menu.
					MenuCommon.Instance.SetOnButtonClickReturnCallback(ClickBackButton);
					SetStateAndObj(STATE.CUP_MENU);
				}		
				break;

			case RENTAL_STATE.END:
				m_rentalState = RENTAL_STATE.MAX;
				break;
		}
	}
}
