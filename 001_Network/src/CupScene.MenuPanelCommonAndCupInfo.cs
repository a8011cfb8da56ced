/*
 * Fills the cup scene's menu panel and its cup info panel with the selected cup's standings, grade
 * guidance and main award. setMenuPanelCommon reads one phase's ranking, goal difference, points
 * and win/draw/loss counts from m_nowCupResult and writes them into fixed text slots of the
 * CupMenuPanel. It then shows the qualifying rank range and the award. GetMenuGradeInfo turns a
 * MenuGradeInfo into up to three menu lines keyed by MENU_INFO, working out grade moves from the
 * rank thresholds. SetCupInfo resets the info panel to its award tab, looks up the schedule and
 * main award for the chosen cup type, and renders the award. Both award renderers first pass
 * target_value through a substitute manager and write the result back into the award object.
 */
using UnityEngine;
using UnityEngine.UI;
using UI.Common;
using DataBase;

/// <summary>
/// カップトップシーン.
/// SceneParamのcontextIdに代入するのは初期表示のカップID.
/// </summary>
public partial class CupScene : SceneBaseInMenuCommon
{
    /// <summary>
    /// 各フェーズにおける共通PanelInfo設定
    /// </summary>
    private void setMenuPanelCommon(
        int phase_num, int min_rank, int max_rank, AwardImage.ITEM_PARAM award_param )
    {
        // The OBJ_MENU entry's scrollObjChild carries the CupMenuPanel, and every text in this
        // method is written through its e_TextObjAll at a fixed index, so reordering that array on
        // the prefab changes which label gets which value.
        GameObject scrollObjChild = e_cupObjAll[(int)CupScene.OBJ.OBJ_MENU].scrollObjChild;
        CupMenuPanel cupMenuPanel = scrollObjChild.GetComponent<CupMenuPanel>();

        //自分の順位を取得
        int nCupWinRanking = m_nowCupResult.GetRanking( phase_num );
        //自分の順位アイコンを表示
        GameObject rankingIconObj = cupMenuPanel.e_ScorePanelRankingIcon;
        // Slot 2 is the rank text beside the icon; the icon is set for every ranking, and the
        // branches below only decide whether and what text accompanies it.
        GameObject rankingTextObj = cupMenuPanel.e_TextObjAll[2].gameObject;
        GameCommonManager.SetRankingIconImage( rankingIconObj, nCupWinRanking );
        //順位が4以上の時0位は除いて順位を表示する。0位の場合（まだランキングされていない）は-で表示
        int eventId = SaveDataManager.Data.m_TutorialEventData.GetSendEventId();
        // The two tutorial cup events are checked first, so during them the text is forced to
        // GetRankStr(0) whatever the real ranking is.
        if (eventId == TUTORIAL_STATUS_CUP_1_1 || eventId == TUTORIAL_STATUS_CUP_2_1)
        {
            rankingTextObj.SetActive( true );
            rankingTextObj.GetComponent<Text>().text = GetRankStr(0);
        }
        else if(nCupWinRanking >= 1 && nCupWinRanking <= 3)	//1～3位
        {
            // Ranks 1 to 3 hide the text and let the icon stand alone.
            rankingTextObj.SetActive( false );
        }
        else if( nCupWinRanking == 0 || nCupWinRanking <= RANK_OUT_BOARDER )
        {
            // Because ranks 1 to 3 were already taken, this branch covers rank 0 and ranks from 4
            // up to RANK_OUT_BOARDER; for example, if the border were 100, rank 57 shows
            // GetRankStr(57) and rank 101 falls to the next branch.
            rankingTextObj.SetActive( true );
            rankingTextObj.GetComponent<Text>().text = GetRankStr( nCupWinRanking );
        }
        else	//ランキング範囲外
        {
            rankingTextObj.SetActive( true );
            // Rankings past the border get one fixed message instead of a number.
            rankingTextObj.GetComponent<Text>().text = TextDataManager.Change("MSG_CUPTOP_T_08");
        }

        //対戦成績
        int nGoalDiff = m_nowCupResult.GetGoalDiff( phase_num );
        // All three branches use the same GD/points format and differ only in the goal difference
        // argument: zero is passed as the raw int, a positive value is wrapped by
        // MSG_CUPRANKING_D_17, and a negative value is negated first, so -3 becomes 3 inside
        // MSG_CUPRANKING_D_18.
        if( nGoalDiff == 0 )
        {
            cupMenuPanel.e_TextObjAll[4].GetComponent<Text>().text = string.Format(
                TextDataManager.Change("MSG_COMMON_T_RESULT05_GD_PTS"),
                nGoalDiff,
                m_nowCupResult.GetPoints( phase_num ) );
        }
        else if( nGoalDiff > 0 )
        {
            string strGoalDiff = string.Format( TextDataManager.Change("MSG_CUPRANKING_D_17"), nGoalDiff );
            cupMenuPanel.e_TextObjAll[4].GetComponent<Text>().text = string.Format(
                TextDataManager.Change("MSG_COMMON_T_RESULT05_GD_PTS"),
                strGoalDiff,
                m_nowCupResult.GetPoints( phase_num ) );
        }
        else
        {
            string strGoalDiff = string.Format( TextDataManager.Change("MSG_CUPRANKING_D_18"), (-nGoalDiff) );
            cupMenuPanel.e_TextObjAll[4].GetComponent<Text>().text = string.Format(
                TextDataManager.Change("MSG_COMMON_T_RESULT05_GD_PTS"),
                strGoalDiff,
                m_nowCupResult.GetPoints( phase_num ) );
        }
        // Wins, draws and losses for the same phase go into slot 3, separate from the goal
        // difference and points line in slot 4.
        string strResult = string.Format(
            TextDataManager.Change("MSG_COMMON_T_RESULT02"),
            m_nowCupResult.GetWin( phase_num ),
            m_nowCupResult.GetDraw( phase_num ),
            m_nowCupResult.GetLose( phase_num ) );
        cupMenuPanel.e_TextObjAll[3].GetComponent<Text>().text = strResult;

		// 昇格順位
		if(m_cupSelectPanelTypeList[m_cupSelectPanelId] != CupType.TUTORIAL)
		{
	        // With equal bounds only one rank is formatted, so min 1 and max 1 uses the
	        // single-rank message, while min 1 and max 3 produces a range message from both.
	        if( min_rank != max_rank )
	        {
	            cupMenuPanel.e_TextObjAll[9].GetComponent<Text>().text = string.Format(
	                TextDataManager.Change("MSG_CUPTOP_T_20"),
	                GetRankStr( min_rank ),
	                GetRankStr( max_rank ) );
	        }
	        else
	        {
	            cupMenuPanel.e_TextObjAll[9].GetComponent<Text>().text = string.Format(
	                TextDataManager.Change("MSG_CUPTOP_T_20_ONLY"),
	                GetRankStr( min_rank )  );
	        }
		}
		else
		{
			// 記念杯オンリーは1位のみ
            cupMenuPanel.e_TextObjAll[9].GetComponent<Text>().text = string.Format(
                TextDataManager.Change("MSG_CUPTOP_T_20_ONLY"),
                GetRankStr( 1 ) );
		}

        //達成賞
        GameObject awardPlayer	= cupMenuPanel.e_AwardPlayer;
        GameObject awardItem	= cupMenuPanel.e_AwardItem;
        // A null award hides both the player and item panels and skips all award text.
        if( award_param != null )
        {
	        if( AwardImage.IsFootballer( award_param ) == false )
	        {
				//アイテム
                awardPlayer.SetActive( false );
                awardItem.SetActive( true );

        		// The substituted id is stored back into award_param, so the image, the name
        		// lookup and the caller's object all see the substituted value.
        		award_param.target_value = SubstituteItemDataManager.Substitute(award_param.target_value, true);

				// アイテムテクスチャセット
                GameObject itemImage = cupMenuPanel.e_ItemImage;
        		// The item image is requested before the name is checked; if the name lookup then
        		// fails, the whole item panel is hidden anyway.
        		SetAwardImage(itemImage, award_param, RenderPlayer.CameraType.ICON, "StatusStandC", RenderPlayer.ResolutionSize.SIZE_256);

                GameObject e_TextObj = cupMenuPanel.e_TextObjAll[19];
                // If slot 19 is null the image still shows, but no name or count text is written.
                if (e_TextObj != null)
                {
                    string strItem = GameCommonManager.GetItemName( award_param.target_value );
                    if( strItem == null )
                    {
                        awardItem.SetActive( false );
                        // Returning here ends the method with the item panel hidden; there is no
                        // later work it skips.
                        return;
                    }

                    string strText01 = string.Format( TextDataManager.Change("MSG_CUPTOP_T_25"), strItem );
                    string strText02 = string.Format( TextDataManager.Change("MSG_CUPTOP_T_26"), award_param.cnt );
                    e_TextObj.GetComponent<Text>().text =string.Format( TextDataManager.Change("MSG_COMMON_TEXTMERGE_SPACE"), strText01, strText02 );
                }
			}
	        else
	        {
				// 選手
                awardPlayer.SetActive( true );
                awardItem.SetActive( false );

        		// Same write-back substitution as the item path, but through the footballer
        		// manager, and the image uses the CUP_AWARD2 camera at 256 resolution.
        		award_param.target_value = SubstituteFootballerDataManager.Substitute(award_param.target_value, true);
        		GameObject playerImage = cupMenuPanel.e_PlayerImage;
        		SetAwardImage(playerImage, award_param, RenderPlayer.CameraType.CUP_AWARD2, "StatusStandC", RenderPlayer.ResolutionSize.SIZE_256);

			    // 選手情報を取得
			    PcFootballerData pcFootballerData = PcFootballerDataManager.Get( award_param.target_value );
	            // When the footballer record is missing the player panel is hidden after the image
	            // was already requested, and no icons or texts are filled.
	            if( pcFootballerData == null )
	            {
	                awardPlayer.SetActive( false );
	                return;
	            }

				// 国籍
				GameObject nationalityObj = cupMenuPanel.e_PlayerNationality;
                GameCommonManager.SetNationalityImage( nationalityObj, pcFootballerData.nationality_id );

                // レア
	            RarityData rarityData = RarityDataManager.Get( pcFootballerData.rarity_id );
                GameObject e_PlayerRareIcon = cupMenuPanel.e_PlayerRareIcon;
                // The star icon is keyed by the id of the rarity record fetched through the
                // footballer's rarity_id, not by rarity_id directly.
                GameCommonManager.SetRareStarImage( e_PlayerRareIcon, rarityData.id );

                // ポジション
				GameObject positionObj = cupMenuPanel.e_PlayerPositionIcon;
                GameCommonManager.SetPositionImage( positionObj, pcFootballerData.position_id );

				// 特能
				GameObject specialityObj = cupMenuPanel.e_PlayerSpecialityIcon;
				// The specialty icon shows only when the footballer's specialty id differs from
				// the game constant that stands for no specialty; that constant is read from
				// GameConstantDataManager on each call.
				if( pcFootballerData.other_pc_footballers_specialty_id != GameConstantDataManager.Get( GameCommonManager.SPECIALTIEY_ID_NONE ).intValue )
				{
	                GameCommonManager.SetRarityShortImage( specialityObj, pcFootballerData.other_pc_footballers_specialty_id );
            	}
            	else
            	{
            		specialityObj.SetActive( false );
           		}

				// 名前
                string strPcFootballersName = string.Format(
                    TextDataManager.Change("MSG_COMMON_T_PLAYERNAME"),
                    pcFootballerData.name,
                    pcFootballerData.playing_year );
                // Slot 10 holds the name and playing year formatted together.
                cupMenuPanel.e_TextObjAll[10].GetComponent<Text>().text = strPcFootballersName;

				// 個人スキル
				SkillData skillData;
				string strSkill_1;

				// The four skill lines below fill slots 12, 14, 16 and 18 in order: skill 1, 2, 3,
				// then the set-play skill; skillData is reused for each lookup.
				skillData = SkillDataManager.Get( pcFootballerData.skill_id1 );
				if( skillData != null )
				{
					strSkill_1 = skillData.name;
				}
				else
				{
					// A missing skill becomes an empty name that is still formatted through
					// MSG_CUPTOP_T_24, so the slot keeps its surrounding text rather than going
					// blank.
					strSkill_1 = string.Empty;
				}
				cupMenuPanel.e_TextObjAll[12].GetComponent<Text>().text = string.Format( TextDataManager.Change("MSG_CUPTOP_T_24"), strSkill_1 );

				skillData = SkillDataManager.Get( pcFootballerData.skill_id2 );
				string strSkill_2;
				if( skillData != null )
				{
					strSkill_2 = skillData.name;
				}
				else
				{
					strSkill_2 = string.Empty;
				}
				// Second skill into slot 14, with the same empty-name fallback.
				cupMenuPanel.e_TextObjAll[14].GetComponent<Text>().text = string.Format( TextDataManager.Change("MSG_CUPTOP_T_24"), strSkill_2 );

				skillData = SkillDataManager.Get( pcFootballerData.skill_id3 );
				string strSkill_3;
				if( skillData != null )
				{
					strSkill_3 = skillData.name;
				}
				else
				{
					strSkill_3 = string.Empty;
				}
				// Third skill into slot 16.
				cupMenuPanel.e_TextObjAll[16].GetComponent<Text>().text = string.Format( TextDataManager.Change("MSG_CUPTOP_T_24"), strSkill_3 );

				skillData = SkillDataManager.Get( pcFootballerData.setplay_skill_id );
				string strSkill_4;
				if( skillData != null )
				{
					strSkill_4 = skillData.name;
				}
				else
				{
					strSkill_4 = string.Empty;
				}
				// Set-play skill into slot 18.
				cupMenuPanel.e_TextObjAll[18].GetComponent<Text>().text = string.Format( TextDataManager.Change("MSG_CUPTOP_T_24"), strSkill_4 );
			}
        }
        else
        {
			// No award for this cup: both award panels are hidden.
			awardPlayer.SetActive( false );
			awardItem.SetActive( false );
		}
    }

