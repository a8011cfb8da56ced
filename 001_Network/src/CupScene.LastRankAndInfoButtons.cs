/*
 * Builds the cup scene's "last result" presentation and handles state changes and button taps on
 * the cup selection and info screens. SetLastRank reads the entry at m_lastCupListId in
 * m_lastCupResult. It sets the title, the rank display (through the two rank helpers), the
 * next-stage telop and the grade band, then sets m_lastRankState to START. SetStateAndObj is the
 * single entry point for state changes: it records the previous state, shows or hides the scene
 * objects listed in OBJ_FLG_TBL, and runs per-state setup that depends on where the scene came
 * from. The click handlers check m_nowState first and ignore taps made in any other state.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class CupScene : SceneBaseInMenuCommon
{
	private void SetLastRank()
	{
		// Does nothing unless the list is non-empty and m_lastCupListId indexes an existing entry;
		// m_lastCupListId is never checked against negative values here.
		if (m_lastCupResult != null && m_lastCupResult.Count > 0 && m_lastCupResult.Count > m_lastCupListId)
		{
			// Puts the result object back at its anchored origin before it is shown again.
			RectTransform component = e_lastResultAnimObj.obj.GetComponent<RectTransform>();
			component.anchoredPosition3D = new Vector3(0f, 0f, 0f);
			CupType cup_type = (CupType)(int)m_lastCupResult[m_lastCupListId].cup_type;
			string empty = string.Empty;
			// The phase number treated as final for a CUP. It stays FINAL_PHASE_IN_COUNTRY unless
			// the schedule exists and its world_cup_type is not 1, in which case it becomes
			// FINAL_PHASE_CONTINENT.
			int num = FINAL_PHASE_IN_COUNTRY;
			CupScheduleData cupScheduleData = DataBase.ManagerBase<CupScheduleDataManager, CupScheduleData>.Get(m_lastCupResult[m_lastCupListId].target_schedule_value.Value);
			if (cup_type == CupType.CUP)
			{
				if (cupScheduleData != null && cupScheduleData.world_cup_type != 1)
				{
					// Title format 01 adds a grade word picked by rank_group; format 02 and the
					// non-CUP path have no grade word. A missing schedule falls through to format
					// 02.
					string arg = StringUtility.Format(TextDataManager.Change("MSG_PHASERESULT_T_01"), m_lastCupResult[m_lastCupListId].GetCupPhaseName(), string.Empty, GRADE_WORD[m_lastCupResult[m_lastCupListId].rank_group]);
					empty = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_RESULT01"), arg);
					num = FINAL_PHASE_CONTINENT;
				}
				else
				{
					string arg2 = StringUtility.Format(TextDataManager.Change("MSG_PHASERESULT_T_02"), m_lastCupResult[m_lastCupListId].GetCupPhaseName(), string.Empty);
					empty = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_RESULT01"), arg2);
				}
			}
			else
			{
				empty = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_RESULT01"), m_lastCupResult[m_lastCupListId].GetCupPhaseName());
			}
			GameObject gameObject = e_lastResultAnimObj.obj.transform.Find("TitleBase/TextTitle").gameObject;
			gameObject.GetComponent<Text>().text = empty;
			gameObject.SetActive(true);
			GameObject gameObject2 = e_lastResultAnimObj.obj.transform.Find("Rank").gameObject;
			int rank = m_lastCupResult[m_lastCupListId].phase_ranking;
			// A win without playing is always shown as first place, whatever phase_ranking holds.
			if (m_lastCupResult[m_lastCupListId].is_win_without_playing)
			{
				rank = 1;
			}
			// Hides every child of Rank so that the helper called next only needs to switch on the
			// parts it uses.
			foreach (Transform item in gameObject2.transform)
			{
				item.gameObject.SetActive(false);
			}
			if (rank >= 1 && rank <= 3)
			{
				SetLastRankRanking123(rank);
			}
			else
			{
				SetLastRankRankingUnder4(rank, gameObject2);
			}
			// Four flags decide the telop. flag: not lost and before the final phase. flag2: final
			// phase reached, phase data missing, or a CHALLENGE cup. flag3: lost. flag4: a CUP
			// that is not lost and not final, with world_cup_type other than 1.
			// m_isLastRankInGrade is reset here and only the CUP case can set it back to true.
			bool flag = false;
			bool flag2 = false;
			bool flag3 = false;
			bool flag4 = false;
			m_isLastRankInGrade = false;
			CupScheduleData cupScheduleData2 = null;
			CupType q = cup_type;
			switch (q)
			{
			case CupType.CUP:
			{
				CupPhaseData cupPhaseData = DataBase.ManagerBase<CupPhaseDataManager, CupPhaseData>.Get(m_lastCupResult[m_lastCupListId].target_phase_id.Value);
				if (cupPhaseData != null)
				{
					int phase_number = cupPhaseData.phase_number;
					if (phase_number == num)
					{
						// On the final phase, the grade band is shown only for world_cup_type 1 or
						// 2, and only when GetNextCup returns a following schedule.
						flag2 = true;
						if (cupScheduleData.world_cup_type == 1 || cupScheduleData.world_cup_type == 2)
						{
							int value = m_lastCupResult[m_lastCupListId].target_schedule_value.Value;
							CupScheduleData cup = DataBase.ManagerBase<CupScheduleDataManager, CupScheduleData>.Get(value);
							cupScheduleData2 = CupScheduleDataManager.GetNextCup(cup);
							if (cupScheduleData2 != null)
							{
								m_isLastRankInGrade = true;
								m_isPlayLastRankInGrade = false;
							}
							else
							{
								m_isLastRankInGrade = false;
							}
						}
						else
						{
							m_isLastRankInGrade = false;
						}
					}
					else if (!m_lastCupResult[m_lastCupListId].IsLost() && phase_number <= num - 1)
					{
						if (cupScheduleData.world_cup_type != 1)
						{
							m_isLastRankInGrade = true;
							m_isPlayLastRankInGrade = false;
							flag4 = true;
						}
						flag = true;
					}
					// Runs after the branch above, so a lost CUP result has m_isLastRankInGrade
					// recomputed from the next cup even if the final-phase branch already set it.
					// The lost flag is written to save data right away.
					if (m_lastCupResult[m_lastCupListId].IsLost())
					{
						flag3 = true;
						SaveDataManager.Data.m_IsLostEntryCup = true;
						SaveDataManager.Save();
						int value2 = m_lastCupResult[m_lastCupListId].target_schedule_value.Value;
						CupScheduleData cup2 = DataBase.ManagerBase<CupScheduleDataManager, CupScheduleData>.Get(value2);
						cupScheduleData2 = CupScheduleDataManager.GetNextCup(cup2);
						if (cupScheduleData2 != null)
						{
							m_isLastRankInGrade = true;
							m_isPlayLastRankInGrade = false;
						}
						else
						{
							m_isLastRankInGrade = false;
						}
					}
				}
				else
				{
					flag2 = true;
				}
				break;
			}
			case CupType.REGULATION:
			{
				int phaseNumber = RegulationCupPhaseDataManager.GetPhaseNumber(m_lastCupResult[m_lastCupListId].target_phase_id.Value);
				if (phaseNumber == FINAL_PHASE_REGULATION)
				{
					flag2 = true;
				}
				else if (!m_lastCupResult[m_lastCupListId].IsLost() && phaseNumber <= FINAL_PHASE_REGULATION - 1)
				{
					flag = true;
				}
				if (m_lastCupResult[m_lastCupListId].IsLost())
				{
					SaveDataManager.Data.m_IsLostEntryCup = true;
					SaveDataManager.Save();
					flag3 = true;
				}
				break;
			}
			case CupType.TUTORIAL:
			{
				// The tutorial compares the raw target_phase_id with its final phase and does not
				// look up a phase number.
				int value3 = m_lastCupResult[m_lastCupListId].target_phase_id.Value;
				if (value3 == FINAL_PHASE_TUTORIAL)
				{
					flag2 = true;
				}
				else if (!m_lastCupResult[m_lastCupListId].IsLost() && value3 <= FINAL_PHASE_TUTORIAL - 1)
				{
					flag = true;
				}
				break;
			}
			case CupType.BEGINNER:
			{
				int phaseNumber2 = BeginnerCupPhaseDataManager.GetPhaseNumber(m_lastCupResult[m_lastCupListId].target_phase_id.Value);
				if (phaseNumber2 == FINAL_PHASE_BEGINNER)
				{
					flag2 = true;
				}
				else if (!m_lastCupResult[m_lastCupListId].IsLost() && phaseNumber2 <= FINAL_PHASE_BEGINNER - 1)
				{
					flag = true;
				}
				if (m_lastCupResult[m_lastCupListId].IsLost())
				{
					flag3 = true;
				}
				break;
			}
			// A challenge cup always counts as reaching the end, so it always gets the
			// congratulation telop.
			case CupType.CHALLENGE:
				flag2 = true;
				break;
			}
			GameObject gameObject3 = e_lastResultAnimObj.obj.transform.Find("NextStageBase/TelopNext").gameObject;
			e_lastResultAnimObj.obj.transform.Find("InGrade").gameObject.SetActive(false);
			AssetBundle assetBundle = null;
			// The result asset bundle is loaded and the NextStageBase image is made opaque only
			// when a telop or a grade band will be shown.
			if (flag || flag2 || flag3 || m_isLastRankInGrade)
			{
				assetBundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(CUP_ASSET_RESULT_NAME);
				GameObject gameObject4 = e_lastResultAnimObj.obj.transform.Find("NextStageBase").gameObject;
				Image component2 = gameObject4.GetComponent<Image>();
				Color black = Color.white;
				black.a = 1f;
				component2.color = black;
				component2.enabled = true;
			}
			// flag takes priority: a result that advances shows the go-to-next texture even if
			// another flag is also set. Otherwise flag2 or flag3 shows the congratulation texture.
			// With no flag set, the telop is hidden.
			if (flag)
			{
				if (assetBundle != null && !string.IsNullOrEmpty(CUP_ASSET_GO_TO_NEXT_NAME))
				{
					Texture tex = assetBundle.LoadAsset(CUP_ASSET_GO_TO_NEXT_NAME, typeof(Texture)) as Texture;
					GameCommonManager.ChangeImage(gameObject3, tex, false);
				}
				gameObject3.SetActive(true);
			}
			else if (flag2 || flag3)
			{
				if (assetBundle != null && !string.IsNullOrEmpty(CUP_ASSET_CONGRATULATION_NAME))
				{
					Texture tex2 = assetBundle.LoadAsset(CUP_ASSET_CONGRATULATION_NAME, typeof(Texture)) as Texture;
					GameCommonManager.ChangeImage(gameObject3, tex2, false);
				}
				gameObject3.SetActive(true);
			}
			else
			{
				gameObject3.SetActive(false);
			}
			if (m_isLastRankInGrade)
			{
				// num2 is the rank group used to pick a band sprite; 0 hides the band. In the two
				// branches that use cupScheduleData2, it is non-null. m_isLastRankInGrade reached
				// true there through a GetNextCup result that was not null, because the flag4 path
				// is taken by its own branch.
				PossibilityCupInfo possibilityCupInfo = GameStateManager.mCurrentCupData.possibilityCupInfo;
				int num2 = 0;
				if (flag3 && !flag2)
				{
					// After a loss outside the final phase, the group is first looked up by
					// schedule id. If that gives 0, it falls back to phase 1 of the next cup.
					num2 = getCurrentCupRankGroupByScheduleId(m_lastCupResult[m_lastCupListId].target_schedule_value.Value, possibilityCupInfo, CupType.CUP);
					if (num2 == 0)
					{
						CupPhaseData data = CupPhaseDataManager.GetData(cupScheduleData2.id, 1);
						num2 = getCurrentCupRankGroupByPhaseId(data.id, possibilityCupInfo, CupType.CUP);
					}
				}
				else if (flag4)
				{
					// Non-final CUP result: the group is taken from the FINAL_PHASE_CONTINENT
					// phase of the same schedule.
					CupPhaseData data2 = CupPhaseDataManager.GetData(m_lastCupResult[m_lastCupListId].target_schedule_value.Value, FINAL_PHASE_CONTINENT);
					num2 = getCurrentCupRankGroupByPhaseId(data2.id, possibilityCupInfo, CupType.CUP);
				}
				else
				{
					CupPhaseData data3 = CupPhaseDataManager.GetData(cupScheduleData2.id, 1);
					num2 = getCurrentCupRankGroupByPhaseId(data3.id, possibilityCupInfo, CupType.CUP);
				}
				Transform transform = e_lastResultAnimObj.obj.transform.Find("InGrade/Base");
				if (num2 != 0)
				{
					// The loader's UnLoadAssetBundle is called before the grade band bundle is
					// loaded.
					AssetBundleLoader instance = AssetBundleLoader.mInstance;
					if (instance != null)
					{
						instance.UnLoadAssetBundle();
					}
					AssetBundle assetBundle2 = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(CUP_ASSET_GRADE_BAND_NAME);
					if (null != assetBundle2)
					{
						// The sprite name is zero-padded from num2 - 1; for example, num2 = 3
						// gives "grade_02_band". A group of 11 or more gives three digits after
						// "grade_".
						Sprite sprite = assetBundle2.LoadAsset("grade_0" + (num2 - 1) + "_band", typeof(Sprite)) as Sprite;
						// Uses Unity's object truth test. A missing sprite clears the image so
						// that no band from an earlier result is left on it.
						if ((bool)sprite)
						{
							transform.GetComponent<Image>().sprite = sprite;
						}
						else
						{
							transform.GetComponent<Image>().sprite = null;
						}
					}
					transform.gameObject.SetActive(true);
				}
				else
				{
					transform.gameObject.SetActive(false);
				}
				Transform transform2 = e_lastResultAnimObj.obj.transform.Find("InGrade/Text");
				transform2.GetComponent<Text>().text = TextDataManager.Change("MSG_CUP_LAST_RANK_NEXT_STAGE");
			}
			// The secretary window and its parts start hidden. Only the white flash is switched on
			// before the START state drives the sequence.
			e_lastResultAnimObj.obj.transform.Find("Secretary_Window").gameObject.SetActive(false);
			e_lastResultAnimObj.obj.transform.Find("Secretary_Window/Text").gameObject.SetActive(false);
			e_lastResultAnimObj.obj.transform.Find("Secretary_Window/ItemText").gameObject.SetActive(false);
			e_lastResultAnimObj.obj.transform.Find("Secretary_Window/ButtonDown").gameObject.SetActive(false);
			e_lastResultAnimObj.obj.transform.Find("Secretary_Window/ItemFrame").gameObject.SetActive(false);
			base.transform.Find("WhiteFlash").gameObject.SetActive(true);
			m_lastRankState = LAST_RANK_STATE.START;
			// The post trigger is turned off while the last result is on screen.
			if (mPostTrigger != null)
			{
				mPostTrigger.IsActive = false;
			}
		}
	}

	/// <summary>
	/// Shows the podium look for ranks 1 to 3. Textures are indexed by rank - 1, so rank 2 loads
	/// "PhaseResultRank1" into the rank image and both scale effects. The trophy, loaded from
	/// Resources, appears only for rank 1, as "trophy0". Ranks outside 1 to 3 do nothing.
	/// </summary>
	private void SetLastRankRanking123(int rank)
	{
		if (rank >= 1 && rank <= 3)
		{
			int num = rank - 1;
			GameObject gameObject = e_lastResultAnimObj.obj.transform.Find("Rank").gameObject;
			GameObject gameObject2 = e_lastResultAnimObj.obj.transform.Find("trophy").gameObject;
			GameObject gameObject3 = gameObject.transform.Find("ImageRank").gameObject;
			GameObject gameObject4 = gameObject.transform.Find("ScaleEffect0").gameObject;
			GameObject gameObject5 = gameObject.transform.Find("ScaleEffect1").gameObject;
			if (rank == 1)
			{
				gameObject2.GetComponent<RawImage>().texture = (Resources.Load("Scene/Cup/Sprite/trophy" + num) as Texture);
				gameObject2.SetActive(true);
			}
			else
			{
				gameObject2.SetActive(false);
			}
			gameObject.transform.Find("Effect0").gameObject.SetActive(true);
			gameObject.transform.Find("Effect1").gameObject.SetActive(true);
			gameObject.transform.Find("SlideEffect").gameObject.SetActive(true);
			gameObject.transform.Find("SlideEffect2").gameObject.SetActive(true);
			// If the result bundle fails to load, the effects stay on but the rank image and scale
			// effects stay hidden from the earlier reset.
			AssetBundle assetBundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(CUP_ASSET_RESULT_NAME);
			if (null != assetBundle)
			{
				gameObject3.GetComponent<RawImage>().texture = (assetBundle.LoadAsset("PhaseResultRank" + num, typeof(Texture2D)) as Texture2D);
				gameObject3.SetActive(true);
				gameObject4.GetComponent<RawImage>().texture = (assetBundle.LoadAsset("PhaseResultRank" + num, typeof(Texture2D)) as Texture2D);
				gameObject4.SetActive(true);
				gameObject5.GetComponent<RawImage>().texture = (assetBundle.LoadAsset("PhaseResultRank" + num, typeof(Texture2D)) as Texture2D);
				gameObject5.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Hides every podium element, then shows either a numbered rank or the rank-out text. Rank 0
	/// and any rank above RANK_OUT_BOARDER get the rank-out text. Rank 5 with a higher border shows
	/// the suffix from GetRankEndString plus the number formatted by MSG_PHASERESULT_T_06. Negative
	/// ranks take the numbered path.
	/// </summary>
	private void SetLastRankRankingUnder4(int rank, GameObject parent_obj)
	{
		GameObject gameObject = e_lastResultAnimObj.obj.transform.Find("trophy").gameObject;
		gameObject.SetActive(false);
		GameObject gameObject2 = parent_obj.transform.Find("ImageRank").gameObject;
		gameObject2.SetActive(false);
		parent_obj.transform.Find("Effect0").gameObject.SetActive(false);
		parent_obj.transform.Find("Effect1").gameObject.SetActive(false);
		parent_obj.transform.Find("SlideEffect").gameObject.SetActive(false);
		parent_obj.transform.Find("SlideEffect2").gameObject.SetActive(false);
		parent_obj.transform.Find("ScaleEffect0").gameObject.SetActive(false);
		parent_obj.transform.Find("ScaleEffect1").gameObject.SetActive(false);
		if (rank != 0 && rank <= RANK_OUT_BOARDER)
		{
			GameObject gameObject3 = parent_obj.transform.Find("OtherRankText").gameObject;
			gameObject3.SetActive(true);
			gameObject3.GetComponent<Text>().text = GameCommonManager.GetRankEndString(rank);
			GameObject gameObject4 = parent_obj.transform.Find("OtherRankText/NumText").gameObject;
			gameObject4.SetActive(true);
			gameObject4.GetComponent<Text>().text = StringUtility.Format(TextDataManager.Change("MSG_PHASERESULT_T_06"), rank);
		}
		else
		{
			GameObject gameObject5 = parent_obj.transform.Find("RankOutText").gameObject;
			gameObject5.SetActive(true);
			gameObject5.GetComponent<Text>().text = TextDataManager.Change("MSG_PHASERESULT_T_07");
		}
	}

	private void SetStateAndObj(STATE new_state)
	{
		// WAIT_RESPONSE is never recorded as the previous state, so after a network wait
		// m_prevState still names the screen that started the request.
		if (m_nowState != STATE.WAIT_RESPONSE)
		{
			m_prevState = m_nowState;
		}
		m_nowState = new_state;
		// Only states numbered below 22 apply the visibility table. Its row is the new state and
		// its column is the object index for the first 18 entries of e_cupObjAll.
		if ((int)m_nowState < 22)
		{
			for (int i = 0; i < 18; i++)
			{
				// Skips objects that are missing or already in the wanted state, so Disable runs
				// only on a real change from shown to hidden.
				if (!(e_cupObjAll[i].baseObj != null) || e_cupObjAll[i].baseObj.activeSelf == OBJ_FLG_TBL[(int)new_state, i])
				{
					continue;
				}
				e_cupObjAll[i].baseObj.SetActive(OBJ_FLG_TBL[(int)new_state, i]);
				// Objects being shown need nothing more. For the four list objects being hidden,
				// Disable is also called on their list component.
				if (OBJ_FLG_TBL[(int)new_state, i])
				{
					continue;
				}
				switch ((OBJ)i)
				{
				case OBJ.OBJ_OLD_RANK_SELECT_CHALLENGE:
				{
					if (e_oldRankSelectChallenge != null)
					{
						e_oldRankSelectChallenge.Disable();
					}
					break;
				}
				case OBJ.OBJ_OLD_RANK_RANKING:
				{
					if (e_oldRanking != null)
					{
						e_oldRanking.Disable();
					}
					break;
				}
				case OBJ.OBJ_OLD_RANK_MATCH:
				{
					if (e_matchList != null)
					{
						e_matchList.Disable();
					}
					break;
				}
				case OBJ.OBJ_NOW_RANK:
				{
					if (e_nowRanking != null)
					{
						e_nowRanking.Disable();
					}
					break;
				}
				}
			}
		}
		MenuCommon instance = MenuCommon.Instance;
		// Per-state setup runs only while MenuCommon.Instance exists; the screen title below is
		// set either way.
		if (instance != null)
		{
			switch (m_nowState)
			{
			case STATE.BEGINNER_CLEAR_TUTORIAL:
				m_clearTutorialState = CLEAR_TUTORIAL_STATE.START;
				m_tutorial_msg_cnt = 0;
				break;
			case STATE.CHAMPIONSHIP:
				SceneChanger.Instance.SceneLoad(SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER);
				m_championshipState = CHAMPIONSHIP_STATE.START;
				instance.SetOnButtonClickReturnCallback(null);
				break;
			case STATE.CUP_SELECT:
				// The menu type changes only when returning from CUP_MENU. The top panel animation
				// starts from the current main panel every time.
				if (m_prevState == STATE.CUP_MENU)
				{
					instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER);
				}
				StartAnimTopPanel(e_cupObjAll[0].mainPanelId, -1, true, true);
				// The beginner phase-2 loss dialog is shown once, and the flag is cleared so that
				// later visits do not show it again.
				if (m_isBeginnerCupPhase2Lose)
				{
					string body = StringUtility.Format(TextDataManager.Change("MSG_CUPMENU_D_23"), 2, 2);
					DialogManager.mInstance.CallAppliDialogBase(body, BaseDialog.ButtonType.Ok, null, true, null, false);
					m_isBeginnerCupPhase2Lose = false;
				}
				SetBadgeSelectAll();
				break;
			case STATE.CUP_INFO:
				SetCupInfo();
				break;
			case STATE.CUP_HELP:
				break;
			case STATE.PHASE_SELECT:
				// When coming back from the cup menu or a ranking, the scroll content is moved so
				// that the main panel is in view. For example, mainPanelId 2 puts the content at x
				// = -2 × PANEL_WIDTH.
				if (m_prevState == STATE.CUP_MENU || m_prevState == STATE.OLD_RANK_RANKING)
				{
					instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER);
					GameObject scrollObjChild = e_cupObjAll[9].scrollObjChild;
					if (scrollObjChild != null)
					{
						RectTransform component = scrollObjChild.GetComponent<RectTransform>();
						int num = e_cupObjAll[9].mainPanelId * PANEL_WIDTH;
						component.anchoredPosition3D = new Vector3(-num, 0f, 0f);
					}
				}
				break;
			case STATE.OLD_RANK_TOP:
				if (m_prevState == STATE.OLD_RANK_SELECT_CHALLENGE)
				{
					instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER);
				}
				else if (m_prevState == STATE.CUP_SELECT)
				{
					GameObject scrollObjChild2 = e_cupObjAll[3].scrollObjChild;
					GameObject gameObject = scrollObjChild2.transform.Find("OldRankTopPanel1").gameObject;
					CupTopPanel component2 = gameObject.GetComponent<CupTopPanel>();
					component2.SetPattern(CupTopPanel.PATTERN.TITLE_BIG);
					component2.e_Text_Title_Big.GetComponent<Text>().text = TextDataManager.Change("MSG_CUPRECORD_T_03");
					component2.e_Text_Main_Info_4.GetComponent<Text>().text = TextDataManager.Change("MSG_CUPRECORD_T_05");
					GameObject gameObject2 = scrollObjChild2.transform.Find("OldRankTopPanel2").gameObject;
					CupTopPanel component3 = gameObject2.GetComponent<CupTopPanel>();
					component3.SetPattern(CupTopPanel.PATTERN.TITLE_BIG);
					component3.e_Text_Title_Big.GetComponent<Text>().text = TextDataManager.Change("MSG_CUPRECORD_T_04");
					component3.e_Text_Main_Info_4.GetComponent<Text>().text = TextDataManager.Change("MSG_CUPRECORD_T_06");
				}
				StartAnimRankTopPanel(e_cupObjAll[3].mainPanelId, -1, true, true);
				break;
			case STATE.OLD_RANK_SELECT_CUP:
				// The cup panels are rebuilt only when entering from OLD_RANK_TOP; coming back
				// from deeper screens keeps the existing panels and scroll position.
				if (m_prevState == STATE.OLD_RANK_TOP)
				{
					GameObject scrollObjChild3 = e_cupObjAll[4].scrollObjChild;
					DestroyRankCupPanel(scrollObjChild3);
					m_rankCupPanelNum = 0;
					for (int j = 0; j < m_oldCupResultNormal.Count; j++)
					{
						int value = m_oldCupResultNormal[j].target_schedule_value.Value;
						// cup_type 1 is looked up as a normal cup schedule and any other value as
						// a regulation cup schedule. Panel ids are 1-based (j + 1), and only
						// panels that build successfully are counted.
						if (m_oldCupResultNormal[j].cup_type.Value == 1)
						{
							CupScheduleData data = DataBase.ManagerBase<CupScheduleDataManager, CupScheduleData>.Get(value);
							if (MakePanelRankCupSelectCup(scrollObjChild3, j + 1, data))
							{
								m_rankCupPanelNum++;
							}
						}
						else
						{
							RegulationCupScheduleData data2 = DataBase.ManagerBase<RegulationCupScheduleDataManager, RegulationCupScheduleData>.Get(value);
							if (MakePanelRankCupSelectRegulationCup(scrollObjChild3, j + 1, data2))
							{
								m_rankCupPanelNum++;
							}
						}
					}
					RectTransform component4 = scrollObjChild3.GetComponent<RectTransform>();
					int num2 = 0;
					// The scroll width is one PANEL_WIDTH per panel after the first. For example,
					// 3 panels give 2 × PANEL_WIDTH, and 0 or 1 panel gives width 0.
					if (m_rankCupPanelNum >= 2)
					{
						num2 = PANEL_WIDTH * (m_rankCupPanelNum - 1);
					}
					component4.sizeDelta = new Vector2(num2, component4.sizeDelta.y);
					StartAnimRankCupPanel(e_cupObjAll[4].mainPanelId, -1, true, true);
				}
				break;
			case STATE.OLD_RANK_PHASE:
				if (m_prevState == STATE.OLD_RANK_SELECT_CUP)
				{
					SetRankPhasePanel();
				}
				else if (m_prevState == STATE.OLD_RANK_RANKING)
				{
					instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER);
					GameObject scrollObjChild4 = e_cupObjAll[6].scrollObjChild;
					if (scrollObjChild4 != null)
					{
						RectTransform component5 = scrollObjChild4.GetComponent<RectTransform>();
						int num3 = e_cupObjAll[6].mainPanelId * PANEL_WIDTH;
						component5.anchoredPosition3D = new Vector3(-num3, 0f, 0f);
					}
				}
				break;
			case STATE.OLD_RANK_RANKING:
				break;
			case STATE.OLD_RANK_MATCH:
				break;
			case STATE.CUP_MENU:
				// The menu panel is refreshed and the footer hidden only when coming from cup or
				// phase selection.
				if (m_prevState == STATE.CUP_SELECT || m_prevState == STATE.PHASE_SELECT)
				{
					SetMenuPanel();
					instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);
				}
				break;
			}
		}
		SetScreenTitle(m_nowState);
	}

	/// <summary>
	/// A tap on a side panel only sets up an auto-scroll toward it and turns off the back button. A
	/// tap on the centered panel makes the decision and stores the entry cup for that panel's type.
	/// </summary>
	public void ClickCupSelectButton(int id)
	{
		if (m_nowState != STATE.CUP_SELECT)
		{
			return;
		}
		TutorialManager.GetInstance().EndButton();
		MenuCommon.Instance.SetBackButtonEnable(true, false);
		if (e_cupObjAll[0].mainPanelId != id)
		{
			m_auto_scroll_panel_id_new = id;
			m_auto_scroll_panel_id_old = e_cupObjAll[0].mainPanelId;
			MenuCommon.Instance.SetBackButtonEnable(false, false);
		}
		else
		{
			Sound.PlayDecideSE();
			m_cupSelectPanelId = id;
			m_selectCurrentCup = m_posCupInfo.GetEntryCup((int)m_cupSelectPanelTypeList[m_cupSelectPanelId]);
			// The last panel, in NORMAL progress, first fetches the user's cup results. The scene
			// waits in WAIT_RESPONSE until CallbackMessage handles the reply. Otherwise the route
			// is chosen in order: challenge, tutorial, beginner, then a normal cup.
			if (m_selectPanelNum - 1 == id && m_cupProgressState == CUP_STATE.NORMAL)
			{
				SetStateAndObj(STATE.WAIT_RESPONSE);
				Network.MessageGetUserCupResults messageGetUserCupResults = new Network.MessageGetUserCupResults(CallbackMessage, null);
				messageGetUserCupResults.Send();
			}
			else if (m_cupSelectPanelTypeList[id] == CupType.CHALLENGE)
			{
				ChallengeTopToMenu(id);
			}
			else if (m_cupProgressState == CUP_STATE.TUTORIAL)
			{
				TutorialTopToPhase();
			}
			else if (m_cupProgressState == CUP_STATE.BEGINNER)
			{
				BeginnerTopToPhase(id);
			}
			else
			{
				CupTopToPhase(id);
			}
		}
	}

	public void ClickInfoButton(int id)
	{
		// Info opens only for the centered panel. The back button is pointed at ClickBackButton
		// before the state changes.
		if (m_nowState != STATE.CUP_SELECT || e_cupObjAll[0].mainPanelId != id)
		{
			return;
		}
		MenuCommon.Instance.SetOnButtonClickReturnCallback(ClickBackButton);
		m_infoPanelId = id;
		SetStateAndObj(STATE.CUP_INFO);
		Sound.PlayDecideSE();
	}

	public void ClickInfoToggleButtonAward()
	{
		if (m_nowState != STATE.CUP_INFO)
		{
			return;
		}
		GameObject baseObj = e_cupObjAll[1].baseObj;
		CupInfoPanel component = baseObj.GetComponent<CupInfoPanel>();
		// The handler acts only when its toggle is on, so the off event of the toggle being left
		// is ignored. Choosing the tab that is already selected skips the rebuild but still plays
		// the sound.
		if (component.e_MenuWindow.transform.Find("Btn1").gameObject.GetComponent<Toggle>().isOn)
		{
			if (m_currentBtnId != INFO_BTN.MAIN_AWARD)
			{
				m_currentBtnId = INFO_BTN.MAIN_AWARD;
				component.e_AwardWindow.SetActive(true);
				CloseInfoWebviewAll();
				// Refreshes the first four label toggles so that they reflect the new selection.
				for (int i = 0; i < 4; i++)
				{
					e_LabelToggle[i].UpdateView();
				}
			}
			Sound.PlayDecideSE();
		}
	}

	public void ClickInfoToggleButtonWebDate()
	{
		if (m_nowState != STATE.CUP_INFO)
		{
			return;
		}
		GameObject baseObj = e_cupObjAll[1].baseObj;
		CupInfoPanel component = baseObj.GetComponent<CupInfoPanel>();
		if (component.e_MenuWindow.transform.Find("Btn2").gameObject.GetComponent<Toggle>().isOn)
		{
			if (m_currentBtnId != INFO_BTN.WEB_DATE)
			{
				m_currentBtnId = INFO_BTN.WEB_DATE;
				// Web tabs hide the award window, set the header text and load a URL. The URL is
				// chosen by the user's division, region group and a URL type read from game
				// constants.
				component.e_AwardWindow.SetActive(false);
				for (int i = 0; i < 4; i++)
				{
					e_LabelToggle[i].UpdateView();
				}
				component.e_TextObjAll[4].GetComponent<Text>().text = TextDataManager.Change("MSG_CUPMENUDETAILS_T_09");
				WebViewUrlData webViewUrlData = WebViewUrlDataManager.GetUrlFromUrlType(GameStateManager.mUserData.mValue.division_id, GameStateManager.mUserRegionGroup, GameConstantDataManager.Get("URL_WEBVIEW_TYPE_CUP_INFO").intValue, true);
				SetInfoWebview(webViewUrlData);
			}
			Sound.PlayDecideSE();
		}
	}

	public void ClickInfoToggleButtonWebAward()
	{
		if (m_nowState != STATE.CUP_INFO)
		{
			return;
		}
		GameObject baseObj = e_cupObjAll[1].baseObj;
		CupInfoPanel component = baseObj.GetComponent<CupInfoPanel>();
		if (component.e_MenuWindow.transform.Find("Btn3").gameObject.GetComponent<Toggle>().isOn)
		{
			if (m_currentBtnId != INFO_BTN.WEB_AWARD)
			{
				m_currentBtnId = INFO_BTN.WEB_AWARD;
				// Same steps as the web-date tab, with the award header text and the URL type for
				// cup awards.
				component.e_AwardWindow.SetActive(false);
				for (int i = 0; i < 4; i++)
				{
					e_LabelToggle[i].UpdateView();
				}
				component.e_TextObjAll[4].GetComponent<Text>().text = TextDataManager.Change("MSG_CUPMENUDETAILS_T_10");
				WebViewUrlData webViewUrlData = WebViewUrlDataManager.GetUrlFromUrlType(GameStateManager.mUserData.mValue.division_id, GameStateManager.mUserRegionGroup, GameConstantDataManager.Get("URL_WEBVIEW_TYPE_CUP_AWARD").intValue, true);
				SetInfoWebview(webViewUrlData);
			}
			Sound.PlayDecideSE();
		}
	}
}
