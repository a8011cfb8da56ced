/*
 * Builds and animates the panels of the cup screen's past-ranking views: one clickable panel per
 * regulation cup, a row of phase panels showing the player's ranking and game count for each
 * phase, and the scale, slide and fade transitions between screen states. Panels are created and
 * later found purely by name plus a 1-based number ("RankSelectCupPanel" + n, "RankPhasePanel" + n
 * and so on), so creation, lookup, animation and destruction must agree on that numbering. Screen
 * changes go through m_nowState, m_prevState and m_nextState: StartSlideOut and StartFadeOut
 * record the target and enter a waiting state, and StartSlideIn and StartFadeIn restore the saved
 * state before applying the target through SetStateAndObj. GetResultComment and SetLastRankAward
 * fill the result screen's praise text and reward display from master data.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class CupScene : SceneBaseInMenuCommon {

	/// <summary>
	/// Creates the panel for one regulation cup in slot offset (1-based) under parent_obj; with a
	/// null reg_sche_data nothing is created and false is returned.
	/// </summary>
	private bool MakePanelRankCupSelectRegulationCup(GameObject parent_obj, int offset, RegulationCupScheduleData reg_sche_data)
	{
		if (reg_sche_data != null)
		{
			var newObj = UnityEngine.Object.Instantiate(Resources.Load(PANEL_PREFAB)) as GameObject;
			newObj.transform.SetParent(parent_obj.transform);

			// num is the 0-based slot, so offset 3 names the panel "RankSelectCupPanel3" and
			// places it at x = 2 * PANEL_WIDTH, the same name that DestroyRankCupPanel and
			// StartAnimRankCupPanel look up.
			int num = offset - 1;
			newObj.name = "RankSelectCupPanel" + (num + 1);

			//イベント処理
			newObj.GetComponent<Button>().onClick.AddListener(
				delegate
				{
					// Clicks only count while in CUP_SELECT, so taps during a fade or wait are
					// ignored; the captured num becomes m_rankCupPanelId, the index into
					// m_oldCupResultNormal that SetRankPhasePanel reads once the fade ends.
					if (m_nowState == STATE.CUP_SELECT)
					{
						m_rankCupPanelId = num;
						StartFadeOut(STATE.OLD_RANK_PHASE);
					}
				}
			);

			CupTopPanel panel = newObj.GetComponent<CupTopPanel>();
			panel.SetPattern(CupTopPanel.PATTERN.TITLE_NORMAL);

			//汎用大会パネルの位置設定
			RectTransform rect = newObj.GetComponent<RectTransform>();
			rect.anchoredPosition3D = new Vector3(num*PANEL_WIDTH, 0, 0);
			// SetParent keeps the world transform by default, so the local scale is reset to 1 to
			// match the other panels in the scroll content.
			rect.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			//大会	テキスト設定
			panel.e_Text_Title.GetComponent<Text>().text = StringUtility.Format(TextDataManager.Change("MSG_CUPRECORDMENU_T_01"), reg_sche_data.name);

			// The texture comes from the top-panel bundle formatted with index 1; if that bundle
			// is not available locally the RawImage keeps the prefab's texture.
			string asset_name = StringUtility.Format(CUP_ASSET_TOP_PANEL_NAME, 1);
			AssetBundle cupTopPanelAsset = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(asset_name);
			if (cupTopPanelAsset != null)
			{
				newObj.GetComponent<RawImage>().texture = cupTopPanelAsset.LoadAsset("PanelCupRegulation", typeof(Texture2D)) as Texture2D;
			}

			//大会情報表示
			RegulationCupPhaseData data = RegulationCupPhaseDataManager.GetData(reg_sche_data.id, 1);
			// Only phase 1's data is read, so the date shown is the start of the cup's first
			// phase; without it the centre info text is left untouched.
			if (data != null)
			{
				//開始日時
				DateTime startTime = DateTime.Parse(data.start_at);
				// start_at is parsed with DateTime.Parse, which throws on text it cannot read,
				// then shifted by getTimeUserTimeZone using the phase's time zone type before
				// formatting.
				DateTime serverTime = getTimeUserTimeZone(data.time_zone_type, startTime);

				string startDay = serverTime.ToString(GameCommonManager.GetYMD(GameCommonManager.YMDType.NORMAL));
				string startTimeStr = serverTime.ToString(GameCommonManager.GetHMS(true));
				// The start message takes four arguments; only date and time are filled and the
				// last two are passed as empty strings.
				string startStr = StringUtility.Format(TextDataManager.Change("MSG_CUPRECORDMENU_T_02"), startDay, startTimeStr, string.Empty, string.Empty);

				string attentionStr = StringUtility.Format(
					TextDataManager.Change("MSG_COMMON_TEXTMERGE_NEWLINE"),
					TextDataManager.Change("MSG_CUPRECORDMENU_T_03"),
					startStr);

				//注意
				panel.e_Text_Info_Center.SetActive(true);
				panel.e_Text_Info_Center.GetComponent<Text>().text = attentionStr;
			}

			//情報粉要らない
			panel.e_Text_Main_Info.SetActive(false);

			return true;
		}

		return false;
	}

	/// <summary>
	/// Fills the phase row for the past cup chosen at m_rankCupPanelId, decides which phase panel
	/// gets focus, sizes and scrolls the row to it, and starts the scale animation; nothing happens
	/// when the scroll content object is missing.
	/// </summary>
	private void SetRankPhasePanel()
	{
		var parent_obj = e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_PHASE].scrollObjChild;

		if (parent_obj != null)
		{
			// Only results whose cup_type equals CupType.CUP use the cup schedule and phase
			// masters; any other type is handled as a regulation cup.
			if (m_oldCupResultNormal[m_rankCupPanelId].cup_type.Value == (int)(CupType.CUP))
			{
				var schedule_data = CupScheduleDataManager.Get((int)m_oldCupResultNormal[m_rankCupPanelId].target_schedule_value.Value);
				//決勝戦のIDを判定
				if (schedule_data.world_cup_type == (int)CupScheduleData.WorldCupType.IN_COUNTRY)
				{
					//国内限定大会
					m_phasePanelNum = FINAL_PHASE_IN_COUNTRY;
				}
				else
				{
					//地域大会
					m_phasePanelNum = FINAL_PHASE_CONTINENT;
				}

				// Every panel from "RankPhasePanel1" up to PHASE_MAX must exist under the content,
				// because the Find result is dereferenced without a check.
				for (int i = 0; i < PHASE_MAX; i++)
				{
					GameObject panel_obj = parent_obj.transform.Find("RankPhasePanel" + (i + 1)).gameObject;

					// Panels past the final phase are hidden: when the final phase is 3, panels 1
					// to 3 are filled and the remaining ones deactivated.
					if (i < m_phasePanelNum)
					{
						setPanelRankPhaseCup(panel_obj, i + 1, schedule_data, m_oldCupResultNormal[m_rankCupPanelId]);
					}
					else
					{
						panel_obj.SetActive(false);
					}
				}
			}
			else
			{
				var schedule_data_reg = RegulationCupScheduleDataManager.Get((int)m_oldCupResultNormal[m_rankCupPanelId].target_schedule_value.Value);
				//決勝戦のIDを判定
				m_phasePanelNum = FINAL_PHASE_REGULATION;

				for (int i = 0; i < PHASE_MAX; i++)
				{
					GameObject panel_obj = parent_obj.transform.Find("RankPhasePanel" + (i + 1)).gameObject;

					if (i < m_phasePanelNum)
					{
						setPanelRankPhaseRegulationCup(panel_obj, i + 1, schedule_data_reg, m_oldCupResultNormal[m_rankCupPanelId]);
					}
					else
					{
						panel_obj.SetActive(false);
					}
				}
			}

			//表示決定処理
			int tmpId = 0;

			// When the player is entered in a current cup with the same type and schedule as this
			// result, tmpId becomes the phase number they are playing now, giving the focus
			// target.
			if (m_posCupInfo.IsEntry())
			{
				foreach (CurrentCup cup in m_posCupInfo.current_cups)
				{
					if (cup.cup_type == m_oldCupResultNormal[m_rankCupPanelId].cup_type &&
						cup.target_schedule_value.Value == m_oldCupResultNormal[m_rankCupPanelId].target_schedule_value.Value)
					{
						// The raw values 1 and 2 pick the cup or regulation phase master; any
						// other matching type leaves tmpId at 0.
						if (cup.cup_type == 1)
						{
							tmpId = CupPhaseDataManager.GetPhaseNumber(cup.target_phase_id.Value);
							break;
						}
						else if (cup.cup_type == 2)
						{
							tmpId = RegulationCupPhaseDataManager.GetPhaseNumber(cup.target_phase_id.Value);
							break;
						}
					}
				}
			}

			// tmpId 0 (no matching entry) focuses the final phase panel; otherwise the current
			// phase gets focus, converted to the 0-based mainPanelId.
			if (tmpId == 0)
			{
				//ターゲットオン処理
				e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_PHASE].mainPanelId = m_phasePanelNum - 1;
			}
			else
			{
				//それ以降は参加ステージでターゲットオンをかける
				e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_PHASE].mainPanelId = tmpId - 1;
			}

			//スクロール位置の調整処理
			var rect_pc = parent_obj.GetComponent<RectTransform>();
			// The content width is PANEL_WIDTH times (panel count - 1) so scrolling can reach the
			// last panel: 3 phases give 2 * PANEL_WIDTH, and a single phase leaves the width at 0.
			int width = 0;
			if (m_phasePanelNum >= 2)
			{
				width = PANEL_WIDTH * (m_phasePanelNum - 1);
			}

			rect_pc.sizeDelta = new Vector2(width, rect_pc.sizeDelta.y);
			// The content is shifted left by the focused index so that panel sits at the origin;
			// mainPanelId 2 gives x = -2 * PANEL_WIDTH.
			int target_pos = e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_PHASE].mainPanelId * PANEL_WIDTH;
			rect_pc.anchoredPosition3D = new Vector3(-target_pos, 0, 0);

			// old_id -1 matches no panel, and is_anim_end true jumps every panel to its last
			// frame, so the focused panel appears large and the others small at once.
			StartAnimRankPhasePanel(e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_PHASE].mainPanelId, -1, true, true);
		} // if (parent_obj != null)
	} // private void SetRankPhasePanel()

	/// <summary>
	/// Fills one past-result panel for phase_num (1-based) of a normal cup; the panel is always
	/// activated, but its contents are set only when both the phase data and the CupTopPanel
	/// component exist.
	/// </summary>
	private void setPanelRankPhaseCup(
		GameObject panel_obj,
		int phase_num,
		CupScheduleData schedule_data,
		CupResult cup_result
	)
	{
		panel_obj.SetActive(true);

		CupPhaseData phase_data = CupPhaseDataManager.GetData(schedule_data.id, phase_num);

		//パネルを編集
		CupTopPanel panel = panel_obj.GetComponent<CupTopPanel>();
		if (phase_data != null && panel != null)
		{
			panel.SetPattern(CupTopPanel.PATTERN.PHASE_OLD);

			panel.e_Text_Title.GetComponent<Text>().text =
				StringUtility.Format(TextDataManager.Change("MSG_PHASERECORDMENU_T_02"), phase_data.GetPhaseName());

			//タイトル部分
			AssetBundle target_panel_asset = null;

			// isFinal is set when phase_num equals the final phase constant for the schedule's
			// world cup type; isJL is set only for IN_COUNTRY.
			bool isFinal = false;	//カレント大会選択から渡ってきたフェーズIDが決勝戦かどうかを判定
			bool isJL = false;

			// A world_cup_type outside the three cases leaves the bundle null, so the texture is
			// not changed and isFinal stays false.
			switch ((CupScheduleData.WorldCupType)schedule_data.world_cup_type)
			{
				case CupScheduleData.WorldCupType.IN_COUNTRY:	//国内
					target_panel_asset = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(CUP_ASSET_PHASE_NATIONAL_PANEL_NAME);
					if (phase_num == FINAL_PHASE_IN_COUNTRY)
					{
						isFinal = true;
					}
					isJL = true;
					break;
				case CupScheduleData.WorldCupType.CONTINENT:	//大陸
					target_panel_asset = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(CUP_ASSET_PHASE_CONTINENT_PANEL_NAME);
					if (phase_num == FINAL_PHASE_CONTINENT)
					{
						isFinal = true;
					}
					break;
				case CupScheduleData.WorldCupType.GLOBAL:		//世界
					target_panel_asset = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(CUP_ASSET_PHASE_WORLD_PANEL_NAME);
					if (phase_num == FINAL_PHASE_WORLD)
					{
						isFinal = true;
					}
					break;
			}

			if (target_panel_asset != null)
			{
				string[] prefab_name =
				{
					CUP_IMAGE_PHASE_NATIONAL_BASE_NAME,
					CUP_IMAGE_PHASE_CONTINENT_BASE_NAME,
					CUP_IMAGE_PHASE_WORLD_BASE_NAME,
				};

				// world_cup_type minus 1 indexes prefab_name, so a type value of 1 picks the
				// national base name and 3 the world one; the phase number is appended, e.g. phase
				// 2 adds "2".
				string target_asset = prefab_name[schedule_data.world_cup_type - 1] + phase_num;
				panel_obj.GetComponent<RawImage>().texture = target_panel_asset.LoadAsset(target_asset, typeof(Texture2D)) as Texture2D;
			}

			//順位
			int ranking = cup_result.GetRanking(phase_num);

			var rankObjImage = panel.e_Ranking;
			GameCommonManager.SetRankingIconImage(rankObjImage, ranking);
			rankObjImage.SetActive(true);

			var rankingText = panel.e_Ranking.transform.Find("TextResult").gameObject;

			// Rankings up to 3, including 0 for unranked, show only the icon set by
			// SetRankingIconImage; 4 up to RANK_OUT_BOARDER also show GetRankStr text; anything
			// above shows a fixed message instead of the number.
			if (ranking <= 3)
			{
				rankingText.SetActive(false);
			}
			else if (ranking <= RANK_OUT_BOARDER)
			{
				//本戦リーグの場合は通常通り
				rankingText.SetActive(true);
				rankingText.GetComponent<Text>().text = GetRankStr(ranking);
			}
			else
			{
				//順位の文字表記は下限超えた場合は「下限オーバー」と表記
				rankingText.SetActive(true);
				rankingText.GetComponent<Text>().text = TextDataManager.Change("MSG_PHASERESULT_T_07");
			}

			//勝敗成績
			string mainInfoStr = null;

			//上限を超えたかどうかの判定処理
			int upperUserCount = phase_data.upper_user_count;

			// Final phases and every phase of non-domestic cups start from the last-phase message
			// and switch to T_05 only when the result is viewable, unranked and no games were
			// played; domestic non-final phases choose by participation and by ranking against
			// upper_user_count.
			if (isFinal || isJL == false)
			{
				//決勝ステージ、又は、本部大会の予選以外
				mainInfoStr = TextDataManager.Change("MSG_PHASERECORDMENU_T_LASTPHASE");

				if (cup_result.IsResultView(phase_num) && ranking == 0 && cup_result.GetGames(phase_num) == 0)
				{
					mainInfoStr = TextDataManager.Change("MSG_PHASERECORDMENU_T_05");
				}
			}
			else
			{
				if (cup_result.IsResultView(phase_num) == false)
				{
					//ステージに未参加
					mainInfoStr = TextDataManager.Change("MSG_PHASERECORDMENU_T_LASTPHASE");
				}
				else
				{
					//ステージに参加
					if (ranking == 0)
					{
						//一試合も行っていない場合
						if (cup_result.GetGames(phase_num) == 0 )
						{
							mainInfoStr = TextDataManager.Change("MSG_PHASERECORDMENU_T_05");
						}
						else
						{
							mainInfoStr = TextDataManager.Change("MSG_PHASERECORDMENU_T_07");
						}
					}
					else if (ranking <= upperUserCount)
					{
						// A ranking within upper_user_count, e.g. 8 with an upper count of 16,
						// gets T_03; 17 in that case falls through to T_07.
						mainInfoStr = TextDataManager.Change("MSG_PHASERECORDMENU_T_03");
					}
					else
					{
						mainInfoStr = TextDataManager.Change("MSG_PHASERECORDMENU_T_07");
					}
				}
			}

			if (mainInfoStr != null)
			{
				// Whichever message was chosen is formatted with the displayed game count from
				// GetDispGameCount and the phase's max_games.
				string value = StringUtility.Format(
					mainInfoStr,
					cup_result.GetDispGameCount(phase_num, phase_data.max_games),
					phase_data.max_games
				);
				panel.e_Text_Main_Info.GetComponent<Text>().text = value;
			}
		} //if (phase_data != null && panel != null)
	}

	/// <summary>
	/// Regulation counterpart of setPanelRankPhaseCup: one bundle for every phase, and the final
	/// phase is recognised only by FINAL_PHASE_REGULATION.
	/// </summary>
	private void setPanelRankPhaseRegulationCup(
		GameObject panel_obj,
		int phase_num,
		RegulationCupScheduleData schedule_data,
		CupResult cup_result
	)
	{
		panel_obj.SetActive(true);

		RegulationCupPhaseData phase_data = RegulationCupPhaseDataManager.GetData(schedule_data.id, phase_num);

		//パネルを編集
		CupTopPanel panel = panel_obj.GetComponent<CupTopPanel>();
		if (phase_data != null && panel != null)
		{
			panel.SetPattern(CupTopPanel.PATTERN.PHASE_OLD);

			panel.e_Text_Title.GetComponent<Text>().text =
				StringUtility.Format(TextDataManager.Change("MSG_PHASERECORDMENU_T_02"), phase_data.GetPhaseName());

			//タイトル部分
			var target_panel_asset = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(CUP_ASSET_PHASE_REGULATION_PANEL_NAME);
			if (target_panel_asset != null)
			{
				// The texture name is the regulation base name followed by the phase number, so
				// phase 2 loads the base name plus "2".
				string target_asset = CUP_IMAGE_PHASE_REGULATION_BASE_NAME + phase_num;
				panel_obj.GetComponent<RawImage>().texture = target_panel_asset.LoadAsset(target_asset, typeof(Texture2D)) as Texture2D;
			}

			//順位
			int ranking = cup_result.GetRanking(phase_num);

			var rankObjImage = panel.e_Ranking;
			GameCommonManager.SetRankingIconImage(rankObjImage, ranking);
			rankObjImage.SetActive(true);

			var rankingText = panel.e_Ranking.transform.Find("TextResult").gameObject;

			if (ranking <= 3)
			{
				rankingText.SetActive(false);
			}
			else if (ranking <= RANK_OUT_BOARDER)
			{
				//本戦リーグの場合は通常通り
				rankingText.SetActive(true);
				rankingText.GetComponent<Text>().text = GetRankStr(ranking);
			}
			else
			{
				//順位の文字表記は下限超えた場合は「下限オーバー」と表記
				rankingText.SetActive(true);
				rankingText.GetComponent<Text>().text = TextDataManager.Change("MSG_PHASERESULT_T_07");
			}

			//勝敗成績
			string mainInfoStr = null;

			//上限を超えたかどうかの判定処理
			int upperUserCount = phase_data.upper_user_count;

			// Same outcomes as the cup version: the final phase starts from the last-phase
			// message, and other phases choose by result visibility, games played and ranking
			// against upper_user_count.
			if (phase_num == FINAL_PHASE_REGULATION)
			{
				mainInfoStr = TextDataManager.Change("MSG_PHASERECORDMENU_T_LASTPHASE");

				if (cup_result.IsResultView(phase_num) && ranking == 0 && cup_result.GetGames(phase_num) == 0)
				{
					mainInfoStr = TextDataManager.Change("MSG_PHASERECORDMENU_T_05");
				}
			}
			else
			{
				if (cup_result.IsResultView(phase_num))
				{
					if (ranking == 0)
					{
						if (cup_result.GetGames(phase_num) == 0)
						{
							mainInfoStr = TextDataManager.Change("MSG_PHASERECORDMENU_T_05");
						}
						else
						{
							mainInfoStr = TextDataManager.Change("MSG_PHASERECORDMENU_T_07");
						}
					}
					else if (ranking <= upperUserCount)
					{
						mainInfoStr = TextDataManager.Change("MSG_PHASERECORDMENU_T_03");
					}
					else
					{
						mainInfoStr = TextDataManager.Change("MSG_PHASERECORDMENU_T_07");
					}
				}
				else
				{
					mainInfoStr = TextDataManager.Change("MSG_PHASERECORDMENU_T_LASTPHASE");
				}
			}

			if (mainInfoStr != null)
			{
				string value = StringUtility.Format(
					mainInfoStr, 
					cup_result.GetDispGameCount(phase_num, phase_data.max_games),
					phase_data.max_games
				);
				panel.e_Text_Main_Info.GetComponent<Text>().text = value;
			}
		} //if (phase_data != null && panel != null)
	}


	/// <summary>
	/// Panels must be named "CupTopPanel1" up to m_selectPanelNum; each is detached first because
	/// Destroy only takes effect at the end of the frame, so the parent no longer lists it right
	/// away.
	/// </summary>
	private void DestroyCupSelectPanel(GameObject parent_obj)
	{
		for (int i = 0; i < m_selectPanelNum; i++)
		{
			GameObject panel_obj = parent_obj.transform.Find("CupTopPanel" + (i + 1)).gameObject;
			panel_obj.transform.SetParent(null);
			Destroy(panel_obj);
		}
	}

	/// <summary>
	/// Removes the panels made by MakePanelRankCupSelectRegulationCup in the same way;
	/// m_rankCupPanelNum must equal the number created, or Find returns null and the access throws.
	/// </summary>
	private void DestroyRankCupPanel(GameObject parent_obj)
	{
		for (int i = 0; i < m_rankCupPanelNum; i++)
		{
			GameObject panel_obj = parent_obj.transform.Find("RankSelectCupPanel" + (i + 1)).gameObject;
			panel_obj.transform.SetParent(null);
			Destroy(panel_obj);
		}
	}

	/// <summary>
	/// These wrappers bind each screen's OBJ slot, name prefix and panel count to
	/// SetScaleAnimPanel; the rank top screen always uses 2 panels.
	/// </summary>
	private void StartAnimTopPanel(int current_id, int old_id, bool is_big, bool is_anim_end = false)
	{
		SetScaleAnimPanel(current_id, old_id, OBJ.OBJ_TOP, "CupTopPanel", m_selectPanelNum, is_big, is_anim_end);
	}

	private void StartAnimPhasePanel(int current_id, int old_id, bool is_big, bool is_anim_end = false)
	{
		SetScaleAnimPanel(current_id, old_id, OBJ.OBJ_PHASE, "CupPhasePanel", PHASE_MAX, is_big, is_anim_end);
	}

	private void StartAnimRankTopPanel(int current_id, int old_id, bool is_big, bool is_anim_end = false)
	{
		SetScaleAnimPanel(current_id, old_id, OBJ.OBJ_OLD_RANK_TOP, "OldRankTopPanel", 2, is_big, is_anim_end);
	}

	private void StartAnimRankCupPanel(int current_id, int old_id, bool is_big, bool is_anim_end = false)
	{
		SetScaleAnimPanel(current_id, old_id, OBJ.OBJ_OLD_RANK_SELECT_CUP, "RankSelectCupPanel", m_rankCupPanelNum, is_big, is_anim_end);
	}

	private void StartAnimRankPhasePanel(int current_id, int old_id, bool is_big, bool is_anim_end = false)
	{
		SetScaleAnimPanel(current_id, old_id, OBJ.OBJ_OLD_RANK_PHASE, "RankPhasePanel", PHASE_MAX, is_big, is_anim_end);
	}

	/// <summary>
	/// Ids are 0-based; with is_anim_end false only the old and current panels animate, the current
	/// one taking is_big and the other the opposite, while true snaps every panel to its end frame.
	/// </summary>
	private void SetScaleAnimPanel(int current_id, int old_id, OBJ obj_id, string panel_name, int panel_max, bool is_big, bool is_anim_end = false)
	{
		for (int i = 0; i < panel_max; i++)
		{
			if (is_anim_end == false && i != old_id && i != current_id)
			{
				continue;
			}
			var target_panel = e_cupObjAll[(int)obj_id].scrollObjChild.transform.Find(panel_name + (i + 1)).gameObject;

			// For example, is_big true with current 1 and old 0 grows "…2" and shrinks "…1".
			bool dir = false;
			if (i == current_id)
			{
				dir = is_big;
			}
			else
			{
				dir = !is_big;
			}

			StartAnimPanel(target_panel, dir, is_anim_end);
		}
	}

	/// <summary>
	/// Plays the big or small state from its start (0) or, with is_anim_end, its end (normalized
	/// time 1); the big panel moves last among its siblings so it draws on top, the small one first
	/// so it draws behind. m_IsFinish is cleared so the finish can be waited on, and nothing
	/// happens unless both components exist.
	/// </summary>
	public static void StartAnimPanel(GameObject obj, bool is_big, bool is_anim_end = false)
	{
		Animator anim = obj.GetComponent<Animator>();
		AnimationControler animCtrl = obj.GetComponent<AnimationControler>();

		if (anim != null && animCtrl != null)
		{
			float start_pos = (is_anim_end) ? 1.0f : 0f;
			anim.enabled = true;

			if (is_big == true)
			{
				anim.Play(BIG_ANIM_NAME, -1, start_pos);
				obj.transform.SetAsLastSibling();
			}
			else
			{
				anim.Play(SMALL_ANIM_NAME, -1, start_pos);
				obj.transform.SetAsFirstSibling();
			}

			animCtrl.m_IsFinish = false;
		}
	}

	/// <summary>
	/// The "Out" trigger fires only when the object is active and has both animator parts, and that
	/// controller is stored in m_slideOutCtrl; the state change below happens either way.
	/// </summary>
	private void StartSlideOut(OBJ obj_id, STATE next_state)
	{
		int id_num = (int)obj_id;
		if (e_cupObjAll[id_num].baseObj.activeSelf && e_cupObjAll[id_num].anim != null && e_cupObjAll[id_num].animCtrl != null)
		{
			e_cupObjAll[id_num].anim.SetTrigger("Out");
			e_cupObjAll[id_num].animCtrl.m_IsFinish = false;
			m_slideOutCtrl = e_cupObjAll[id_num].animCtrl;
		}

		m_nextState = next_state;
		// m_prevState is not overwritten from WAIT_RESPONSE, so after a server wait the saved
		// state is still the screen shown before it.
		if (m_nowState != STATE.WAIT_RESPONSE)
		{
			m_prevState = m_nowState;
		}
		m_nowState = STATE.WAIT_SLIDE_OUT;
	}

	/// <summary>
	/// m_nowState is set back to the saved state before SetStateAndObj applies m_nextState; the
	/// switch then reads the state pair it leaves, and only the listed moves among CUP_SELECT,
	/// PHASE_SELECT and CUP_MENU fire an "In" animation.
	/// </summary>
	private void StartSlideIn()
	{
		//ステート変更
		m_nowState = m_prevState;
		SetStateAndObj(m_nextState);
		m_nextState = STATE.INVALID;

		int start_obj_id = -1;
		switch (m_nowState)
		{
			case STATE.CUP_SELECT:
				if (m_prevState == STATE.PHASE_SELECT ||
					m_prevState == STATE.CUP_MENU)
				{
					start_obj_id = (int)OBJ.OBJ_TOP;
				}
				break;
			case STATE.PHASE_SELECT:
				if (m_prevState == STATE.CUP_SELECT ||
					m_prevState == STATE.CUP_MENU)
				{
					start_obj_id = (int)OBJ.OBJ_PHASE;
					// Entering phase select from cup select or the menu rebuilds the phase panels
					// and their information before the slide-in starts.
					SetPhasePanel();
					FirstInfomationPhaseSelect();
				}
				break;
			case STATE.CUP_MENU:
				if (m_prevState == STATE.CUP_SELECT ||
					m_prevState == STATE.PHASE_SELECT)
				{
					start_obj_id = (int)OBJ.OBJ_MENU;
				}
				break;
		}

		if (start_obj_id != -1 && e_cupObjAll[start_obj_id].anim != null && e_cupObjAll[start_obj_id].animCtrl != null)
		{
			e_cupObjAll[start_obj_id].anim.SetTrigger("In");
			e_cupObjAll[start_obj_id].animCtrl.m_IsFinish = false;
		}
	}

	/// <summary>
	/// Same state bookkeeping as StartSlideOut, then a 0.25 second fade-out; StartFadeIn undoes it
	/// and fades back in over the same time.
	/// </summary>
	private void StartFadeOut(STATE next_state)
	{
		m_nextState = next_state;
		if (m_nowState != STATE.WAIT_RESPONSE)
		{
			m_prevState = m_nowState;
		}
		m_nowState = STATE.WAIT_FADE_OUT;
		Fader.Instance.FadeStart(Fader.Type.FADE_OUT, 0.25f);
	}

	private void StartFadeIn()
	{
		//ステート変更
		m_nowState = m_prevState;
		SetStateAndObj(m_nextState);
		m_nextState = STATE.INVALID;

		Fader.Instance.FadeStart(Fader.Type.FADE_IN, 0.25f);
	}

	/// <summary>
	/// For every OBJ slot, resets the x position of the scroll parent and content while keeping y
	/// and z, and snaps each animator to the end of the slide-in animation.
	/// </summary>
	private void InitScroll()
	{
		for (int i = 0; i < (int)OBJ.OBJ_MAX; i++)
		{
			if (e_cupObjAll[i].scrollObjParent != null)
			{
				Vector3 de_pos = e_cupObjAll[i].scrollObjParent.transform.localPosition;
				e_cupObjAll[i].scrollObjParent.transform.localPosition = new Vector3(0, de_pos.y, de_pos.z);
			}

			if (e_cupObjAll[i].scrollObjChild != null)
			{
				Vector3 de_pos = e_cupObjAll[i].scrollObjChild.transform.localPosition;
				e_cupObjAll[i].scrollObjChild.transform.localPosition = new Vector3(0, de_pos.y, de_pos.z);
			}

			if (e_cupObjAll[i].anim != null && e_cupObjAll[i].animCtrl != null)
			{
				e_cupObjAll[i].anim.Play(SLIDE_IN_ANIM_NAME, -1, 1);
			}
		}
	}

	/// <summary>
	/// Removes the previous child images before configuring the AwardImage, so repeated calls do
	/// not stack images; the setters run before SetParam.
	/// </summary>
	private void SetAwardImage(GameObject obj, AwardImage.ITEM_PARAM param, RenderPlayer.CameraType type = RenderPlayer.CameraType.ICON, string motion = "StatusStandC", RenderPlayer.ResolutionSize size = RenderPlayer.ResolutionSize.SIZE_256)
	{
		//子のイメージオブジェクトをすべて削除
		foreach (Transform n in obj.transform)
		{
			Destroy(n.gameObject);
		}

		AwardImage awardimage = obj.GetComponent<AwardImage>();

		awardimage.SetCameraType(type);
		awardimage.SetRenderMotion(motion);
		awardimage.SetRenderTextureSize(size);
		awardimage.SetParam(param);
	}

	//文字の変化用の処理
	private void SetBadgeStr(GameObject text_obj, NOTICE_STATE state)
	{
		//状態によって文字が変更される処理
		if (text_obj != null)
		{
			// state is cast to int to index BADGE_STR, so every NOTICE_STATE value needs an entry
			// there.
			text_obj.GetComponent<Text>().text = TextDataManager.Change(BADGE_STR[(int)state]);
		}
	}

	//報酬情報設定(1フェーズIDにつき、1種類の報酬)
	private void SetLastRankAward(GameObject base_obj, AwardImage.ITEM_PARAM param, int campaign_type = 0, int campaign_hurdle = 0)
	{
		// Frame and text are activated first; a missing master entry below hides the frame again
		// and blanks the text.
		GameObject awardfrm_obj = base_obj.transform.Find("ItemFrame").gameObject;
		awardfrm_obj.SetActive(true);

		GameObject awardtxt_obj = base_obj.transform.Find("ItemText").gameObject;
		awardtxt_obj.SetActive(true);

		GameObject awardimg_obj = base_obj.transform.Find("ItemFrame/ItemImage").gameObject;
		GameObject awardnum_obj = base_obj.transform.Find("ItemFrame/ItemNumText").gameObject;

		//代替品他のマスターが存在している場合は、代替品IDを取得する
		if (AwardImage.IsFootballer(param))
		{
			//選手の設定方法
			var substituteID = SubstituteFootballerDataManager.Substitute(param.target_value, true);
			param.target_value = substituteID;

			CommonFootballerData data = PcFootballerDataManager.Get((int)param.target_value);
			if (data == null)
			{
				awardfrm_obj.SetActive(false);
				awardtxt_obj.GetComponent<Text>().text = string.Empty;
			}
			else
			{
				SetAwardImage(awardimg_obj, param);
				// Footballer rewards hide the count; item rewards show param.cnt. A non-zero
				// campaign_type switches to the campaign message that includes GetCampaignName.
				awardnum_obj.SetActive(false);

				if (campaign_type != 0)
				{
					string camp_str = GetCampaignName(campaign_type, campaign_hurdle);
					awardtxt_obj.GetComponent<Text>().text = StringUtility.Format(GameStateManager.GetAssistantMessage("MSG_PHASERESULT_S_16_PLAYER"), camp_str, data.name, data.playing_year);
				}
				else
				{
					awardtxt_obj.GetComponent<Text>().text = StringUtility.Format(GameStateManager.GetAssistantMessage("MSG_PHASERESULT_S_12_PLAYER"), data.name, data.playing_year);
				}
			}
		}
		else
		{
			//アイテムの設定方法
			var substituteID = SubstituteItemDataManager.Substitute(param.target_value, true);
			param.target_value = substituteID;

			ItemData data = ItemDataManager.Get((int)param.target_value);
			if (data == null)
			{
				awardfrm_obj.SetActive(false);
				awardtxt_obj.GetComponent<Text>().text = string.Empty;
			}
			else
			{
				SetAwardImage(awardimg_obj, param);
				awardnum_obj.SetActive(true);
				GameCommonManager.SetItemNumText(awardnum_obj, param.cnt);

				string itemName = data.name;

				if (campaign_type != 0)
				{
					string camp_str = GetCampaignName(campaign_type, campaign_hurdle);

					awardtxt_obj.GetComponent<Text>().text =
						StringUtility.Format(GameStateManager.GetAssistantMessage("MSG_PHASERESULT_S_16"), camp_str, itemName, param.cnt);
				}
				else
				{
					awardtxt_obj.GetComponent<Text>().text =
						StringUtility.Format(GameStateManager.GetAssistantMessage("MSG_PHASERESULT_S_12"), itemName, param.cnt);
				}
			}
		}
	}

	/// <summary>
	/// Builds the praise comment for m_lastCupResult[m_lastCupListId], returning an empty string
	/// when the list is null, empty or too short for that index.
	/// </summary>
	private string GetResultComment()
	{
		string ret = string.Empty;
		if (m_lastCupResult != null && m_lastCupResult.Count > 0 && m_lastCupResult.Count > m_lastCupListId)
		{
			var cupType = (CupType)m_lastCupResult[m_lastCupListId].cup_type;
			// A result without a phase id is treated as phase 1.
			int phaseId = m_lastCupResult[m_lastCupListId].target_phase_id.HasValue ? m_lastCupResult[m_lastCupListId].target_phase_id.Value : 1;
			int ranking = m_lastCupResult[m_lastCupListId].phase_ranking;
			string cupName = m_lastCupResult[m_lastCupListId].GetCupName();
			string cupPhaseName = m_lastCupResult[m_lastCupListId].GetCupPhaseName();

			switch (cupType)
			{
				case CupType.CUP:
					if (m_lastCupResult[m_lastCupListId].target_schedule_value.HasValue)
					{
						int targetSchedule = m_lastCupResult[m_lastCupListId].target_schedule_value.Value;
						CupScheduleData targetScheduleData = CupScheduleDataManager.Get(targetSchedule);
						CupPhaseData targetPhaseData = CupPhaseDataManager.Get(phaseId);

						if (targetScheduleData != null && targetPhaseData != null)
						{
							int upper = targetPhaseData.upper_user_count;
							int lower = targetPhaseData.lower_user_count;
							// For normal cups both the schedule and phase masters must exist; the
							// text is chosen by world cup type, phase number, ranking and the
							// phase's upper and lower user counts.
							ret = CupPraiseTextsDataManager.GetPraiseText(targetScheduleData.world_cup_type, targetPhaseData.phase_number, ranking, upper, lower);
						}
					}
					break;
				case CupType.REGULATION:
					RegulationCupPhaseData regTargetPhaseData = RegulationCupPhaseDataManager.Get(phaseId);
					if (regTargetPhaseData != null)
					{
						int upper = regTargetPhaseData.upper_user_count;

						ret = RegulationCupPraiseTextsDataManager.GetPraiseText(regTargetPhaseData.phase_number, ranking, upper);
					}
					break;
				case CupType.CHALLENGE:
					ret = ChallengeCupPraiseTextsDataManager.GetPraiseText(ranking);
					break;
				case CupType.OVER_RATE:
					ret = GameStateManager.GetAssistantMessage("MSG_PHASERESULT_S_01");
					break;
				case CupType.UNDER_RATE:
					ret = GameStateManager.GetAssistantMessage("MSG_PHASERESULT_S_02");
					break;
			}

			//見つからなかった場合の処理
			if (String.IsNullOrEmpty(ret))
			{
				// Used when the lookup gave nothing or the cup type is not one of the listed
				// cases.
				ret = GameStateManager.GetAssistantMessage("MSG_PHASERESULT_S_03");
			}

			//キーワードを変数分に差し替える
			if (ret != null)
			{
				// Placeholders are replaced in the chosen text, e.g. "$ranking" becomes
				// GetRankStr(ranking).
				ret = ret.Replace("$cup_name", cupName);
				ret = ret.Replace("$phase_name", cupPhaseName);
				ret = ret.Replace("$ranking", GetRankStr(ranking));
			}
		}

		return ret;
	}
}