    /// <summary>
    /// メニューのメダル表示について
    /// </summary>
    /// <returns></returns>
    private string[] GetMenuGradeInfo(MenuGradeInfo menu_grade_info)
    {
        // メニューINFO MAX
        MENU_INFO max = MENU_INFO.MAX;
        // 表示文字配列
        string[] result = new string[(int)max];

        // Null 初期化
        for (int i = 0; i < result.Length; i++)
        {
            // Lines that the chosen cup type does not fill stay null, so callers get null entries;
            // TUTORIAL and CHALLENGE fill only LINE1, and a non-final REGULATION or BEGINNER phase
            // fills only LINE2.
            result[i] = null;
        }

        // A cup type not listed in this switch returns the array with every entry null.
        switch (menu_grade_info.cup_type)
        {
            // カップ戦
            case CupType.CUP:
                // 表示文字列
                string gradeText = string.Format(TextDataManager.Change("MSG_CUPTOP_T_GRADE"), GRADE_WORD[menu_grade_info.current_grade]);

                // カップグレードに応じた最大グレード
                int max_grade = 0;
                if (menu_grade_info.cup_grade == CupScheduleData.WorldCupType.CONTINENT || menu_grade_info.cup_grade == CupScheduleData.WorldCupType.IN_COUNTRY)
                {
					// The top reachable grade index depends on the cup grade: for CONTINENT and
					// IN_COUNTRY it is two below the GRADE_WORD length, so a five-entry table
					// would give 3.
					max_grade = GRADE_WORD.Length - 2;
                }
                else if (menu_grade_info.cup_grade == CupScheduleData.WorldCupType.GLOBAL)
                {
					// GLOBAL reaches one further, 4 for a five-entry table; any other cup_grade
					// leaves max_grade at 0.
					max_grade = GRADE_WORD.Length - 1;
                }

                // 決勝フェーズの場合の次回グレード
                int new_grade = menu_grade_info.current_grade;
                if (menu_grade_info.cup_grade == CupScheduleData.WorldCupType.IN_COUNTRY && menu_grade_info.is_final_phase == true)
                {
                    // In the final phase of an IN_COUNTRY cup the next grade is computed from 2
                    // rather than from the current grade.
                    new_grade = 2;
                }

                // 現在の順位に応じてグレードを上下させる
                if (menu_grade_info.current_rank != 0 && menu_grade_info.current_rank <= menu_grade_info.upper_rank)
                {
                    // A nonzero rank at or above upper_rank decreases the grade number, never
                    // below 1; rank 0 or a rank at or below lower_rank increases it, capped at
                    // max_grade; ranks in between leave it unchanged. For example, with current
                    // grade 3, upper 3 and lower 8, rank 2 gives 2, rank 9 gives 4 if max allows,
                    // and rank 5 stays 3. new_grade is read only by the IN_COUNTRY final-phase
                    // line.
                    new_grade--;
                    if (new_grade < 1)
                    {
                        new_grade = 1;
                    }
                }
                else if (menu_grade_info.current_rank == 0 || menu_grade_info.current_rank >= menu_grade_info.lower_rank)
                {
                    new_grade++;
                    if (new_grade > max_grade)
                    {
                        new_grade = max_grade;
                    }
                }

                // 配置転換グレード    
                int down_grade = menu_grade_info.current_grade - 1;
                // down_grade and up_grade are one step either side of the current grade, clamped
                // to 1 and max_grade, and do not depend on the rank; at grade 1 down_grade stays
                // 1.
                if (down_grade < 1)
                {
                    down_grade = 1;
                }

                int up_grade = menu_grade_info.current_grade + 1;
                if (up_grade > max_grade)
                {
                    up_grade = max_grade;
                }

                // "カップ戦"
                switch (menu_grade_info.cup_grade)
                {
                    // カップ戦A
                    case CupScheduleData.WorldCupType.IN_COUNTRY:
                        if (menu_grade_info.is_final_phase == true)
                        {
                            // 決勝フェーズなら次回のカップの大会名
                            result[(int)MENU_INFO.LINE1] = string.Format(TextDataManager.Change("MSG_CUPTOP_T_13"), menu_grade_info.next_cup_name);
                            // The final-phase IN_COUNTRY text shows the next cup's name, the entry
                            // grade from new_grade, and upper_rank paired with down_grade.
                            result[(int)MENU_INFO.LINE2] = string.Format(TextDataManager.Change("MSG_CUPTOP_T_ENTRYGRADE"), GRADE_WORD[new_grade]);
                            result[(int)MENU_INFO.LINE3] = string.Format(TextDataManager.Change("MSG_CUPTOP_T_15"),
                                                                        GetRankStr(menu_grade_info.upper_rank),
                                                                        GRADE_WORD[down_grade]);
                        }
                        else
                        {
                            // Outside the final phase the first line is the phase name, and the
                            // second names upper_rank with phase_num + 1.
                            result[(int)MENU_INFO.LINE1] = menu_grade_info.phase_name;
                            result[(int)MENU_INFO.LINE2] = string.Format(TextDataManager.Change("MSG_CUPTOP_T_12"),
                                                                          GetRankStr(menu_grade_info.upper_rank),
                                                                          menu_grade_info.phase_num + 1);
                        }
                        break;

                    // カップ戦Bor カップ戦C
                    case CupScheduleData.WorldCupType.CONTINENT:
                    case CupScheduleData.WorldCupType.GLOBAL:
                        if (menu_grade_info.is_final_phase == true)
                        {
                            // 決勝フェーズならカップの大会名のみ
                            result[(int)MENU_INFO.LINE1] = string.Format(TextDataManager.Change("MSG_CUPTOP_T_FINAL"), menu_grade_info.cup_name);
                            // Final phases of CONTINENT and GLOBAL cups show only the cup name and
                            // a fixed message, with LINE3 left null.
                            result[(int)MENU_INFO.LINE2] = TextDataManager.Change("MSG_CUPTOP_T_18");
                        }
                        else
                        {
                            // カップ戦Bor カップ戦C　それぞれ上段に数値を変更
                            result[(int)MENU_INFO.LINE1] = gradeText;

                            // At grade 1 the line uses lower_rank - 1 instead of upper_rank, so
                            // lower_rank 8 shows rank 7 next to down_grade.
                            if (menu_grade_info.current_grade == 1)
                            {
                                result[(int)MENU_INFO.LINE2] = string.Format(TextDataManager.Change("MSG_CUPTOP_T_15"),
                                                                            GetRankStr(menu_grade_info.lower_rank - 1),
                                                                            GRADE_WORD[down_grade]);
                            }
                            else
                            {
                                result[(int)MENU_INFO.LINE2] = string.Format(TextDataManager.Change("MSG_CUPTOP_T_15"),
                                                                            GetRankStr(menu_grade_info.upper_rank),
                                                                            GRADE_WORD[down_grade]);
                            }

                            // 最大グレードの場合は昇格圏の一つ下の順位
                            if (menu_grade_info.current_grade >= max_grade)
                            {
                                // For example, with upper_rank 3 at the top grade this shows rank
                                // 4, paired with up_grade, which the clamp has held at max_grade.
                                result[(int)MENU_INFO.LINE3] = string.Format(TextDataManager.Change("MSG_CUPTOP_T_16"),
                                                                              GetRankStr((menu_grade_info.upper_rank + 1)),
                                                                              GRADE_WORD[up_grade]);
                            }
                            else
                            {
                                // Below the top grade, the threshold shown is lower_rank itself.
                                result[(int)MENU_INFO.LINE3] = string.Format(TextDataManager.Change("MSG_CUPTOP_T_16"),
                                                                              GetRankStr(menu_grade_info.lower_rank),
                                                                              GRADE_WORD[up_grade]);
                            }
                        }
                        break;
                }
                break;

            // 記念杯
            case CupType.REGULATION:
            case CupType.BEGINNER:
                if (menu_grade_info.is_final_phase == true)
                {
                    // 決勝フェーズならカップの大会名のみ
                    result[(int)MENU_INFO.LINE1] = string.Format(TextDataManager.Change("MSG_CUPTOP_T_FINAL"), menu_grade_info.cup_name);
                    result[(int)MENU_INFO.LINE2] = TextDataManager.Change("MSG_CUPTOP_T_18");
                }
                else
                {
                    // Non-final REGULATION and BEGINNER phases set only LINE2, leaving LINE1 null.
                    result[(int)MENU_INFO.LINE2] = string.Format(TextDataManager.Change("MSG_CUPTOP_T_12"),
                                                                  GetRankStr(menu_grade_info.upper_rank),
                                                                  menu_grade_info.phase_num + 1);
                }
                break;
            // 記念杯オンリー
            case CupType.TUTORIAL:
                // TUTORIAL gets one fixed info line.
                result[(int)MENU_INFO.LINE1] = TextDataManager.Change("MSG_CUPMENU_T_46_INFO");
                break;

            // チャレンジカップ
            case CupType.CHALLENGE:
                // CHALLENGE gets the same fixed message used by the final phases above.
                result[(int)MENU_INFO.LINE1] = TextDataManager.Change("MSG_CUPTOP_T_18");
                break;
        }
        return result;
    }

