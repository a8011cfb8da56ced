/*
 * Handles the button and toggle taps of the cup menu screen: the info web view toggle, browsing
 * past results, phase selection, the cup menu actions, stepping through the last-result sequence
 * and the back button. Most list handlers use a two-tap rule: a tap on a panel that is not the
 * centred one only records auto-scroll ids and locks the back button, and a tap on the centred
 * panel acts. Actions either fade or switch to another STATE, or enter WAIT_RESPONSE and send a
 * ranking or opponent request whose reply goes to CallbackMessage. Choices made here are kept in
 * shared fields such as m_rankCupPanelId, m_oldRankTargetPhaseId, m_isSelectEndPhasePanel and
 * m_isRankCup, and ClickBackButton reads them later to pick the screen to return to.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class CupScene : SceneBaseInMenuCommon 
{
	// 情報
	public void ClickInfoToggleButtonWebCampaign()
	{
		// ステートチェック
		if (m_nowState != STATE.CUP_INFO)
		{
			// Taps outside the CUP_INFO state are ignored entirely, with no sound.
			return;
		}
		
		// 情報オブジェクト取得
		GameObject obj = e_cupObjAll[(int)OBJ.OBJ_INFO].baseObj;
		CupInfoPanel infoPanel = obj.GetComponent<CupInfoPanel>();
		// The campaign toggle is found by the child name "Btn4" under the menu window, so renaming
		// that child breaks this lookup.
		GameObject btn = infoPanel.e_MenuWindow.transform.Find("Btn4").gameObject;
		// Toggle events also fire when the toggle turns off. Only the on state is handled, and a
		// tap that turns it off does nothing and plays no sound.
		if (btn.GetComponent<Toggle>().isOn == true)
		{
			// ビューを選択状態で更新したものか
			if (m_currentBtnId != INFO_BTN.WEB_CAMPAIGN)
			{
				// 現在表示しているインフォWEBviewのボタンID設定
				m_currentBtnId = INFO_BTN.WEB_CAMPAIGN;
				// アワード非表示
				infoPanel.e_AwardWindow.SetActive(false);
				// トグルボタンウィンドウのサイズ調整
				for (INFO_INDEX i = 0; i < INFO_INDEX.MAX; ++i)
				{
					// Refreshes every label toggle from index 0 up to INFO_INDEX.MAX - 1.
					this.e_LabelToggle[(int)i].UpdateView();
				}
				// タイトルテキスト取得
				Text titleText = infoPanel.e_TextObjAll[(int)CupInfoPanel.TEXT_OBJ.TITLE_TEXT].GetComponent<Text>();
				// タイトルテキスト設定
				titleText.text = TextDataManager.Change("MSG_CUPMENUDETAILS_T_11");
				// 区分の取得
				WebViewUrlData data =WebViewUrlDataManager.GetUrlFromUrlType(GameStateManager.mUserData.mValue.division_id, GameStateManager.mUserRegionGroup, GameConstantDataManager.Get("URL_WEBVIEW_TYPE_CUP_CAMPAIGN").intValue, true );
				// URL情報からインフォ情報WEBview作成
				SetInfoWebview( data );
			}

			// 決定音再生
			Sound.PlayDecideSE();
		}
	}

	//------------------------------------------------------
	/// <summary>
	/// カップ項目：前回大会 トップ選択
	/// 押下時
	/// 自動スクロールするので、それ待ちで戻るボタンを封印しておく
	/// </summary>
	/// <param name="id"></param>
	//------------------------------------------------------
	public void ClickOldRankTopButton(int id)
	{
		// Two-tap rule: if mainPanelId is 0 and panel 1 is tapped, new becomes 1 and old becomes
		// 0, the back button is locked, and nothing else happens. A second tap once panel 1 is
		// centred runs the selection.
		if (e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_TOP].mainPanelId != id)
		{
			m_auto_scroll_panel_id_new = id;
			m_auto_scroll_panel_id_old = e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_TOP].mainPanelId;
			/* 戻るボタンを禁止にする */
			MenuCommon.Instance.SetBackButtonEnable(false);
			return;
		}

		// 通常カップ
		if (id == 0)
		{
			// The normal-cup history must be non-null and non-empty. Otherwise a dialog is shown
			// and the screen stays, and the decide sound still plays in both cases.
			if (m_oldCupResultNormal != null && m_oldCupResultNormal.Count > 0)
			{
				// With m_isRankCup true, backing out of OLD_RANK_RANKING returns to OLD_RANK_PHASE
				// instead of the challenge selection.
				m_isRankCup = true;
				//--- WEB_CUP
				StartFadeOut(STATE.OLD_RANK_SELECT_CUP);
			}
			else
			{
				DialogManager.mInstance.CallAppliDialogBase(
					TextDataManager.Change("MSG_CUPRECORD_D_01")
					, BaseDialog.ButtonType.Ok, null);
			}
			// チャレンジカップ
		}
		else
		{
			// Any id other than 0 is treated as the challenge cup.
			if (m_oldCupResultChallenge != null && m_oldCupResultChallenge.Count > 0)
			{
				m_isRankCup = false;
				// The challenge selection view is filled with the stored results before the fade
				// starts. The normal-cup path does no such setup here.
				e_oldRankSelectChallenge.Setup(m_oldCupResultChallenge);
				//--- WEB_CUP
				StartFadeOut(STATE.OLD_RANK_SELECT_CHALLENGE);
			}
			else
			{
				DialogManager.mInstance.CallAppliDialogBase(
					TextDataManager.Change("MSG_CUPRECORD_D_02")
					, BaseDialog.ButtonType.Ok, null);
			}
		}

		// 決定音再生
		Sound.PlayDecideSE();
	}

	//------------------------------------------------------
	/// <summary>
	/// カップ項目：前回大会 カップ選択
	/// 押下時
	/// 自動スクロールするので、それ待ちで戻るボタンを封印しておく
	/// </summary>
	/// <param name="id"></param>
	//------------------------------------------------------
	public void ClickOldRankCupButton(int id)
	{
		if (e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_SELECT_CUP].mainPanelId != id)
		{
			m_auto_scroll_panel_id_new = id;
			m_auto_scroll_panel_id_old = e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_SELECT_CUP].mainPanelId;
			/* 戻るボタンを禁止にする */
			MenuCommon.Instance.SetBackButtonEnable(false);
			return;
		}

		// Stores the chosen index into m_oldCupResultNormal, and ClickOldRankPhaseButton reads it
		// back.
		m_rankCupPanelId = id;
		//--- WEB_CUP
		StartFadeOut(STATE.OLD_RANK_PHASE);

		// 決定音再生
		Sound.PlayDecideSE();
	}

	//------------------------------------------------------
	/// <summary>
	/// カップ項目：前回大会 フェイズ選択
	/// 押下時
	/// 自動スクロールするので、それ待ちで戻るボタンを封印しておく
	/// </summary>
	/// <param name="id"></param>
	//------------------------------------------------------
	public void ClickOldRankPhaseButton(int id)
	{
		if (e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_PHASE].mainPanelId != id)
		{
			m_auto_scroll_panel_id_new = id;
			m_auto_scroll_panel_id_old = e_cupObjAll[(int)OBJ.OBJ_OLD_RANK_PHASE].mainPanelId;
			/* 戻るボタンを禁止にする */
			MenuCommon.Instance.SetBackButtonEnable(false);
			return;
		}

		// Both values come from the normal-cup entry chosen earlier. Calling .Value on a nullable
		// that holds no value throws InvalidOperationException.
		int tmp_cup_type = m_oldCupResultNormal[m_rankCupPanelId].cup_type.Value;
		int tmp_sche_id = m_oldCupResultNormal[m_rankCupPanelId].target_schedule_value.Value;
		// Stays null for cup types 3 to 5, or when no phase row matches, and is then sent as a
		// null phase id.
		int? tmp_phase_id = null;

		// 決勝フェイズか
		bool isFinalPhasePlace = false;
		switch(tmp_cup_type)
		{
		case 1: // 通常カップ
			CupScheduleData normal_schedule = CupScheduleDataManager.Get(tmp_sche_id);
			// Panel ids are 0-based and phase numbers are 1-based, so panel 2 looks up phase 3 of
			// the schedule.
			CupPhaseData normal_phase = CupPhaseDataManager.GetData(tmp_sche_id, (id + 1));
			if (normal_phase != null)
			{
				tmp_phase_id = normal_phase.id;
				if (normal_schedule != null)
				{
					// A world_cup_type of 1 is compared with FINAL_PHASE_IN_COUNTRY, and any other
					// value with FINAL_PHASE_CONTINENT. If the schedule is missing, the phase id
					// is still set but the phase is never treated as final.
					if (normal_schedule.world_cup_type == 1)
					{
						if (normal_phase.phase_number == FINAL_PHASE_IN_COUNTRY)
						{
							isFinalPhasePlace = true;
						}
					}
					else
					{
						if (normal_phase.phase_number == FINAL_PHASE_CONTINENT)
						{
							isFinalPhasePlace = true;
						}
					}
				}
			}
			break;
		case 2: // 後期カップ
			RegulationCupPhaseData reg_phase = RegulationCupPhaseDataManager.GetData(tmp_sche_id, (id + 1));
			if(reg_phase != null)
			{
				tmp_phase_id = reg_phase.id;
				if(reg_phase.phase_number == FINAL_PHASE_REGULATION)
				{
					isFinalPhasePlace = true;
				}
			}
			break;
		// Types 3, 4 and 5 leave the phase id null and the final flag false.
		case 3: // 戦力外
			break;
		case 4:	// チュートリアル
			break;
		case 5: // 初心者
			break;
		}
		m_oldRankTargetPhaseId = tmp_phase_id;
		// Cleared so that back from OLD_RANK_RANKING goes to the past-result screens and not to
		// PHASE_SELECT.
		m_isSelectEndPhasePanel = false;

		// WaitResponse
		SetStateAndObj(STATE.WAIT_RESPONSE);

		// The request parameters are written to fields, which other members of the class can read
		// after this call returns.
		m_send_get_cup_rank_users_type = tmp_cup_type;
		m_send_get_cup_rank_users_schedule_id = tmp_sche_id;
		m_send_get_cup_rank_users_phase_id = tmp_phase_id;
		// The two requests differ only in the final boolean, the final-phase flag. The 1 passed
		// before it is the same in both.
		if (isFinalPhasePlace)
		{
			// final
			(new Network.MessageGetCupRankUsers(
					new Core.NetworkMessage.MessageCallback(CallbackMessage), 
					m_send_get_cup_rank_users_type,
					m_send_get_cup_rank_users_schedule_id,
					m_send_get_cup_rank_users_phase_id,
					1,
					true
				)).Send();
		}
		else
		{
			// normal
			(new Network.MessageGetCupRankUsers(
					new Core.NetworkMessage.MessageCallback(CallbackMessage), 
					m_send_get_cup_rank_users_type,
					m_send_get_cup_rank_users_schedule_id,
					m_send_get_cup_rank_users_phase_id,
					1,
					false
				)).Send();
		}

		// 決定音再生
		Sound.PlayDecideSE();
	}

	//------------------------------------------------------
	/// <summary>
	/// フェイズ項目のボタンの処理
	/// 押下時
	/// 自動スクロールするので、それ待ちで戻るボタンを封印しておく
	/// </summary>
	/// <param name="id"></param>
	//------------------------------------------------------
	public void ClickPhaseButton(int id)
	{
		// フェイズ選択チュートリアルでタップカーソルが示していないものはダメ
		if(e_tutorialPhaseTapCorsor != null && e_tutorialPhaseTapCorsor.activeSelf && id != 0) {
			// While the phase tutorial's tap cursor is visible, only panel 0 is accepted. Other
			// taps return before the tutorial step ends and without sound.
			return;
		}
		TutorialManager.GetInstance().EndButton();
		// The back button is re-enabled before the scroll check, so a tap on an off-centre panel
		// locks it again just below.
		MenuCommon.Instance.SetBackButtonEnable(true);

		// まずスクロールを待つ
		if (this.e_cupObjAll[(int)OBJ.OBJ_PHASE].mainPanelId != id)
		{
			m_auto_scroll_panel_id_new = id;
			m_auto_scroll_panel_id_old = this.e_cupObjAll[(int)OBJ.OBJ_PHASE].mainPanelId;
			/* 戻るボタンを禁止にする */
			MenuCommon.Instance.SetBackButtonEnable(false);
			return;
		}

		// cannotPlay means the tapped phase is the current, closed one or an earlier one, and
		// leads to a ranking request. alreadyPlay means the tapped phase is later than the current
		// one, and leads to a dialog. If both stay false, the method either already started the
		// fade to CUP_MENU or does nothing but play the sound.
		bool cannotPlay = false;
		bool alreadyPlay = false;

		// ベースフェイズID
		int base_phase_id = (m_selectCurrentCup.target_phase_id.HasValue) ? m_selectCurrentCup.target_phase_id.Value : -1;
		// ベーススケジュールID
		int base_schedule_id = (m_selectCurrentCup.target_schedule_value.HasValue) ? m_selectCurrentCup.target_schedule_value.Value : -1;

		if (m_cupProgressState == CUP_STATE.NORMAL)
		{
			// 現在予選かもしくは決勝か。のフラグ建て
			TimeSpan timeOut = new TimeSpan();
			// Stays -1 when the panel type is neither CUP nor REGULATION or the phase row is
			// missing, and then neither outcome flag is set.
			int phaseNum = -1;
			bool inTime = false;
			CupType cupKind = default(CupType);
			// The phase table is chosen by the selected panel's type, while the cannotPlay branch
			// below goes by m_selectCurrentCup.cup_type.
			switch(m_cupSelectPanelTypeList[m_cupSelectPanelId])
			{
			case CupType.CUP:
				CupPhaseData nowPhaseData = CupPhaseDataManager.Get(base_phase_id);
				if (nowPhaseData != null)
				{
					cupKind = CupType.CUP;
					phaseNum = nowPhaseData.phase_number;
					// 現在時刻が時間の範囲内か
					inTime = GameStateManager.IsWithinTheTime(
											nowPhaseData.time_zone_type,
											nowPhaseData.start_at,
											nowPhaseData.end_at, 
											out timeOut);
				}
				break;
			case CupType.REGULATION:
				RegulationCupPhaseData regPhaseData = RegulationCupPhaseDataManager.Get(base_phase_id);
				if (regPhaseData != null)
				{
					cupKind = CupType.REGULATION;
					phaseNum = regPhaseData.phase_number;
					// 現在時刻が時間の範囲内か
					inTime = GameStateManager.IsWithinTheTime(
											regPhaseData.time_zone_type,
											regPhaseData.start_at,
											regPhaseData.end_at, 
											out timeOut);
				}
				break;
			default:
				break;
			}

			if (phaseNum != -1)
			{
				// Example with current phase 2: id 1 (phase 2) matches, id 0 (phase 1 < 2) sets
				// cannotPlay, and id 2 (phase 3 > 2) sets alreadyPlay.
				if (phaseNum == id + 1)
				{
					// 現在予選が開催中か
					if (inTime == true)
					{
						// 予選か決勝へ
						StartFadeOut(STATE.CUP_MENU);
						// Flurry Log
						BellevoFlurryManager.FlurryLogEventPhase(phaseNum, 
								(int)cupKind,
								(int)GameStateManager.mCurrentCupData.GetCurrentRank());
					}
					else
					{	// 予選が終わっている
						// 予選開始前(TimeOutが<=0以下の場合はカップ周回自体が終了)だったら次のフェイズへ
						if (timeOut.TotalSeconds <= 0)
						{
							// Outside the time window, a non-positive remaining time counts as
							// closed and leads to its ranking. A positive remaining time leaves
							// both flags false, so only the sound plays.
							cannotPlay = true;
						}
					}
				}
				else if (phaseNum > id + 1)
				{
					cannotPlay = true;
				}
				else
				{
					alreadyPlay = true;
				}
			}
		}
		else if (m_cupProgressState == CUP_STATE.TUTORIAL ) {
			// チュートリアル用のフェイズを設定
			int eventId = SaveDataManager.Data.m_TutorialEventData.GetSendEventId();
			// The tutorial's current phase comes from the saved event id: TUTORIAL_STATUS_CUP_2_1
			// or higher means phase 2, anything lower means phase 1. The analytics call below
			// passes 4 as the cup kind.
			int nowPhaseNum = (eventId >= TUTORIAL_STATUS_CUP_2_1) ? 2 : 1;

			if (nowPhaseNum == id + 1) {
				// 決勝へ
				StartFadeOut(STATE.CUP_MENU);
				// Flurry Log
				BellevoFlurryManager.FlurryLogEventPhase(nowPhaseNum, 
						4,
						(int)GameStateManager.mCurrentCupData.GetCurrentRank());
			}
			else if (nowPhaseNum > id + 1)
			{
				cannotPlay = true;
			}
			else
			{
				alreadyPlay = true;
			}
		}
		else
		{
			// ベースフェイズID一致したか
			if (base_phase_id == id + 1)
			{
				// 最終決戦
				StartFadeOut(STATE.CUP_MENU);
				// Flurry Log
				BellevoFlurryManager.FlurryLogEventPhase(base_phase_id,	// 現在フェイズ
						5,												// 最終決戦
						(int)GameStateManager.mCurrentCupData.GetCurrentRank());
			}
			else if (base_phase_id > id + 1)
			{
				// In this last branch base_phase_id itself, not a phase_number, is compared with
				// id + 1, and the analytics call passes 5 as the kind.
				cannotPlay = true;
			}
			else
			{
				alreadyPlay = true;
			}
		}

		// まだそのステートじゃない
		if (cannotPlay == true)
		{
			// 次のフェイズIDが無い場合は終わっているので、レポートを見る
			bool endPhase = false;
			// cup_type is compared as an int with the CupType values. Other types leave endPhase
			// false and keep whatever m_oldRankTargetPhaseId held before.
			if (m_selectCurrentCup.cup_type == (int)CupType.CUP)
			{
				CupScheduleData cupSchedule = CupScheduleDataManager.Get(base_schedule_id);
				CupPhaseData phase = CupPhaseDataManager.GetData(base_schedule_id, (id + 1));
				// Makes the tapped phase the ranking target and marks that the ranking was reached
				// from phase selection, so ClickBackButton returns to PHASE_SELECT.
				m_oldRankTargetPhaseId = phase.id;
				m_isSelectEndPhasePanel = true;
				endPhase = false;
				if (cupSchedule != null && phase != null)
				{
					// The same final-phase rule as in ClickOldRankPhaseButton: world_cup_type 1
					// uses the in-country final number and any other value uses the continental
					// one.
					if (cupSchedule.world_cup_type == 1)
					{
						if (phase.phase_number == FINAL_PHASE_IN_COUNTRY)
						{
							endPhase = true;
						}
					}
					else
					{
						if (phase.phase_number == FINAL_PHASE_CONTINENT)
						{
							endPhase = true;
						}
					}
				}
			}
			else if (m_selectCurrentCup.cup_type == (int)CupType.REGULATION)
			{
				RegulationCupScheduleData cupSchedule = RegulationCupScheduleDataManager.Get(base_schedule_id);
				RegulationCupPhaseData phase = RegulationCupPhaseDataManager.GetData(base_schedule_id, (id + 1));
				m_oldRankTargetPhaseId = phase.id;
				m_isSelectEndPhasePanel = true;
				if (cupSchedule != null && phase != null)
				{
					if (phase.phase_number == FINAL_PHASE_REGULATION)
					{
						endPhase = true;
					}
				}
			}
			else if (m_selectCurrentCup.cup_type == (int)CupType.BEGINNER)
			{
				BeginnerCupScheduleData cupSchedule = BeginnerCupScheduleDataManager.Get(base_schedule_id);
				BeginnerCupPhaseData phase = BeginnerCupPhaseDataManager.GetData(base_schedule_id, (id + 1));
				m_oldRankTargetPhaseId = phase.id;
				m_isSelectEndPhasePanel = true;
				if (cupSchedule != null && phase != null)
				{
					if (phase.phase_number == FINAL_PHASE_BEGINNER)
					{
						endPhase = true;
					}
				}
			}

			// WaitResponse
			SetStateAndObj(STATE.WAIT_RESPONSE);

			// The request uses the current cup's type and base schedule id together with the
			// tapped phase's id chosen above.
			m_send_get_cup_rank_users_type = m_selectCurrentCup.cup_type;
			m_send_get_cup_rank_users_schedule_id = base_schedule_id;
			m_send_get_cup_rank_users_phase_id = m_oldRankTargetPhaseId;
			if (endPhase == true)
			{
				// final
				(new Network.MessageGetCupRankUsers(
						new Core.NetworkMessage.MessageCallback(CallbackMessage),
						m_send_get_cup_rank_users_type,
						m_send_get_cup_rank_users_schedule_id,
						m_send_get_cup_rank_users_phase_id,
						1,
						true
					)).Send();
			}
			else
			{
				// normal
				(new Network.MessageGetCupRankUsers(
						new Core.NetworkMessage.MessageCallback(CallbackMessage),
						m_send_get_cup_rank_users_type,
						m_send_get_cup_rank_users_schedule_id,
						m_send_get_cup_rank_users_phase_id,
						1,
						false
					)).Send();
			}
		}
		// 予選終了で時間切れ
		else if (alreadyPlay == true)
		{
			// A tapped later phase shows a time-over dialog outside the tutorial. In the tutorial
			// it shows MSG_CUPMENU_D_24 with 1 filled in.
			if (m_cupProgressState != CUP_STATE.TUTORIAL) {
				//「時間は終了しました。」
				DialogManager.mInstance.CallAppliDialogBase(
					TextDataManager.Change("MSG_CUPMENU_D_20")
					, BaseDialog.ButtonType.Ok, null);
			}else{
				string msg = StringUtility.Format(TextDataManager.Change("MSG_CUPMENU_D_24"), 1);
				DialogManager.mInstance.CallAppliDialogBase(
					msg
					, BaseDialog.ButtonType.Ok, null);
			}
		}

		// 決定音再生
		Sound.PlayDecideSE();
	}
	/// <summary>
	/// カップ項目：メニュー項目ボタンの処理
	/// 押下時
	/// </summary>
	/// <param name="id"></param>
	public void ClickMenuButton(int id)
	{
		// An id that matches no MENU_BTN case skips straight to the decide sound.
		switch ((MENU_BTN)id)
		{
		//=============================
		// NEXT : 対戦開始
		//=============================
		case MENU_BTN.NEXT:
			if (m_cupProgressState != CUP_STATE.TUTORIAL) {
				// 締め切り時間内か
				TimeSpan closingTimeOut = new TimeSpan();
				bool inClosingTime = false;
				// If m_menuClosingTime is null, inClosingTime stays false and closingTimeOut stays
				// zero, so TotalSeconds is 0 and the closing check below blocks the match.
				if (m_menuClosingTime != null)
				{
					inClosingTime = GameStateManager.IsWithinTheTime(
											m_menuClosingTime.m_time_zone,
											m_menuClosingTime.m_startTime,
											m_menuClosingTime.m_endTime,
											out closingTimeOut);
				}
				// The match is blocked only when the time is outside the window and no time
				// remains. A positive remaining time lets it through.
				if (!inClosingTime && closingTimeOut.TotalSeconds <= 0)
				{
					DialogManager.mInstance.CallAppliDialogBase(
						TextDataManager.Change("MSG_CUPMENU_D_06")
						, BaseDialog.ButtonType.Ok, null);
					// break leaves the switch, so the analytics log is skipped but the decide
					// sound after the switch still plays.
					break;
				}
				// 試合数が上限に達しているか
				if (m_nowCupResult.IsMatchMax())
				{
					DialogManager.mInstance.CallAppliDialogBase(
						TextDataManager.Change("MSG_CUPTOP_D_02")
						, BaseDialog.ButtonType.Ok, null);
					break;
				}

				// カップグレード設定
				GameStateManager.mCupGrade = CupScheduleData.WorldCupType.IN_COUNTRY;
				// The grade defaults to IN_COUNTRY and is overridden from world_cup_type only for
				// CUP panels whose schedule is found. Other panel types get rank group NONE.
				if (m_cupSelectPanelTypeList[m_cupSelectPanelId] == CupType.CUP)
				{
					GameStateManager.mCurrentCupData.target_rank_group = (CupCommon.RankGroupType)m_nowCupResult.target_rank_group;
					CupScheduleData schedule = CupScheduleDataManager.Get(m_cupSelectPanelIdList[m_cupSelectPanelId]);
					if (schedule != null)
					{
						GameStateManager.mCupGrade = (CupScheduleData.WorldCupType)schedule.world_cup_type;
					}
				}
				else
				{
					GameStateManager.mCurrentCupData.target_rank_group = CupCommon.RankGroupType.NONE;
				}

				// WaitResponse
				SetStateAndObj(STATE.WAIT_RESPONSE);
				// カップ選択設定
				GameStateManager.mCurrentCupData.cup_type = m_cupSelectPanelTypeList[m_cupSelectPanelId];
				// The global cup data takes the selected panel's type and schedule, while the
				// opponent request itself sends the m_selectCurrentCup values.
				GameStateManager.mCurrentCupData.scheduleValue = m_cupSelectPanelIdList[m_cupSelectPanelId];
				// 対戦相手取得
				new Network.MessageGetCupMatchOpponent(
						new Core.NetworkMessage.MessageCallback(CallbackMessage),
						m_selectCurrentCup.cup_type,
						m_selectCurrentCup.target_schedule_value,
						m_selectCurrentCup.target_phase_id
					).Send();
			}
			else {
				TutorialManager.GetInstance().EndButton();
				MenuCommon.Instance.SetBackButtonEnable(true);

				// イベント状態判定
				int eventId = SaveDataManager.Data.m_TutorialEventData.GetSendEventId();
				// Phase 2 applies only to event ids from TUTORIAL_STATUS_CUP_2_1 through
				// TUTORIAL_STATUS_CUP_2_5 inclusive. Every other id gives phase 1.
				int nowPhaseNum = (eventId >= TUTORIAL_STATUS_CUP_2_1 && eventId <= TUTORIAL_STATUS_CUP_2_5) ? 2 : 1;

				// 対戦相手判定
				int npcPos = 0;
				// npcPos indexes the phase's NPC club list: the x_2 events give 1 and so on up to
				// the x_5 events, which give 4. Any other event id gives 0, so the list needs at
				// least npcPos + 1 entries.
				if (eventId == TUTORIAL_STATUS_CUP_1_2 || eventId == TUTORIAL_STATUS_CUP_2_2) {
					npcPos = 1;
				}else if (eventId == TUTORIAL_STATUS_CUP_1_3 || eventId == TUTORIAL_STATUS_CUP_2_3) {
					npcPos = 2;
				}else if (eventId == TUTORIAL_STATUS_CUP_1_4 || eventId == TUTORIAL_STATUS_CUP_2_4) {
					npcPos = 3;
				}else if (eventId == TUTORIAL_STATUS_CUP_1_5 || eventId == TUTORIAL_STATUS_CUP_2_5) {
					npcPos = 4;
				}

				// カップ選択設定
				GameStateManager.mCurrentCupData.cup_type = CupType.TUTORIAL;
				// The tutorial cup always uses schedule value 1 and never contacts the server,
				// going straight to the match scene.
				GameStateManager.mCurrentCupData.scheduleValue = 1;
				TutorialCupOpponentData data = TutorialCupOpponentDataManager.Get(nowPhaseNum);
				List<int> npcClubList = data.GetListNpcClubId();
				SetTutorialCupNpcDataOpponent(npcClubList[npcPos]);

				// データ設定
				GameStateManager.mCurrentCupData.mResult = m_nowCupResult;
				// A fixed eight-character appearance string is stored for the tutorial match.
				GameStateManager.mCurrentCupData.appearance = "00000000";

				// 試合シーン開始
				SceneChanger.Instance.SceneChange(SceneChanger.SceneName.MATCH);
				// ゲームステート設定
				GameStateManager.mGameMode = GameStateManager.GameMode.Cup;

				// Cleared after the scene change has been requested.
				MatchSceneData.GetInstance().m_OpponentOtherUser = null;
			}

			// Flurry Log
			BellevoFlurryManager.FlurryLogEventMatchMenu((int)GameStateManager.mCurrentCupData.cup_type, 
													  (int)GameStateManager.mCurrentCupData.GetCurrentRank());
			// The analytics event is logged for both the tutorial and the normal path, using the
			// global cup type set above.
			break;
		//=============================
		// RENTAL_FROM_FRIEND : フレンドから
		//=============================
		case MENU_BTN.RENTAL_FROM_FRIEND:
			// Both rental buttons do the same setup and differ only in the target state.
			RentalPlayer.SceneLoad();
			m_rentalState = RENTAL_STATE.START;
			SetStateAndObj(STATE.RENTAL_FROM_FRIEND);
			break;
		//=============================
		// RENTAL_TO_FRIEND : フレンドへ
		//=============================
		case MENU_BTN.RENTAL_TO_FRIEND:
			RentalPlayer.SceneLoad();
			m_rentalState = RENTAL_STATE.START;
			SetStateAndObj(STATE.RENTAL_TO_FRIEND);
			break;
		//=============================
		// RANKING : 順位
		//=============================
		case MENU_BTN.RANKING:
			// Outside the tutorial, the ranking of the current phase is requested.
			// target_schedule_value and target_phase_id are read with .Value, so both must hold
			// values here.
			if (m_cupProgressState != CUP_STATE.TUTORIAL) {
				// WaitResponse
				SetStateAndObj(STATE.WAIT_RESPONSE);

				// パラメータ取得
				bool endPhase = false;
				// Only CUP and REGULATION can mark a final phase. For other types the normal
				// ranking request is sent.
				switch( m_selectCurrentCup.cup_type )
				{
				case (int)CupType.CUP:
					CupScheduleData cupSchedule = CupScheduleDataManager.Get(m_selectCurrentCup.target_schedule_value.Value);
					CupPhaseData phase = CupPhaseDataManager.Get(m_selectCurrentCup.target_phase_id.Value);
					if (phase != null && cupSchedule != null)
					{
						if (cupSchedule.world_cup_type == 1)
						{
							if (phase.phase_number == FINAL_PHASE_IN_COUNTRY)
							{
								endPhase = true;
							}
						}
						else
						{
							if (phase.phase_number == FINAL_PHASE_CONTINENT)
							{
								endPhase = true;
							}
						}
					}
					break;
				// 後期カップ
				case (int)CupType.REGULATION:
					RegulationCupPhaseData regPhase = RegulationCupPhaseDataManager.Get(m_selectCurrentCup.target_phase_id.Value);
					if (regPhase != null)
					{
						if (regPhase.phase_number == FINAL_PHASE_REGULATION)
						{
							endPhase = true;
						}
					}
					break;
				}

				m_send_get_cup_rank_users_type = m_selectCurrentCup.cup_type;
				m_send_get_cup_rank_users_schedule_id = m_selectCurrentCup.target_schedule_value.Value;
				// The phase id is passed as a nullable without unwrapping.
				m_send_get_cup_rank_users_phase_id = m_selectCurrentCup.target_phase_id;
				if (endPhase == true)
				{
					// final
					(new Network.MessageGetCupRankUsers(
							new Core.NetworkMessage.MessageCallback(CallbackMessage), 
							m_send_get_cup_rank_users_type,
							m_send_get_cup_rank_users_schedule_id,
							m_send_get_cup_rank_users_phase_id,
							1,
							true
						)).Send();
				}
				else
				{
					// normal
					(new Network.MessageGetCupRankUsers(
							new Core.NetworkMessage.MessageCallback(CallbackMessage), 
							m_send_get_cup_rank_users_type,
							m_send_get_cup_rank_users_schedule_id,
							m_send_get_cup_rank_users_phase_id,
							1,
							false
						)).Send();
				}
			}
			else {
				TutorialManager.GetInstance().EndButton();
				MenuCommon.Instance.SetBackButtonEnable(true);
				
				// Tutorial ranking data is set up only when the ranking view exists, but the fade
				// to NOW_RANKING runs either way.
				if (e_nowRanking != null) {
					// イベント状態判定
					int eventId = SaveDataManager.Data.m_TutorialEventData.GetSendEventId();
					e_nowRanking.SetupTutorial(m_nowCupResult, eventId);
				}
				StartFadeOut(STATE.NOW_RANKING);
			}
			break;
		//=============================
		// STAMEN : スタメン設定へ
		//=============================
		case MENU_BTN.STAMEN:
			// 移動中は出さない
			SetStateAndObj(STATE.STAMEN_SETTING);

			// データ設定
			GameStateManager.mCurrentCupData.cup_type = m_cupSelectPanelTypeList[m_cupSelectPanelId];
			// The cup type and schedule are stored globally before the switch to the formation
			// scene.
			GameStateManager.mCurrentCupData.scheduleValue = m_cupSelectPanelIdList[m_cupSelectPanelId];
			// ゲームステート設定
			GameStateManager.mGameMode = GameStateManager.GameMode.Cup;
			//画面遷移
			SceneChanger.Instance.SceneChange(SceneChanger.SceneName.FORMATION);
			break;
		//=============================
		// AWARD : 賞金・褒章
		//=============================
		case MENU_BTN.AWARD:
			string WebViewId;
			// The tutorial and normal cups read different constant keys, and each constant's int
			// value selects the URL type.
			if (m_cupProgressState == CUP_STATE.TUTORIAL) {
				WebViewId = "URL_WEBVIEW_TYPE_TUTORIAL_CUP_AWARD";
			}
			else {
				WebViewId = "URL_WEBVIEW_TYPE_CUP_AWARD";
			}
			WebViewUrlData tmpWebView = WebViewUrlDataManager.GetUrlFromUrlType(
					GameStateManager.mUserData.mValue.division_id,
					GameStateManager.mUserRegionGroup,
					GameConstantDataManager.Get(WebViewId).intValue,
					true
				);
			// If no URL data is found, no dialog opens, but the decide sound still plays.
			if (tmpWebView != null)
			{
				// The URL is built from the selected panel's type, as an int, and its schedule id.
				DialogManager.mInstance.CallWebViewDialog(
					WebViewDialog.ButtonType.Close,
					TextDataManager.Change("MSG_CUPMENUDETAILS_T_10"),
					string.Empty,
					tmpWebView.GetURL((int)m_cupSelectPanelTypeList[m_cupSelectPanelId], m_cupSelectPanelIdList[m_cupSelectPanelId]),
					false,
					null,
					false);
			}
			break;
		}

		// 決定音再生
		Sound.PlayDecideSE();
	}
	/// <summary>
	/// バナー項目：生成したコメント分だけ、文章を順番に進めます。
	/// 押下時
	/// </summary>
	public void ClickLastResultButton()
	{
		// Each tap advances the last-result sequence one step. START, SLIDE_IN and FADE ignore
		// taps and play no sound.
		switch(m_lastRankState)
		{
		// スタート
		case LAST_RANK_STATE.START:
			break;
		// スライドしきり
		case LAST_RANK_STATE.SLIDE_IN:
			break;
		// 最終成績ウェイト中
		case LAST_RANK_STATE.WAIT:
			LastResultSetComment();
			// 決定音再生
			Sound.PlayDecideSE();
			break;
		// 最終成績コメント中
		case LAST_RANK_STATE.COMMENT:
			// Resets the award counter and shows the first award if there is one. Otherwise the
			// award step is skipped through setNextLastRankState(true).
			m_lastRankAwardCount = 0;
			if (m_lastCupResult[m_lastCupListId].GetAwardNum() > 0)
			{
				LastResultSetAwardGet();
			}
			else
			{
				// 最終成績景品獲得処理スキップ
				setNextLastRankState(true);
			}
			// 決定音再生
			Sound.PlayDecideSE();
			break;
		// 最終成績獲得処理中
		case LAST_RANK_STATE.GET:
			m_lastRankAwardCount++;
			// With 3 awards, the COMMENT tap shows award 0, the next two GET taps raise the count
			// to 1 and 2 and show those awards, and the third tap reaches 3 and moves on.
			if (m_lastRankAwardCount >= m_lastCupResult[m_lastCupListId].GetAwardNum())
			{
				setNextLastRankState(true);
			}
			else
			{
				LastResultSetAwardGet();
			}
			// 決定音再生
			Sound.PlayDecideSE();
			break;
		// 最終成績-NEXT送り出し中
		case LAST_RANK_STATE.NEXT:
			LastResultSetFadeOut();
			// 決定音再生
			Sound.PlayDecideSE();
			break;
		// キャンペーン景品受取処理中.現在1個ずつのみ対応
		case LAST_RANK_STATE.CAMPAIGN_GET:
			m_lastCampaignAwardCount++;
			// Two nested counters walk campaign_item and each entry's award_items. For entries
			// holding 1 and 2 items, the taps go: count 1 reaches 1, so move to list 1 and show
			// item 0; then count 1 shows item 1; then count 2 ends list 1, list index 2 reaches
			// the end, and the state moves on.
			if (m_lastCampaignAwardCount >= m_posCupInfo.campaign_item[m_lastCampaignListCount].award_items.Count)
			{
				m_lastCampaignListCount++;
				if (m_lastCampaignListCount >= m_posCupInfo.campaign_item.Count)
				{
					setNextLastRankState(false);
				}
				else
				{
					// The per-entry award counter restarts for each new campaign entry.
					m_lastCampaignAwardCount = 0;
					LastResultSetCampaignAwardGet();
				}
			}
			else
			{
				LastResultSetCampaignAwardGet();
			}
			// 決定音再生
			Sound.PlayDecideSE();
			break;
		// 昇格時グレードレイアウト表示中
		case LAST_RANK_STATE.GRADE_COMMNET:
			// A single tap leaves the grade layout, and this case plays no sound.
			setNextLastRankState(false);
			break;
		// 最終成績ウェーブ削除中
		case LAST_RANK_STATE.FADE:
			break;
		}
	}
	/// <summary>
	/// 戻るボタンの処理
	/// </summary>
	public void ClickBackButton()
	{
		// Each state maps to its previous screen. Some switch at once through SetStateAndObj,
		// others go through a fade or slide.
		switch(m_nowState)
		{
		//=============================
		// カップTOP : カップの施行ヘルプ
		//=============================
		case STATE.CUP_HELP:
			//----------------------
			// カップ情報に戻る
			//----------------------
			SetStateAndObj(STATE.CUP_INFO);
			break;
		//=============================
		// カップTOP : カップの情報、景品、ランキング
		//=============================
		case STATE.CUP_INFO:
			//----------------------
			// カップトップに戻る
			//----------------------
			CloseInfoWebviewAll();
			// All info web views are closed before returning to the cup selection.
			SetStateAndObj(STATE.CUP_SELECT);
			break;
		//=============================
		// カップ項目：前回大会 トップ選択
		//=============================
		case STATE.OLD_RANK_TOP:
			// カップ－トップ画面に戻る
			this.StartFadeOut(STATE.CUP_SELECT);
			break;
		//=============================
		// カップ項目：フェイズ選択
		//=============================
		case STATE.PHASE_SELECT:
			//WEB_CUP
			this.StartSlideOut(OBJ.OBJ_PHASE, STATE.CUP_SELECT);
			break;
		//=============================
		// カップ項目：メニュー表示
		//=============================
		case STATE.CUP_MENU:
			// フェイズを表示しない時は省く
			if (this.m_cupSelectPanelTypeList[this.m_cupSelectPanelId] == CupType.HISTORY)
			{
				// HISTORY panels have no phase screen, so back goes straight to the cup selection.
				StartFadeOut(STATE.CUP_SELECT);
			}else{
				StartFadeOut(STATE.PHASE_SELECT);
			}
			break;
		//=============================
		// メンバーレンタル
		//=============================
		case STATE.RENTAL_FROM_FRIEND:
		case STATE.RENTAL_TO_FRIEND:
			// メニューパネルに戻る
			SetStateAndObj(STATE.CUP_MENU);
			break;
		//=============================
		// 現在順位TOP
		//=============================
		case STATE.NOW_RANKING:
			// まだチュートリアルステートで練習試合選択を見れなくしていたら戻す
			if(m_cupProgressState == CUP_STATE.TUTORIAL) {
				e_nowRanking.OnClickBackButtonInTutorial();
			}
			StartFadeOut(STATE.CUP_MENU);
			break;
		//=============================
		// カップ項目：前回大会 カップ選択
		//=============================
		case STATE.OLD_RANK_SELECT_CUP:
		case STATE.OLD_RANK_SELECT_CHALLENGE:
			// 前回大会前-トップ選択画面に戻る
			this.StartFadeOut(STATE.OLD_RANK_TOP);
			break;
		//=============================
		// カップ項目：前回大会 カップ結果画面
		//=============================
		case STATE.OLD_RANK_PHASE:
			// カップ選択画面に戻る
			StartFadeOut(STATE.OLD_RANK_SELECT_CUP);
			break;
		//=============================
		// カップ項目：前回大会 フェイズランキング画面
		//=============================
		case STATE.OLD_RANK_RANKING:
			// フェイズ画面からランキングを目指しているか
			if (this.m_isSelectEndPhasePanel == true)
			{
				// フェイズ選択者
				this.StartFadeOut(STATE.PHASE_SELECT);
				// The flag is cleared after use, so a later back from the ranking screen goes by
				// m_isRankCup.
				this.m_isSelectEndPhasePanel = false;
			}else if (this.m_isRankCup == true)
			{
				// カップ結果画面へ
				this.StartFadeOut(STATE.OLD_RANK_PHASE);
			}else{
				// カップ選択画面へ
				this.StartFadeOut(STATE.OLD_RANK_SELECT_CHALLENGE);
			}
			break;
		//=============================
		// カップ項目：前回大会 対戦相手一覧画面
		//=============================
		case STATE.OLD_RANK_MATCH:
			// フェイズランキング画面に戻る
			StartFadeOut(STATE.OLD_RANK_RANKING);
			break;
		//=============================
		// 現在順位一覧 対戦相手一覧画面
		//=============================
		case STATE.NOW_RANK_MATCH:
			// 現在順位一覧 画面に戻る
			StartFadeOut(STATE.NOW_RANKING);
			break;
		//=============================
		// スタッツ表示画面
		//=============================
		case STATE.MATCH_STATS:
			// The cup stats are cleared before returning to the state saved in m_prevState.
			this.e_statsWindowManager.ClearCupStats();
			// 前に行っていたステートに帰る
			StartFadeOut(m_prevState);
			break;
		// These states have no back target, but the callback update and the cancel sound below
		// still run.
		case STATE.INIT:
		case STATE.LAST_RANK_RESULT:
		case STATE.CHAMPIONSHIP:
		case STATE.CUP_SELECT:
			// ここは無しは
			break;
		}
		// The menu's return callback is re-bound after every back tap. It gets the default handler
		// when the current or next state is CUP_SELECT, and this method otherwise.
		if ( m_nowState == STATE.CUP_SELECT || m_nextState ==  STATE.CUP_SELECT) {
			// カップトップの戻るボタンに
			MenuCommon.Instance.SetOnButtonClickReturnCallback(MenuCommon.Instance.DefaultOnButtonClickReturn);
		}else{
			MenuCommon.Instance.SetOnButtonClickReturnCallback(ClickBackButton);
		}
		// 決定音再生
		Sound.PlayCancelSE();
	}
}
