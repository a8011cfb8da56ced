/*
 * Builds the phase list and the menu panel of the cup scene for each cup type. The two phase-panel
 * routines walk every phase slot, show the first m_phasePanelNum of them and treat each as
 * finished, current or upcoming by comparing its number with phase_num; that choice sets the dark
 * overlay, notice badge, ranking and info text. SetMenuPanel picks a per-type routine from the
 * selected panel's CupType, then passes the phase number and main award range it returns to
 * setMenuPanelCommon. Each menu routine writes its results into shared state: the closing time in
 * m_menuClosingTime, stadium and experience values in GameStateManager.mCurrentCupData, and the
 * lock on the next button. The cup and beginner menus compare against m_phasePanelNum, so the
 * phase setup that assigns it must run first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using DataBase;
using A;

/// <summary>
/// カップシーン
/// </summary>
public partial class CupScene : SceneBaseInMenuCommon
{
	//==============================================================
	// フェーズ画面
	//==============================================================
	//=================================
	// チュートリアルカップ用フェーズをセット
	//=================================
	private void SetPhasePanelTutorialCup( out int phase_num )
	{
		//進行度合いでフェーズをセット
		int send_id = SaveDataManager.Data.m_TutorialEventData.GetSendEventId();
		// The tutorial phase comes only from saved tutorial progress: any event id before
		// TUTORIAL_STATUS_CUP_2_1 means phase 1, and any later id means phase 2.
		if( send_id < TUTORIAL_STATUS_CUP_2_1 )
		{
			phase_num = 1;
		}
		else
		{
			phase_num = 2;
		}

		// The display game counts for phases 1 and 2 are read below as game_count[i] for each
		// shown slot. FINAL_PHASE_TUTORIAL therefore must not exceed these two entries.
		int[] game_count = new int[]
		{
			m_nowCupResult.GetDispGameCount( 1, TUTORIAL_CUP_PHASE_MAX_GAMES),
			m_nowCupResult.GetDispGameCount( 2, TUTORIAL_CUP_PHASE_MAX_GAMES),
		};

		// m_phasePanelNum decides how many slots are shown. The menu routines also compare it with
		// phase_num to flag the final phase.
		m_phasePanelNum = FINAL_PHASE_TUTORIAL;

		// If the bundle fails to load, the slot backgrounds keep whatever texture they already
		// had.
		AssetBundle phase_bundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal( CUP_ASSET_PHASE_TUTORIAL_PANEL_NAME );

		// The loop covers every slot up to PHASE_MAX so that slots past the phase count are
		// hidden. i is zero-based and the phase number is i + 1.
		for ( int i = 0; i < PHASE_MAX; i++ )
		{
			// Each slot must exist as a child named CupPhasePanel1, CupPhasePanel2 and so on. If
			// one is missing, Transform.Find returns null and reading gameObject throws.
			GameObject panel_obj = e_cupObjAll[9].scrollObjChild.transform.Find( "CupPhasePanel" + ( i + 1 ) ).gameObject;
			CupTopPanel panel = panel_obj.GetComponent<CupTopPanel>();
			// The pattern and schedule are reset at the top of every pass so a slot never keeps
			// state from an earlier setup.
			panel.SetPattern( CupTopPanel.PATTERN.PHASE_NOW );
			panel.SetVisibleSchedule( false );

			//実際にフェーズ数に合わせて表示
			if( i < m_phasePanelNum )
			{
				panel_obj.SetActive( true );

				// Tutorial phases have no time limit, so the remaining-time area stays hidden.
				panel.e_TimeBase.SetActive( false );

				//背景画像差し替え
				if ( phase_bundle != null )
				{
					// The texture name is the base name plus the phase number; for example, the
					// second slot loads the base name followed by "2".
					string file_file_name = CUP_IMAGE_PHASE_TUTORIAL_BASE_NAME + ( i + 1 ) ;
					panel_obj.GetComponent<RawImage>().texture = phase_bundle.LoadAsset( file_file_name, typeof( Texture2D ) ) as Texture2D;
				}

				//順位の差し替え
				int ranking = m_nowCupResult.GetRanking( i + 1 );

				// With phase_num 2, slot 0 (phase 1) is finished and slot 1 (phase 2) is current.
				// Any slot numbered above phase_num is upcoming.
				NOTICE_STATE notice_state = NOTICE_STATE.PHASE_OPEN;
				if( i + 1 == phase_num )
				{
					panel.e_PicBlack.SetActive( false );
					notice_state = NOTICE_STATE.PHASE_OPEN;
					panel.e_Badge_Notice.SetActive( true );

					// Only the current phase is undimmed. Current and finished phases both show a
					// ranking, and the last flag is true only for finished ones.
					setPhasePanelRanking( panel_obj,true, ranking, false );

				}
				else if( i + 1< phase_num )
				{
					panel.e_PicBlack.SetActive( true );
					notice_state = NOTICE_STATE.PHASE_END;
					panel.e_Badge_Notice.SetActive( true );

					setPhasePanelRanking( panel_obj, true ,ranking, true );
				}
				else
				{
					panel.e_PicBlack.SetActive( true );
					notice_state = NOTICE_STATE.PHASE_BEFORE;
					panel.e_Badge_Notice.SetActive( true );
					panel.SetVisibleSchedule( false );

					// Upcoming phases pass false for the second argument, so their ranking is not
					// shown.
					setPhasePanelRanking( panel_obj, false, ranking, false );
				}

				// The badge label must be a child named "Text" under e_Badge_Notice.
				GameObject badge_text_obj = panel.e_Badge_Notice.transform.Find( "Text" ).gameObject;
				SetBadgeStr( badge_text_obj, notice_state );


				//カップ名の差し替え
				string cup_name = TextDataManager.Change( "MSG_CUPMENU_T_TITLE" );
				// The phase name is formatted with its number first, and then the cup name and
				// phase name are placed into a shared layout string.
				string phase_name = String.Format( TextDataManager.Change( "MSG_PHASERESULT_T_TUTORIAL" ), i + 1 );
				string title_word = String.Format( TextDataManager.Change( "MSG_MATCH_RESULT_D_LAYOUT_11" ), cup_name, phase_name );

				panel.e_Text_Title.GetComponent<Text>().text = title_word;

				//予測情報の差し替え
				string info_msg = string.Empty;
				// Only the current phase shows the border rank. Finished phases use message 16,
				// and upcoming ones use its no-border variant; both take the game count and the
				// maximum.
				if( i + 1 == phase_num )
				{
					info_msg = String.Format( TextDataManager.Change( "MSG_PHASEMENU_T_17" ),
						game_count[i],
						TUTORIAL_CUP_PHASE_MAX_GAMES,
						GetRankStr( TUTORIAL_BOARDER_LINE ) );
				}
				else if( i + 1 < phase_num )
				{
					info_msg = String.Format( TextDataManager.Change( "MSG_PHASEMENU_T_16" ),
						game_count[i],
						TUTORIAL_CUP_PHASE_MAX_GAMES );
				}
				else
				{
					info_msg = String.Format( TextDataManager.Change( "MSG_PHASEMENU_T_16_NOBORDER" ),
						game_count[i],
						TUTORIAL_CUP_PHASE_MAX_GAMES );
				}
				panel.e_Text_Main_Info.GetComponent<Text>().text = info_msg;

				// The main info line replaces the centered one for every shown slot.
				panel.e_Text_Main_Info.SetActive( true );
				panel.e_Text_Info_Center.SetActive( false );

				// The tutorial marker inside the slot is hidden for every tutorial phase.
				panel.e_Tutorial.SetActive( false );
			}
			else
			{
				// Slots numbered above m_phasePanelNum are hidden rather than removed, so a later
				// setup can show them again.
				panel_obj.SetActive( false );
			}
		}
	}

	//=================================
	// ビギナーズカップ用フェーズをセット
	//=================================
	private void SetPhasePanelBeginnersCup( out int phase_num )
	{
		// The schedule id here is indexed by m_cupSelectPanelId. The menu routines instead index
		// the same list by e_cupObjAll[0].mainPanelId.
		int cup_schedule_id = m_cupSelectPanelIdList[m_cupSelectPanelId];
		// The current phase number is the phase_number of the selected cup's target phase record.
		phase_num = BeginnerCupPhaseDataManager.GetPhaseNumber( m_selectCurrentCup.target_phase_id.Value );
		m_phasePanelNum = FINAL_PHASE_BEGINNER;

		AssetBundle phase_bundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal( CUP_ASSET_PHASE_BEGINNER_PANEL_NAME );

		for ( int i = 0; i < PHASE_MAX; i++ )
		{
			GameObject panel_obj = e_cupObjAll[9].scrollObjChild.transform.Find( "CupPhasePanel" + ( i + 1 ) ).gameObject;
			CupTopPanel panel = panel_obj.GetComponent<CupTopPanel>();
			panel.SetPattern( CupTopPanel.PATTERN.PHASE_NOW );
			panel.SetVisibleSchedule( false );

			//実際にフェーズ数に合わせて表示
			if( i < m_phasePanelNum )
			{
				panel_obj.SetActive( true );

				//時間制限のタイムゾーン値
				int time_zone_type = 0;

				//背景画像差し替え
				if ( phase_bundle != null )
				{
					string file_file_name = CUP_IMAGE_PHASE_BEGINNER_BASE_NAME + ( i + 1 );
					panel_obj.GetComponent<RawImage>().texture = phase_bundle.LoadAsset( file_file_name, typeof( Texture2D ) ) as Texture2D;
				}

				//残り時間表示
				BeginnerCupPhaseData phase_data = BeginnerCupPhaseDataManager.GetData( cup_schedule_id, i + 1 );
				string phase_name = phase_data.GetPhaseName();
				int max_games = phase_data.max_games;
				int boader_line = phase_data.upper_user_count;
				time_zone_type = phase_data.time_zone_type;
				string start_date;
				string end_date;
				phase_data.GetBeginnerCupStartEndTime( out start_date, out end_date );

				GameObject schedule_area = panel.e_TimeBase;
				// The countdown appears only on the current phase, and only while the clock is
				// inside that phase's window. Every other slot hides it.
				if( i + 1 == phase_num && GameStateManager.IsWithinTheTime( time_zone_type ,start_date , end_date ) )
				{
					GameObject label = schedule_area.transform.Find( "Text_Date" ).gameObject;
					SetRemainTime( label, time_zone_type, end_date );
					schedule_area.SetActive( true );
				}
				else
				{
					schedule_area.SetActive( false );
				}
				//順位の差し替え

				//通知リボンを差し替え
				NOTICE_STATE notice_state = NOTICE_STATE.RECEIVE;

				int ranking = m_nowCupResult.GetRanking( i + 1 );

				// A current phase whose window has closed is shown as ended and dimmed, like a
				// finished one. While the window is open it is shown as open and undimmed.
				if ( i + 1 == phase_num )
				{
					if( GameStateManager.IsWithinTheTime( time_zone_type, start_date, end_date ) )
					{
						notice_state = NOTICE_STATE.PHASE_OPEN;
					}
					else
					{
						notice_state = NOTICE_STATE.PHASE_END;
					}

					panel.e_Badge_Notice.SetActive( true );
					if( notice_state == NOTICE_STATE.PHASE_END )
					{
						panel.e_PicBlack.SetActive( true );
					}
					else
					{
						panel.e_PicBlack.SetActive( false );
					}

					setPhasePanelRanking( panel_obj,true, ranking, false );

				}
				else if ( i + 1 < phase_num )
				{
					panel.e_PicBlack.SetActive( true );
					notice_state = NOTICE_STATE.PHASE_END;
					panel.e_Badge_Notice.SetActive( true );

					setPhasePanelRanking( panel_obj, true, ranking, true );
				}
				else
				{
					// Upcoming phases show their schedule instead of a ranking.
					panel.e_PicBlack.SetActive( true );
					notice_state = NOTICE_STATE.PHASE_BEFORE;
					panel.e_Badge_Notice.SetActive( true );
					panel.SetVisibleSchedule( true );

					//スケジュールをセット

					//開始
					DateTime	usStartTime = DateTime.Parse( start_date );
					usStartTime = getTimeUserTimeZone( time_zone_type, usStartTime );
					//終了
					DateTime	usEndTime = DateTime.Parse( end_date );
					usEndTime = getTimeUserTimeZone( time_zone_type, usEndTime );

					panel.SetSchedule( usStartTime, usEndTime );

					setPhasePanelRanking( panel_obj, false, ranking, false );
				}

				GameObject badge_text_obj = panel.e_Badge_Notice.transform.Find( "Text" ).gameObject;
				SetBadgeStr( badge_text_obj, notice_state );


				//カップ名の差し替え
				panel.e_Text_Title.GetComponent<Text>().text = phase_name;


				//予測情報の差し替え
				string info_msg_key = string.Empty;
				if( i + 1 == phase_num )
				{
					info_msg_key = "MSG_PHASEMENU_T_17";
					info_msg_key = String.Format( TextDataManager.Change( info_msg_key ),
													m_nowCupResult.GetDispGameCount( i + 1, max_games ),
													max_games,
													GetRankStr( boader_line ) );
				}
				else if( i + 1 < phase_num )
				{
					// The zero-games test comes first, so a phase that was never played gets
					// message 27 whatever its ranking. Otherwise, with a border of 100, a ranking
					// of 80 gets message 16 and a ranking of 150 gets message 26.
					if( m_nowCupResult.GetGames( i + 1 ) == 0 )
					{
						info_msg_key = "MSG_PHASEMENU_T_27";
					}
					else if( ranking <= boader_line )
					{
						info_msg_key = "MSG_PHASEMENU_T_16";
					}
					else
					{
						info_msg_key = "MSG_PHASEMENU_T_26";
					}
					info_msg_key = String.Format( TextDataManager.Change( info_msg_key ),
													m_nowCupResult.GetDispGameCount( i + 1, max_games ),
													max_games );
				}
				else
				{
					info_msg_key = "MSG_PHASEMENU_T_16_NOBORDER";
					info_msg_key = String.Format( TextDataManager.Change( info_msg_key ),
													m_nowCupResult.GetDispGameCount( i + 1, max_games ),
													max_games );
					
				}

				// The info string is set for all three phase states before the line is shown.
				panel.e_Text_Main_Info.GetComponent<Text>().text = info_msg_key;

				panel.e_Text_Main_Info.SetActive( true );
				panel.e_Text_Info_Center.SetActive( false );
			}
			else
			{
				panel_obj.SetActive( false );
			}
		}
	}

	//=================================
	// メニューパネルをセット
	//=================================
	private void SetMenuPanel()
	{
		// These defaults go to setMenuPanelCommon unchanged for any field the chosen routine does
		// not assign. That happens when no award is found, when the challenge routine leaves
		// phase_num alone, or when the cup type matches no case.
		int phase_num = 1;
		AwardImage.ITEM_PARAM param = null;
		int award_min_rank = 0;
		int award_max_rank = 0;

		// The cup type of the currently selected panel decides which routine fills the menu.
		switch( m_cupSelectPanelTypeList[m_cupSelectPanelId] )
		{
		case CupType.CUP:
				SetMenuPanelCup( ref phase_num, ref award_min_rank, ref award_max_rank, ref param );
			break;
		case CupType.REGULATION:
				SetMenuPanelRegulationCup( ref phase_num, ref award_min_rank, ref award_max_rank, ref param );
			break;
		case CupType.CHALLENGE:
				SetMenuPanelChallengeCup( ref phase_num, ref award_min_rank, ref award_max_rank, ref param );
			break;
		case CupType.TUTORIAL:
				SetMenuPanelTutorialCup( ref phase_num, ref award_min_rank, ref award_max_rank, ref param );
			break;
		case CupType.BEGINNER:
				SetMenuPanelBeginnerCup( ref phase_num, ref award_min_rank, ref award_max_rank, ref param );
			break;
		}

		// The common setup runs after the type-specific routine, so it sees the phase number and
		// award range that routine produced.
		setMenuPanelCommon( phase_num, award_min_rank, award_max_rank, param );
	}

	//=================================
	// メニューパネルをセット （通常版）
	//=================================
	private void SetMenuPanelCup( ref int phase_num, ref int award_min_rank, ref int award_max_rank, ref AwardImage.ITEM_PARAM param )
	{
		// Every menu routine writes into the same panel object under e_cupObjAll[10].
		GameObject panel_obj = e_cupObjAll[10].scrollObjChild;
		CupMenuPanel panel = panel_obj.GetComponent<CupMenuPanel>();

		int phase_game_count = 0;

		//現在のフェーズIDに沿ってメニューパネルを書き換える
		int cup_schedule_id = m_cupSelectPanelIdList[e_cupObjAll[0].mainPanelId];
		CupScheduleData cup_schedule = CupScheduleDataManager.Get( cup_schedule_id );
		CupPhaseData phase_data = CupPhaseDataManager.Get( m_selectCurrentCup.target_phase_id.Value );
		// The phase number goes back to SetMenuPanel through ref and is also used for the ranking,
		// game count and home area below.
		phase_num = phase_data.phase_number;//フェーズ数

		//賞情報を取得
		CupAwardData award = CupAwardDataManager.GetMainAward( cup_schedule.GetMainAwardGroupId() );
		// If there is no main award, param and the rank range keep the caller's defaults of null
		// and 0.
		if( award != null )
		{
			param = new AwardImage.ITEM_PARAM( award.cup_award_items, true );
			award_min_rank = award.rank_min;
			award_max_rank = award.rank_max;
		}

		phase_game_count = phase_data.max_games;

		panel.e_TimePanel.SetActive( true );

		//等級表示の差し替え
		MenuGradeInfo info = new MenuGradeInfo();
		info.cup_type = CupType.CUP;
		info.cup_grade = (CupScheduleData.WorldCupType)cup_schedule.world_cup_type;
		// This is the final phase when its number equals the slot count from the phase setup.
		info.is_final_phase = ( phase_num == m_phasePanelNum );
		info.cup_name = cup_schedule.name;
		info.phase_name = phase_data.GetPhaseName();
		info.phase_num = phase_num;
		info.upper_rank = phase_data.upper_user_count;
		info.lower_rank = phase_data.lower_user_count;
		info.current_rank = m_nowCupResult.GetRanking( phase_num );
		info.current_grade = m_nowCupResult.target_rank_group;

		//次のスケジュールのカップ名
		CupScheduleData next_cup_schedule = CupScheduleDataManager.GetNextCup( cup_schedule );
		// If there is no next cup, next_cup_name is left at its default.
		if( next_cup_schedule != null )
		{
			info.next_cup_name = next_cup_schedule.name;
		}

		//次のフェーズのフェーズ名
		CupPhaseData next_cup_phase = CupPhaseDataManager.GetData( cup_schedule.id, phase_num + 1 );
		// The next phase is looked up as phase_num + 1 in the same schedule; if none exists,
		// next_phase_name is left unset.
		if( next_cup_phase != null )
		{
			info.next_phase_name = next_cup_phase.name;
		}

		//文字情報取得
		string[] str_grade = GetMenuGradeInfo( info );
		SetMenuGradeStr( str_grade, true );

		panel.e_BtnFriend.SetActive( true );
		panel.e_BtnHelp.SetActive( true );

		//終了時間を保存する
		m_menuClosingTime = new CupClosingTime();
		m_menuClosingTime.m_time_zone = phase_data.time_zone_type;
		m_menuClosingTime.m_startTime = phase_data.start_at;
		m_menuClosingTime.m_endTime = phase_data.end_at;

		//メニューに表示するカウントダウン
		GameObject time_obj = panel.e_TextObjAll[20];
		SetRemainTime( time_obj, phase_data.time_zone_type, phase_data.end_at );

		//カップ対戦の編成情報
		if( phase_data != null )
		{
			// A stadium_type of 0 asks for a random stadium. Any other value is used as it stands.
			if( phase_data.stadium_type == 0 )
			{
				GameStateManager.mCurrentCupData.stadium_type = StadiumManager.GetRandomStadiumId( true );
			}
			else
			{
				GameStateManager.mCurrentCupData.stadium_type = phase_data.stadium_type;
			}
			// The experience rewards for a win, loss and draw are copied into the shared cup data
			// in GameStateManager.
			GameStateManager.mCurrentCupData.award_win_footballer_exp = phase_data.award_win_footballer_exp;
			GameStateManager.mCurrentCupData.award_lose_footballer_exp = phase_data.award_lose_footballer_exp;
			GameStateManager.mCurrentCupData.award_draw_footballer_exp = phase_data.award_draw_footballer_exp;
		}

		int disp_game_count = m_nowCupResult.GetDispGameCount( phase_num, phase_game_count );

		// A world_cup_type of 1 uses the regulation-style line with no grade word and grade icon
		// 0. Other types index GRADE_WORD with target_rank_group, which must therefore be within
		// that array's bounds.
		if( cup_schedule.world_cup_type == 1 )//通常レベルの場合は通常のメッセージを
		{
			panel.e_TextObjAll[0].GetComponent<Text>().text =
						String.Format( TextDataManager.Change( "MSG_CUPTOP_T_01_REGULATIONCUP" ), cup_schedule.name, phase_data.GetPhaseName(), disp_game_count, phase_game_count );
			panel.SetGradeIcon(0);
		}
		else
		{
			panel.e_TextObjAll[0].GetComponent<Text>().text =
						String.Format( TextDataManager.Change( "MSG_CUPTOP_T_01" ), cup_schedule.name, phase_data.GetPhaseName(), GRADE_WORD[m_nowCupResult.target_rank_group], disp_game_count, phase_game_count );
			panel.SetGradeIcon( m_nowCupResult.target_rank_group );
		}

		// The lock is an equality test: with a maximum of 5 games, 5 played locks the button and 4
		// leaves it open.
		e_LockBtnMenuNext.mLocked = ( m_nowCupResult.GetGames( phase_num ) == phase_game_count );

		panel.e_BtnAwardList.SetActive( true );

		UserData user_data = GameStateManager.mUserData.mValue;

		GameObject text_home_word_obj = panel.e_TextObjAll[1];
		CupScheduleData.WorldCupType cup_type = (CupScheduleData.WorldCupType)cup_schedule.world_cup_type;
		// IN_COUNTRY shows the area for the current phase and the user's hometown. CONTINENT
		// always looks up phase number 5, and GLOBAL shows the cup name. Any other value leaves
		// the text as it was.
		switch ( cup_type )
		{
		case CupScheduleData.WorldCupType.IN_COUNTRY:
			//ホームタウンのエリア取得	現在のフェーズIDに一致するもの。
			int phase_group_id = PhaseGroupsDataManager.GetPhaseId( phase_num, user_data.hometown_id );
			PhasesData phases_data = PhasesDataManager.Get( phase_group_id );

			string set_text_word = String.Format( TextDataManager.Change( "MSG_CUPTOP_T_38_PHASE_GROUP" ), phases_data.name );
			text_home_word_obj.GetComponent<Text>().text = set_text_word;
			break;
		case CupScheduleData.WorldCupType.CONTINENT:
			int purple_cup_phase_group_id = PhaseGroupsDataManager.GetPhaseId( 5, user_data.hometown_id );
			PhasesData purple_cup_phases_data = PhasesDataManager.Get( purple_cup_phase_group_id );

			string purple_cup_set_text_word = String.Format( TextDataManager.Change( "MSG_CUPTOP_T_38_PHASE_GROUP" ), purple_cup_phases_data.name );
			text_home_word_obj.GetComponent<Text>().text = purple_cup_set_text_word;
			break;
		case CupScheduleData.WorldCupType.GLOBAL:
			text_home_word_obj.GetComponent<Text>().text = String.Format( TextDataManager.Change( "MSG_CUPMENU_T_46" ),cup_schedule.name );
			break;
		}
	}

	//=================================
	// メニューパネルをセット （レギュレーションカップ版）
	//=================================
	private void SetMenuPanelRegulationCup( ref int phase_num, ref int award_min_rank, ref int award_max_rank, ref AwardImage.ITEM_PARAM param )
	{
		GameObject panel_obj = e_cupObjAll[10].scrollObjChild;
		CupMenuPanel panel = panel_obj.GetComponent<CupMenuPanel>();

		int phase_game_count = 0;

		//現在のフェーズIDに沿ってメニューパネルを書き換える
		int cup_schedule_id = m_cupSelectPanelIdList[e_cupObjAll[0].mainPanelId];
		// Regulation cups use their own schedule and phase tables, but the award range and phase
		// number reach the caller the same way as for normal cups.
		RegulationCupScheduleData cup_schedule = RegulationCupScheduleDataManager.Get( cup_schedule_id );
		RegulationCupPhaseData phase_data = RegulationCupPhaseDataManager.Get( m_selectCurrentCup.target_phase_id.Value );
		phase_num = phase_data.phase_number;	//フェーズ数
		phase_game_count = phase_data.max_games;


		//賞情報を取得
		RegulationCupAwardData award = RegulationCupAwardDataManager.GetMainAward( cup_schedule.regulation_cup_award_group );
		if( award != null )
		{
			param = new AwardImage.ITEM_PARAM( award.cup_award_items, true );
			award_min_rank = award.rank_min;
			award_max_rank = award.rank_max;
		}

		panel.e_TimePanel.SetActive( true );

		//文字情報の差し替え
		MenuGradeInfo info = new MenuGradeInfo();
		// A lower_rank of -1 marks this cup as having no lower border for the grade text.
		info.cup_type = CupType.REGULATION;
		info.is_final_phase = ( phase_num == m_phasePanelNum );
		info.cup_name = cup_schedule.name;
		info.phase_name = phase_data.GetPhaseName();
		info.phase_num = phase_num;
		info.upper_rank = phase_data.upper_user_count;
		info.lower_rank = -1;
		info.current_rank = m_nowCupResult.GetRanking( phase_num );
		info.current_grade = m_nowCupResult.target_rank_group;

		//次のフェーズのフェーズ名
		CupPhaseData next_cup_phase = CupPhaseDataManager.GetData( cup_schedule.id, phase_num + 1 );
		if( next_cup_phase != null )
		{
			info.next_phase_name = next_cup_phase.name;
		}

		//文字情報取得
		string[] str_grade = GetMenuGradeInfo( info );
		SetMenuGradeStr( str_grade, true );

		// Regulation cups always show grade icon 0.
		panel.SetGradeIcon( 0 );

		panel.e_BtnFriend.SetActive( true );
		panel.e_BtnHelp.SetActive( true );

		panel.e_TimePanel.SetActive( true );

		//終了時間を保存する
		m_menuClosingTime = new CupClosingTime();
		m_menuClosingTime.m_time_zone = phase_data.time_zone_type;
		m_menuClosingTime.m_startTime = phase_data.start_at;
		m_menuClosingTime.m_endTime = phase_data.end_at;

		//メニューに表示するカウントダウン
		GameObject time_obj = panel.e_TextObjAll[20];
		SetRemainTime( time_obj, phase_data.time_zone_type, phase_data.end_at );

		//カップ対戦の編成情報
		if( phase_data != null )
		{
			if( phase_data.stadium_type == 0 )
			{
				GameStateManager.mCurrentCupData.stadium_type = StadiumManager.GetRandomStadiumId( true );
			}
			else
			{
				GameStateManager.mCurrentCupData.stadium_type = phase_data.stadium_type;
			}
			GameStateManager.mCurrentCupData.award_win_footballer_exp = phase_data.award_win_footballer_exp;
			GameStateManager.mCurrentCupData.award_lose_footballer_exp = phase_data.award_lose_footballer_exp;
			GameStateManager.mCurrentCupData.award_draw_footballer_exp = phase_data.award_draw_footballer_exp;
		}

		int disp_game_count = m_nowCupResult.GetDispGameCount( phase_num, phase_game_count );

		// This line uses the phase record's name field, while the grade info above uses
		// GetPhaseName().
		panel.e_TextObjAll[0].GetComponent<Text>().text =
					String.Format( TextDataManager.Change( "MSG_CUPTOP_T_01_REGULATIONCUP" ), cup_schedule.name, phase_data.name, disp_game_count, phase_game_count );

		// As for normal cups, the next button locks once the games played equal the phase maximum.
		e_LockBtnMenuNext.mLocked = ( m_nowCupResult.GetGames( phase_num ) == phase_game_count );

		panel.e_BtnAwardList.SetActive( true );

		UserData user_data = GameStateManager.mUserData.mValue;

		//ホームタウンのエリア取得	現在のフェーズIDに一致するもの。
		int phase_group_id = PhaseGroupsDataManager.GetPhaseId( phase_num, user_data.hometown_id );
		PhasesData phases_data = PhasesDataManager.Get( phase_group_id );

		string set_text_word = String.Format( TextDataManager.Change( "MSG_CUPTOP_T_38_PHASE_GROUP" ), phases_data.name );
		panel.e_TextObjAll[1].GetComponent<Text>().text = set_text_word;
	}

	//=================================
	// メニューパネルをセット （リベンジャーカップ版）
	//=================================
	private void SetMenuPanelChallengeCup( ref int phase_num, ref int award_min_rank, ref int award_max_rank, ref AwardImage.ITEM_PARAM param )
	{
		GameObject panel_obj = e_cupObjAll[10].scrollObjChild;
		CupMenuPanel panel = panel_obj.GetComponent<CupMenuPanel>();

		int phase_game_count = 0;

		//メニューパネルを書き換える
		int cup_schedule_id = m_cupSelectPanelIdList[e_cupObjAll[0].mainPanelId];
		// A challenge cup has a single schedule record with no phase records, so the game limit,
		// time window, stadium and experience all come from the schedule.
		ChallengeCupScheduleData cup_schedule = ChallengeCupScheduleDataManager.Get( cup_schedule_id );

		//賞情報を取得
		ChallengeCupAwardsData award = ChallengeCupAwardsDataManager.GetMainAward( cup_schedule.challenge_cup_award_group );
		if( award != null )
		{
			param = new AwardImage.ITEM_PARAM( award.cup_award_items, true );
			award_min_rank = award.rank_min;
			award_max_rank = award.rank_max;
		}

		phase_game_count = cup_schedule.max_games;

		//等級表示の差し替え
		MenuGradeInfo info = new MenuGradeInfo();
		// Only the cup type is set, so every other grade field keeps its default.
		info.cup_type = CupType.CHALLENGE;

		//文字情報取得
		string[] str_grade = GetMenuGradeInfo( info );
		SetMenuGradeStr( str_grade, false );

		panel.SetGradeIcon( 0 );

		//リベンジャーカップにフレンドボタン、ヘルプボタン、編成枠人数を表示しない
		panel.e_BtnFriend.SetActive( false );
		panel.e_BtnHelp.SetActive( false );
		panel.e_TimePanel.SetActive( true );

		//終了時間を保存する
		m_menuClosingTime = new CupClosingTime();
		m_menuClosingTime.m_time_zone = cup_schedule.time_zone_type;
		m_menuClosingTime.m_startTime = cup_schedule.start_at;
		m_menuClosingTime.m_endTime = cup_schedule.end_at;

		//メニューに表示するカウントダウン
		GameObject time_obj = panel.e_TextObjAll[20];
		SetRemainTime( time_obj, cup_schedule.time_zone_type, cup_schedule.end_at );

		//リベンジャーカップの編成情報
		if( cup_schedule != null )
		{
			if( cup_schedule.stadium_type == 0 )
			{
				GameStateManager.mCurrentCupData.stadium_type = StadiumManager.GetRandomStadiumId( true );
			}
			else
			{
				GameStateManager.mCurrentCupData.stadium_type = cup_schedule.stadium_type;
			}
			GameStateManager.mCurrentCupData.award_win_footballer_exp = cup_schedule.award_win_footballer_exp;
			GameStateManager.mCurrentCupData.award_lose_footballer_exp = cup_schedule.award_lose_footballer_exp;
			GameStateManager.mCurrentCupData.award_draw_footballer_exp = cup_schedule.award_draw_footballer_exp;
		}

		// This routine never assigns phase_num, so these calls use whatever the caller passed in,
		// which is 1 from SetMenuPanel.
		int disp_game_count = m_nowCupResult.GetDispGameCount( phase_num, phase_game_count );

		panel.e_TextObjAll[0].GetComponent<Text>().text =
					String.Format( TextDataManager.Change( "MSG_CUPTOP_T_01_CHALLENGECUP" ), cup_schedule.name, disp_game_count, phase_game_count );

		// The lock test is the same equality as for the other cups, but the maximum comes from the
		// schedule.
		e_LockBtnMenuNext.mLocked = ( m_nowCupResult.GetGames( phase_num ) == phase_game_count );

		//初回説明の場合は以下実行
		FirstInfomationCupMenu( false );

		panel.e_BtnAwardList.SetActive( true );
		panel.e_TextObjAll[1].GetComponent<Text>().text = TextDataManager.Change( "MSG_CUPTOP_T_38" );

		return;
	}

	//=================================
	// メニューパネルをセット （チュートリアルカップ版）
	//=================================
	private void SetMenuPanelTutorialCup( ref int phase_num, ref int award_min_rank, ref int award_max_rank, ref AwardImage.ITEM_PARAM param )
	{
		GameObject panel_obj = e_cupObjAll[10].scrollObjChild;
		CupMenuPanel panel = panel_obj.GetComponent<CupMenuPanel>();

		int phase_game_count = 0;

		// The same progress rule as the tutorial phase panel picks phase 1 or 2.
		int send_id = SaveDataManager.Data.m_TutorialEventData.GetSendEventId();
		if( send_id < TUTORIAL_STATUS_CUP_2_1 )
		{
			phase_num = 1;
		}
		else
		{
			phase_num = 2;
		}

		//チュートリアルのビギナーズカップ情報を取得
		TutorialsData tutorial = TutorialsDataManager.Get( TUTORIAL_STATUS_BEGINNER_CUP );
		// The award comes from the tutorial beginner-cup record rather than award tables. Only its
		// first item is shown, with a rank range of 1 to 1. If there are no items, param stays
		// null.
		if ( tutorial != null )
		{
			List<TutorialAwardItem> awardItem = tutorial.GetAwardList();

			if ( awardItem != null && awardItem.Count > 0 )
			{
				param = new AwardImage.ITEM_PARAM();

				//Midに賞を1つだけで良いので例として0番目をMidの賞として使います。
				param.target_type = awardItem[0].target_type;
				param.target_value = awardItem[0].target_value;
				param.cnt = awardItem[0].cnt;
				award_min_rank = 1;
				award_max_rank = 1;
			}
		}

		phase_game_count = TUTORIAL_CUP_PHASE_MAX_GAMES;

		MenuGradeInfo info = new MenuGradeInfo();
		info.cup_type = CupType.TUTORIAL;

		// The time panel is hidden and no closing time is written, so m_menuClosingTime keeps the
		// value from an earlier setup.
		panel.e_TimePanel.SetActive( false );

		//文字情報取得
		string[] str_grade = GetMenuGradeInfo( info );
		SetMenuGradeStr( str_grade, false );

		panel.SetGradeIcon(0);

		panel.e_BtnFriend.SetActive( true );
		panel.e_BtnHelp.SetActive( true );

		//カップ対戦の編成情報
		TutorialCupOpponentData opponent_data = TutorialCupOpponentDataManager.Get( phase_num );
		if( opponent_data != null )
		{
			if( opponent_data.stadium_type == 0 )
			{
				GameStateManager.mCurrentCupData.stadium_type = StadiumManager.GetRandomStadiumId( true );
			}
			else
			{
				GameStateManager.mCurrentCupData.stadium_type = opponent_data.stadium_type;
			}
		}

		// The experience rewards are zeroed for every tutorial match, whatever the opponent data
		// holds.
		GameStateManager.mCurrentCupData.award_win_footballer_exp = 0;
		GameStateManager.mCurrentCupData.award_lose_footballer_exp = 0;
		GameStateManager.mCurrentCupData.award_draw_footballer_exp = 0;

		//初回説明の場合は以下実行
		FirstInfomationCupMenu( false );

		// The game count shown comes from the tutorial event id, not from cup results. For
		// example, TUTORIAL_STATUS_CUP_2_3 gives 3, and any id not listed gives 1.
		int disp_game_count = 1;
		if( send_id == TUTORIAL_STATUS_CUP_1_2 ||
			send_id == TUTORIAL_STATUS_CUP_2_2 )
		{
			disp_game_count = 2;
		}
		else if( send_id == TUTORIAL_STATUS_CUP_1_3 ||
				send_id == TUTORIAL_STATUS_CUP_2_3 )
		{
			disp_game_count = 3;
		}
		else if( send_id == TUTORIAL_STATUS_CUP_1_4 ||
				send_id == TUTORIAL_STATUS_CUP_2_4 )
		{
			disp_game_count = 4;
		}
		else if( send_id == TUTORIAL_STATUS_CUP_1_5 ||
				send_id == TUTORIAL_STATUS_CUP_2_5 )
		{
			disp_game_count = 5;
		}


		string cup_name = TextDataManager.Change( "MSG_CUPMENU_T_TITLE" );
		string phase_name = String.Format( TextDataManager.Change( "MSG_PHASERESULT_T_TUTORIAL" ), phase_num );

		panel.e_TextObjAll[0].GetComponent<Text>().text =
					String.Format( TextDataManager.Change( "MSG_CUPTOP_T_01_REGULATIONCUP" ), cup_name, phase_name, disp_game_count, phase_game_count );

		// The button locks only when the shown count is exactly one more than the phase maximum.
		e_LockBtnMenuNext.mLocked = ( disp_game_count - 1 == phase_game_count );

		// The award list button is hidden for the tutorial cup.
		panel.e_BtnAwardList.SetActive( false );
		panel.e_TextObjAll[1].GetComponent<Text>().text = TextDataManager.Change( "MSG_CUPTOP_T_38" );

	}

	//=================================
	// メニューパネルをセット （ビギナーズカップ版）
	//=================================
	private void SetMenuPanelBeginnerCup( ref int phase_num, ref int award_min_rank, ref int award_max_rank, ref AwardImage.ITEM_PARAM param )
	{
		GameObject panel_obj = e_cupObjAll[10].scrollObjChild;
		CupMenuPanel panel = panel_obj.GetComponent<CupMenuPanel>();

		int phase_game_count = 0;

		//現在のフェーズIDに沿ってメニューパネルを書き換える
		int cup_schedule_id = m_cupSelectPanelIdList[e_cupObjAll[0].mainPanelId];
		BeginnerCupScheduleData cup_schedule = BeginnerCupScheduleDataManager.Get( cup_schedule_id );
		// The phase record is found by the cup's target phase id and supplies the phase number
		// returned to the caller.
		BeginnerCupPhaseData phase_data = BeginnerCupPhaseDataManager.Get( m_selectCurrentCup.target_phase_id.Value );
		phase_num = phase_data.phase_number;	//フェーズ数

		//賞情報を取得
		BeginnerCupAwardData award = BeginnerCupAwardDataManager.GetMainAward( cup_schedule.beginner_cup_award_group );
		if( award != null )
		{
			param = new AwardImage.ITEM_PARAM( award.cup_award_items, true );
			award_min_rank = award.rank_min;
			award_max_rank = award.rank_max;
		}

		phase_game_count = phase_data.max_games;

		//等級表示の差し替え
		MenuGradeInfo info = new MenuGradeInfo();
		info.cup_type = CupType.BEGINNER;
		info.is_final_phase = ( phase_num == m_phasePanelNum );
		info.cup_name = cup_schedule.name;
		info.phase_name = phase_data.GetPhaseName();
		info.phase_num = phase_num;
		info.upper_rank = phase_data.upper_user_count;
		// As for regulation cups, -1 means there is no lower border.
		info.lower_rank = -1;
		info.current_rank = m_nowCupResult.GetRanking( phase_num );
		info.current_grade = m_nowCupResult.target_rank_group;

		//次のフェーズのフェーズ名
		CupPhaseData next_cup_phase = CupPhaseDataManager.GetData( cup_schedule.id, phase_num + 1 );
		if( next_cup_phase != null )
		{
			info.next_phase_name = next_cup_phase.name;
		}

		//文字情報取得
		string[] str_grade = GetMenuGradeInfo( info );
		SetMenuGradeStr( str_grade, true );

		panel.SetGradeIcon( 0 );

		panel.e_BtnFriend.SetActive( true );
		panel.e_BtnHelp.SetActive( true );

		panel.e_TimePanel.SetActive( true );

		//終了時間を保存する
		string start_date;
		string end_date;
		// The start/end strings come from GetBeginnerCupStartEndTime, the same source the phase
		// panel uses, so the menu countdown and the phase list use the same window.
		phase_data.GetBeginnerCupStartEndTime( out start_date, out end_date );

		m_menuClosingTime = new CupClosingTime();
		m_menuClosingTime.m_time_zone = phase_data.time_zone_type;
		m_menuClosingTime.m_startTime = start_date;
		m_menuClosingTime.m_endTime = end_date;

		//メニューに表示するカウントダウン
		GameObject time_obj = panel.e_TextObjAll[20];
		SetRemainTime( time_obj, phase_data.time_zone_type, end_date );

		//カップ対戦の編成情報
		if( phase_data != null )
		{
			if( phase_data.stadium_type == 0 )
			{
				GameStateManager.mCurrentCupData.stadium_type = StadiumManager.GetRandomStadiumId( true );
			}
			else
			{
				GameStateManager.mCurrentCupData.stadium_type = phase_data.stadium_type;
			}
			GameStateManager.mCurrentCupData.award_win_footballer_exp = phase_data.award_win_footballer_exp;
			GameStateManager.mCurrentCupData.award_lose_footballer_exp = phase_data.award_lose_footballer_exp;
			GameStateManager.mCurrentCupData.award_draw_footballer_exp = phase_data.award_draw_footballer_exp;
		}

		// The shown count and the lock both use the current phase's max_games.
		int disp_game_count = m_nowCupResult.GetDispGameCount( phase_num, phase_game_count );

		// This line uses the phase record's name field, while the grade info uses GetPhaseName().
		panel.e_TextObjAll[0].GetComponent<Text>().text =
					String.Format( TextDataManager.Change( "MSG_CUPTOP_T_01_REGULATIONCUP" ), cup_schedule.name, phase_data.name, disp_game_count, phase_game_count );

		e_LockBtnMenuNext.mLocked = ( m_nowCupResult.GetGames( phase_num ) == phase_game_count );

		panel.e_BtnAwardList.SetActive( true );
		panel.e_TextObjAll[1].GetComponent<Text>().text = TextDataManager.Change( "MSG_CUPTOP_T_38" );
	}
}