    /// <summary>
    /// 大会情報
    /// </summary>
    private void SetCupInfo()
    {
        // The webview flag is cleared on each rebuild of the info panel.
        m_isOpenWebview = false;
        GameObject cupInfoPanelObj = e_cupObjAll[(int)CupScene.OBJ.OBJ_INFO].baseObj;
        CupInfoPanel cupInfoPanel = cupInfoPanelObj.GetComponent<CupInfoPanel>();
        // Each call resets the panel to the award tab: the award window is shown, the current
        // button becomes MAIN_AWARD, Btn1 is turned on and the others off.
        cupInfoPanel.e_AwardWindow.SetActive( true );

        m_currentBtnId = INFO_BTN.MAIN_AWARD;
        // The toggles are found by child name, so renaming Btn1 to Btn4 in the hierarchy breaks
        // these lookups.
        cupInfoPanel.e_MenuWindow.transform.Find("Btn1").gameObject.GetComponent<Toggle>().isOn		= true;
        cupInfoPanel.e_MenuWindow.transform.Find("Btn2").gameObject.GetComponent<Toggle>().isOn		= false;
        cupInfoPanel.e_MenuWindow.transform.Find("Btn3").gameObject.GetComponent<Toggle>().isOn		= false;
        cupInfoPanel.e_MenuWindow.transform.Find("Btn4").gameObject.GetComponent<Toggle>().isOn		= false;
        // Each label toggle from BTN_1 up to, but not including, MAX is refreshed so its look
        // follows the toggle states just set.
        for( INFO_INDEX index = INFO_INDEX.BTN_1; index<INFO_INDEX.MAX; index ++ )
        {
            e_LabelToggle[(int)index].UpdateView();
        }
      
        string name = string.Empty;
        AwardImage.ITEM_PARAM award_param = null;

        // The cup type comes from m_infoPanelId, while each branch reads the cup id through the
        // OBJ_TOP entry's mainPanelId.
        switch( m_cupSelectPanelTypeList[m_infoPanelId] )
        {
            // カップ戦
            case CupType.CUP:
                {
                    // Only the main award is used; a null result leaves award_param null, so the
                    // award area is later disabled.
                    int cupId = m_cupSelectPanelIdList[e_cupObjAll[(int)CupScene.OBJ.OBJ_TOP].mainPanelId];
                    CupScheduleData scheduleData = CupScheduleDataManager.Get( cupId );
                    name = scheduleData.name;

                    // 達成賞
                    CupAwardData mainAward = CupAwardDataManager.GetMainAward( scheduleData.GetMainAwardGroupId() );
                    if( mainAward != null )
                    {
                        award_param = new AwardImage.ITEM_PARAM(mainAward.cup_award_items, true);
                    }
                }
                break;

            // 通常カップ
            case CupType.REGULATION:
                {
                    int cupId = m_cupSelectPanelIdList[e_cupObjAll[(int)CupScene.OBJ.OBJ_TOP].mainPanelId];
                    RegulationCupScheduleData scheduleData = RegulationCupScheduleDataManager.Get( cupId );
                    name = scheduleData.name;

                    // 達成賞
                    RegulationCupAwardData mainAward = RegulationCupAwardDataManager.GetMainAward( scheduleData.regulation_cup_award_group );

                    if( mainAward != null )
                    {
                        award_param = new AwardImage.ITEM_PARAM(mainAward.cup_award_items, true);
                    }
                }
                break;

            // チャレンジカップ
            case CupType.CHALLENGE:
                {
                    int cupId = m_cupSelectPanelIdList[e_cupObjAll[(int)CupScene.OBJ.OBJ_TOP].mainPanelId];
                    ChallengeCupScheduleData scheduleData = ChallengeCupScheduleDataManager.Get( cupId );
                    name = scheduleData.name;

                    // 達成賞
                    ChallengeCupAwardsData mainAward = ChallengeCupAwardsDataManager.GetMainAward( scheduleData.challenge_cup_award_group );
                    if( mainAward != null )
                    {
                        award_param = new AwardImage.ITEM_PARAM(mainAward.cup_award_items, true);
                    }

					// Building the info panel for a challenge cup also sends a cup log each time.
					BellevoFlurryManager.FlurryLogCup( 3, 0, false );
                }
                break;

            // 記念杯オンリー
            case CupType.TUTORIAL:
                {
                    // 達成賞はナシ
                }
                // TUTORIAL sets neither name nor award, so the title is formatted with an empty
                // name and the award children are disabled.
                break;

            // ビギナーズカップ
            case CupType.BEGINNER:
                {
                    int cupId = m_cupSelectPanelIdList[e_cupObjAll[(int)CupScene.OBJ.OBJ_TOP].mainPanelId];
                    BeginnerCupScheduleData scheduleData = BeginnerCupScheduleDataManager.Get( cupId );
                    name = scheduleData.name;

                    // 達成賞
                    BeginnerCupAwardData mainAward = BeginnerCupAwardDataManager.GetMainAward( scheduleData.beginner_cup_award_group );

                    if( mainAward != null )
                    {
                        award_param = new AwardImage.ITEM_PARAM(mainAward.cup_award_items, true);
                    }
                }
                break;
        }

        // タイトル
        GameObject titleObj = cupInfoPanel.e_TextObjAll[(int)CupInfoPanel.TEXT_OBJ.TITLE_TEXT];
        // The title uses the schedule name picked above, or the empty string for TUTORIAL.
        string titleStr	= string.Format(TextDataManager.Change("MSG_CUPMENUDETAILS_T_01"), name);
        titleObj.GetComponent<Text>().text = titleStr;
        titleObj.SetActive(true);

        // 達成賞アイテムイメージ
        GameObject footballerImage		= cupInfoPanel.e_AwardChild[(int)CUP_INFO_STATIC_TEXT.FOOTBALLER_IMAGE];
        GameObject itemImage			= cupInfoPanel.e_AwardChild[(int)CUP_INFO_STATIC_TEXT.ITEM_IMAGE];
        GameObject positionImage		= cupInfoPanel.e_AwardChild[(int)CUP_INFO_STATIC_TEXT.POSITION_IMAGE];
        GameObject rareStarImage		= cupInfoPanel.e_AwardChild[(int)CUP_INFO_STATIC_TEXT.RARE_STAR_IMAGE];
        GameObject nationalityImage		= cupInfoPanel.e_AwardChild[(int)CUP_INFO_STATIC_TEXT.NATIONALITY_IMAGE];
        GameObject specialityImage		= cupInfoPanel.e_AwardChild[(int)CUP_INFO_STATIC_TEXT.SPECIALITY_IMAGE];
        GameObject playerName			= cupInfoPanel.e_AwardChild[(int)CUP_INFO_STATIC_TEXT.PLAYER_NAME];
        GameObject awardName			= cupInfoPanel.e_AwardChild[(int)CUP_INFO_STATIC_TEXT.AWARD_NAME];
        GameObject awardTitle			= cupInfoPanel.e_AwardChild[(int)CUP_INFO_STATIC_TEXT.AWARD_TITLE];
        // The "Disable" child under the menu window is hidden before the award is evaluated.
        GameObject notActiveObj			= cupInfoPanel.e_MenuWindow.transform.Find( "Disable" ).gameObject;
        notActiveObj.SetActive( false );

        // Three cases set this flag: no award, an item with no name, and a footballer with no
        // record; they are handled once, at the end.
        bool noActiveFlag = false;

        // 達成賞がないの判定
        if( award_param != null )
        {
            if( AwardImage.IsFootballer( award_param ) == false )
            {
                // The item path hides every footballer-only child before showing the item image,
                // name and title.
                footballerImage.SetActive	( false );
                positionImage.SetActive		( false );
                rareStarImage.SetActive		( false );
                nationalityImage.SetActive	( false );
                specialityImage.SetActive	( false );
                playerName.SetActive		( false );

                // アイテム
                itemImage.SetActive( true );
                awardName.SetActive( true );
                awardTitle.SetActive( true );

                // As in the menu panel, the substituted item id is written back into award_param.
                award_param.target_value = SubstituteItemDataManager.Substitute(award_param.target_value, true);

                string strAwardName = GameCommonManager.GetItemName( award_param.target_value );
                if( strAwardName == null )
                {
                    // With no item name, the image and texts are left unset and the award children
                    // are disabled at the end.
                    noActiveFlag = true;
                }
                else
                {
                    SetAwardImage(itemImage, award_param, RenderPlayer.CameraType.ICON, "StatusStandC", RenderPlayer.ResolutionSize.SIZE_256);
                    awardName.GetComponent<Text>().text = string.Format( TextDataManager.Change("MSG_CUPMENUDETAILS_T_06"), strAwardName );
                    awardTitle.GetComponent<Text>().text = TextDataManager.Change("MSG_CUPMENUDETAILS_T_03");
                }
            }
            else
            {
                // 選手
                itemImage.SetActive		( false );
                // The footballer path shows player children and hides the item image and award
                // name.
                footballerImage.SetActive( true );
                positionImage.SetActive	( true );
                rareStarImage.SetActive	( true );
                nationalityImage.SetActive( true );
                awardTitle.SetActive	( true );
                specialityImage.SetActive( true );
                playerName.SetActive	( true );
                itemImage.SetActive		( false );
                awardName.SetActive		( false );

                // The substituted footballer id is written back before the image and data lookups
                // use it.
                award_param.target_value = SubstituteFootballerDataManager.Substitute(award_param.target_value, true);

                // The info panel renders the player with the CUP_AWARD1 camera at 512 resolution,
                // larger than the menu panel's 256 image, and does so before checking that the
                // record exists.
                SetAwardImage(footballerImage, award_param, RenderPlayer.CameraType.CUP_AWARD1, "StatusStandC", RenderPlayer.ResolutionSize.SIZE_512);

                // 選手情報を取得
                PcFootballerData pcFootballerData = PcFootballerDataManager.Get( award_param.target_value );
                if( pcFootballerData == null )
                {
                    // A missing footballer record skips the icons and name but still sets the
                    // award title below, then disables the children.
                    noActiveFlag = true;
                }
                else
                {
                    // ポジション
                    GameCommonManager.SetPositionImage( positionImage, pcFootballerData.position_id );

                    RarityData rarityData = RarityDataManager.Get( pcFootballerData.rarity_id );
                    // As in the menu panel, the star icon uses the id of the rarity record looked
                    // up from rarity_id.
                    GameCommonManager.SetRareStarImage( rareStarImage, rarityData.id );

                    // 国籍
                    GameCommonManager.SetNationalityImage( nationalityImage, pcFootballerData.nationality_id );

                    // 特能
                    if( pcFootballerData.other_pc_footballers_specialty_id != GameConstantDataManager.Get( GameCommonManager.SPECIALTIEY_ID_NONE ).intValue )
                    {
                        // The specialty icon appears only when the id differs from the constant
                        // that marks no specialty; otherwise it is hidden.
                        GameCommonManager.SetRarityShortImage( specialityImage, pcFootballerData.other_pc_footballers_specialty_id );
                    }
                    else
                    {
                        specialityImage.SetActive( false );
                    }

                    // 選手名
                    playerName.GetComponent<Text>().text = string.Format(
                        TextDataManager.Change("MSG_COMMON_T_PLAYERNAME"),
                        pcFootballerData.name,
                        pcFootballerData.playing_year );
                }
                // The footballer title is set whether or not the record was found.
                awardTitle.GetComponent<Text>().text = TextDataManager.Change("MSG_CUPMENUDETAILS_T_04");
            }
        }
        else
        {
            noActiveFlag = true;
        }

        if( noActiveFlag == true )
        {
            // Disabling is left to the panel itself whenever any of the three failure cases
            // occurred.
            cupInfoPanel.NotActiveAwardChild();
        }
    }
}
