/*
 * Handles server replies for the cup menu scene and builds its cup selection panels.
 * CallbackMessage switches on message.Api and writes results into GameStateManager.mCurrentCupData
 * and scene fields. It then sends the next request, opens a dialog, fades or slides to a new
 * STATE, or falls back to m_prevState. Requests chain back into the same callback:
 * GetPossibilityCup leads to GetCupMatchOpponent or GetCupInfo, and both of those restart at
 * GetPossibilityCup on CUP_AWARD_NOT_RECEIVED_JOIN. A separate tutorial callback chains SaveUser
 * into GetPossibilityCup and CupInit. MakeCupSelectPanelCup builds one panel per cup schedule and
 * hands it to SetBadgeSelectCup, which finds it by name.
 */
using DataBase;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Network;

public partial class CupScene : SceneBaseInMenuCommon {
	// Message Callback ---------------------------------------------------------------
	private bool CallbackMessage(Core.NetworkMessage message) {
		// Returns true for successes and for each status given its own handling. Returns false for
		// APIs not listed and for other failures, after the previous state has been restored.
		switch (message.Api) {
			//カップ情報取得
			case Common.ApiType.GetPossibilityCup:
			{
				// The cast depends on the concrete message type matching message.Api; a mismatch
				// throws InvalidCastException.
				MessageGetPossibilityCup ret = (MessageGetPossibilityCup)message;
				if (ret.IsSuccess == true) {
					// This must run before the next line, which reads possibilityCupInfo back out
					// of mCurrentCupData.
					GameStateManager.SetCurrentCupData(ret);

					// 参加カップ情報取得
					PossibilityCupInfo posCupInfo = GameStateManager.mCurrentCupData.possibilityCupInfo;
					// Stays false when finished_cup_result is null or empty; the loop stops at the
					// first result whose IsPlayMatch() is true.
					bool isLostScores = false;
					if (posCupInfo.finished_cup_result != null && 0 < posCupInfo.finished_cup_result.Count) {
						foreach (FinishedCupResult fin_cup_result in posCupInfo.finished_cup_result) {
							if (fin_cup_result.IsPlayMatch()) {
								isLostScores = true;
								break;
							}
						}
					}
					// In the lost-scores branch no further request is sent; only button index 0
					// sends the scene back to INIT.
					if (isLostScores) {
						DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_PHASEMENU_D_02"),
																	 BaseDialog.ButtonType.Ok,
																	 delegate (Dialog dialog, int result) {
																		 if (result == 0) {
																			 SetStateAndObj(STATE.INIT);
																		 }
																	 },
																	 true);
					}else if (m_prevState == STATE.CUP_MENU) {
						// Uses the cup type, schedule and phase that the GetCupInfo success branch
						// stored in m_selectCurrentCup; the reply returns to the
						// GetCupMatchOpponent case below.
						new MessageGetCupMatchOpponent(CallbackMessage,
														m_selectCurrentCup.cup_type,
														m_selectCurrentCup.target_schedule_value,
														m_selectCurrentCup.target_phase_id).Send();
					}else{
						// The panel type and panel id come from parallel lists indexed by the same
						// m_cupSelectPanelId; the last argument is sent as null.
						new MessageGetCupInfo(CallbackMessage,
											  (int)m_cupSelectPanelTypeList[m_cupSelectPanelId],
											  m_cupSelectPanelIdList[m_cupSelectPanelId],
											  null).Send();
					}

					return true;
				}else{
					// On failure the previous state is restored and control falls through to
					// return false.
					SetStateAndObj(m_prevState);
				}
			}
			break;
			//カップ情報取得
			case Common.ApiType.GetCupInfo:
			{
				MessageGetCupInfo ret = (MessageGetCupInfo)message;
				if (ret.IsSuccess == true) {
					m_nowCupResult = ret.mCurrentCupResult;
					GameStateManager.mCurrentCupData.mResult = m_nowCupResult;
					// Assumes cup_type has a value; a null nullable here throws
					// InvalidOperationException.
					m_selectCurrentCup.cup_type = ret.mCurrentCupResult.cup_type.Value;
					m_selectCurrentCup.target_schedule_value = ret.mCurrentCupResult.target_schedule_value;
					// Challenge cups keep no phase id, so the later opponent request for them
					// sends a null phase.
					if (m_cupSelectPanelTypeList[m_cupSelectPanelId] == CupType.CHALLENGE) {
						m_selectCurrentCup.target_phase_id = null;
					}else{
						m_selectCurrentCup.target_phase_id = ret.mCurrentCupResult.target_phase_id;
					}
					// With a version list, master data is rebuilt through SetupAll and only
					// m_isSetupMasterCup is raised; NextAfterGetCupInfo runs directly only when no
					// version list came back.
					if (ret.VersionList != null) {
						GameTotalDataManager.mInstance.SetupAll(ret.VersionList, true);
						m_isSetupMasterCup = true;
					} else {
						NextAfterGetCupInfo();
					}
					return true;
				}else{
					// Restarts the flow at GetPossibilityCup, whose success branch then picks the
					// next request again.
					if (ret.Status == StatusCode.CUP_AWARD_NOT_RECEIVED_JOIN) {
						new MessageGetPossibilityCup(CallbackMessage).Send();
						return true;
					}
					if (ret.Status == StatusCode.CUP_NOT_OPEN) {
						DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_CUPMENU_D_06"),
																	 BaseDialog.ButtonType.Ok, null, true);
						SetStateAndObj(m_prevState);
						return true;
					}
					if (ret.Status == StatusCode.NOT_PHASE_OPEN)
					{
						DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_CUPMENU_D_19"),
																	 BaseDialog.ButtonType.Ok, null, true);
						SetStateAndObj(m_prevState);
						return true;
					}
					// The dialog's close callback changes to the TOP scene whatever button is
					// pressed, while the previous state is restored at once.
					if (ret.Status == StatusCode.CUP_SCHEDULE_NOT_FOUND) {
						DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_CUPMENU_D_06"),
																	 BaseDialog.ButtonType.Ok,
																	 delegate (Dialog dialog, int result) {
																		SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TOP, true);
																	 },
																	 true);
						SetStateAndObj(m_prevState);
						return true;
					}

					SetStateAndObj(m_prevState);
				}
			}
			break;
			//相手検索取得
			case Common.ApiType.GetCupMatchOpponent:
			{
				MessageGetCupMatchOpponent ret = (MessageGetCupMatchOpponent)message;
				if (ret.IsSuccess == true) {
					// The opponent is rebuilt from the reply's user, team and footballers, and the
					// NPC club slot is cleared so only the user opponent remains.
					GameStateManager.mCurrentCupData.mOpponentData = new OpponentData(ret.mOpponent.other_user.GetConvertUserData(), ret.mOpponent.user_team, ret.mOpponent.user_footballers);
					GameStateManager.mCurrentCupData.mOpponentNpcClubData = null;
					GameStateManager.mCurrentCupData.mOtherResult = ret.mOtherResult;
					GameStateManager.mCurrentCupData.mResult = m_nowCupResult;
					// The same transaction key is kept in the cup data and reserved with
					// TransactionManager a few lines below.
					GameStateManager.mCurrentCupData.transactionKey = ret.mTransactionKey;
					SceneChanger.Instance.SceneChange(SceneChanger.SceneName.MATCH, true);
					// The game mode and the match scene's opponent are set in this same call,
					// right after the MATCH scene change is requested.
					GameStateManager.mGameMode = GameStateManager.GameMode.Cup;
					MatchSceneData.GetInstance().m_OpponentOtherUser = ret.mOpponent.other_user;

					TransactionManager.instance.SetReserveCommention(ret.mTransactionKey);

					// The previous state is restored even though a match scene change has been
					// requested.
					SetStateAndObj(m_prevState);
					return true;
				}else{
					// Same status handling as GetCupInfo, plus CUP_BYE_PER_NOT_MATCH and
					// CUP_USER_NOT_JOINED, which only show a dialog and restore the previous
					// state.
					if (ret.Status == StatusCode.CUP_AWARD_NOT_RECEIVED_JOIN) {
						new MessageGetPossibilityCup(CallbackMessage).Send();
						return true;
					}
					if (ret.Status == StatusCode.CUP_BYE_PER_NOT_MATCH) {
						DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_CUPTOP_D_NO_MATCHING"),
																	 BaseDialog.ButtonType.Ok, null, true);
						SetStateAndObj(m_prevState);
						return true;
					}
					if (ret.Status == StatusCode.CUP_USER_NOT_JOINED) {
						DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_CUPTOP_D_03"),
																	 BaseDialog.ButtonType.Ok, null, true);
						SetStateAndObj(m_prevState);
						return true;
					}
					if (ret.Status == StatusCode.CUP_NOT_OPEN) {
						DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_CUPMENU_D_06"),
																	 BaseDialog.ButtonType.Ok, null, true);
						SetStateAndObj(m_prevState);
						return true;
					}
					if (ret.Status == StatusCode.NOT_PHASE_OPEN)
					{
						DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_CUPMENU_D_19"),
																	 BaseDialog.ButtonType.Ok, null, true);
						SetStateAndObj(m_prevState);
						return true;
					}
					if (ret.Status == StatusCode.CUP_SCHEDULE_NOT_FOUND) {
						DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_CUPMENU_D_06"),
																	 BaseDialog.ButtonType.Ok,
																	 delegate (Dialog dialog, int result) {
																		SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TOP, true);
																	 },
																	 true);
						SetStateAndObj(m_prevState);
						return true;
					}
					SetStateAndObj(m_prevState);
				}
			}
			break;
			//カップ順位
			case Common.ApiType.GetCupRankUsers: {
				MessageGetCupRankUsers ret = (MessageGetCupRankUsers)message;
				if (ret.IsSuccess == true) {
					// The current-ranking screen is used only when coming from CUP_MENU with no
					// end-phase panel selected; every other case goes to the old-ranking screen.
					if (m_prevState == STATE.CUP_MENU && m_isSelectEndPhasePanel == false) {
						if (ret.mCupRankings != null) {
							if (e_nowRanking != null) {
								// m_nowCupResult is replaced only when e_nowRanking exists;
								// otherwise the rank below is read from the earlier result.
								m_nowCupResult = ret.mCupResult;
								e_nowRanking.Setup(m_nowCupResult, ret.mCupRankings, ret.mRankingTotalPage, ret.mPage, ret.mIsOwnRank);
							}
							// ランキング順位を設定
							GameObject parentObj = e_cupObjAll[10].scrollObjChild;
							int rank = m_nowCupResult.GetCurrentRanking();
							GameObject rankingIconObj = parentObj.transform.Find("ScorePanel/RankingIcon").gameObject;
							GameObject rankingTextObj = parentObj.transform.Find("ScorePanel/RankingText").gameObject;
							GameCommonManager.SetRankingIconImage(rankingIconObj, rank);
							// Ranks 1 to 3 show only the icon. Rank 0, or any rank up to
							// RANK_OUT_BOARDER, shows GetRankStr(rank), and larger ranks show a
							// fixed text. For example, rank 2 hides the text and rank 0 prints
							// GetRankStr(0).
							if (1 <= rank && rank <= 3) {
								rankingTextObj.SetActive(false);
							}
							else if (rank == 0 || rank <= RANK_OUT_BOARDER) {
								rankingTextObj.SetActive(true);
								rankingTextObj.GetComponent<Text>().text = GetRankStr(rank);
							}
							else {
								rankingTextObj.SetActive(true);
								rankingTextObj.GetComponent<Text>().text = TextDataManager.Change("MSG_PHASERESULT_T_07");
							}

							// 昇格昇級記入
							if (m_cupSelectPanelTypeList[m_cupSelectPanelId] == CupType.CUP) {
								// The schedule is looked up through e_cupObjAll[0].mainPanelId,
								// not through m_cupSelectPanelId.
								int scheduleId         = m_cupSelectPanelIdList[e_cupObjAll[0].mainPanelId];
								CupScheduleData sdata  = CupScheduleDataManager.Get(scheduleId);
								// The cast needs target_phase_id to be non-null, which holds for
								// CUP because GetCupInfo stores the phase id for all but challenge
								// cups.
								CupPhaseData    phase  = CupPhaseDataManager.Get((int)m_selectCurrentCup.target_phase_id);
								int             phase_num = phase.phase_number;
								if (sdata.world_cup_type == 1) {
									// Grade text is written only for world_cup_type 1 when the
									// phase number equals m_phasePanelNum, so is_final_phase is
									// always true here.
									if (phase_num == m_phasePanelNum) {

										MenuGradeInfo gradeData = new MenuGradeInfo();
										gradeData.cup_type     = CupType.CUP;
										gradeData.cup_grade    = (CupScheduleData.WorldCupType)sdata.world_cup_type;
										gradeData.is_final_phase = (phase_num == m_phasePanelNum);
										gradeData.cup_name     = sdata.name;
										gradeData.phase_name   = phase.GetPhaseName();
										gradeData.phase_num    = phase_num;
										gradeData.upper_rank   = phase.upper_user_count;
										gradeData.lower_rank   = phase.lower_user_count;
										gradeData.current_rank = m_nowCupResult.GetRanking(phase_num);			// このRankingは絶対値
										gradeData.current_grade = m_nowCupResult.target_rank_group;

										// next_cup_name stays unset when GetNextCup finds no
										// following cup.
										CupScheduleData next_cup_data = CupScheduleDataManager.GetNextCup(sdata);
										if (next_cup_data != null) {
											gradeData.next_cup_name = next_cup_data.name;
										}
										string[] gradeArray = GetMenuGradeInfo(gradeData);
										SetMenuGradeStr(gradeArray, true);
									}
								}
							}

							StartFadeOut(STATE.NOW_RANKING);
						} else {
							DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_CUPTOP_D_04"),
							 BaseDialog.ButtonType.Ok, null, true);
							SetStateAndObj(m_prevState);
						}
					} else {
						// When e_oldRanking is null the setup is skipped, but the fade to
						// OLD_RANK_RANKING still happens.
						if (e_oldRanking != null) {
							if (ret.mCupRankings == null) {
								DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_CUPTOP_D_04"),
																			 BaseDialog.ButtonType.Ok, null, true);
								// The challenge selector is put back to MAIN before the state is
								// restored, so that screen is usable again after the dialog.
								if (m_prevState == STATE.OLD_RANK_SELECT_CHALLENGE) {
									e_oldRankSelectChallenge.SetState(CupOldRankSelectChallenge.STATE.MAIN);
								}
								SetStateAndObj(m_prevState);
								return true;
							}

							// The offset is 0 for an end-phase panel or when mCupResult is null.
							// Otherwise it is the mainPanelId of e_cupObjAll[4] for CUP and
							// REGULATION, or of e_cupObjAll[5] for other types.
							int phase_panel_offset = 0;
							if (ret.mCupResult != null) {
								// 期間中の相対順位
								if (m_isSelectEndPhasePanel) {
									phase_panel_offset = 0;
								} else {
									if (ret.mCupResult.cup_type.Value == (int)CupType.CUP || ret.mCupResult.cup_type.Value == (int)CupType.REGULATION) {
										phase_panel_offset = e_cupObjAll[4].mainPanelId;
									} else {
										phase_panel_offset = e_cupObjAll[5].mainPanelId;
									}
								}
							}
							if (ret.mCupResult != null) {
								// The result's phase id is overwritten with m_oldRankTargetPhaseId
								// before it is handed to e_oldRanking.
								ret.mCupResult.target_phase_id = m_oldRankTargetPhaseId;
							}
							e_oldRanking.Setup(ret.mCupResult, ret.mCupRankings, ret.mRankingTotalPage, ret.mPage, ret.mIsOwnRank, phase_panel_offset);

                        }
						StartFadeOut(STATE.OLD_RANK_RANKING);
					}
					return true;
				}else{
					// Both statuses share one dialog. CUP_SCHEDULE_NOT_FOUND uses a fixed text,
					// and RANKING_AGGREGATING formats a name from the type, schedule and phase
					// saved in the m_send_get_cup_rank_users fields when the request went out.
					if (ret.Status == StatusCode.CUP_SCHEDULE_NOT_FOUND ||
						ret.Status == StatusCode.RANKING_AGGREGATING) {
						string buttonMsg = string.Empty;
						if (ret.Status == StatusCode.CUP_SCHEDULE_NOT_FOUND) {
							buttonMsg = TextDataManager.Change("MSG_CUPTOP_D_04");
						}else{
							string nameStr = string.Empty;
							switch((CupType)m_send_get_cup_rank_users_type) {
							case CupType.CUP:
							{
								CupScheduleData scheduleData = CupScheduleDataManager.Get(m_send_get_cup_rank_users_schedule_id);
								CupPhaseData    phaseData    = CupPhaseDataManager.Get((int)m_send_get_cup_rank_users_phase_id);
								// The name is the schedule name and the phase name joined by one
								// space; challenge cups use the schedule name only, and unknown
								// types leave it empty.
								nameStr = scheduleData.name + " " + phaseData.name;
							}
							break;
							case CupType.REGULATION:
							{
								RegulationCupScheduleData scheduleData = RegulationCupScheduleDataManager.Get(m_send_get_cup_rank_users_schedule_id);
								RegulationCupPhaseData    phaseData    = RegulationCupPhaseDataManager.Get((int)m_send_get_cup_rank_users_phase_id);
								nameStr = scheduleData.name + " " + phaseData.name;
							}
							break;
							case CupType.BEGINNER:
							{
								BeginnerCupScheduleData scheduleData = BeginnerCupScheduleDataManager.Get(m_send_get_cup_rank_users_schedule_id);
								BeginnerCupPhaseData    phaseData    = BeginnerCupPhaseDataManager.Get((int)m_send_get_cup_rank_users_phase_id);
								nameStr = scheduleData.name + " " + phaseData.name;
							}
							break;
							case CupType.CHALLENGE:
							{
								ChallengeCupScheduleData scheduleData = ChallengeCupScheduleDataManager.Get(m_send_get_cup_rank_users_schedule_id);
								nameStr = scheduleData.name;
							}
							break;
							default:
								break;
							}
							buttonMsg = string.Format(TextDataManager.Change("MSG_CUPMENU_D_21"), nameStr);
						}
						DialogManager.mInstance.CallAppliDialogBase(buttonMsg,
																	 BaseDialog.ButtonType.Ok, null, true);
						if (m_prevState == STATE.OLD_RANK_SELECT_CHALLENGE) {
							e_oldRankSelectChallenge.SetState(CupOldRankSelectChallenge.STATE.MAIN);
						}
						SetStateAndObj(m_prevState);
						return true;
					}
					SetStateAndObj(m_prevState);
				}
			}
			break;
			// ユーザー個人の昔のカップ情報取得
			case Common.ApiType.GetUserCupResults: {
				// Results are split into challenge and non-challenge lists, and each list is then
				// sorted newest first.
				MessageGetUserCupResults ret = (MessageGetUserCupResults)message;
				if (ret.IsSuccess == true) {
					// チャレンジカップ、一般カップ＆地域代表カップに仕分けする
					m_oldCupResultNormal    = new List<CupResult>();
					m_oldCupResultChallenge = new List<CupResult>();
					// Assumes mCupResults is non-null on success.
					foreach(CupResult result in ret.mCupResults) {
						if (result.cup_type.Value == (int)CupType.CHALLENGE) {
							m_oldCupResultChallenge.Add(result);
						}else{
							m_oldCupResultNormal.Add(result);
						}
					}
					// チャレンジカップソート（時差を考慮して時間を算出し比較する）
					if (1 < m_oldCupResultChallenge.Count) {
						// Compares start times after getTimeUserTimeZone conversion and returns -1
						// when a is later, so later cups come first. For example, if a starts ten
						// hours after b, ts is +36000 seconds and a sorts before b.
						m_oldCupResultChallenge.Sort(delegate (CupResult a, CupResult b) {
							DateTime at   = new DateTime();
							DateTime atUT = new DateTime();
							DateTime bt   = new DateTime();
							DateTime btUT = new DateTime();
							// A missing schedule leaves the default DateTime, the earliest
							// possible value, so such results sort to the end. Equal times return
							// 0, and List.Sort does not keep their order.
							ChallengeCupScheduleData aa = ChallengeCupScheduleDataManager.Get((int)a.target_schedule_value);
							ChallengeCupScheduleData bb = ChallengeCupScheduleDataManager.Get((int)b.target_schedule_value);
							if (aa != null) {
								at   = DateTime.Parse(aa.start_at);
								atUT = getTimeUserTimeZone(aa.time_zone_type, at);
							}
							if (bb != null) {
								bt   = DateTime.Parse(bb.start_at);
								btUT = getTimeUserTimeZone(bb.time_zone_type, bt);
							}
							TimeSpan ts = atUT - btUT;

							if (0 < ts.TotalSeconds) { return -1; }
							if (ts.TotalSeconds < 0) { return 1; }

							return 0;
						});
					}
					// 通常カップ＆地域カップソート（時差を考慮して時間を算出し比較する）
					if (1 < m_oldCupResultNormal.Count) {
						// Uses entry_start_at from the schedule table matching each result's cup
						// type; types other than CUP and REGULATION keep the default DateTime and
						// sort last.
						m_oldCupResultNormal.Sort(delegate (CupResult a, CupResult b) {
							DateTime at   = new DateTime();
							DateTime atUT = new DateTime();
							DateTime bt   = new DateTime();
							DateTime btUT = new DateTime();

							if (a.cup_type.Value == (int)CupType.CUP) {
								CupScheduleData aa = CupScheduleDataManager.Get((int)a.target_schedule_value);
								if (aa != null) {
									at   = DateTime.Parse(aa.entry_start_at);
									atUT = getTimeUserTimeZone(aa.time_zone_type, at);
								}
							} else if (a.cup_type.Value == (int)CupType.REGULATION) {
								RegulationCupScheduleData aa = RegulationCupScheduleDataManager.Get((int)a.target_schedule_value);
								if (aa != null) {
									at   = DateTime.Parse(aa.entry_start_at);
									atUT = getTimeUserTimeZone(aa.time_zone_type, at);
								}
							}
							if (b.cup_type.Value == (int)CupType.CUP) {
								CupScheduleData bb = CupScheduleDataManager.Get((int)b.target_schedule_value);
								if (bb != null) {
									bt   = DateTime.Parse(bb.entry_start_at);
									btUT = getTimeUserTimeZone(bb.time_zone_type, bt);
								}
							} else if (b.cup_type.Value == (int)CupType.REGULATION) {
								RegulationCupScheduleData bb = RegulationCupScheduleDataManager.Get((int)b.target_schedule_value);
								if (bb != null) {
									bt   = DateTime.Parse(bb.entry_start_at);
									btUT = getTimeUserTimeZone(bb.time_zone_type, bt);
								}
							}
							TimeSpan ts = atUT - btUT;

							if (0 < ts.TotalSeconds) { return -1; }
							if (ts.TotalSeconds < 0) { return 1; }

							return 0;
						});
					}
					StartFadeOut(STATE.OLD_RANK_TOP);
					// The back button is rebound to ClickBackButton once the past-results screen
					// is entered.
					MenuCommon.Instance.SetOnButtonClickReturnCallback(ClickBackButton);
					return true;
				} else {
					// 過去の記録が存在しない
					if (ret.Status == StatusCode.CUP_NOT_RECORD) {
						m_oldCupResultNormal    = new List<CupResult>();
						m_oldCupResultChallenge = new List<CupResult>();
						StartFadeOut(STATE.OLD_RANK_TOP);
						MenuCommon.Instance.SetOnButtonClickReturnCallback(ClickBackButton);
						return true;
					}
					SetStateAndObj(m_prevState);
				}
			}
			break;
		}

		return false;
	}

	/// <summary>
	/// Tutorial path: a successful SaveUser sends GetPossibilityCup back into this callback, and
	/// its success stores the cup data and calls CupInit. A GetPossibilityCup failure returns false
	/// with no state change.
	/// </summary>
	private bool CallbackMessageTutorial(Core.NetworkMessage message) {
		switch (message.Api) {
		case Common.ApiType.GetPossibilityCup:
			{
				MessageGetPossibilityCup ret = (MessageGetPossibilityCup)message;
				if (ret.IsSuccess == true) {
					GameStateManager.SetCurrentCupData(ret);
					CupInit();
					return true;
				}
			}
			break;
		case Common.ApiType.SaveUser:
			{
				MessageSaveUser ret = (MessageSaveUser)message;
				if (ret.IsSuccess == true) {
					new MessageGetPossibilityCup(CallbackMessageTutorial).Send();
					return true;
				} else {
					// A missing user item shows an error dialog whose close callback returns to
					// the title.
					if (ret.Status == StatusCode.USER_ITEM_NOT_FOUND) {
						DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_ERROR_10"),
																	 BaseDialog.ButtonType.Ok,
																	 delegate (Dialog dialog, int result) {
																		 GameStateManager.GotoTitle(false, false);
																	 },
																	 true);
						return true;
					}
				}
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// Runs after cup info is known and no master data setup is pending. Challenge cups fade
	/// straight to CUP_MENU. Other cups are checked with IsLost: a lost cup shows a dialog whose
	/// button 0 restores the previous state, and otherwise the top panel slides out to
	/// PHASE_SELECT.
	/// </summary>
	private void NextAfterGetCupInfo() {
		MenuCommon.Instance.SetOnButtonClickReturnCallback(ClickBackButton);
		if (m_cupSelectPanelTypeList[m_cupSelectPanelId] == CupType.CHALLENGE) {
			StartFadeOut(STATE.CUP_MENU);
		}else{
			if (m_nowCupResult != null && m_nowCupResult.IsLost()) {
				DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_CUPMENU_D_05"),
															BaseDialog.ButtonType.Ok,
															delegate (Dialog dialog, int result)
															{
																if (result == 0)
																{
                                                                    SetStateAndObj(m_prevState);
																}
															},
															true);
			}else{
				StartSlideOut(OBJ.OBJ_TOP, STATE.PHASE_SELECT);
			}
		}
	}

	/// <summary>
	/// Builds one CUP panel and returns false without building anything when schedule_data is null.
	/// offset is 1-based: offset 3 gives index 2, the name CupTopPanel3 and an x position of 2 *
	/// PANEL_WIDTH.
	/// </summary>
	private bool MakeCupSelectPanelCup(GameObject parent_obj, CupScheduleData schedule_data, int offset, bool is_end = false) {
		if (schedule_data != null) {
			if (m_posCupInfo.IsEntry()) {

				// Records the index of the panel whose schedule the user entered as a CUP;
				// SetBadgeSelectCup compares it with each panel.
				foreach(CurrentCup curCup in m_posCupInfo.current_cups) {
					if (curCup.cup_type == (int)CupType.CUP && curCup.target_schedule_value == schedule_data.id) {
						m_registPanelId = offset - 1;
					}
				}
			}

			// A per-call local, so each panel's click delegates capture their own index.
			int select_panel_num = offset - 1;
			GameObject panel = Instantiate(Resources.Load(PANEL_PREFAB)) as GameObject;
			panel.transform.SetParent(parent_obj.transform);
			panel.name = "CupTopPanel" + (select_panel_num + 1);
			Button _button = panel.GetComponent<Button>();
			_button.onClick.AddListener(delegate () {
				ClickCupSelectButton(select_panel_num);
			});

			CupTopPanel obj = panel.GetComponent<CupTopPanel>();
			obj.SetPattern(CupTopPanel.PATTERN.TITLE_NORMAL);

			RectTransform rect = panel.GetComponent<RectTransform>();
			rect.anchoredPosition3D = new Vector3(select_panel_num * PANEL_WIDTH, 0, 0);
			rect.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			// world_cup_type must be 1 to 3. It maps to index 0 to 2, which picks the asset number
			// (1, 1, 2) and the texture name; other values throw IndexOutOfRangeException.
			int[] PanelNo = { 1, 1, 2 };
			int panel_index = schedule_data.world_cup_type - 1;
			string panel_asset_name = string.Format(CUP_ASSET_TOP_PANEL_NAME, PanelNo[panel_index]);
			AssetBundle asset = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(panel_asset_name);
			if (asset != null) {
				string[] asset_name_array = { "PanelCupNational", "PanelCupContinent", "PanelCupWorld" };
				panel.GetComponent<RawImage>().texture = asset.LoadAsset(asset_name_array[panel_index], typeof(Texture2D)) as Texture2D;
			}

			// 詳細確認のボタン
			GameObject infoButton = obj.e_Button_Info;
			infoButton.GetComponent<Button>().onClick.AddListener(delegate () {
				ClickInfoButton(select_panel_num);
			});

			// Ended panels hide the detail button, but its listener is still attached.
			if (is_end == true) {
				infoButton.SetActive(false);
			} else {
				infoButton.SetActive(true);
			}

			// テキスト登録
			obj.e_Text_Title.GetComponent<Text>().text     = schedule_data.name;
			obj.e_Text_Main_Info.GetComponent<Text>().text = schedule_data.description;

			PossibilityCupInfo posCupInfo = GameStateManager.mCurrentCupData.possibilityCupInfo;
			bool isEnoughCondition = false;
			CurrentCup currentCup = null;
			// Matches on schedule id alone. When a match is found, currentCup holds it for the
			// grade icon; otherwise the icon is hidden.
			if (posCupInfo.current_cups != null) {
				int currentCupsNum = posCupInfo.current_cups.Count;
				for (int i = 0; i < currentCupsNum; i++) {
					currentCup = posCupInfo.current_cups[i];
					if (currentCup.target_schedule_value != null && currentCup.target_schedule_value == schedule_data.id) {
						isEnoughCondition = true;
						break;
					}
				}
			}

			// ランクパネル表示
			if (isEnoughCondition == true) {
				obj.SetGradeIcon((CupScheduleData.WorldCupType)schedule_data.world_cup_type, (CupCommon.RankGroupType)currentCup.rank_group);
			}
			else {
				obj.SetGradeIconActive(false);
			}

			// ルールテキスト登録
			RegulationData ruleData = RegulationDataManager.Get(schedule_data.regulation_id);
			// The rule text is empty when no regulation data exists or its id is 0.
			string ruleName = (ruleData != null && ruleData.id != 0) ? ruleData.name : string.Empty;
			GameObject ruleBaseObj = obj.e_AwardInfoBase.transform.Find("InfoText").gameObject;
			ruleBaseObj.GetComponent<Text>().text = ruleName;
			ruleBaseObj.GetComponent<Text>().color = GameCommonManager.TRAINING_TEXT_COLOR_YELLOW;
			
			// 報酬情報の配置
			CupAwardData awardData = CupAwardDataManager.GetMainAward(schedule_data.GetMainAwardGroupId());
			// Without a main award, the player, item and info award objects are all hidden.
			if (awardData != null) {
				SetPanelAwardInfo(panel, awardData.cup_award_items);
			}else{
				obj.e_AwardPlayer.SetActive(false);
				obj.e_AwardItem.SetActive(false);
				obj.e_AwardInfoBase.SetActive(false);
			}

			// 残り時間配置
			GameObject timeBase = obj.e_TimeBase;
			// The remaining-time block is hidden unless the user has entered this cup and the
			// entry's current phase is within its start and end time; the time shown counts down
			// to that phase's end.
			timeBase.SetActive(false);
			CurrentCup entry_cup_data = m_posCupInfo.GetEntryCup((int)CupType.CUP, schedule_data.id);
			if (entry_cup_data != null) {
				int target_phase_id = (int)entry_cup_data.target_phase_id;
				CupPhaseData phase_data = CupPhaseDataManager.Get(target_phase_id);
				if (phase_data != null	&& GameStateManager.IsWithinTheTime(phase_data.time_zone_type, phase_data.start_at, phase_data.end_at)) {
                    GameObject date_text = timeBase.transform.Find("Text_Date").gameObject;
					SetRemainTime(date_text, phase_data.time_zone_type, phase_data.end_at);
					timeBase.SetActive(true);
				}
			}

			// The badge code finds this panel by the name given above, under
			// e_cupObjAll[0].scrollObjChild, so parent_obj must be that object for the lookup to
			// work.
			SetBadgeSelectCup(schedule_data.id, offset, is_end);

			return true;
		}
		return false;
	}

	// パネルのバッジ表示
	private void SetBadgeSelectCup(int schedule_id, int panel_offset, bool is_end = false) {
		// Chooses a notice state from the schedule's time windows and darkens the panel through
		// e_Black. The badge is hidden when the first or last phase data is missing.
		CupScheduleData schedule_data = CupScheduleDataManager.Get(schedule_id);
		GameObject parent_obj = e_cupObjAll[0].scrollObjChild;
		GameObject cup_panel = parent_obj.transform.Find("CupTopPanel"+ (panel_offset)).gameObject;
		CupTopPanel panel = cup_panel.GetComponent<CupTopPanel>();
		if (schedule_data != null && cup_panel != null && panel != null) {
			// The first phase is number 1 and the last is GetPhaseMax(); their start and end bound
			// the running period.
			int phase_max_num = schedule_data.GetPhaseMax();
			CupPhaseData phase_data = CupPhaseDataManager.GetData(schedule_data.id, 1);			// 先頭のPhaseData
			CupPhaseData last_phase_data = CupPhaseDataManager.GetData(schedule_data.id, phase_max_num);	// 最後のPhase

			if (phase_data != null && last_phase_data != null) {
				string entry_start_at = schedule_data.entry_start_at;		// 参加開始のエントリー
				string entry_end_at   = schedule_data.entry_end_at;			// 参加締め切り
				string phase_start_at = phase_data.start_at;				// 最初のフェーズの開催日
				string phase_end_at   = last_phase_data.end_at;				// 最後のフェーズ終了
				NOTICE_STATE state = NOTICE_STATE.RECEIVE;

				if (is_end == false) {
					// 参加可能終了日が未経過 / 最後のフェーズ開催中（最後なので参加は不可能になる）
					// エントリー開始
					if (GameStateManager.IsWithinTheTime(phase_data.time_zone_type, entry_start_at, entry_end_at)) {
						// REGIST only for the panel the user registered in; every other panel in
						// its entry window is RECEIVE and raises m_isNormalCupEntryPeriod, which
						// this method never clears.
						if (m_registPanelId == -1 || m_registPanelId != panel_offset - 1){
							state = NOTICE_STATE.RECEIVE;
							m_isNormalCupEntryPeriod = true;
						}else{
							state = NOTICE_STATE.REGIST;
						}
						panel.e_Black.SetActive(false);
						// エントリー期間
					} else if (GameStateManager.IsWithinTheTime(phase_data.time_zone_type, entry_end_at, phase_start_at)) {
						state = NOTICE_STATE.REGIST_AFTER;
						panel.e_Black.SetActive(false);
						// 開催期間中
					} else if (GameStateManager.IsWithinTheTime(phase_data.time_zone_type, phase_start_at, phase_end_at)) {
						// 天皇杯もしくは、通常カップで予選トーナメントが終了している場合は受領状態へ戻す
						bool isAllPlayNoPlay = false;
						// While phases run, a cup that allows middle entry is shown as receivable
						// when the user has neither a REGULATION entry nor an entry in this CUP.
						if (m_posCupInfo.GetEntryCup((int)CupType.REGULATION) == null && m_posCupInfo.GetEntryCup((int)CupType.CUP, schedule_data.id) == null && schedule_data.IsMiddleEntry() == true) {
							isAllPlayNoPlay = true;
						}
						if (isAllPlayNoPlay == true) {
							state = NOTICE_STATE.RECEIVE;
							panel.e_Black.SetActive(false);
						}else{
							// An OPEN panel is darkened when the user has not entered it. For an
							// entered world_cup_type 1 cup, it is darkened only when the saved
							// m_IsLostEntryCup flag is set.
							state = NOTICE_STATE.OPEN;
							CurrentCup currentCup = m_posCupInfo.GetEntryCup((int)CupType.CUP, schedule_id);
							if (currentCup != null) {
								if (schedule_data.world_cup_type == 1) {
									if (SaveDataManager.Data.m_IsLostEntryCup) {
										panel.e_Black.SetActive(true);
									}else{
										panel.e_Black.SetActive(false);
									}
								}else{
									panel.e_Black.SetActive(false);
								}
							}else{
								panel.e_Black.SetActive(true);
							}
						}
						// 全ての期間終了
					} else {
						state = NOTICE_STATE.END;
						panel.e_Black.SetActive(true);
					}
				} else {
						// is_end forces END and the dark overlay whatever the time windows say.
						state = NOTICE_STATE.END;
						panel.e_Black.SetActive(true);
				}
				// バッジと文字を表示
				panel.e_Badge_Notice.SetActive(true);
				GameObject bageTextObj = panel.e_Badge_Notice.transform.Find("Text").gameObject;
				SetBadgeStr(bageTextObj, state);
			} else {
				panel.e_Badge_Notice.SetActive(false);
			}
		}
	}
}
