/*
 * Drives parts of the cup menu scene: the final-result sequence, the title bar and campaign telop,
 * badge refresh, panel auto-scroll, stadium lookup and tutorial-cup setup. The final-result
 * methods form a small state machine over m_lastRankState: a comment, then award items or campaign
 * awards, then a replacement comment, then a review dialog and fade-out, with most steps after the
 * first raised as animation events. They all reuse the Secretary_Window hierarchy under
 * e_lastResultAnimObj, turning its Text, ItemText and ItemFrame children on and off. Other methods
 * read shared scene fields such as m_cupProgressState and the auto-scroll panel ids, and write
 * save data and GameStateManager cup data that later scenes read.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public partial class CupScene : SceneBaseInMenuCommon
{
	/*================================================================================
	メソッド
	================================================================================*/

	// 生成したカップマスター系の情報を削除する
	private void DestroyCupMaster()
	{
		// Each manager is reset only if its instance already exists, so this clears loaded cup
		// data without creating a singleton that was never used.
		if( CupAwardDataManager.IsExistInstance )
		{
			CupAwardDataManager.Instance.Reset();
		}
		if( CupPraiseTextsDataManager.IsExistInstance )
		{
			CupPraiseTextsDataManager.Instance.Reset();
		}

		if( RegulationCupAwardDataManager.IsExistInstance )
		{
			RegulationCupAwardDataManager.Instance.Reset();
		}
		if( RegulationCupPraiseTextsDataManager.IsExistInstance )
		{
			RegulationCupPraiseTextsDataManager.Instance.Reset();
		}

		if( ChallengeCupAwardsDataManager.IsExistInstance )
		{
			ChallengeCupAwardsDataManager.Instance.Reset();
		}
		if( ChallengeCupPraiseTextsDataManager.IsExistInstance )
		{
			ChallengeCupPraiseTextsDataManager.Instance.Reset();
		}

		if( TutorialCupOpponentDataManager.IsExistInstance )
		{
			TutorialCupOpponentDataManager.Instance.Reset();
		}
		if( BeginnerCupAwardDataManager.IsExistInstance )
		{
			BeginnerCupAwardDataManager.Instance.Reset();
		}

		if( BeginnerCupPraiseTextsDataManager.IsExistInstance )
		{
			BeginnerCupPraiseTextsDataManager.Instance.Reset();
		}

		if( WebViewUrlDataManager.IsExistInstance )
		{
			WebViewUrlDataManager.Instance.Reset();
		}

	}





