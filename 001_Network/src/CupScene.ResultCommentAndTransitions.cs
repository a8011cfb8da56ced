/*
 * Builds the secretary's follow-up comment after a cup result, decides the next step of the
 * last-result screen, and routes taps on cup panels to dialogs or cup-info requests.
 * GetResultCommentNext reads the result at m_lastCupListId in m_lastCupResult. It picks a
 * localized message by cup type, schedule kind and phase, and uses the rank-group lookups over
 * possibilityCupInfo to fill in a grade word. setNextLastRankState calls it to choose the next
 * screen state. The panel handlers compare the current time with schedule and phase times, then
 * either show an Ok or Yes/No dialog or switch to STATE.WAIT_RESPONSE and send MessageGetCupInfo,
 * whose reply goes to CallbackMessage. Confetti playback, grade icon loading and master-data
 * loading are separate helpers working on the scene's fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DataBase;
using Network;

public partial class CupScene : SceneBaseInMenuCommon 
{
	/// <summary>
	/// Returns the follow-up message for the current last result, or null when no branch applies or
	/// the relevant phase time has already passed; callers treat null as "no comment". The entry at
	/// m_lastCupListId must exist, and its target_schedule_value must have a value, or .Value
	/// throws InvalidOperationException. A missing target_phase_id falls back to phase 1.
	/// </summary>
	private string GetResultCommentNext()
	{
		string str = null;

		if ( m_lastCupResult != null && m_lastCupResult.Count > 0 && m_lastCupResult.Count > m_lastCupListId ) 
		{
			CupType cupType = (CupType)m_lastCupResult[m_lastCupListId].cup_type;
			int cupId = m_lastCupResult[m_lastCupListId].target_schedule_value.Value;
			int phaseId = m_lastCupResult[m_lastCupListId].target_phase_id.HasValue ? m_lastCupResult[m_lastCupListId].target_phase_id.Value : 1;
			
			// For CUP results the else-if chain depends on its order. A result in the in-country
			// final phase enters the second branch whether won or lost. A loss one phase before
			// the final skips the first branch and lands in the third.
			if( cupType == CupType.CUP )
			{//国内戦、世界戦、大陸戦
				CupScheduleData cupSchedule = CupScheduleDataManager.Get( cupId );
				CupPhaseData cupPhase = CupPhaseDataManager.Get(phaseId);
				// If either master record is missing, no branch runs and the method returns null.
				if ( cupSchedule != null && cupPhase != null )
				{//大陸戦後、国内戦決勝戦で勝った
					if ( cupType == CupType.CUP 
						&& cupSchedule.world_cup_type == (int)CupScheduleData.WorldCupType.IN_COUNTRY 
						&& cupPhase.phase_number == CupScene.FINAL_PHASE_IN_COUNTRY - 1
						&& !m_lastCupResult[m_lastCupListId].IsLost() )
					{
						// The message for a win one phase before the in-country final names the
						// phase fetched here from the same schedule. It is built only while that
						// phase's start_at is still ahead of the current time.
						CupPhaseData cupPhaseFinal = CupPhaseDataManager.GetData( cupId, 4 );
						if ( cupPhaseFinal != null )
						{
							//取得した国内戦情報から次の国内戦情報を取得
							DateTime current_time = GameStateManager.GetCurrentTime();
							DateTime entryEndDate = DateTime.Parse( cupPhaseFinal.start_at );
							TimeSpan ts = entryEndDate - current_time;
							
							// ts >= 0 means start_at is now or later; once the phase has begun,
							// str stays null. Example: start 12:00:00 and now 11:59:30 give 30
							// seconds, so the message is built.
							if ( ts.TotalSeconds >= 0 && cupPhaseFinal != null  )
							{
								string cupName = cupSchedule.name;
								string nextPhaseName = cupPhaseFinal.GetPhaseName();
								// Each $cup_name and $phase_name placeholder in the template is
								// replaced by plain string substitution.
								str = GameStateManager.GetAssistantMessage( "MSG_PHASERESULT_S_13" );
								str = str.Replace( "$cup_name", cupName );
								str = str.Replace( "$phase_name", nextPhaseName );
							}
						}
					}
					else if ( cupType == CupType.CUP 
						&& cupSchedule.world_cup_type == (int)CupScheduleData.WorldCupType.IN_COUNTRY
						&& cupPhase.phase_number == CupScene.FINAL_PHASE_IN_COUNTRY )
					{//国内決勝戦を勝ち上がってきた
						// After the in-country final the message points to the next schedule, so
						// both GetNextCup's result and that schedule's first phase must exist.
						CupScheduleData cupScheduleNext = CupScheduleDataManager.GetNextCup( cupSchedule );
						if ( cupScheduleNext != null )
						{
							CupPhaseData cupData = CupPhaseDataManager.GetData( cupScheduleNext.id ,(int)BestRecord.PhaseNum.ONE );
							if ( cupData != null )
							{
								//取得した国内戦情報から次の国内戦情報を取得
								DateTime current_time = GameStateManager.GetCurrentTime();
								DateTime entryEndDate = DateTime.Parse( cupData.start_at );
								TimeSpan ts = entryEndDate - current_time;

								if ( ts.TotalSeconds >= 0 )
								{
									// The grade word comes from the player's possibilityCupInfo
									// entry whose target phase is the next schedule's first phase.
									// A result of 0 means no such entry, and then no message is
									// shown.
									int rankGroup = this.getCurrentCupRankGroupByPhaseId( cupData.id, GameStateManager.mCurrentCupData.possibilityCupInfo, CupType.CUP );
									if ( rankGroup != 0 )
									{
										// rankGroup is used directly as an index into GRADE_WORD,
										// so any non-zero value returned by the lookup must be a
										// valid index.
										str = StringUtility.Format(GameStateManager.GetAssistantMessage( "MSG_PHASERESULT_S_21" ), new object[]{ GRADE_WORD[rankGroup] });
									}
									else
									{
										str = null;	
									}
								}
							}
						}
					}
					else if ( cupType == CupType.CUP 
						&& cupSchedule.world_cup_type == (int)CupScheduleData.WorldCupType.IN_COUNTRY 
						&& m_lastCupResult[m_lastCupListId].IsLost() )
					{
						//国内戦次回の参加を促す
						//次のスケジュールを取得する
						CupScheduleData nextcup = CupScheduleDataManager.GetNextCup(cupSchedule);
						if(nextcup != null)
						{
							// The record for phase nowphase+1 of the same schedule is fetched only
							// to check that such a phase exists; its contents are not used.
							int nowphase = CupPhaseDataManager.GetPhaseNumber(m_lastCupResult[m_lastCupListId].target_phase_id.Value);
							int nexttime = nowphase+1;
							CupPhaseData data = CupPhaseDataManager.GetData(m_lastCupResult[m_lastCupListId].target_schedule_value.Value,nexttime);
							CupPhaseData nextdata = CupPhaseDataManager.GetData(nextcup.id ,(int)BestRecord.PhaseNum.ONE );

							if( data != null && nextdata != null)
							{
								//取得した国内戦情報から次の国内戦情報を取得
								DateTime current_time = GameStateManager.GetCurrentTime();
								// The deadline tested here is the next schedule's first phase
								// start, not a phase of the schedule just lost.
								DateTime entryEndDate = DateTime.Parse( nextdata.start_at );
								TimeSpan ts = entryEndDate - current_time;

								if ( ts.TotalSeconds >= 0 )
								{
									str = null;

									// The rank group is looked up first by the current schedule
									// id. If that finds nothing, it is looked up by the next
									// schedule's first phase id. Only a non-zero result yields a
									// message.
									int rankGroup = this.getCurrentCupRankGroupByScheduleId( cupSchedule.id, GameStateManager.mCurrentCupData.possibilityCupInfo, CupType.CUP );
									if( rankGroup == 0 )
									{
										rankGroup = this.getCurrentCupRankGroupByPhaseId( nextdata.id, GameStateManager.mCurrentCupData.possibilityCupInfo, CupType.CUP );
									}

									if(rankGroup != 0)
									{
										str = StringUtility.Format(GameStateManager.GetAssistantMessage( "MSG_PHASERESULT_S_21" ), new object[]{ GRADE_WORD[rankGroup] });	
									}

								}
							}
						}
					}
					else if ( cupType == CupType.CUP 
						&& cupSchedule.world_cup_type == (int)CupScheduleData.WorldCupType.CONTINENT
						&& cupPhase.phase_number == CupScene.FINAL_PHASE_CONTINENT )
					{//大陸戦決勝戦で勝ち上がった
						//次のスケジュールを取得する
						CupScheduleData nextcup = CupScheduleDataManager.GetNextCup(cupSchedule);
						if(nextcup != null)
						{
							// This is the continent-final case. It follows the in-country-final
							// pattern, using the next schedule's first phase for both the time
							// check and the rank lookup.
							CupPhaseData data = CupPhaseDataManager.GetData( nextcup.id, (int)BestRecord.PhaseNum.ONE );
							if( data != null )
							{
								//取得した国内戦情報から次の国内戦情報を取得
								DateTime current_time = GameStateManager.GetCurrentTime();
								DateTime entryEndDate = DateTime.Parse( data.start_at );
								TimeSpan ts = entryEndDate - current_time;
								
								if ( ts.TotalSeconds >= 0 )
								{
									int rankGroup = this.getCurrentCupRankGroupByPhaseId( data.id, GameStateManager.mCurrentCupData.possibilityCupInfo, CupType.CUP );
									if ( rankGroup != 0 )
									{
										str = StringUtility.Format(GameStateManager.GetAssistantMessage( "MSG_PHASERESULT_S_21" ), new object[]{ GRADE_WORD[rankGroup] });
									}
									else
									{
										str = null;	
									}
								}
							}
						}
					}
					//大陸戦負け時、国内戦負け時、世界戦負け時
					else if ( cupType == CupType.CUP 
							&& ( cupSchedule.world_cup_type == (int)CupScheduleData.WorldCupType.CONTINENT && cupPhase.phase_number < CupScene.FINAL_PHASE_CONTINENT
							|| cupSchedule.world_cup_type == (int)CupScheduleData.WorldCupType.GLOBAL && cupPhase.phase_number < CupScene.FINAL_PHASE_WORLD ) )
					{
						//現在のカップのフェーズ設定から取得
						CupPhaseData curPhase = CupPhaseDataManager.GetData( cupSchedule.id, CupScene.FINAL_PHASE_CONTINENT );
						// For both continent and world schedules, the phase fetched is the one
						// numbered FINAL_PHASE_CONTINENT. Its end_at is measured against
						// GetTimeZoneTypeTime for that phase's time zone, whereas the other
						// branches compare a start_at against GetCurrentTime.
						if( curPhase != null )
						{
							//取得した国内戦情報から次の国内戦情報を取得
							DateTime current_time = GameStateManager.GetTimeZoneTypeTime((int)curPhase.time_zone_type);
							DateTime entryEndDate = DateTime.Parse( curPhase.end_at );
							TimeSpan ts = entryEndDate - current_time;

							if ( ts.TotalSeconds >= 0 )
							{
								int rankGroup = this.getCurrentCupRankGroupByPhaseId( curPhase.id, GameStateManager.mCurrentCupData.possibilityCupInfo, CupType.CUP );
								if ( rankGroup != 0 )
								{
									str = StringUtility.Format(GameStateManager.GetAssistantMessage( "MSG_PHASERESULT_S_21" ), new object[]{ GRADE_WORD[rankGroup] });
								}
								else
								{
									str = null;	
								}
							}
						}
					}
				}
			}
			//チュートリアルカップ戦の時には進化をうながす
			else if( cupType == CupType.TUTORIAL)
			{
				// Tutorial cups pick one of two fixed messages: phase 1 (also used when the target
				// phase is missing) gets the first, any other phase the second.
				if( phaseId == 1 )
				{
					str = GameStateManager.GetAssistantMessage( "MSG_TUTORIAL_S_SECRETARY77100" );
				}
				else
				{
					str = GameStateManager.GetAssistantMessage( "MSG_TUTORIAL_S_SECRETARY77200" );	
				}
			}
            else if( cupType == CupType.BEGINNER )//初心者カップ戦
            {
                {
                    // For beginner cups, phaseId is looked up as a phase number. The praise text
                    // is chosen from that phase number, the result's phase_ranking and the phase's
                    // upper_user_count.
                    BeginnerCupPhaseData phase_data = BeginnerCupPhaseDataManager.GetDataFromPhaseNumber(phaseId);
                    if (phase_data != null)
                    {
                        int firstCount = phase_data.upper_user_count;
						int result = m_lastCupResult[m_lastCupListId].phase_ranking;
                        str = BeginnerCupPraiseTextsDataManager.GetPraiseText(phase_data.phase_number, result, firstCount);
                    }
                }
            }
		}

		// str stays null for any cup type not handled above.
		return str;
	}
	
	/// <summary>
	/// 次のラストリザルトを表示する
	/// </summary>
	/// <param name="is_normal_award">通常の報酬があるか</param>
	private void setNextLastRankState( bool is_normal_award )
	{
		// 次の表示を
		string resultCommentNext = this.GetResultCommentNext();

		// The comment is computed before the branches, so it is built even when the campaign
		// branch wins. The order of priority is: campaign awards (only with a normal award and a
		// non-empty campaign_item list), then a pending comment, then a pending grade display,
		// otherwise fade-out.
		if ( is_normal_award
			&& m_posCupInfo.campaign_item != null
			&& m_posCupInfo.campaign_item.Count > 0    )
		{
			//キャンペーンゲット中
			m_lastRankState                = LAST_RANK_STATE.CAMPAIGN_GET;
			// Both campaign counters are reset before LastResultSetCampaignAwardGet runs, so
			// nothing from an earlier pass carries over.
			m_lastCampaignListCount        = 0;
			m_lastCampaignAwardCount       = 0;
			
			LastResultSetCampaignAwardGet();
		}
		else if ( resultCommentNext != null )
		{
			// When a comment is pending, a grade promotion is shown first unless it was already
			// played or the state is GRADE_COMMNET. In that case the comment is not shown on this
			// call, and the secretary window and its text are hidden while the grade clip plays.
			if( m_isLastRankInGrade && m_lastRankState != LAST_RANK_STATE.GRADE_COMMNET && !m_isPlayLastRankInGrade )
			{
				//階級が上がっていれば階級を表示
				m_lastRankState                = LAST_RANK_STATE.GRADE;
				e_lastResultAnimObj.anim.Play( "LastRankNew_Grade" );
				// m_IsFinish is cleared right after the new clip starts, so this flag no longer
				// reports the previous clip as finished.
				e_lastResultAnimObj.animCtrl.m_IsFinish = false;
				//秘書ウィンドウ非表示
				GameObject secretaryWindow		= e_lastResultAnimObj.obj.transform.Find("Secretary_Window").gameObject;
				secretaryWindow.SetActive(false);
				GameObject textObj		= e_lastResultAnimObj.obj.transform.Find("Secretary_Window/Text").gameObject;
				textObj.SetActive(false);
			}
			else
			{
				//秘書ウィンドウ表示
				GameObject secretaryWindow		= e_lastResultAnimObj.obj.transform.Find("Secretary_Window").gameObject;
				// The secretary window is re-enabled here because the grade path hides it.
				secretaryWindow.SetActive(true);
				//次回コメントを表示
				LastResultSetNextComment(LAST_RANK_STATE.NEXT, resultCommentNext );
			}
		}
		else if( m_isLastRankInGrade && !m_isPlayLastRankInGrade  )
		{
			//階級が上がっていれば階級を表示
			m_lastRankState = LAST_RANK_STATE.GRADE;
			e_lastResultAnimObj.anim.Play( "LastRankNew_Grade" );
			e_lastResultAnimObj.animCtrl.m_IsFinish = false;
			//秘書ウィンドウ非表示
			GameObject secretaryWindow		= e_lastResultAnimObj.obj.transform.Find("Secretary_Window").gameObject;
			secretaryWindow.SetActive(false);
			GameObject textObj		= e_lastResultAnimObj.obj.transform.Find("Secretary_Window/Text").gameObject;
			textObj.SetActive(false);
		}
		else
		{
			// 次へ表示の振り分け処理が何も無しと判定したので、リザルト終了処理へ
			LastResultSetFadeOut();
		}
	}

	public static string GetRankStr( int rank )
	{
		// Rank 0 yields a fixed localized text joined from two keys; any other rank is formatted
		// by GameCommonManager.GetRankString.
		string ret_str = string.Empty + rank;

		if (rank == 0) {
			ret_str = (TextDataManager.Change("MSG_COMMON_T_GAMEPOINT4") + TextDataManager.Change("MSG_COMMON_T_RANK04_UNIT"));
		}
		else {
			ret_str = GameCommonManager.GetRankString(rank);
		}

		return ret_str;
	}

	public static Sprite LoadGradeSprite(CupScheduleData.WorldCupType cup_grade)
	{
		// The loader's current bundle is unloaded before the grade icon bundle is loaded from
		// local storage. The method returns null if the bundle or the sprite cannot be loaded.
		if (AssetBundleLoader.mInstance != null)
		{
			AssetBundleLoader.mInstance.UnLoadAssetBundle();
		}

		// アセットバンドル取得
		AssetBundle bundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(CUP_ASSET_GRADE_ICON_NAME);
		if( bundle != null )
		{
			// The asset name is built from the enum's integer value minus one; for a value of 3 it
			// is grade_02_icon.
			Sprite sp = bundle.LoadAsset( "grade_0"+((int)cup_grade-1)+"_icon", typeof( Sprite ) ) as Sprite;
			
			if( sp )
			{
				return sp;
			}
		}
		return null;
	}

	/// <summary>
	/// カップ戦のフェーズIDから所属ランク帯を取得する
	/// </summary>
	/// <param name="phase_id">カップ戦フェーズID</param>
	/// <param name="possibility_cup_info">挑戦可能カップリスト</param>
	/// <returns></returns>
	private int getCurrentCupRankGroupByPhaseId(int phase_id, PossibilityCupInfo possibility_cup_info, CupType cup_type = CupType.CUP)
	{
		// This is a linear search that returns the rank_group of the first entry matching both
		// phase id and cup type. A null current_cups or no match returns 0, so callers cannot tell
		// a missing entry from a rank group of 0.
		if (possibility_cup_info.current_cups == null)
		{
			return 0;
		}

		for (int ii = 0, max = possibility_cup_info.current_cups.Count; ii < max; ++ii)
		{
			// An entry whose target_phase_id is null never matches, because lifted int equality
			// with null is false.
			if (phase_id == possibility_cup_info.current_cups[ii].target_phase_id && (int)cup_type == possibility_cup_info.current_cups[ii].cup_type)
			{
				return possibility_cup_info.current_cups[ii].rank_group;
			}
		}

		return 0;
	}
	
	/// <summary>
	/// カップ戦のスケジュールIDから所属ランク帯を取得する
	/// </summary>
	/// <param name="schedule_id">カップ戦スケジュールID</param>
	/// <param name="possibility_cup_info">挑戦可能カップリスト</param>
	/// <returns></returns>
	private int getCurrentCupRankGroupByScheduleId(int schedule_id, PossibilityCupInfo possibility_cup_info, CupType cup_type = CupType.CUP)
	{
		if (possibility_cup_info.current_cups == null)
		{
			return 0;
		}

		for (int ii = 0, max = possibility_cup_info.current_cups.Count; ii < max; ++ii)
		{
			// Matching is on target_schedule_value instead of phase, so an entry for any phase of
			// the schedule counts, and the first match wins.
			if (schedule_id == possibility_cup_info.current_cups[ii].target_schedule_value && (int)cup_type == possibility_cup_info.current_cups[ii].cup_type)
			{
				return possibility_cup_info.current_cups[ii].rank_group;
			}
		}
		return 0;
	}

	/// <summary>
	/// This coroutine handles non-zero rankings by activating the confetti root, playing its three
	/// particle systems, plus the Attach set for 101 or the Attach3 set for 102, then waiting 4
	/// seconds. Ranking 0 plays nothing and waits 2 seconds. The particles keep running after the
	/// wait until StopKamifubuki is called.
	/// </summary>
	private IEnumerator PlayKamifubuki( int ranking )
	{
		// 紙吹雪
		if (ranking != 0) {//タイムリミット以外時
			GameObject rankObj = e_cupObjAll[(int)OBJ.OBJ_KAMIFUBUKI].baseObj;
			rankObj.SetActive( true );
			ParticleSystem parts01	= rankObj.transform.Find("Gold").GetComponent<ParticleSystem>();
			ParticleSystem parts02	= rankObj.transform.Find("Silver").GetComponent<ParticleSystem>();
			ParticleSystem parts03	= rankObj.transform.Find("Bronze").GetComponent<ParticleSystem>();
			parts01.Play();
			parts02.Play();
			parts03.Play();
			
			if(ranking==101){
				GameObject attachObj	= rankObj.transform.Find("Attach").gameObject;
				ParticleSystem parts04	= attachObj.transform.Find("Gold").GetComponent<ParticleSystem>();
				ParticleSystem parts05	= attachObj.transform.Find("Silver").GetComponent<ParticleSystem>();
				ParticleSystem parts06	= attachObj.transform.Find("Bronze").GetComponent<ParticleSystem>();
				attachObj.SetActive(true);
				parts04.Play();
				parts05.Play();
				parts06.Play();
			}else	if(ranking==102){
				GameObject attachObj3	= rankObj.transform.Find("Attach3").gameObject;
				ParticleSystem parts09	= attachObj3.transform.Find("Gold").GetComponent<ParticleSystem>();
				ParticleSystem parts10	= attachObj3.transform.Find("Silver").GetComponent<ParticleSystem>();
				ParticleSystem parts11	= attachObj3.transform.Find("Bronze").GetComponent<ParticleSystem>();
				attachObj3.SetActive(true);
				parts09.Play();
				parts10.Play();
				parts11.Play();
			}
			WaitTimer wt = new WaitTimer(true);
			yield return new WaitForSeconds(4.0f);
		} else {
			// 特に無し
			WaitTimer wt = new WaitTimer(true);
			yield return new WaitForSeconds(2.0f);
		}
	}
	
	private void StopKamifubuki()
	{
		// Deactivates the confetti root and stops its three top-level systems; the Attach and
		// Attach3 sets are not touched here.
		GameObject rankObj = e_cupObjAll[(int)OBJ.OBJ_KAMIFUBUKI].baseObj;
		rankObj.SetActive( false );
		
		ParticleSystem parts01	= rankObj.transform.Find("Gold").GetComponent<ParticleSystem>();
		ParticleSystem parts02	= rankObj.transform.Find("Silver").GetComponent<ParticleSystem>();
		ParticleSystem parts03	= rankObj.transform.Find("Bronze").GetComponent<ParticleSystem>();
		parts01.Stop();
		parts02.Stop();
		parts03.Stop();

	}
	
	/// <summary>
	/// Returns true unless some pair across the two lists differs in cup_type, or shares a cup_type
	/// but differs in target_schedule_value. Each entry is compared with every entry of the other
	/// list, so [CUP 5, CHALLENGE 2] compared with itself pairs CUP with CHALLENGE and returns
	/// false. A null argument or a null list returns true.
	/// </summary>
	private bool IsSameRegist(PossibilityCupInfo cup1,PossibilityCupInfo cup2)
	{
		bool issame = true;
		
		if(cup1 != null && cup1.current_cups != null &&  cup2 != null && cup2.current_cups != null)
		{
			foreach(CurrentCup c1 in cup1.current_cups)
			{
				foreach(CurrentCup c2 in cup2.current_cups)
				{
					if(c1.cup_type == c2.cup_type)
					{
						if(c1.target_schedule_value!=c2.target_schedule_value)
						{
							issame = false;
						}
					}else{
						issame = false;
					}
				}
			}
		}
		
		return issame;
	}
	
	/// <summary>
	/// Reads four times per schedule: entry start, entry end, first phase start and last phase end.
	/// It then tests windows in this order: before entry, entry (or middle entry allowed), draw
	/// before the first phase, battle, and otherwise ended. Missing first or last phase data makes
	/// it return without any dialog.
	/// </summary>
	private void CupTopToPhase(int id)
	{
		int cup_id = m_cupSelectPanelIdList[id];

		// The old-cup panel id shows only the closed-cup dialog.
		if (cup_id == OLD_CUP_PANEL_ID) {
			DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_CUPMENU_D_06"), BaseDialog.ButtonType.Ok, null);
			return;
		}
		
		CupType selectCupType = CupType.CUP;
		int entry_id = 0;
		string startTime = string.Empty;
		string inTime = string.Empty;
		string endTime = string.Empty;
		string endTimeAll = string.Empty;
		bool isAllowedMiddleEntry = false;//途中エントリー可能区間か？
		// Any panel whose type is not CUP is handled as a REGULATION schedule.
		if( m_cupSelectPanelTypeList[id] == CupType.CUP )
		{//国家戦、世界戦、大陸戦
			selectCupType = CupType.CUP;
			
			CupScheduleData cupScheduleData = CupScheduleDataManager.Get( cup_id );
			int lastPhase = cupScheduleData.GetPhaseMax();
			CupPhaseData cupFirstPhase = CupPhaseDataManager.GetData( cupScheduleData.id, (int)BestRecord.PhaseNum.ONE );
			CupPhaseData cupLastPhase = CupPhaseDataManager.GetData( cupScheduleData.id, lastPhase );
			entry_id = cupScheduleData.time_zone_type;
			startTime = cupScheduleData.entry_start_at;
			inTime = cupScheduleData.entry_end_at;
			if( cupFirstPhase != null && cupLastPhase != null )
			{
				endTime = cupFirstPhase.start_at;
				endTimeAll = cupLastPhase.end_at;
			}
			else
			{
				return;
			}
			
			//ユーザーがもう他の戦に登録していないか
			if( m_posCupInfo.GetEntryCup((int)CupType.REGULATION) == null 
				&& m_posCupInfo.GetEntryCup((int)CupType.CUP,cupScheduleData.id) == null )
			{
				//選択した戦が途中エントリー可能な状態か
				if( cupScheduleData.IsMiddleEntry() )
				{
					// Middle entry applies only to CUP panels. It requires that the player has no
					// REGULATION entry and no CUP entry for this schedule, and that the schedule
					// reports IsMiddleEntry. It lets the entry branch below run even after
					// entry_end_at, but never before entry_start_at, because that test runs first.
					isAllowedMiddleEntry = true;
				}
			}
		}
		else
		{//レギュレーション別世界戦（殿堂戦）
			selectCupType = CupType.REGULATION;
			
			RegulationCupScheduleData cupScheduleData = RegulationCupScheduleDataManager.Get( cup_id );
			int lastPhase = cupScheduleData.GetPhaseMax();
			RegulationCupPhaseData cupFirstPhase = RegulationCupPhaseDataManager.GetData( cupScheduleData.id, (int)BestRecord.PhaseNum.ONE );
			RegulationCupPhaseData cupLastPhase = RegulationCupPhaseDataManager.GetData( cupScheduleData.id, lastPhase );
			entry_id = cupScheduleData.time_zone_type;
			startTime = cupScheduleData.entry_start_at;
			inTime = cupScheduleData.entry_end_at;
			if( cupFirstPhase != null && cupLastPhase != null )
			{
				endTime = cupFirstPhase.start_at;
				endTimeAll = cupLastPhase.end_at;
			}
			else
			{
				return;
			}
		}


		if( GameStateManager.IsBeforeTime(entry_id, startTime ) )
		{
			DialogManager.mInstance.CallAppliDialogBase( TextDataManager.Change("MSG_CUPMENU_D_03") , BaseDialog.ButtonType.Ok, null);
		}
		else if( GameStateManager.IsWithinTheTime(entry_id, startTime, inTime ) || isAllowedMiddleEntry )
		{//現在エントリー受付時間
			// m_registPanelId is -1 when the player has no registered panel; otherwise it is that
			// panel's index in the same panel lists.
			if( m_registPanelId == -1 )
			{
				DialogManager.mInstance.CallAppliDialogBase( TextDataManager.Change("MSG_CUPMENU_D_01"), BaseDialog.ButtonType.YesNoClose, 
					delegate( Dialog d, int i ) 
					{ 
						// Button index 1 is the confirming choice and is the only one that sends
						// the request. The delegate captures id and cup_id, so the request is for
						// the tapped panel.
						if( i == 1 )
						{																					
							SetStateAndObj( STATE.WAIT_RESPONSE );
	
							// カップ戦情報を取得
							MessageGetCupInfo mes = new MessageGetCupInfo((Core.NetworkMessage.MessageCallback)CallbackMessage, (int)m_cupSelectPanelTypeList[id], cup_id, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.CUP] );
							mes.Send();

							if( selectCupType == CupType.CUP )
							{
								BellevoFlurryManager.FlurryLogCup( (int)selectCupType, CupScheduleDataManager.Get( cup_id ).world_cup_type, true );
							}
							else
							{
								BellevoFlurryManager.FlurryLogCup( (int)selectCupType, 0, true );//殿堂戦
							}
						}
					}, true);
			}
			else
			{
				//すでにエントリーしていた戦をもう一度エントリーするかどうか
				if( m_registPanelId == id )
				{
					DialogManager.mInstance.CallAppliDialogBase( TextDataManager.Change("MSG_CUPMENU_D_08"), BaseDialog.ButtonType.YesNoClose, 
						delegate( Dialog d, int i ) 
						{ 
							if( i == 1 )
							{																					
								SetStateAndObj( STATE.WAIT_RESPONSE );
								
								// カップ戦情報を取得
								MessageGetCupInfo mes = new MessageGetCupInfo((Core.NetworkMessage.MessageCallback)CallbackMessage, (int)m_cupSelectPanelTypeList[id], cup_id, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.CUP] );
								mes.Send();
								
								if( selectCupType == CupType.CUP )
								{
									BellevoFlurryManager.FlurryLogCup( (int)selectCupType, CupScheduleDataManager.Get( cup_id ).world_cup_type, true );
								}
								else
								{
									BellevoFlurryManager.FlurryLogCup( (int)selectCupType, 0, true );//殿堂戦
								}
							}
						}, true);
				}
				else
				{
					// If the player is registered for another panel and that cup is running
					// (between its first phase start and last phase end), only an Ok dialog is
					// shown. Otherwise a Yes/No dialog asks whether to enter this one instead.
					if( this.IsOpenEntryCup( m_cupSelectPanelTypeList[m_registPanelId], m_cupSelectPanelIdList[m_registPanelId] ) )
					{
						DialogManager.mInstance.CallAppliDialogBase( TextDataManager.Change("MSG_CUPMENU_D_02"), BaseDialog.ButtonType.Ok, null);
					}
					else
					{
						string str_tournament = TextDataManager.Change("MSG_CUPMENU_D_10");
						// The dialog text depends on the world type of the player's current CUP
						// entry. GLOBAL and CONTINENT have their own keys; anything else,
						// including no CUP entry, keeps the default text.
						CurrentCup cup = m_posCupInfo.GetEntryCup((int)CupType.CUP);
						if (cup != null)
						{
							CupScheduleData cup_data = CupScheduleDataManager.Get(cup.target_schedule_value.Value);
							if (cup_data != null)
							{
								if (cup_data.world_cup_type == (int)CupScheduleData.WorldCupType.GLOBAL) {
									str_tournament = TextDataManager.Change("MSG_CUPMENU_D_10_GLOBAL");
								}else if (cup_data.world_cup_type == (int)CupScheduleData.WorldCupType.CONTINENT) {
									str_tournament = TextDataManager.Change("MSG_CUPMENU_D_10_CONTINENT");
								}
							}
						}
						DialogManager.mInstance.CallAppliDialogBase( str_tournament, BaseDialog.ButtonType.YesNoClose, 
							delegate( Dialog d, int i ) 
							{ 
								if( i == 1 )
								{																					
									SetStateAndObj( STATE.WAIT_RESPONSE );
									
									// カップ戦情報を取得
									MessageGetCupInfo mes = new MessageGetCupInfo((Core.NetworkMessage.MessageCallback)CallbackMessage, (int)m_cupSelectPanelTypeList[id], cup_id, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.CUP] );
									mes.Send();
									
									if( selectCupType == CupType.CUP )
									{
										BellevoFlurryManager.FlurryLogCup( (int)selectCupType, CupScheduleDataManager.Get( cup_id ).world_cup_type, true );
									}
									else
									{
										BellevoFlurryManager.FlurryLogCup( (int)selectCupType, 0, true );//殿堂戦
									}
								}
							}, true);
					}
				}
			}
		}
		else if( GameStateManager.IsWithinTheTime(entry_id, inTime, endTime ) )
		{//初戦抽選中
			// Between entry end and first phase start no request is sent; the text differs for the
			// registered panel and other panels.
			if( m_registPanelId == id )
			{
				DialogManager.mInstance.CallAppliDialogBase( TextDataManager.Change("MSG_CUPMENU_D_04"), BaseDialog.ButtonType.Ok, null);
			}
			else
			{
				DialogManager.mInstance.CallAppliDialogBase( TextDataManager.Change("MSG_CUPMENU_D_22"), BaseDialog.ButtonType.Ok, null);
			}
		}
		else if( GameStateManager.IsWithinTheTime(entry_id, endTime, endTimeAll ) )
		{//現在対戦時間
			if( m_registPanelId == -1 )
			{
				DialogManager.mInstance.CallAppliDialogBase( TextDataManager.Change("MSG_CUPMENU_D_07"), BaseDialog.ButtonType.Ok, null);
			}
			else
			{
				//自分のエントリーした戦
				if( m_registPanelId == id )
				{
					
					//対戦中
					bool isAlready = false;

					{//途中エントリー受付中か
						// During battle time on the registered panel, a middle entry whose target
						// phase is currently between its start and end blocks the request and
						// shows an Ok dialog instead.
						CurrentCup entryCup = m_posCupInfo.GetEntryCup((int)CupType.CUP);
						if( entryCup != null && entryCup.IsMiddleEntry() 
						   && entryCup.target_phase_id != null )
						{
							CupPhaseData nextPhaseData = CupPhaseDataManager.Get(entryCup.target_phase_id.Value);
							if( nextPhaseData != null )
							{
								if( GameStateManager.IsWithinTheTime(nextPhaseData.time_zone_type, nextPhaseData.start_at, nextPhaseData.end_at ) )
								{
									isAlready = true;
								}
							}
						}
					}
					
					if( isAlready )
					{//進行中のカップ戦に途中途中エントリー
						DialogManager.mInstance.CallAppliDialogBase( TextDataManager.Change("MSG_CUPMENU_D_17"), 
						                                            BaseDialog.ButtonType.Ok, null);
					}
					else
					{
						// Otherwise the request is sent at once, without a confirmation dialog.
						SetStateAndObj( STATE.WAIT_RESPONSE );
						
						// カップ戦情報を取得
						MessageGetCupInfo mes = new MessageGetCupInfo((Core.NetworkMessage.MessageCallback)CallbackMessage, (int)m_cupSelectPanelTypeList[id], cup_id, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.CUP] );
						mes.Send();

						if( selectCupType == CupType.CUP )
						{
							BellevoFlurryManager.FlurryLogCup( (int)selectCupType, CupScheduleDataManager.Get( cup_id ).world_cup_type, true );
						}
						else
						{
							BellevoFlurryManager.FlurryLogCup( (int)selectCupType, 0, true );//殿堂戦
						}
					}
				}
				else
				{
					// Any panel other than the registered one gets only an Ok dialog during battle
					// time.
					DialogManager.mInstance.CallAppliDialogBase( TextDataManager.Change("MSG_CUPMENU_D_09"), BaseDialog.ButtonType.Ok, null);
				}
			}
		}
		else
		{
			// Outside all tested windows, including after endTimeAll, the cup is reported as
			// ended.
			DialogManager.mInstance.CallAppliDialogBase( TextDataManager.Change("MSG_CUPMENU_D_06"), BaseDialog.ButtonType.Ok, null);
		}
	}

	/// <summary>
	/// 指定カップ種類、指定スケジュールを参加受付可能かを判定します
	/// </summary>
	private bool IsOpenEntryCup( CupType cup_type, int target_schedule_value )
	{
		// Returns true only while the schedule is between its first phase start and last phase end
		// in its own time zone; the entry window plays no part. Missing schedule or phase data, or
		// a cup type other than CUP or REGULATION, gives false.
		bool result = false;
		switch ( cup_type ) {
			case CupType.CUP:
			    {
					CupScheduleData cupScheduleData = CupScheduleDataManager.Get( target_schedule_value );
					if (cupScheduleData != null) {
						int lastPhase = cupScheduleData.GetPhaseMax();
						CupPhaseData cupFirstPhase = CupPhaseDataManager.GetData (cupScheduleData.id, (int)BestRecord.PhaseNum.ONE);
						CupPhaseData cupLastPhase = CupPhaseDataManager.GetData (cupScheduleData.id, lastPhase);
						if (cupFirstPhase != null && cupLastPhase != null) {
							string startTime = cupFirstPhase.start_at;
							string endTimeAll = cupLastPhase.end_at;
							//現在実施中かチェック
							if (GameStateManager.IsWithinTheTime(cupScheduleData.time_zone_type, startTime, endTimeAll)) {
								result = true;
							}
						}
					}
					break;
				}
			case CupType.REGULATION:
				{
					RegulationCupScheduleData cupScheduleData = RegulationCupScheduleDataManager.Get( target_schedule_value );
					if (cupScheduleData != null) {
						int lastPhase = cupScheduleData.GetPhaseMax ();
						RegulationCupPhaseData cupFirstPhase = RegulationCupPhaseDataManager.GetData (cupScheduleData.id, (int)BestRecord.PhaseNum.ONE);
						RegulationCupPhaseData cupLastPhase = RegulationCupPhaseDataManager.GetData (cupScheduleData.id, lastPhase);	
						if (cupFirstPhase != null && cupLastPhase != null) {
							string startTime = cupFirstPhase.start_at;
							string endTimeAll = cupLastPhase.end_at;
							//現在実施中かチェック
							if (GameStateManager.IsWithinTheTime(cupScheduleData.time_zone_type, startTime, endTimeAll)) {
								result = true;
							}
						}
					}
					break;
				}
		}
		return result;
	}
	
	private void ChallengeTopToMenu(int id)
	{
		// challenge_cup_schedule_id must have a value with a matching schedule.
		int challenge_cup_id = m_posCupInfo.challenge_cup_schedule_id.Value;
		ChallengeCupScheduleData challenge_cup_sche = ChallengeCupScheduleDataManager.Get( challenge_cup_id );
		string startTime = challenge_cup_sche.start_at;
		string endTime   = challenge_cup_sche.end_at;
		
		// The analytics event is logged on every tap, even when a dialog ends the flow.
		BellevoFlurryManager.FlurryLogCup( (int)CupType.CHALLENGE, 0, true );
		
		bool isAlreadyShowDialog = false;
		// 開催時間ギリギリに開いて、スケジュールを更新して、っていうアホなケースの対応
		if ( ! GameStateManager.IsWithinTheTime( challenge_cup_sche.time_zone_type, startTime, endTime ) )
		{
			// Outside the challenge window, the next opening for the user's division is looked up
			// and its start is shown. If none exists, no dialog is shown and the request below is
			// still sent.
			DateTime current_time	= GameStateManager.GetTimeZoneTypeTime( challenge_cup_sche.time_zone_type );
			UserData userData = GameStateManager.mUserData.mValue;
			int division_id = userData.division_id;
			ChallengeCupScheduleData data = ChallengeCupScheduleDataManager.GetNextOpeningData( current_time, division_id);
			
			if(data!=null)
			{
				isAlreadyShowDialog = true;

				DateTime begin_utcTime = DateTime.Parse(data.start_at );
				// The parsed start is converted with getTimeUserTimeZone for the schedule's time
				// zone type, then formatted as date and time joined by the space template.
				DateTime begin_localtime = getTimeUserTimeZone( data.time_zone_type, begin_utcTime );
				
				string start_day = begin_localtime.ToString( GameCommonManager.GetYMD( GameCommonManager.YMDType.NORMAL ) );
				start_day = StringUtility.Format(TextDataManager.Change("MSG_COMMON_TEXTMERGE_SPACE"), new object[]{start_day, begin_localtime.ToString( GameCommonManager.GetHMS( true ) )});
				string msg = StringUtility.Format(TextDataManager.Change("MSG_CUPMENU_D_12"),new object[]{start_day});
				DialogManager.mInstance.CallAppliDialogBase( msg, BaseDialog.ButtonType.Ok, null);
			}
		}
		else
		{
			// エントリー状況判定
			CurrentCup currentChallengeCupInfo = m_posCupInfo.GetEntryCup( (int)CupType.CHALLENGE );
			// Inside the window, the request is sent only if the player already has a CHALLENGE
			// entry; otherwise an Ok dialog is shown.
			if ( currentChallengeCupInfo == null )
			{
				isAlreadyShowDialog = true;

				string str = TextDataManager.Change("MSG_CUPMENU_D_13");
				DialogManager.mInstance.CallAppliDialogBase( str, BaseDialog.ButtonType.Ok, null);
			}
		}

		if (!isAlreadyShowDialog)
		{
			// The flag guarantees that each tap leads to exactly one dialog or one request.
			SetStateAndObj( STATE.WAIT_RESPONSE );
			// カップ戦情報を取得
			MessageGetCupInfo mes = new MessageGetCupInfo((Core.NetworkMessage.MessageCallback)CallbackMessage, (int)m_cupSelectPanelTypeList[id], challenge_cup_id, SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.CUP] );
			mes.Send();
		}
	}
	
	private void TutorialTopToPhase()
	{
		// The back-button callback is set before sliding out, so going back from phase select goes
		// through ClickBackButton. No network request is made for the tutorial cup.
		MenuCommon.Instance.SetOnButtonClickReturnCallback( ClickBackButton );
		StartSlideOut( OBJ.OBJ_TOP, STATE.PHASE_SELECT );
		
		BellevoFlurryManager.FlurryLogCup( (int)CupType.TUTORIAL, 0, true );

	}

	private void BeginnerTopToPhase(int id)
    {
		// beginner_cup_schedule_id must have a value. A non-empty message leads to an Ok dialog;
		// an empty or null one leads to the cup-info request.
		int schedule_id = m_posCupInfo.beginner_cup_schedule_id.Value;
		string msg = null;

        // 初心者カップ戦の開催フェーズを取得する
        BeginnerCupPhaseData beginner_cup_data = null;
        CurrentCup current_cup = m_posCupInfo.GetEntryCup((int)CupType.BEGINNER);
        if (current_cup != null && current_cup.target_phase_id != null)
        {
            beginner_cup_data = BeginnerCupPhaseDataManager.Get(current_cup.target_phase_id.Value);
        }

		// With no entry, or no phase data for it, the error text is shown followed by the next
		// date for phase 1. Whenever beginner_cup_data is non-null, current_cup is non-null too,
		// so reading its status below cannot hit null.
		if( beginner_cup_data == null )
		{//Error
			msg = StringUtility.Format( TextDataManager.Change("MSG_COMMON_TEXTMERGE_NEWLINE"), new object[] { TextDataManager.Change("MSG_CUPMENU_D_15"), GetNextBeginnerDateMsg( 1 ) } );
		}
        else
        {
        	string startTime;
        	string endTime;
        	beginner_cup_data.GetBeginnerCupStartEndTime( out startTime, out endTime );
			
			var status = (CurrentCup.STATUS)current_cup.status;
			
			if( GameStateManager.IsBeforeTime( beginner_cup_data.time_zone_type, startTime ) )
            {//エントリー開始時間前

				// Before the start time, READY shows the next date and ALREADY shows a fixed text.
				// Any other status leaves msg null, which sends the request.
				switch( status )
				{
				case CurrentCup.STATUS.READY:
					msg = GetNextBeginnerDateMsg( beginner_cup_data.phase_number );
					break;
				case CurrentCup.STATUS.ALREADY:
					msg = TextDataManager.Change("MSG_CUPMENU_D_18");
					break;
				}
			}
			else if( GameStateManager.IsWithinTheTime( beginner_cup_data.time_zone_type, startTime, endTime ) )
			{//新人戦参加出来る時間
				// During the window, only ALREADY produces a message; every other status sends the
				// request.
				switch( status )
				{
				case CurrentCup.STATUS.ALREADY:
					msg = StringUtility.Format( TextDataManager.Change("MSG_COMMON_TEXTMERGE_NEWLINE"), new object[]{ TextDataManager.Change("MSG_CUPMENU_D_15"), GetNextBeginnerDateMsg(beginner_cup_data.phase_number) } );
					break;
				}
			}
			else
			{
				// After the window, CALCULATE shows the D_21 text with the cup's name, and any
				// other status shows the next date for the same phase number.
				switch( status )
				{
				case CurrentCup.STATUS.CALCULATE:
					msg = StringUtility.Format( TextDataManager.Change("MSG_CUPMENU_D_21"), new object[]{ beginner_cup_data.name } );
					break;
				default:
					msg = GetNextBeginnerDateMsg( beginner_cup_data.phase_number );
					break;
				}
			}
        }

		if( !string.IsNullOrEmpty( msg ) )
		{
			DialogManager.mInstance.CallAppliDialogBase( msg,
			                                            BaseDialog.ButtonType.Ok, null); 
		}
		else
		{
            SetStateAndObj(STATE.WAIT_RESPONSE);

			// カップ戦情報を取得
			MessageGetCupInfo mes = new MessageGetCupInfo((Core.NetworkMessage.MessageCallback)CallbackMessage, (int)m_cupSelectPanelTypeList[id], schedule_id,
                null );
			mes.Send();
			
			BellevoFlurryManager.FlurryLogCup( (int)CupType.BEGINNER, 0, true );
		}
    }
    private string GetNextBeginnerDateMsg(int phase_number = 1)
    {
        string ret = string.Empty;


        // Returns an empty string when no phase has the given number.
        BeginnerCupPhaseData next_beginner_schedule = BeginnerCupPhaseDataManager.GetDataFromPhaseNumber(phase_number);
        if (next_beginner_schedule != null)
        {
            // 日付を作る
            DateTime current_time = GameStateManager.GetCurrentTime();
            DateTime next_beginner_cup_time = DateTime.Parse(next_beginner_schedule.start_time);
            // If the converted start is already earlier than GetCurrentTime, one day is added. For
            // example, a converted 20:00 when it is now 21:00 becomes 20:00 on the next day.
            DateTime utc_time = GameStateManager.ConvertTimeToUTCZero(next_beginner_schedule.time_zone_type ,next_beginner_cup_time);
            TimeSpan current_diff_time = utc_time - current_time;
            if (current_diff_time.TotalSeconds < 0)
            {
            	utc_time = utc_time.AddDays( 1 );
            }
			
			DateTime local_time = LocalTimeZone.ConvertToLocalTime( utc_time );
			string start_day = local_time.ToString( GameCommonManager.GetYMD( GameCommonManager.YMDType.NORMAL ) );
			start_day = StringUtility.Format(TextDataManager.Change("MSG_COMMON_TEXTMERGE_SPACE"), new object[]{start_day, local_time.ToString( GameCommonManager.GetHMS( true ) )});
			// The newline template joins the still-empty ret with the D_14 text, so the result
			// begins with whatever that template places before its second part.
			ret = StringUtility.Format( TextDataManager.Change("MSG_COMMON_TEXTMERGE_NEWLINE"), new object[]{ ret, StringUtility.Format( TextDataManager.Change("MSG_CUPMENU_D_14"),new object[]{start_day} ) } );
        }

        return ret;
    }
	
	private void LoadCupMaster()
    {
        // Each load is skipped when its manager already reports IsSetup, so repeated calls load
        // only what is missing. Event ids from TUTORIAL_STATUS_CUP_STATE through
        // TUTORIAL_STATUS_BEGINNER_CUP_STATE inclusive load the tutorial opponent and beginner
        // masters. Any other id loads the regular, regulation and challenge award and praise-text
        // masters.
        int event_id = SaveDataManager.Data.m_TutorialEventData.GetSendEventId();
        if (event_id >= TUTORIAL_STATUS_CUP_STATE && event_id <= TUTORIAL_STATUS_BEGINNER_CUP_STATE )
        {
        	// チュートリアル時のみの時には、カップ戦の初回ダイアログ開始に必要なデータを読み込む
			if( !TutorialCupOpponentDataManager.IsSetup() )
			{
				TutorialCupOpponentDataManager.Instance.Load( -1 );
			}

            // 初級者カップ戦マスタ読込
            if (!BeginnerCupAwardDataManager.IsSetup())
            {
                BeginnerCupAwardDataManager.Instance.Load(-1);
            }

            // 初級者カップコメントマスタ読込
            if (!BeginnerCupPraiseTextsDataManager.IsSetup())
            {
                BeginnerCupPraiseTextsDataManager.Instance.Load(-1);
            }
        }
	    else
	    {
			//通常戦
			if( !CupAwardDataManager.IsSetup() )
			{
				CupAwardDataManager.Instance.Load( -1 );
			}
			
			if ( !CupPraiseTextsDataManager.IsSetup() )
			{
				CupPraiseTextsDataManager.Instance.Load( -1 );
			}
			
			//レギュ戦
			if( !RegulationCupAwardDataManager.IsSetup() )
			{
				RegulationCupAwardDataManager.Instance.Load( -1 );
			}
			
			if ( !RegulationCupPraiseTextsDataManager.IsSetup() )
			{
				RegulationCupPraiseTextsDataManager.Instance.Load( -1 );
			}

			//チャレンジ戦
			if( !ChallengeCupAwardsDataManager.IsSetup() )
			{
				ChallengeCupAwardsDataManager.Instance.Load( -1 );
			}
			if ( !ChallengeCupPraiseTextsDataManager.IsSetup() )
			{
				ChallengeCupPraiseTextsDataManager.Instance.Load( -1 );
			}
        }

        // The web-view URL master is checked on every call, whatever the tutorial state.
        if (!WebViewUrlDataManager.IsSetup())
        {
            WebViewUrlDataManager.Instance.Load();
        }

	}
}
