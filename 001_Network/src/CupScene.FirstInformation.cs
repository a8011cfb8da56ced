/*
 * Runs the first-visit tutorial guidance for the cup screens and manages the per-button info web
 * views. FirstInfomationPhaseSelect and FirstInfomationCupMenu each check their guides in a fixed
 * order, read tutorial progress from SaveDataManager, open at most one secretary dialog per call
 * and return at once; most dialog callbacks set a first flag so that guide is skipped on later
 * calls. SetInfoWebview and CloseInfoWebviewAll share eInfoWebObj, m_isInfoWebObjInit and
 * m_isOpenWebview, so that at most one web view is visible. The rest holds serialized panel
 * groups, screen and sub-state enums, time helpers and two coroutines for the cup-result sequence.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Linq;
using DataBase;
using static SaveData;
using TrackingServices;
using UnityEngine;
using UnityEngine.UI;
using Ionic.Zip;

public partial class CupScene : SceneBaseInMenuCommon
{
    /// <summary>
    /// Serialized panel group so the Unity inspector can fill it. e_cupObjAll holds these and is
    /// indexed by OBJ values.
    /// </summary>
    [System.Serializable]
    public class CupObj
    {
        public GameObject baseObj = null;
        public Animator anim = null;
        public AnimationControler animCtrl = null;
        public GameObject scrollObjParent = null;
        public GameObject scrollObjChild = null;
        public int mainPanelId = 0;
        public float scrollPosX = 0;
    }

    /// <summary>
    /// Used by ReviewSendCoroutine: anim plays the result out-animation, animCtrl.m_IsFinish is
    /// cleared, and obj is searched for the secretary message frame.
    /// </summary>
    [System.Serializable]
    public class LastResultAnimObj
    {
        public GameObject obj = null;
        public Animator anim = null;
        public AnimationControler animCtrl = null;
    }

    /// <summary>
    /// One per INFO_BTN slot in eInfoWebObj. url stores the address SetInfoWebview last computed
    /// for that slot.
    /// </summary>
    [System.Serializable]
    public class InfoWebObj
    {
        public WebViewObject web_obj = null;
        public string url = null;
    }

    /// <summary>
    /// A time zone type with start and end time strings. The constructor leaves zone 0 and both
    /// strings null.
    /// </summary>
    protected class CupClosingTime
    {
        public int m_time_zone;
        public string m_startTime;
        public string m_endTime;

        public CupClosingTime()
        {
            m_time_zone = 0;
            m_startTime = null;
            m_endTime = null;
        }
    }

    /// <summary>
    /// Checks the guides in priority order and opens at most one dialog, returning right after it.
    /// A guide whose conditions fail falls through to the next check, so a later call can still
    /// show it.
    /// </summary>
    private void FirstInfomationPhaseSelect() {
        int event_id = SaveDataManager.Data.m_TutorialEventData.GetSendEventId();

        // バトル本参加前の大会フェーズ選択
        if (!SaveDataManager.Data.m_TutorialEventData.GetFirstFlag(TutorialData.Define.FirstFlagLabel[7])
            && event_id <= TUTORIAL_STATUS_CUP_1_1)
        {

            // No flag is set in this branch, so it repeats on every call until FirstFlagLabel[7]
            // is set, which FirstInfomationCupMenu does. Closing the dialog shows the phase tap
            // cursor, if assigned, and disables the header gauge, back button, coin/chat buttons
            // and footer.
            DialogManager.mInstance.CallSecretaryDialogClear(
                TextDataManager.Change("MSG_TOP_S_ADVICE"),
                GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY77010"),
                delegate (Dialog dialog, int result)
                {
                    if (e_tutorialPhaseTapCorsor != null)
                    {
                        e_tutorialPhaseTapCorsor.SetActive(true);

                    }
                    MenuCommon menu = MenuCommon.Instance;
                    menu.SetHeaderGaugeEnable(false);
                    menu.SetBackButtonEnable(false, false);
                    menu.SetHeaderCoinChatButtonEnable(false, false);
                    menu.DisableFooterMenu();
                }, false
            );

            return;
        }

        // 初心者杯ガイド
        if (!SaveDataManager.Data.m_TutorialEventData.GetFirstFlag("beginner_cup_guide_end"))
        {
            // Three pages joined by CODE_NEW_PAGE. The second message is formatted with the value
            // 2.
            StringBuilder sb = new StringBuilder();
            sb.Append(GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY78000"));
            sb.Append(SecretaryManager.CODE_NEW_PAGE);
            sb.Append(StringUtility.Format(GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY78010"), 2));
            sb.Append(SecretaryManager.CODE_NEW_PAGE);
            sb.Append(GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY78020"));
            
            // The guide opens only while event_id equals TUTORIAL_STATUS_BEGINNER_CUP exactly. At
            // other values the flag stays unset and control moves on to the world-type guides.
            if (event_id == TUTORIAL_STATUS_BEGINNER_CUP)
            {
                DialogManager.mInstance.CallSecretaryDialogClear(
                    TextDataManager.Change("MSG_TOP_S_ADVICE"), 
                    sb.ToString(), 
                    delegate(Dialog dialog, int result)
                    {
                        // The flag is written only if a TutorialManager instance exists. If it is
                        // null, the guide shows again on the next call.
                        TutorialManager tutorial = TutorialManager.GetInstance();
                        if (tutorial != null)
                        {
                            SaveDataManager.Data.m_TutorialEventData.SetFirstFlag("beginner_cup_guide_end");
                        }
                    }, false
                );
                return;
            }
        }

        // 地域大会ガイド 
        if (!SaveDataManager.Data.m_TutorialEventData.GetFirstFlag("in_country_guide_end") &&  m_cupSelectPanelTypeList[m_cupSelectPanelId] == CupType.CUP) 
        {
            // m_cupSelectPanelId indexes the parallel lists m_cupSelectPanelTypeList and
            // m_cupSelectPanelIdList. The three world-type guides each need a different
            // world_cup_type, so for one selected panel at most one of them can fire.
            CupScheduleData cupScheduleData = CupScheduleDataManager.Get(m_cupSelectPanelIdList[m_cupSelectPanelId]);
            if (cupScheduleData.world_cup_type == (int)CupScheduleData.WorldCupType.IN_COUNTRY)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY80000"));
                sb.Append(SecretaryManager.CODE_NEW_PAGE);
                // The second page, 80300, is shared by the in-country, continent and global
                // guides.
                sb.Append(GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY80300"));   

                DialogManager.mInstance.CallSecretaryDialogClear(
                    TextDataManager.Change("MSG_TOP_S_ADVICE"), 
                    sb.ToString(), 
                    delegate(Dialog dialog, int result)
                    {
                        TutorialManager tutorial = TutorialManager.GetInstance();
                        if (tutorial != null)
                        {
                            SaveDataManager.Data.m_TutorialEventData.SetFirstFlag("in_country_guide_end");
                        }
                    }, false
                );
                return;
            }
        }

        // 大陸大会ガイド 
        if (!SaveDataManager.Data.m_TutorialEventData.GetFirstFlag("continent_guide_end") && m_cupSelectPanelTypeList[m_cupSelectPanelId] == CupType.CUP) 
        {
            // Same pattern as the in-country guide, matching CONTINENT and setting
            // continent_guide_end.
            CupScheduleData cupScheduleData = CupScheduleDataManager.Get(m_cupSelectPanelIdList[m_cupSelectPanelId]);
            if (cupScheduleData.world_cup_type == (int)CupScheduleData.WorldCupType.CONTINENT)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY80100"));
                sb.Append(SecretaryManager.CODE_NEW_PAGE);
                sb.Append(GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY80300"));   

                DialogManager.mInstance.CallSecretaryDialogClear(
                    TextDataManager.Change("MSG_TOP_S_ADVICE"), 
                    sb.ToString(), 
                    delegate(Dialog dialog, int result)
                    {
                        TutorialManager tutorial = TutorialManager.GetInstance();
                        if (tutorial != null)
                        {
                            SaveDataManager.Data.m_TutorialEventData.SetFirstFlag("continent_guide_end");
                        }
                    }, false
                );
                return;
            }
        }    


        // 世界大会ガイド 
        if (!SaveDataManager.Data.m_TutorialEventData.GetFirstFlag("world_guide_end") && m_cupSelectPanelTypeList[m_cupSelectPanelId] == CupType.CUP) 
        {
            // Same pattern again, matching GLOBAL and setting world_guide_end.
            CupScheduleData cupScheduleData = CupScheduleDataManager.Get(m_cupSelectPanelIdList[m_cupSelectPanelId]);
            if (cupScheduleData.world_cup_type == (int)CupScheduleData.WorldCupType.GLOBAL)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY80200"));
                sb.Append(SecretaryManager.CODE_NEW_PAGE);
                sb.Append(GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY80300"));

                DialogManager.mInstance.CallSecretaryDialogClear(
                    TextDataManager.Change("MSG_TOP_S_ADVICE"),
                    sb.ToString(), 
                    delegate(Dialog dialog, int result)
                    {
                        TutorialManager tutorial = TutorialManager.GetInstance();
                        if (tutorial != null)
                        {
                            SaveDataManager.Data.m_TutorialEventData.SetFirstFlag("world_guide_end");
                        }
                    }, false
                );
                return;
            }
        }      
    }

    /// <summary>
    /// The cup-menu tutorial runs while FirstFlagLabel[7] is unset, with steps chosen by event_id
    /// ranges. After that, or when no range matches, only the challenge-cup guide remains.
    /// </summary>
    private void FirstInfomationCupMenu(bool is_from_ranking = false) {
        MenuCommon menu = MenuCommon.Instance;
        int event_id = SaveDataManager.Data.m_TutorialEventData.GetSendEventId();

        if (!SaveDataManager.Data.m_TutorialEventData.GetFirstFlag(TutorialData.Define.FirstFlagLabel[7])) 
        {
            // For progress up to CUP_1_1 this shows a hint dialog whose callback does nothing, so
            // it repeats on each visit.
            if (event_id <= TUTORIAL_STATUS_CUP_1_1)
            {  
                if (!is_from_ranking) {
                DialogManager.mInstance.CallSecretaryDialogClear(

                        TextDataManager.Change("MSG_TOP_S_ADVICE"), 
                        GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY77011"),
                        delegate(Dialog dialog, int result)
                        {
                            return;
                        }
                        , false
                    );

                  // This return sits inside the is_from_ranking check. A call from ranking
                  // therefore skips the dialog and goes on to the challenge-cup check.
                  return;
                }
            }

            else if (event_id > TUTORIAL_STATUS_CUP_1_1 && event_id <= TUTORIAL_STATUS_CUP_1_2)
            {
                // m_first_info_flg becomes true only when the tap-cursor template is assigned.
                // Without it, every call registers the button again and returns.
                if (!m_first_info_flg)
                {
                    GameObject      scoreList = e_cupObjAll[(int)OBJ.OBJ_MENU].scrollObjChild;
                    GameObject      ScorePanel= scoreList.transform.Find("ScorePanel/InfoButton").gameObject;
                    TutorialManager.GetInstance().SetButton(ScorePanel, true);

                    if (e_tutorialInfoButtonTapCorsor != null)
                    {
                        GameObject              go = TutorialManager.GetInstance().CloneObject(e_tutorialInfoButtonTapCorsor, true);
                        go.SetActive(true);
                        m_first_info_flg = true;
                    }
                    return;
                }
                else
                {
                    // Re-enables the header coin/chat buttons and gauge that the first dialog of
                    // FirstInfomationPhaseSelect had turned off.
                    menu.SetHeaderCoinChatButtonEnable(true,false);
                    menu.SetHeaderGaugeEnable(true);
                    menu.SetBackButtonTapCursorNoMask(false);
                
                    DialogManager.mInstance.CallSecretaryDialogClear(
                        TextDataManager.Change("MSG_TOP_S_ADVICE"), 
                        GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY77030"),
                        delegate(Dialog dialog, int result)
                        {
                            SaveDataManager.Data.m_TutorialEventData.SetFirstFlag(TutorialData.Define.FirstFlagLabel[7]);
                        }
                        , false
                    );
                    return;
                }
            }
        }

        // Shown once for a challenge-type panel. The flag is set in the callback only when a
        // TutorialManager instance exists.
        if (!SaveDataManager.Data.m_TutorialEventData.GetFirstFlag("challenge_cup_guide_end") && m_cupSelectPanelTypeList[m_cupSelectPanelId] == CupType.CHALLENGE) 
        {
            DialogManager.mInstance.CallSecretaryDialogClear(
                TextDataManager.Change("MSG_TOP_S_ADVICE"), 
                GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY85000"),
                delegate(Dialog dialog, int result)
                {
                    TutorialManager tutorial = TutorialManager.GetInstance();
                    if (tutorial != null)
                    {
                        SaveDataManager.Data.m_TutorialEventData.SetFirstFlag("challenge_cup_guide_end");
                    }
                }, false
            );
            return;
        }

  

    }

    /// <summary>
    /// Only slots above 0 are handled, so MAIN_AWARD never gets a web view. The URL comes from the
    /// cup type and id at m_infoPanelId in the parallel panel lists.
    /// </summary>
    void SetInfoWebview(WebViewUrlData url_data)
    {
        if(url_data != null && m_currentBtnId > 0 && eInfoWebObj[(int)m_currentBtnId] != null 
            && eInfoWebObj[(int)m_currentBtnId].web_obj != null)
        {
            string url = url_data.GetURL((int)m_cupSelectPanelTypeList[m_infoPanelId], m_cupSelectPanelIdList[m_infoPanelId]);

            // Hides every other web view first, so only the target is visible. This also clears
            // m_isOpenWebview, which is set true again at the end.
            CloseInfoWebviewAll();

            WebViewObject target_obj = eInfoWebObj[(int)m_currentBtnId].web_obj;
            eInfoWebObj[(int)m_currentBtnId].url = url;
            // Each slot is initialised, sized and loaded only once. Later calls update the stored
            // url and make the view visible again, but issue no new LoadURL.
            if (!m_isInfoWebObjInit[(int)m_currentBtnId])
            {
                target_obj.Init(null, true);
            
                // Ratio of actual to design resolution on each axis. The two ifs set both to the
                // smaller one, giving a uniform scale: with ratios 1.5 and 1.75, both become 1.5.
                float width_critical_value = Screen.width / CommonParam.GAME_SCREEN_WIDTH;
                float height_critical_value = Screen.height / CommonParam.GAME_SCREEN_HEIGHT;
                if (width_critical_value < height_critical_value)
                {
                    height_critical_value = width_critical_value;
                }
                if (width_critical_value > height_critical_value)
                {
                    width_critical_value = height_critical_value;
                }

                RectTransform rt = target_obj.gameObject.GetComponent<RectTransform>();
                Canvas downCanvas = (e_cupObjAll[(int)OBJ.OBJ_INFO].baseObj).GetComponent<Canvas>();
                // Converts the panel's world position to screen pixels through the canvas camera.
                // Screen y counts up from the bottom edge.
                Vector2 v = RectTransformUtility.WorldToScreenPoint(downCanvas.worldCamera, rt.position);

                float width = rt.sizeDelta.x * width_critical_value;
                float wHalf = width / 2;

                float height = rt.sizeDelta.y * height_critical_value;
                float hHalf = height / 2;

                // Margins are measured inward from each screen edge, and top uses Screen.height
                // minus the upper edge. Example: a 1080x1920 screen, centre (540,900), size
                // 600x400 at scale 1 gives left 240, top 820, right 240, bottom 700.
                int left    = (int)(v.x - wHalf);
                int top     = (int)(Screen.height - (v.y + hHalf));
                int right   = (int)(Screen.width - (v.x + wHalf));
                int bottom  = (int)(v.y - hHalf);

                target_obj.SetMargins(left, top, right, bottom);
                m_isInfoWebObjInit[(int)m_currentBtnId] = true;

                // Recomputes the same URL that is stored in url above.
                target_obj.LoadURL(url_data.GetURL((int)m_cupSelectPanelTypeList[m_infoPanelId], m_cupSelectPanelIdList[m_infoPanelId]));
            }
            target_obj.SetVisibility(true);
            m_isOpenWebview = true;
        }
    }

    /// <summary>
    /// Starts at 1 because slot 0 (MAIN_AWARD) is not a web view slot. m_isOpenWebview is cleared
    /// even when nothing was visible.
    /// </summary>
    void CloseInfoWebviewAll()
    {
        m_isOpenWebview = false;
        int length = (int)INFO_BTN.MAX;
        for(int i = 1; i < length; ++i)
        {
            if (eInfoWebObj[i] != null && eInfoWebObj[i].web_obj != null && eInfoWebObj[i].web_obj.GetVisibility())
            {
                eInfoWebObj[i].web_obj.SetVisibility(false);
            }
        }
    }

    /// <summary>
    /// Two steps: from the given game time zone type to UTC, then from UTC to the device's local
    /// zone.
    /// </summary>
    DateTime getTimeUserTimeZone(int time_zone_type, DateTime targetTime)
    {
        DateTime utc_time = GameStateManager.ConvertTimeToUTCZero(time_zone_type, targetTime);
        DateTime local_time = LocalTimeZone.ConvertToLocalTime(utc_time);

        return local_time;
    }

    /// <summary>
    /// Does nothing if the object has no RemainingTime component. The display type is set before
    /// the time, then the string overrides are passed as nulls.
    /// </summary>
    void SetRemainTime(GameObject obj, int time_zone_type, string time_str)
    {
        RemainingTime remaining_time = obj.GetComponent<RemainingTime>();
        if (remaining_time != null)
        {
            remaining_time.SetType(RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.HOUR_1);
            remaining_time.SetTime(time_zone_type, time_str);
            remaining_time.SetString(null, null, null, null);
        }
    }

    /// <summary>
    /// Values for the cup-menu grade display. It starts at phase 1 with an IN_COUNTRY grade and
    /// zero ranks.
    /// </summary>
    class MenuGradeInfo
    {
        public CupType cup_type;
        public string cup_name = string.Empty;
        public bool is_final_phase = false;
        public string phase_name = string.Empty;
        public int phase_num = 1;
        public int upper_rank = 0;
        public int lower_rank = 0;
        public int current_rank = 0;
        public int current_grade = 0;
        public string next_cup_name = string.Empty;
        public string next_phase_name = string.Empty;
        public CupScheduleData.WorldCupType cup_grade = CupScheduleData.WorldCupType.IN_COUNTRY;
    }

    /// <summary>
    /// Only INVALID is explicit besides INIT = 0. The rest count upward in order, so inserting a
    /// member shifts every later value. STATE_MAX equals the number of non-negative states.
    /// </summary>
    protected enum STATE : int
    {
        INVALID                         = -1,               
        INIT                            = 0,                
        LAST_RANK_RESULT                ,  
        BEGINNER_CLEAR_TUTORIAL         ,  
        CHAMPIONSHIP                    ,                   
        CUP_SELECT                      ,                   
        CUP_INFO                        ,                  
        CUP_HELP                        ,  
        OLD_RANK_TOP                    ,  
        OLD_RANK_SELECT_CUP             ,                   
        OLD_RANK_SELECT_CHALLENGE       ,                  
        OLD_RANK_PHASE                  ,                   
        OLD_RANK_RANKING                ,                   
        OLD_RANK_MATCH                  ,  
        PRE_REGIST                      ,   
        PHASE_SELECT                    ,                   
        CUP_MENU                        , 
        RENTAL_FROM_FRIEND              , 
        RENTAL_TO_FRIEND                , 
        NOW_RANKING                     , 
        NOW_RANK_MATCH                  , 
        STAMEN_SETTING                  , 
        MATCH_STATS                     , 
        WAIT_SLIDE_OUT                  , 
        WAIT_FADE_OUT                   , 
        WAIT_RESPONSE                   , 
        STATE_MAX                       , 
    };

    /// <summary>
    /// Sub-steps of the last-result sequence. ReviewSendCoroutine moves it to FADE.
    /// </summary>
    protected enum LAST_RANK_STATE : int
    {
        START               = 0 ,
        SLIDE_IN                ,
        WAIT                    ,
        COMMENT                 ,
        GET                     ,
        NEXT                    ,
        CAMPAIGN_GET            ,
        FADE                    ,
        RESTART                 ,
        BEGINNER_END_INFO       ,
        GRADE                   ,
        GRADE_COMMNET           ,
        MAX                     ,
    }

    protected enum CHAMPIONSHIP_STATE : int
    {
        START               = 0 ,
        WAIT                    ,
        END1                    ,
        END2                    ,
        MAX                     ,
    };

    protected enum CLEAR_TUTORIAL_STATE : int
    {
        START               = 0 ,
        DEMO_MSG                ,
        DEMO_MSG_ONE_CHARA      ,
        TRAINING_CHECK          ,
        TRAINING_MSG            ,
        MSG_WAIT                ,
        END                     ,
        MAX                     ,
    }

    /// <summary>
    /// MAX here and in the enums around it is the member count, usable as an array size or loop
    /// bound.
    /// </summary>
    enum NOTICE_STATE : int
    {
        RECEIVE = 0 ,
        REGIST      ,
        REGIST_AFTER,
        OPEN        ,
        END         ,
        PHASE_BEFORE,
        PHASE_OPEN  ,
        PHASE_END   ,
        MAX         ,
    };

    protected enum RENTAL_STATE : int
    {
        START = 0   ,
        WAIT        ,
        END         ,
        MAX         ,
    };

    enum MENU_INFO : int
    {
        LINE1               = 0 ,
        LINE2                   ,
        LINE3                   ,
        MAX                     ,
    };

    /// <summary>
    /// Unlike the neighbouring enums, this one has no MAX member.
    /// </summary>
    enum MENU_BTN : int
    {
        NEXT                = 0 ,
        RENTAL_FROM_FRIEND      ,
        RENTAL_TO_FRIEND        ,
        RANKING                 ,
        STAMEN                  ,
        AWARD                   ,
    };

    protected enum CUP_STATE : int
    {
        NORMAL          = 0 ,   // 通常
        BEGINNER            ,   // 初心者
        TUTORIAL            ,   // チュートリアル
        MAX                 ,
    }


    /// <summary>
    /// Indexes e_cupObjAll, so reordering these members changes which element each name selects.
    /// </summary>
    enum OBJ
    {
        OBJ_TOP                         = 0 ,
        OBJ_INFO                        ,
        OBJ_HELP                        ,
        OBJ_OLD_RANK_TOP                ,
        OBJ_OLD_RANK_SELECT_CUP         ,
        OBJ_OLD_RANK_SELECT_CHALLENGE   ,
        OBJ_OLD_RANK_PHASE              ,
        OBJ_OLD_RANK_RANKING            ,
        OBJ_OLD_RANK_MATCH              ,
        OBJ_PHASE                       ,
        OBJ_MENU                        ,
        OBJ_RENTAL_FROM_FRIEND          ,
        OBJ_RENTAL_TO_FRIEND            ,
        OBJ_NOW_RANK                    ,
        OBJ_LAST_RANK                   ,
        OBJ_KAMIFUBUKI                  ,
        OBJ_STATS                       ,
        OBJ_CAMPAIGN_TELOP              ,
        OBJ_MAX                         ,
    };

    enum INFO_INDEX
    {
        BTN_1       = 0 ,
        BTN_2           ,
        BTN_3           ,
        BTN_4           ,
        MAX             ,
    };

    /// <summary>
    /// Indexes eInfoWebObj and m_isInfoWebObjInit. MAX bounds the loop in CloseInfoWebviewAll.
    /// </summary>
    protected enum INFO_BTN
    {
        MAIN_AWARD = 0,
        WEB_DATE,
        WEB_AWARD,
        WEB_CAMPAIGN,
        MAX,
    }

    // 大会情報パネルの達成賞オブジェクト（CupInfoPanel.e_AwardChild の並び）
    enum CUP_INFO_STATIC_TEXT
    {
        FOOTBALLER_IMAGE    = 0 ,
        ITEM_IMAGE              ,
        POSITION_IMAGE          ,
        RARE_STAR_IMAGE         ,
        NATIONALITY_IMAGE       ,
        SPECIALITY_IMAGE        ,
        PLAYER_NAME             ,
        AWARD_NAME              ,
        AWARD_TITLE             ,
    };

    /// <summary>
    /// Only for cup_type 4 or 5 does it show the review prompt and wait, one frame at a time, until
    /// the dialog closes. For other types nothing yields, so the whole body runs during the
    /// StartCoroutine call.
    /// </summary>
    private IEnumerator ReviewSendCoroutine()
    {
        if ((m_lastCupResult[m_lastCupListId].cup_type == 4) 
            || m_lastCupResult[m_lastCupListId].cup_type == 5)
        {
            ReviewPrompt<BelleVoReviewPrompt>.s_Instance.ShowReviewPrompt(BelleVoReviewPrompt.ReviewEventKind.CUP_END, m_lastCupResult[m_lastCupListId].cup_type, (int)m_lastCupResult[m_lastCupListId].target_phase_id);

            while (ReviewPrompt<BelleVoReviewPrompt>.s_Instance.IsExistDialog)
            {
                yield return null;
            }
        }

        // Switches to FADE only after any review dialog is gone.
        m_lastRankState = LAST_RANK_STATE.FADE;

        if (m_isLastCampaignOnly || m_isLastRankInGrade)
        {
            // The second out-animation is used when only a campaign result is shown or the result
            // is in the grade view.
            e_lastResultAnimObj.anim.Play(LAST_RANK_OUT_ANIM_NAME_2);
        }
        else
        {
            e_lastResultAnimObj.anim.Play(LAST_RANK_OUT_ANIM_NAME);
        }
        // m_IsFinish is cleared after Play is called. The message item frame is hidden, and the
        // cup end is tracked with the cup type and phase.
        e_lastResultAnimObj.animCtrl.m_IsFinish = false;
        GameObject messageFlame = e_lastResultAnimObj.obj.transform.Find("Secretary_Window/ItemFrame").gameObject;
        messageFlame.SetActive(false);

        TrackingManager.sInstance.TrackEventCupEnd(m_lastCupResult[m_lastCupListId].cup_type, (int)m_lastCupResult[m_lastCupListId].target_phase_id);
    }

    /// <summary>
    /// Activates the confetti object and picks a colour by rank: RANK_1 and RANK_2 use gold, RANK_3
    /// silver and RANK_4 bronze. Any other value only activates the object. The other two systems
    /// are stopped, the chosen one is cleared, and it plays after a one-second scaled-time wait.
    /// </summary>
    private IEnumerator FanfarePlayCoroutine(int ranking)
    {
        GameObject holoObj = e_cupObjAll[(int)OBJ.OBJ_KAMIFUBUKI].baseObj;
        holoObj.SetActive(true);
        ParticleSystem e_eff_goldHolo = holoObj.transform.Find("Gold").GetComponent<ParticleSystem>();
        ParticleSystem e_eff_silverHolo = holoObj.transform.Find("Silver").GetComponent<ParticleSystem>();
        ParticleSystem e_eff_bronzeHolo = holoObj.transform.Find("Bronze").gameObject.GetComponent<ParticleSystem>();

        switch ((RankingCalc.TOP_RANK)ranking)
        {
            case RankingCalc.TOP_RANK.RANK_1:
            case RankingCalc.TOP_RANK.RANK_2:
                e_eff_silverHolo.Stop();
                e_eff_bronzeHolo.Stop();
                e_eff_goldHolo.Clear();
                yield return new WaitForSeconds(1.0f);
                e_eff_goldHolo.Play();
                break;
            case RankingCalc.TOP_RANK.RANK_3:
                e_eff_goldHolo.Stop();
                e_eff_bronzeHolo.Stop();
                e_eff_silverHolo.Clear();
                yield return new WaitForSeconds(1.0f);
                e_eff_silverHolo.Play();
                break;
            case RankingCalc.TOP_RANK.RANK_4:
                e_eff_goldHolo.Stop();
                e_eff_silverHolo.Stop();
                e_eff_bronzeHolo.Clear();
                yield return new WaitForSeconds(1.0f);
                e_eff_bronzeHolo.Play();
                break;
        }
    }
}