#region LAST_RESULT


	// 最終結果コメント表示
	private void LastResultSetComment()
	{
		// The state is set first, and the window and its text are shown while the item text is
		// hidden, so this comment step always starts from the same layout.
		m_lastRankState = LAST_RANK_STATE.COMMENT;
		GameObject baseObj = e_lastResultAnimObj.obj.transform.Find("Secretary_Window").gameObject;
		baseObj.SetActive(true);
		GameObject textObj = e_lastResultAnimObj.obj.transform.Find("Secretary_Window/Text").gameObject;
		textObj.SetActive( true);
		GameObject itemTextObj = e_lastResultAnimObj.obj.transform.Find("Secretary_Window/ItemText").gameObject;
		itemTextObj.SetActive(false);

		// 追加済みカップ順位に応じた結果コメント取得
		string comment = GetResultComment();

		if( !string.IsNullOrEmpty( comment ))
		{// コメント設定
			textObj.GetComponent<Text>().text = comment;
		}
		else
		{// コメントのレコードがあっても空文字だったら
			// An empty comment skips the comment step entirely: this call sets the state to GET
			// and shows the first award in place of the text.
			LastResultSetAwardGet();
		}

		// The post trigger is turned off in both cases, including when the empty-comment path has
		// already moved on to the award display.
		if( mPostTrigger != null )
		{
			mPostTrigger.IsActive = false;
		}
	}
	// 最終結果順位報酬取得表示 こいつからASでイベント出力
	private void LastResultSetAwardGet()
	{
		m_lastRankState = LAST_RANK_STATE.GET;
		GameObject baseObj = e_lastResultAnimObj.obj.transform.Find("Secretary_Window").gameObject;
		baseObj.SetActive(true);
		// m_lastRankAwardCount picks which award of the selected cup result is shown, so stepping
		// through several awards means raising this counter and calling again.
		AwardItem award = m_lastCupResult[m_lastCupListId].GetAwardItem(m_lastRankAwardCount);
		AwardImage.ITEM_PARAM param = new AwardImage.ITEM_PARAM( award );
		SetLastRankAward( baseObj, param );

		GameObject textObj = e_lastResultAnimObj.obj.transform.Find("Secretary_Window/Text").gameObject;
		// The comment text is hidden here, leaving the award frame set up by SetLastRankAward as
		// the only content in the window.
		textObj.SetActive( false);
	}
	// 最終結果順位報酬取得表示 消す、コメント差し替えるはASでイベント出力してる
	private void LastResultSetNextComment( LAST_RANK_STATE next_state, string next_comment )
	{
		// The caller chooses the next state, so the same method can return the sequence to a
		// comment state after an award or campaign award.
		m_lastRankState = next_state;
		// The item frame and item text from the award display are hidden before the text is shown
		// again with the new comment.
		GameObject wariateObj = e_lastResultAnimObj.obj.transform.Find("Secretary_Window/ItemFrame").gameObject;
		wariateObj.SetActive( false );
		GameObject itemTextObj = e_lastResultAnimObj.obj.transform.Find("Secretary_Window/ItemText").gameObject;
		itemTextObj.SetActive( false );

		GameObject textObj = e_lastResultAnimObj.obj.transform.Find("Secretary_Window/Text").gameObject;
		textObj.SetActive( true );
		textObj.GetComponent<Text>().text = next_comment;
	}

	// 最終結果フェードアウト これもイベントでAS側から呼ぶ
	private void LastResultSetFadeOut()
	{
		// The fade-out is not started here: it waits until the review dialog coroutine has
		// finished.
		StartCoroutine( showReviewPrompt() );
	}

	IEnumerator showReviewPrompt()
	{
		// The dialog callback runs asynchronously. The coroutine polls this flag once per frame
		// and then goes on to the fade-out.
		bool closeDialog = false;
		DialogReview dialog = Dialog.Create( DialogManager.DialogType.Review ) as DialogReview;
		// The callback ignores the dialog result and only sets the flag that the wait loop below
		// checks.
		dialog.Initialize( new Dialog.ResultData( GameContentsDefine.COUNT_UP_CONTEXT.REVIEWPROMPTFINISH, ( Dialog d, int result ) => { closeDialog = true; } ) );

		// 表示したのでフラグを立てておく
		SaveDataManager.Data.vIsReviewPrompt = true;
		// The review flag is written and saved as soon as the dialog is created, before the player
		// closes it.
		SaveDataManager.Save();
		
		while( !closeDialog )
		{
			// Yields one frame at a time until the dialog callback has set closeDialog.
			yield return null;
		}

		// The fade-out always follows the review dialog, whatever result the dialog returns.
		StartCoroutine( ReviewSendCoroutine() );
	}

	// キャンペーン順位報酬取得表示
	private void LastResultSetCampaignAwardGet()
	{
		m_lastRankState = LAST_RANK_STATE.CAMPAIGN_GET;
		GameObject baseObj = e_lastResultAnimObj.obj.transform.Find("Secretary_Window").gameObject;
		baseObj.SetActive( true );
		// m_lastCampaignListCount selects the campaign entry and m_lastCampaignAwardCount the
		// award within it; both must be in range for the current cup info.
		AwardItem award = m_posCupInfo.campaign_item[m_lastCampaignListCount].award_items[m_lastCampaignAwardCount];
		AwardImage.ITEM_PARAM param = new AwardImage.ITEM_PARAM( award );
		// キャンペーン用パラメータ
		int type = m_posCupInfo.campaign_item[m_lastCampaignListCount].cup_campaign_type;
		// The campaign type and hurdle are passed on with the award, the same pair that
		// GetCampaignName uses to build a campaign label.
		int hurdle = m_posCupInfo.campaign_item[m_lastCampaignListCount].achieve_hurdle;
		SetLastRankAward( baseObj, param, type, hurdle );

		GameObject textObj = e_lastResultAnimObj.obj.transform.Find("Secretary_Window/Text").gameObject;
		textObj.SetActive( false );
	}

	// モーダル用カップキャンペーン名被ったのでシーン定義に置く
	public static string GetCampaignName( int type, int hurdle = 0 )
	{
		// Any type not in the switch returns an empty string. The hurdle is used only for the
		// win-count and play-count types, and is formatted into their text; for example a GAME_WIN
		// type with hurdle 3 puts "3" into the game-win message.
		string name = string.Empty;
		switch( (CupArea.CAMPAIGN_TYPE)type )
		{
		case CupArea.CAMPAIGN_TYPE.ENTRY:
			name = TextDataManager.Change( "MSG_COMMON_T_CAMPAIGN_ENTRY" );	// エントリー
			break;
		case CupArea.CAMPAIGN_TYPE.GAME_WIN:
			name = StringUtility.Format( TextDataManager.Change( "MSG_COMMON_T_CAMPAIGN_GAMEWINNUM" ), hurdle.ToString() );	// ○試合勝利
			break;
		case CupArea.CAMPAIGN_TYPE.GAME_PLAY:
			name = StringUtility.Format( TextDataManager.Change( "MSG_COMMON_T_CAMPAIGN_GAMEPLAY" ), hurdle.ToString() );		// ○試合プレイ
			break;
		case CupArea.CAMPAIGN_TYPE.GAME_COMPLETE:
			name = TextDataManager.Change( "MSG_COMMON_T_CAMPAIGN_GAMECOMPLETE" );	// 40試合消化
			break;
		case CupArea.CAMPAIGN_TYPE.GLOBAL_SCORE:
			name = TextDataManager.Change( "MSG_COMMON_T_CAMPAIGN_GLOBALGAME" );	// 全世界ゲーム数
			break;
		}

		return name;
	}
#endregion LAST_RESULT
	
	/*================================================================================
	状態のセット
	================================================================================*/
	// バッジ選択状態を全て更新する
	void SetBadgeSelectAll()
	{
		switch( m_cupProgressState )
		{
		case CUP_STATE.NORMAL: //******************************************
			// The entry-period flag is cleared before the per-panel badge calls, so for normal
			// cups it only ends up true if one of those calls sets it again.
			m_isNormalCupEntryPeriod = false;

            // The last two entries of the panel type list are skipped. A list with fewer than
            // three entries sets no badges.
            for(int i = 0, loopLmt = m_cupSelectPanelTypeList.Count - 2; i < loopLmt; i++ )
			{
				CupType type = m_cupSelectPanelTypeList[i];
				switch( type )
				{
				case CupType.CUP:	// 通常カップ	
                    // ジュニア大会だけ旧カップなんで回避
                    if(m_cupSelectPanelIdList[i] != OLD_CUP_PANEL_ID)
                    {
                        // The position passed on is 1-based (i + 1), and the panel whose id equals
                        // OLD_CUP_PANEL_ID is skipped.
                        SetBadgeSelectCup(m_cupSelectPanelIdList[i], (i + 1));
                    }
					break;
				case CupType.REGULATION:// 上位カップ
                    SetBadgeSelectRegulationCup(m_cupSelectPanelIdList[i], (i + 1));
					break;
				case CupType.CHALLENGE:// 挑戦者カップ
					SetBadgeSelectChallengeCup(m_cupSelectPanelIdList[i], (i + 1));
					break;
				}
			}
			break;

		case CUP_STATE.TUTORIAL:	//**********************************************
			break;
		case CUP_STATE.BEGINNER: //******************************************
			SetBadgeTimeSelectBeginnerCup();
			break;
		}

	}


	//----------------------------------------------------------------------
	// Update内でスクロールしている処理
	//----------------------------------------------------------------------
	bool IsActAutoScroll()
	{
		// Auto-scroll counts as active only while both panel ids differ from -1, the value that
		// UpdateAutoScroll writes back when a scroll ends.
		return ( (m_auto_scroll_panel_id_new != -1) && (m_auto_scroll_panel_id_old != -1) );
	}

	/// <summary>
	/// Called once per frame with the scroll content. It moves the content a fixed step toward the
	/// new panel and returns true only on the frame the scroll finishes.
	/// </summary>
	bool UpdateAutoScroll( RectTransform _rect_transform )
	{
		bool result = false;

		if( IsActAutoScroll() == true )
		{
			// Positions are panel index times PANEL_WIDTH and compared as absolute values, because
			// the content is moved to negative x to show later panels.
			float targetPosX	= Mathf.Abs( m_auto_scroll_panel_id_new * PANEL_WIDTH );
			float returnPisX	= Mathf.Abs( m_auto_scroll_panel_id_old * PANEL_WIDTH );
			float nowPosX		= Mathf.Abs( _rect_transform.anchoredPosition3D.x );
			float gapX			= Mathf.Abs( targetPosX - nowPosX );
			// The step size makes the whole move take about MOVABLE_FRAME calls. For example, with
			// a panel width of 100 and 10 movable frames, scrolling from panel 1 to panel 3 gives
			// a target of 300 and a step of 200 / 10 = 20 per call.
			float spd			= Mathf.Abs( targetPosX - returnPisX ) / MOVABLE_FRAME;

			if( gapX >= spd )
			{
				// Moving to a higher panel index shifts the content left (more negative x), and
				// moving to a lower index shifts it right.
				if( m_auto_scroll_panel_id_old < m_auto_scroll_panel_id_new )
				{
					_rect_transform.anchoredPosition3D -= new Vector3( spd, 0f, 0f );
				}
				else
				{
					_rect_transform.anchoredPosition3D += new Vector3( spd, 0f, 0f );
				}
			}
			else
			{
				//-> スクロール終了
				_rect_transform.anchoredPosition3D = new Vector3( -targetPosX, 0f, 0f );
				m_auto_scroll_panel_id_new = -1;
				m_auto_scroll_panel_id_old = -1;
				// The back button is enabled again only here, at the end of the scroll.
				MenuCommon.Instance.SetBackButtonEnable( true );
				result = true;
			}
		}

		return result;
	}

	int GetStadiumId( int type, int? schedule_value, int? phase_id )
	{
		// Returns 0 when the cup type is not handled, the needed id is null or no master row is
		// found. The tutorial cup always gets 0.
		int stadiumId = 0;

		CupType cupType = (CupType)type;
		switch( cupType )
		{
		case CupType.CUP:	// 通常カップ
			if( phase_id != null )
			{
				CupPhaseData cpd = DataBase.ManagerBase<CupPhaseDataManager, CupPhaseData>.Get( (int)phase_id );
				if( cpd != null )
				{
					stadiumId = cpd.stadium_type;
				}
			}
			break;
		case CupType.REGULATION:	// 上位カップ
			if( phase_id != null )
			{
                RegulationCupPhaseData rcpd = DataBase.ManagerBase<RegulationCupPhaseDataManager, RegulationCupPhaseData>.Get((int)phase_id);
                if (rcpd != null)
                {
                    stadiumId = rcpd.stadium_type;
                }
			}
			break;
		case CupType.CHALLENGE:	// 挑戦者カップ
			// Challenge cups take their stadium from the schedule row, so they use schedule_value;
			// the other cup types look it up by phase_id.
			if( schedule_value != null )
			{
				ChallengeCupScheduleData ccsData = DataBase.ManagerBase<ChallengeCupScheduleDataManager, ChallengeCupScheduleData>.Get((int)schedule_value);
				if (ccsData != null)
				{
					stadiumId = ccsData.stadium_type;
				}
			}
			break;
		case CupType.TUTORIAL:		// ジュニア大会
			break;
		case CupType.BEGINNER:	// ルーキーカップ
			if( phase_id != null )
			{
				BeginnerCupPhaseData bcpd = DataBase.ManagerBase<BeginnerCupPhaseDataManager, BeginnerCupPhaseData>.Get( (int)phase_id );
				if( bcpd != null )
				{
					stadiumId = bcpd.stadium_type;
				}
			}
			break;
		}

		return stadiumId;
	}

    // シーン状態タイトル設定
    void SetScreenTitle(STATE state)
    {
		// A null title means the title bar is left untouched. This is what happens for the last
		// group of states and for any state not listed.
		string titleText	= null;					// タイトル文字列
		bool isBackEnable	= true;					// 戻るボタン有効フラグ
        bool mTitleHelpButtonHide = false;           // 5.6~
		bool isInfoTitle	= false;				// ヘルプボタン項目表示タイトル

        switch (state)
        {
        case STATE.INIT:
        case STATE.LAST_RANK_RESULT:
        case STATE.CHAMPIONSHIP:
        case STATE.CUP_SELECT:
			titleText			= "MSG_CUPMENU_T_44" ;
            mTitleHelpButtonHide = true;          // 5.6~
			isBackEnable		= false;
	        break;

		case STATE.CUP_INFO:
			isInfoTitle			= true;
			isBackEnable		= false;
            mTitleHelpButtonHide = false;                                                             // 5.6~
			titleText			= "MSG_CUPMENUDETAILS_T_07";
			break;
        
        case STATE.PHASE_SELECT:
            mTitleHelpButtonHide = true;
            titleText = "MSG_PHASEMENU_T_25";
            break;

		case STATE.CUP_MENU:
		case STATE.RENTAL_FROM_FRIEND:
		case STATE.RENTAL_TO_FRIEND:
            mTitleHelpButtonHide = false;                                                                   // 5.6~
			titleText			= "MSG_CUPTOP_T_37";
            break;

        case STATE.OLD_RANK_TOP:
            titleText           = "MSG_CUPTOP_T_38";
            mTitleHelpButtonHide = true;
            break;

        case STATE.OLD_RANK_SELECT_CUP:
            titleText           = "MSG_CUPRECORDMENU_T_04";
            mTitleHelpButtonHide = true;
            break;

        case STATE.OLD_RANK_SELECT_CHALLENGE:
            titleText           = "MSG_CHALLENGERECORDMENU_T_02";
            mTitleHelpButtonHide = false;                                                                   // 5.6~
            break;

        case STATE.OLD_RANK_PHASE:
            titleText           = "MSG_PHASERECORDMENU_T_13";
            mTitleHelpButtonHide = true;
            break;

        case STATE.OLD_RANK_RANKING:
        case STATE.NOW_RANKING:
            // An empty title still switches the campaign panels below, but keeps the title text
            // that is already shown.
            titleText           = string.Empty;
            mTitleHelpButtonHide = false;                                                                   // 5.6~
            break;

        case STATE.OLD_RANK_MATCH:
            titleText           = "MSG_CUPRANKING_B_01";
            mTitleHelpButtonHide = false;                                                                   // 5.6~
            break;

        case STATE.NOW_RANK_MATCH:
            titleText           = "MSG_CUPSTATS_T_02";
            mTitleHelpButtonHide = false;                                                                   // 5.6~
            break;
        
		case STATE.STAMEN_SETTING:
		case STATE.MATCH_STATS:
        case STATE.WAIT_SLIDE_OUT:
        case STATE.WAIT_FADE_OUT:
		case STATE.WAIT_RESPONSE:	//-> レスポンス待機中
        default:
            break;
        }

		if( titleText != null )
		{
			// タイトルヘルプ用 キャンペーンとタイトルタイトルを切り替えるだけやで
			GameObject campaign = e_cupObjAll[(int)OBJ.OBJ_TOP].baseObj.transform.Find("Campaign").gameObject;
			GameObject campaignStretch = e_cupObjAll[(int)OBJ.OBJ_TOP].baseObj.transform.Find("CampaignStretch").gameObject;
			// The cup info title hides both campaign panels, and SetCampaignObj is not called.
			if( isInfoTitle )
			{
				// キャンペーンの方消す
				campaign.SetActive( false );
				campaignStretch.SetActive( false );
			}
			else
			{
				GameObject obj = null;
				// The hide-help flag picks the stretched campaign panel; otherwise the standard
				// campaign panel is shown. The other one is always hidden.
				if( mTitleHelpButtonHide )
				{
					campaign.SetActive( false );
					campaignStretch.SetActive( true );
					obj = campaignStretch;
				}
				else
				{
					campaign.SetActive( true );
					campaignStretch.SetActive( false );
					obj = campaign;
				}
				if( obj != null )
				{
					if( !string.IsNullOrEmpty(titleText) )
					{
						obj.transform.Find("TitleBase/TitleText").gameObject.GetComponent<Text>().text = TextDataManager.Change( titleText );
					}
					// isBackEnable is passed as the is_title_only argument. States that leave it
					// true hide the BG and help button, and states that set it to false show them.
					SetCampaignObj( obj, isBackEnable );
				}
			}
		}
	}

	// ヘルプボタンのタイトルだけ表示にするだけ
	void SetCampaignObj( GameObject parent_obj, bool is_title_only = false )
	{
		GameObject bg = parent_obj.transform.Find("BG").gameObject;
		GameObject button = parent_obj.transform.Find("BtnHelp").gameObject;
		// BG and BtnHelp are both shown, or both hidden, according to the same flag.
		bg.SetActive( !is_title_only );
		button.SetActive( !is_title_only );
	}

	//----------------------------------------------------------------------
	// チームランク座標設定用
	//----------------------------------------------------------------------
	void SetMenuGradeStr( string[] info_str, bool is_base )
	{
		// info_str must hold at least three strings: result, points and promotion text, in that
		// order.
		GameObject teamPnl = e_cupObjAll[(int)OBJ.OBJ_MENU].scrollObjChild.transform.Find("InfoPanel").gameObject;
		GameObject infoBase1 = teamPnl.transform.Find("BaseSet/TextBase1").gameObject;
		// is_base turns on or off both backing text bases together, independent of the three text
		// values.
		infoBase1.SetActive( is_base );
		GameObject infoBase2 = teamPnl.transform.Find("BaseSet/TextBase2").gameObject;
		infoBase2.SetActive( is_base );
		GameObject infoResult = teamPnl.transform.Find("InfoText1").gameObject;
		GameObject infoPoint = teamPnl.transform.Find("InfoText2").gameObject;
		GameObject infoProm = teamPnl.transform.Find("InfoText3").gameObject;
		infoResult.GetComponent<Text>().text = info_str[0];
		infoPoint.GetComponent<Text>().text = info_str[1];
		infoProm.GetComponent<Text>().text = info_str[2];
	}

	// キャンペーン処理TelopスクロールObj作成
    void SetCampaignTelop(GameObject campaign_obj)
	{
        //-> カップ必要情報テロップ処理(チュートリアル時はスキップ処理)
        if ( campaign_obj != null )
        {
            //-> テキスト部分消しておく(必要な情報はなくても空データ作っておかなければいけないので)
            campaign_obj.transform.Find("BG/Panel/Telop_Text").gameObject.GetComponent<Text>().text = string.Empty;
	        // The telop text is cleared before the component check, so the label ends up empty
	        // even if the object has no CampaignTelopScroll.
	        CampaignTelopScroll ctCamp = campaign_obj.GetComponent<CampaignTelopScroll>();
            if ( ctCamp != null )
            {
		        ctCamp.AllClear();

                // The tutorial cup adds no campaign strings, so only the fallback message below is
                // shown.
                if (m_cupProgressState != CUP_STATE.TUTORIAL )
                {
                    //-> 選手経験値に関する情報
			        int mTypeBase = GameConstantDataManager.Get("CAMPAIGN_TYPE_CUP_FOOTBALLER_EXP_UP").intValue;
			        CampaignSchedulesData[] csBase = CampaignSchedulesDataManager.GetSchduleDataArray(mTypeBase);
			        // For the footballer experience and club money types, only the first schedule
			        // entry is added. The cup telop types below add every entry.
			        if( csBase != null && csBase.Length > 0 )
			        {
                        ctCamp.AddString(csBase[0].text);
			        }

                    //-> クラブマネーに関する情報
			        mTypeBase = GameConstantDataManager.Get("CAMPAIGN_TYPE_CUP_CLUB_MONEY").intValue;
			        csBase = CampaignSchedulesDataManager.GetSchduleDataArray(mTypeBase);
			        if( csBase != null && csBase.Length > 0 )
			        {
                        ctCamp.AddString(csBase[0].text);
			        }

                    //-> カップのテロップ情報
                    if (m_cupProgressState == CUP_STATE.BEGINNER )
                    {
			            mTypeBase = GameConstantDataManager.Get("CAMPAIGN_TYPE_CUP_TELOP_TUTORIAL").intValue;
			            CampaignSchedulesData[] csTexts = CampaignSchedulesDataManager.GetSchduleDataArray(mTypeBase);
			            if( csTexts != null && csTexts.Length > 0 )
			            {
                            foreach(CampaignSchedulesData cs in csTexts)
                            {
                                ctCamp.AddString(cs.text);
                            }
			            }
                    }
                    else if (m_cupProgressState == CUP_STATE.NORMAL)
                    {
			            mTypeBase = GameConstantDataManager.Get("CAMPAIGN_TYPE_CUP_TELOP").intValue;
			            CampaignSchedulesData[] csTexts = CampaignSchedulesDataManager.GetSchduleDataArray(mTypeBase);
			            if( csTexts != null && csTexts.Length > 0 )
			            {
                            foreach(CampaignSchedulesData cs in csTexts)
                            {
                                ctCamp.AddString(cs.text);
                            }
			            }
                    }
                }

                // If nothing was added, a default message is added so the telop always has at
                // least one line to scroll.
                if (ctCamp.Count() == 0)
                {
                    ctCamp.AddString( TextDataManager.Change("MSG_CUPMENU_T_45") );
                }

		        // The telop is started from index 0 after all strings are added, so the order of
		        // the additions is the display order.
		        ctCamp.startTelop(0);
            }
        }
	}
	// チュートリアル用NPCデータ
	void SetTutorialCupNpcDataOpponent( int npc_club_id )
	{
		// OpponentData生成が一人目のみなのでリザルト画面で強制入力
		if( UnityEngine.Object.FindObjectOfType<TheGame>() != null )
		{
			// Any existing TheGame object is destroyed before the opponent is built from NPC data.
			GameObject destroyObj = UnityEngine.Object.FindObjectOfType<TheGame>().gameObject;
			Object.Destroy( destroyObj );
		}
		NpcClubData nClubData = NpcClubDataManager.Get( npc_club_id );
		UserData userData = new UserData();
		userData.club_name = nClubData.club_name;
		userData.short_club_name = nClubData.short_club_name;
		// The NPC opponent gets a fixed level and division, and takes its hometown and nationality
		// from the player's own user data.
		userData.level = 1;
		userData.division_id = 1;
		userData.emblem_item_id = nClubData.emblem_item_id;
		UserData playerData = GameStateManager.mUserData.mValue;
		userData.hometown_id = playerData.hometown_id;
		userData.nationality_id = playerData.nationality_id;
		userData.training_point = 100;
		userData.seconds_to_recover_training_point = 0;
		// Each uniform is copied only when the NPC club defines it; otherwise the default items of
		// the new UserData are kept.
		if( nClubData.field_uniform != null )
		{
			userData.field_uniform_items.shirt_item_id = nClubData.field_uniform.shirt_id;
			userData.field_uniform_items.pants_item_id = nClubData.field_uniform.pants_id;
			userData.field_uniform_items.socks_item_id = nClubData.field_uniform.socks_id;
			userData.field_uniform_items.shoes_item_id = nClubData.field_uniform.shoes_id;
			userData.field_uniform_items.gloves_item_id = nClubData.field_uniform.gloves_id;
		}
		if( nClubData.keeper_uniform != null )
		{
			userData.keeper_uniform_items.shirt_item_id = nClubData.keeper_uniform.shirt_id;
			userData.keeper_uniform_items.pants_item_id = nClubData.keeper_uniform.pants_id;
			userData.keeper_uniform_items.socks_item_id = nClubData.keeper_uniform.socks_id;
			userData.keeper_uniform_items.shoes_item_id = nClubData.keeper_uniform.shoes_id;
			userData.keeper_uniform_items.gloves_item_id = nClubData.keeper_uniform.gloves_id;
		}
		TeamData teamdata = new TeamData();
		teamdata.formation_id = nClubData.formation_id;
		teamdata.user_footballer_id1 = nClubData.pc_footballer_id1;
		teamdata.user_footballer_id2 = nClubData.pc_footballer_id2;
		teamdata.user_footballer_id3 = nClubData.pc_footballer_id3;
		teamdata.user_footballer_id4 = nClubData.pc_footballer_id4;
		teamdata.user_footballer_id5 = nClubData.pc_footballer_id5;
		teamdata.user_footballer_id6 = nClubData.pc_footballer_id6;
		teamdata.user_footballer_id7 = nClubData.pc_footballer_id7;
		teamdata.user_footballer_id8 = nClubData.pc_footballer_id8;
		teamdata.user_footballer_id9 = nClubData.pc_footballer_id9;
		teamdata.user_footballer_id10 = nClubData.pc_footballer_id10;
		teamdata.user_footballer_id_keeper = nClubData.pc_footballer_id_keeper;
		// ParamToWork is called after all footballer ids are set and before SetNpcFootballerData,
		// which builds the footballer dictionary for the first team index from this team data.
		teamdata.ParamToWork();
		Dictionary<long, OwnedFootballerData> teamFirDic
			= CareerDataManager.SetNpcFootballerData( teamdata, (int)TeamDataIndex.FIRST );	// 一番強いチーム
		OpponentData opponentData = new OpponentData( userData, teamdata, teamFirDic );
		// Both the built opponent and the raw NPC club row are stored on the current cup data for
		// later scenes to read.
		GameStateManager.mCurrentCupData.mOpponentData = opponentData;					//次回予約に登録するクラブデータ
		GameStateManager.mCurrentCupData.mOpponentNpcClubData = nClubData;				// 試合結果でデータを参照するため
		//-> TeamSelectSceneで通信しなくていいように結果だけ取得しておく
		if( e_nowRanking != null )
		{
			CupRankingBase.TutorialNpcInfo npci = e_nowRanking.GetTutorialNextClubData();
			// The next club's ranking, win, draw, lose and goal difference are taken from the
			// current ranking view, so the following scene has this result without a request.
			GameStateManager.mCurrentCupData.mOtherResult = new OtherResult(npci.ranking, npci.win, npci.draw, npci.lose, npci.goal_diff);
		}
	}

	//---------------------------------------------------------------
	// チュートリアルカップ用
	//---------------------------------------------------------------
	void SaveTutorialScore( CupResult cup_result, int phase_num )
	{
		if( cup_result != null )
		{
			// Slots 0 to 3 hold win, draw, loss and goal difference for the given phase. Phases
			// other than ONE and TWO save nothing, and each field that is read must have a value.
			switch( (BestRecord.PhaseNum)phase_num )
			{
			case BestRecord.PhaseNum.ONE:
				SaveDataManager.Data.m_TutorialCupScore[0]	= cup_result.phase_1_win.Value;
				SaveDataManager.Data.m_TutorialCupScore[1]	= cup_result.phase_1_draw.Value;
				SaveDataManager.Data.m_TutorialCupScore[2]	= cup_result.phase_1_lose.Value;
				SaveDataManager.Data.m_TutorialCupScore[3]	= cup_result.phase_1_goal_diff.Value;
				SaveDataManager.Save();
				break;
			case BestRecord.PhaseNum.TWO:
				SaveDataManager.Data.m_TutorialCupScore[0]	= cup_result.phase_2_win.Value;
				SaveDataManager.Data.m_TutorialCupScore[1]	= cup_result.phase_2_draw.Value;
				SaveDataManager.Data.m_TutorialCupScore[2]	= cup_result.phase_2_lose.Value;
				SaveDataManager.Data.m_TutorialCupScore[3]	= cup_result.phase_2_goal_diff.Value;
				SaveDataManager.Save();
				break;
			}
		}
	}

	//----------------------------------------------------------------------
	// 初回専用処理
	//----------------------------------------------------------------------
	void FirstInfomationCupSelect()
	{
		// The first branch runs only while the cup-select first flag is unset and the sent
		// tutorial event id has not passed TUTORIAL_STATUS_CUP_1_1. Otherwise the registration
		// guide branch is tried.
		int id = SaveDataManager.Data.m_TutorialEventData.GetSendEventId();
		if( !SaveDataManager.Data.m_TutorialEventData.GetFirstFlag(TutorialData.Define.FirstFlagLabel[7])					// 初回のカップ選択でない
			&& id <= TUTORIAL_STATUS_CUP_1_1 )															// と専用処理が終わっていない
		{
			DialogManager.mInstance.CallSecretaryDialogClear( TextDataManager.Change( "MSG_TOP_S_ADVICE" ), GameStateManager.GetAssistantMessage( "MSG_TUTORIAL_S_SECRETARY77000" ), (dialog, result)=>
			{
				TutorialManager tm = TutorialManager.GetInstance();
				if( tm != null )
				{
					// After the advice dialog closes, the first cup panel becomes the tutorial
					// button, and its Tutorial child is cloned and shown as the overlay.
					GameObject selectObj = e_cupObjAll[(int)OBJ.OBJ_TOP].scrollObjChild;
					GameObject firstObj = selectObj.transform.Find("CupTopPanel1").gameObject;
					TutorialManager.GetInstance().SetButton( firstObj, false );
					GameObject Original = firstObj.transform.Find("Tutorial").gameObject;
					CupTopPanel ctp = firstObj.GetComponent<CupTopPanel>();
					if( Original != null )
					{
						GameObject tutorialObj = TutorialManager.GetInstance().CloneObject( Original, true );
						tutorialObj.SetActive( true );
					}
					// The back button is disabled so the player must use the cloned panel.
					MenuCommon.Instance.SetBackButtonEnable( false );
					GameObject cloneTutorialButtonObj = TutorialManager.GetInstance().GetButtonObj();
					if( cloneTutorialButtonObj != null )
					{
						GameObject cloneTutorialButtonChildObj = cloneTutorialButtonObj.transform.Find( "Panel/CupTopPanel1(Clone)" ).gameObject;   // 生成場所
						CupTopPanel ctpNew = cloneTutorialButtonChildObj.GetComponent<CupTopPanel>();
						if( cloneTutorialButtonChildObj != null )
						{
							Button btnClick = cloneTutorialButtonChildObj.GetComponent<Button>();
							if( btnClick != null )
							{
								// Tapping the cloned panel selects the first cup (index 0), as
								// tapping the real first panel would.
								btnClick.onClick.AddListener(() =>
								{
									ClickCupSelectButton( 0 );
								});
							}
							// The cloned panel's texts are copied by index from the real panel, so
							// both e_TextObjAll arrays must line up and the real one must be at
							// least as long.
							for( int i = 0, INFINIT = ctpNew.e_TextObjAll.Length; i < INFINIT; i++ )
							{
								ctpNew.e_TextObjAll[i].GetComponent<Text>().text = ctp.e_TextObjAll[i].GetComponent<Text>().text;
							}
						}
					}
				}
			} );
		}
		else if( !SaveDataManager.Data.m_TutorialEventData.GetFirstFlag("advanced_registration_lead_guide_end")		// 初回の拡大登録リード通過していない
			&& m_isNormalCupEntryPeriod )																	// 登録期間中
		{
			// This guide is shown only during the normal cup entry period and only until its flag
			// is saved.
			DialogManager.mInstance.CallSecretaryDialogClear( TextDataManager.Change( "MSG_TOP_S_ADVICE" ), GameStateManager.GetAssistantMessage( "MSG_TUTORIAL_S_SECRETARY79000" ), (dialog, result)=>
			{
				TutorialManager tm = TutorialManager.GetInstance();
				if( tm != null )
				{
					// The flag is set when the dialog closes, and only if a TutorialManager
					// exists, so without one the guide can appear again next time.
					SaveDataManager.Data.m_TutorialEventData.SetFirstFlag( "advanced_registration_lead_guide_end" );
				}
			} );
		}
	}

}
