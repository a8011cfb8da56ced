/*
 * Runs the union cup user menu screen. On entry, init fills the score, match-count,
 * remaining-time, pennant and next-award panels from the messenger's current result and schedule.
 * After that, Update drives a two-level state machine each frame. Button handlers and dialog
 * callbacks only write m_next_state, and Update then walks the running state through INIT, MAIN
 * and TERM before switching. The helper and dispatcher states wait on the rental player scene, the
 * reset states send a rematch request and report its outcome, and matching requests an opponent
 * before handing off to the match.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


namespace UnionCup
{
    public class UnionCupUserMenu : SceneBaseInMenuCommon
    {
        /// <summary>
        /// Screen modes. Update dispatches every member except NUM to its proc_ method.
        /// </summary>
        enum STATE
        {
            IDLE = 0,
            HELPER,
            DISPATCHER,
            RESET,
            RESET_SUCCESS,
            RESET_FAILURE,
			MATCHING,
			NUM,
		};
		/// <summary>
		/// Phases within one STATE. INIT runs once on entry, MAIN repeats each frame, and TERM is
		/// forced by Update once a different next state is pending.
		/// </summary>
		enum INTERNAL_STATE
		{
			INIT = 0,
			MAIN,
            TERM,
			NUM,
		}
		static string REMATCH_WHISTLE = "MSG_GUILDCUP_B_USE_WISTLE";

        /// <summary>
        /// Item id passed to the item shop by openItemShopDialog when the player agrees to buy more
        /// whistles.
        /// </summary>
        private static readonly int UNION_WHISTLE_ID = 33;

        public UnityEngine.UI.Text eTitleText;
        public UnityEngine.UI.Text eSituationText;
		public Button e_HelpButton;

        public UnityEngine.UI.Text eScorePanelTitleText;
        public UnityEngine.UI.Text eBestScoreTitleText;
		public Text eRankScoreText;
        public RawImage eRankScoreTexture;
        public UnityEngine.UI.Text eBestScoreText;
        public UnityEngine.UI.Text eTodayBestScoreText;
        public UnityEngine.UI.Text eBestScoreNotExistText;
        public UnityEngine.UI.Text eCurrentScoreTitleText;
        public UnityEngine.UI.Text eCurrentScoreText;
        public UnityEngine.UI.Text eMatchCountTitleText;
        public UnityEngine.UI.Text eMatchCountText;

        public UnityEngine.UI.Text eAwardPanelTitleText;
        public UnityEngine.UI.Text eTotalScoreTitleText;
        public UnityEngine.UI.Text eTotalScoreText;
        public UnityEngine.UI.Text eTotalScoreNotExistText;
        public UnityEngine.UI.Text eNextAwardTitleText;
        public UnityEngine.UI.Text eNextAwardText;
        public UnityEngine.UI.Text eAwardDetailTitleText;
        public UnityEngine.UI.Text eAwardDetailText;
        public UnityEngine.UI.Text eAwardNotExistText;
        public UnityEngine.UI.Text ePennantTitleText;
        public UnityEngine.UI.Text ePennantText;
        public UnityEngine.UI.Image eTimePanelImage;
        public UnityEngine.UI.Text eTimePanelText;
        public GameObject eAwardDetailBaseObj;
        public GameObject eNextAwardBaseObj;
        public UnityEngine.UI.Text eBtnAwardText;
        public UnityEngine.UI.Text eBtnLobbyText;
        public UnityEngine.UI.Text eBtnGetReadyText;
        public UnityEngine.UI.Text eBtnFormationText;
        public UnityEngine.UI.Text eBtnDispatchText;
        public UnityEngine.UI.Button eBtnReset;
        public UnityEngine.UI.Image eBtnResetDisable;
        public UnityEngine.UI.Text eBtnResetText;
		
		private STATE m_now_state = STATE.IDLE;
		private STATE m_next_state = STATE.IDLE;
		private INTERNAL_STATE m_internal_state = INTERNAL_STATE.INIT;
		/// <summary>
		/// Daily match limit. It is overwritten in init from the GUILD_CUP_DAY_MAX_GAME constant,
		/// and ClickReset, ClickNextGame and openUseItemDialog compare against it or show it.
		/// </summary>
		private int m_matchCountMax = 10;

        public RemainingTime eRemainingTime;
        public AwardIcon eAwardIcon;
        public UnityEngine.UI.Button eNextGameButton;

        public LockImage eResetLockImage;
        public LockImage eNextGameLockImage;

        /// <summary>
        /// Whistle stack picked in CallbackMessageItemStack. openUseItemDialog and
        /// proc_reset_success read it, and ClickReset clears it before each new lookup.
        /// </summary>
        private ItemStack m_useWhistle = null;

        /// <summary>
        /// Static, so it is shared by every instance. -1 means no answer yet; CallBackDialogCommon
        /// stores the pressed button index, and proc_reset_failure waits for 0.
        /// </summary>
        static int m_dialog_result = -1;

		void Awake()
		{
			// Registers with SceneChanger under UNION_CUP_USER_MENU so the screen can be switched
			// to by name, then starts hidden.
			SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.UNION_CUP_USER_MENU, this);

			ActivateScene(false, false);
		}

		void Update()
		{
			// While a fade or network request is running, no state advances. MAIN branches that
			// read mStatusCode therefore only run after the request has finished.
			if( Fader.Instance.IsFade() || UnionCupDataManager.GetInstance().mMessanger.IsConnect() )
			{
				return;
			}

			// A pending change turns MAIN into TERM before the proc runs. For example, ClickHelper
			// sets HELPER while IDLE is in MAIN: this frame IDLE runs its empty TERM branch, and
			// the block below switches to HELPER at INIT. A state still in INIT keeps running
			// until it moves itself to MAIN.
			if( m_now_state != m_next_state && m_internal_state == INTERNAL_STATE.MAIN )
			{
				m_internal_state = INTERNAL_STATE.TERM;
			}

			switch (m_now_state)
			{
				case STATE.IDLE:				proc_idle();				break;
				case STATE.HELPER:				proc_helper();				break;
				case STATE.DISPATCHER:			proc_dispatcher();			break;
				case STATE.RESET:				proc_reset();				break;
				case STATE.RESET_SUCCESS:		proc_reset_success();		break;
				case STATE.RESET_FAILURE:		proc_reset_failure();		break;
				case STATE.MATCHING:			proc_get_matching();		break;
			}

			// The new state starts at INIT, so its setup code runs on the next frame.
			if( m_now_state != m_next_state && m_internal_state == INTERNAL_STATE.TERM )
			{
				m_now_state = m_next_state;
				m_internal_state = INTERNAL_STATE.INIT;

                // The help button only works while the screen is idle.
                if (m_now_state == STATE.IDLE)
                {
                    e_HelpButton.enabled = true;
                }
                else
                {
                    e_HelpButton.enabled = false;
                }
			}
		}

		protected override void init()
		{
			// Resets both state levels to IDLE/INIT. Anything pending from an earlier visit, such
			// as RESET, is dropped.
			base.init();

			m_now_state = STATE.IDLE;
			m_next_state = STATE.IDLE;
			m_internal_state = INTERNAL_STATE.INIT;

            localize();

            // A missing schedule id becomes 0. If no schedule data is found, cur_schedule is null,
            // which hides the time panel and leaves get_next_award returning null.
            int schedule_id = UnionCupDataManager.GetInstance().mMessanger.mCurrentGuildCupScheduleId ?? 0;
			UnionCupDataManager.GetInstance().mMessanger.GetGuildCupDay(schedule_id);

			GuildCupSchedulesData cur_schedule = GuildCupSchedulesDataManager.Get(schedule_id);

			UserData user_data = GameStateManager.mUserData.mValue;

			m_matchCountMax = GameConstantDataManager.Get("GUILD_CUP_DAY_MAX_GAME").intValue;
			UserGuildCupResult result = UnionCupDataManager.GetInstance().mMessanger.mCurrentUserGuildCupResult;
			eTitleText.text = StringUtility.Format(TextDataManager.Change("MSG_GUILDCUP_T_CUPTITLE_2"));
            
            if (result != null)
            {
				int in_guild_ranking = (result.in_guild_ranking ?? 0);
				// The rank icon is shown whenever a rank exists. Ranks at or below
				// RANKING_ICON_BASE_BORDER show only the icon; higher numbers also get text with
				// the number and the suffix from GetRankEndString.
				if(result.in_guild_ranking != null)
				{
					if(in_guild_ranking <= GameCommonManager.RANKING_ICON_BASE_BORDER)
					{
						eRankScoreText.gameObject.SetActive(false);
					}
					else
					{
						eRankScoreText.text = StringUtility.Format(TextDataManager.Change("MSG_GUILDCUP_T_GUILDRANK6"), in_guild_ranking.ToString() + GameCommonManager.GetRankEndString(in_guild_ranking));
						eRankScoreText.gameObject.SetActive(true);
					}
					eRankScoreTexture.gameObject.SetActive(true);

					GameCommonManager.SetRankingIconImage(eRankScoreTexture.gameObject, in_guild_ranking);
				}
				else
				{
					eRankScoreText.gameObject.SetActive(false);
					eRankScoreTexture.gameObject.SetActive(false);
				}
			}

			UserGuildCupResult now_result = UnionCupDataManager.GetInstance().mMessanger.mCurrentUserGuildCupResult;

            if (now_result != null)
            {
                // The situation line uses an empty name when the schedule is missing, plus the
                // current cup day from the messenger.
                string schedule_name = cur_schedule != null ? cur_schedule.name : string.Empty;

                eSituationText.text
                    = StringUtility.Format(TextDataManager.Change("MSG_GUILDCUP_T_BESTSCORE2"), schedule_name, UnionCupDataManager.GetInstance().mMessanger.GetGuildCupDay(schedule_id).ToString());

                // A null week_max_point means no play data this week. In that case the no-data
                // text replaces both the weekly best and today's best.
                if (now_result.week_max_point != null)
                {
                    eBestScoreNotExistText.gameObject.SetActive(false);
                    eBestScoreText.gameObject.SetActive(true);
                    eBestScoreText.text = StringUtility.Format(TextDataManager.Change("MSG_GUILDCUP_T_BESTSCORE"), now_result.week_max_point.ToString());

                    eTodayBestScoreText.gameObject.SetActive(true);
                    int today_max_score = UnionCupDataManager.GetInstance().mMessanger.GetGuildCupTodayMaxScore();
                    eTodayBestScoreText.text = StringUtility.Format(TextDataManager.Change("MSG_GUILDCUP_T_TODAYSCORE"), today_max_score.ToString());
                }
                else
                {
                    eBestScoreNotExistText.gameObject.SetActive(true);
                    eBestScoreText.gameObject.SetActive(false);
                    eTodayBestScoreText.gameObject.SetActive(false);
                    eBestScoreNotExistText.text = StringUtility.Format(TextDataManager.Change("MSG_GUILD_T_NO_GAMEPLAY_DATA"));
                }

                int point = UnionCupDataManager.GetInstance().mMessanger.GetCurrentGetPoint();
                eCurrentScoreText.text = StringUtility.Format(TextDataManager.Change("MSG_GUILDCUP_T_TOTALPOINT"), point.ToString());

                int count = UnionCupDataManager.GetInstance().mMessanger.GetMatchCount();
				int match_count_max = GameConstantDataManager.Get("GUILD_CUP_DAY_MAX_GAME").intValue;

				// The locks flip on exact equality. When today's count equals the limit, next game
				// is locked and reset is unlocked. Any other count, including one above the limit,
				// takes the else branch.
				if (count == match_count_max)
                {
                    eNextGameLockImage.mLocked = true;
                    eResetLockImage.mLocked = false;
                }
                else
                {
                    eNextGameLockImage.mLocked = false;
                    eResetLockImage.mLocked = true;
                }

				eMatchCountText.text = StringUtility.Format(TextDataManager.Change("MSG_GUILDCUP_T_TODAYGAMENUM"),
					count.ToString(),
					match_count_max.ToString());


                if (now_result.week_total_point != null)
                {
                    eTotalScoreText.gameObject.SetActive(true);
                    eTotalScoreNotExistText.gameObject.SetActive(false);
                    eTotalScoreText.text
                        = StringUtility.Format(TextDataManager.Change("MSG_GUILDCUP_T_TOTALPOINT"), now_result.week_total_point.ToString());
                }
                else
                {
                    eTotalScoreText.gameObject.SetActive(false);
                    eTotalScoreNotExistText.gameObject.SetActive(true);
                    eTotalScoreNotExistText.text = StringUtility.Format(TextDataManager.Change("MSG_GUILD_T_NO_GAMEPLAY_DATA"));
                }
			}
			else
			{
				// With no result at all, every figure shows 0 against the limit, next game is
				// unlocked, and reset is locked. The visibility of the best-score objects is not
				// changed here.
				int score = 0;
                eBestScoreText.text = StringUtility.Format(TextDataManager.Change("MSG_GUILDCUP_T_BESTSCORE"), score.ToString());

                int point = 0;
                eCurrentScoreText.text = StringUtility.Format(TextDataManager.Change("MSG_GUILDCUP_T_TOTALPOINT"), point.ToString());

                int count = 0;
                eMatchCountText.text = StringUtility.Format(TextDataManager.Change("MSG_GUILDCUP_T_TODAYGAMENUM"),
                    count.ToString(),
                    m_matchCountMax.ToString());

                int total = 0;
                eTotalScoreText.text
                    = StringUtility.Format(TextDataManager.Change("MSG_GUILDCUP_T_TOTALPOINT"), total.ToString());

                eNextGameLockImage.mLocked = false;
                eResetLockImage.mLocked = true;
			}

            // initialize
            eNextAwardText.text = string.Empty;
            eNextAwardText.text = string.Empty;

			//  残り時間
			if (cur_schedule != null)
			{
				// The countdown needs both a schedule and an assigned RemainingTime component.
				// With no schedule, the whole time panel is hidden instead.
				if(eRemainingTime != null)
				{
					eRemainingTime.SetType(RemainingTime.RemainingType.ALWAYS, RemainingTime.WarningType.HOUR_1);
					eRemainingTime.SetTimer(UnionCupDataManager.GetInstance().mMessanger.GetLimitTime( schedule_id, false ), true);
				}
			}
            else
            {
                eTimePanelImage.gameObject.SetActive(false);
            }

            // 旗
            if (user_data != null)
            {
                // The pennant line reuses the count/max format, filled with the user's guild_point
                // and the MAX_GUILD_POINT constant.
                ePennantText.text
                   = StringUtility.Format(TextDataManager.Change("MSG_GUILDCUP_T_TODAYGAMENUM"), user_data.guild_point.ToString(),
                   GameConstantDataManager.Get("MAX_GUILD_POINT").intValue);
            }

			// The menu's return button goes to the union cup top menu, and the footer is hidden
			// while this screen is open. exit restores MENU_TYPE.OTHER.
			MenuCommon.Instance.SetOnButtonClickReturnCallback (onClickBackButton);
			MenuCommon.Instance.ChangeMenuType (MenuCommon.MENU_TYPE.OTHER_NOFOOTER);

			// The web view URL table loads only when empty. exit resets it when filled, so each
			// visit to this screen loads it again.
			if (WebViewUrlDataManager.Count == 0) {
				WebViewUrlDataManager.Instance.Load ();
			}

			//報酬一覧
			GuildCupSchedulesData schedule = cur_schedule;
			// The next award is the first entry whose threshold is above this week's total; a
			// missing result passes null.
			GuildWeekTotalPointItemData next_award = get_next_award(schedule, result != null ? result.week_total_point : null);
			if (next_award != null)
			{
				AwardItem award = new AwardItem();
				award.target_type = next_award.target_type;
				// The substituted id is used for the icon, the footballer and item lookups. The
				// STATUS_FOOTBALLER case instead looks up MaxFootballerDataManager with the raw
				// next_award.target_value.
				award.target_value = GameCommonManager.GetSubsutituteID(next_award.target_type, next_award.target_value);
				award.cnt = next_award.cnt;
				eAwardIcon.SetParam(award);
				eAwardIcon.gameObject.SetActive(true);

				eNextAwardBaseObj.SetActive(true);
				eAwardDetailBaseObj.SetActive(true);
				eAwardNotExistText.gameObject.SetActive(false);

				switch (next_award.target_type)
				{
					case (int)TARGET_TYPE.FOOTBALLER:
						{
							// Builds a temporary PC footballer from the substituted id and sets it
							// up with next_award.cnt, only to read its names for the detail text.
							// The specialty name is included when one is found.
							OwnedFootballerData target = new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, award.target_value);
							target.SetupMyTeam(next_award.cnt);

							if (target != null)
							{
								PcFootballerSpecialtiesData pc = PcFootballerSpecialtiesDataManager.Get(target.commonData.other_pc_footballers_specialty_id);
								if (pc != null && pc.name != null)
									eAwardDetailText.text = StringUtility.Format(TextDataManager.Change("MSG_ACHIEVEMENT_D_GETPLAYER"),pc.name, target.commonData.name, target.commonData.playing_year);
								else
									eAwardDetailText.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_PLAYERNAME"), target.commonData.name, target.commonData.playing_year);
							}
						}
						break;
					case (int)TARGET_TYPE.ITEM:
						{
							ItemData item = ItemDataManager.Get(award.target_value);
							if (item != null)
							{
								eAwardDetailText.text = StringUtility.Format(TextDataManager.Change("MSG_ACHIEVEMENT_D_GETITEM"), item.name,  next_award.cnt.ToString());
							}
						}
						break;
					case (int)TARGET_TYPE.STATUS_FOOTBALLER:
						{
							// If no max footballer data exists, the detail text keeps whatever it
							// held before.
							MaxFootballerData maxFootballer = MaxFootballerDataManager.Get(next_award.target_value);
							if (maxFootballer != null)
							{
								OwnedFootballerData target = new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, award.target_value);
								target.SetupMaxFootballer(maxFootballer);
								if (target != null)
								{
									PcFootballerSpecialtiesData pc = PcFootballerSpecialtiesDataManager.Get(target.commonData.other_pc_footballers_specialty_id);
									if (pc != null)
										eAwardDetailText.text = StringUtility.Format(TextDataManager.Change("MSG_ACHIEVEMENT_D_GETPLAYER"), pc.name, target.commonData.name, target.commonData.playing_year);
									else
										eAwardDetailText.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_PLAYERNAME"), target.commonData.name, target.commonData.playing_year);
								}
							}
						}
						break;
				}
				// Points still needed equal the award threshold minus this week's total, or minus
				// 0 when there is no total. For example, a threshold of 500 with 320 earned shows
				// 180.
				int cnt = next_award.week_total_point - (result != null && result.week_total_point != null ? result.week_total_point ?? 0 : 0);
				eNextAwardText.text = StringUtility.Format(TextDataManager.Change("MSG_GUILDCUP_T_NEXTTOTALPOINT2"), cnt.ToString());
			}
			else
			{
				// When no award is left, the icon and award panels are hidden and a no-award
				// message is shown.
				eAwardIcon.gameObject.SetActive(false);
				eNextAwardBaseObj.SetActive(false);
				eAwardDetailBaseObj.SetActive(false);
				eAwardNotExistText.gameObject.SetActive(true);
				eAwardNotExistText.text = StringUtility.Format(TextDataManager.Change("MSG_GUILDCUP_T_GUILD_ACHIEVEMENTNOITEM"));
			}
		}

		protected override void exit()
		{
			base.exit();
			// Undoes the menu changes made in init and clears the URL table that init may have
			// loaded.
			MenuCommon.Instance.ChangeMenuType (MenuCommon.MENU_TYPE.OTHER);

			if (WebViewUrlDataManager.Count > 0) {
				WebViewUrlDataManager.Instance.Reset ();
			}
		}

        // 再戦ボタン
        public void ClickReset()
		{
            m_useWhistle = null;
			Sound.PlayDecideSE();

			// Day 0 means no cup day is active. The error dialog's OK leaves for the scene stored
			// in mUnionCupTopMenuFromScene.
			int idNowDay = UnionCupDataManager.GetInstance().GetGuildCupDay();
			if( idNowDay == 0 )
			{
                DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_ERROR_97"), BaseDialog.ButtonType.Ok, delegate (Dialog dialog, int result)
                {
                    SceneChanger.Instance.SceneChange(UnionCupDataManager.mUnionCupTopMenuFromScene, true);
                },true);
				return;
			}

			int count = UnionCupDataManager.GetInstance().mMessanger.GetMatchCount();

            // A rematch is only offered once today's matches equal the limit. The whistle stacks
            // are fetched asynchronously and handled in CallbackMessageItemStack. Otherwise a
            // dialog shows the limit.
            if (count == m_matchCountMax)
            {
                int item_category_id = GameConstantDataManager.Get("HEAL_ITEM_CATEGORY_UNION_REMATCH_WHISTLE").intValue;
                ItemManager.GetInstance().GetItemStacks((ItemCategoryId)item_category_id, CallbackMessageItemStack);
            }
			else
            {
                DialogManager.mInstance.CallAppliDialogBase(StringUtility.Format(TextDataManager.Change("MSG_GUILDCUP_D_GUILDCUPUSERMAIN4"), m_matchCountMax.ToString()),
					BaseDialog.ButtonType.Ok, null);
            }
        }
        
        // アイテムストック情報に返すコールバック
        private void CallbackMessageItemStack(bool is_success)
        {
            // On success, a whistle with a count above 0 leads to the use confirmation; none leads
            // to the shop offer. Either way the state stays IDLE until the confirmation's Yes sets
            // RESET.
            if (is_success)
            {
                int item_category_id = GameConstantDataManager.Get("HEAL_ITEM_CATEGORY_UNION_REMATCH_WHISTLE").intValue;
                m_useWhistle = ItemManager.GetInstance().GetUseItemCategory((ItemCategoryId)item_category_id);
                if (m_useWhistle != null && m_useWhistle.cnt > 0)
                {
                    openUseItemDialog();
                }
                else
                {
                    openItemShopDialog();
                }
                m_next_state = STATE.IDLE;
            }
            else
            {
                m_next_state = STATE.IDLE;
            }
        }

        private void openUseItemDialog()
        {
            // The item name falls back to an empty string when the item data is missing.
            ItemData item_data = ItemDataManager.Get(m_useWhistle.item_id);

            string itemunitname = string.Empty;
            if (item_data != null)
            {
                itemunitname = item_data.name;
            }

            DialogManager.mInstance.CallAppliDialogBase(StringUtility.Format(TextDataManager.Change("MSG_GUILDCUP_D_GUILDCUPUSERMAIN1"),
                   itemunitname,
                   this.m_matchCountMax,
                   m_useWhistle.cnt)
                   , BaseDialog.ButtonType.YesNo, delegate (Dialog dialog, int result)
                   {
                       // Yes starts proc_reset on a later frame, which sends the rematch request;
                       // any other answer stays idle.
                       if (result == (int)BaseDialog.Result.Yes)
                       {
                           m_next_state = STATE.RESET;
                       }
                       else
                       {
                           m_next_state = STATE.IDLE;
                       }
                   });
        }
        

		// 報酬ボタン
		public void ClickAward()
		{
			// if input error prevention.

			if(m_now_state != STATE.IDLE)
			{
				return;
			}

			// Looks up the individual award URL for the user's division and region group. The web
			// view opens only if a URL is found, while the decide sound plays either way.
			WebViewUrlData urlData = WebViewUrlDataManager.GetUrlFromUrlType(GameStateManager.mUserData.mValue.division_id, GameStateManager.mUserRegionGroup,
				GameConstantDataManager.Get("URL_WEBVIEW_TYPE_GUILD_CUP_INDIVIDUAL_AWARD").intValue, true);
			if (urlData != null)
			{
				int schedule_id = UnionCupDataManager.GetInstance().mMessanger.mCurrentGuildCupScheduleId ?? 0;
				// The page URL is built for the current schedule id, or 0 when it is unset.
				string url = urlData.GetURL (schedule_id);
				DialogManager.mInstance.CallWebViewDialog (WebViewDialog.ButtonType.Close, TextDataManager.Change ("MSG_COMMON_B_REWARDLIST"), string.Empty, url, false, delegate(Dialog dialog, int result){});
			}

			Sound.PlayDecideSE();
		}

		// ロビーに戻るボタン
		public void ClickLobby()
		{
			if(m_now_state != STATE.IDLE)
			{
				return;
			}
			Sound.PlayDecideSE();
            SceneChanger.Instance.SceneChange(SceneChanger.SceneName.UNION, true);
		}
		
		// 助っ人借りるボタン
		public void ClickHelper()
		{
			if(m_now_state != STATE.IDLE)
			{
				return;
			}
			// Starts loading the rental player scene now. proc_helper waits for IsLoaded before
			// opening the HELPER window.
			RentalPlayer.SceneLoad();
			m_next_state = STATE.HELPER;
			Sound.PlayDecideSE();
        }

        // 派遣社員ボタン
        public void ClickDispatcher()
		{
			if(m_now_state != STATE.IDLE)
			{
				return;
			}
			// Same loading path as ClickHelper, but proc_dispatcher opens the GUILD window.
			RentalPlayer.SceneLoad();
			m_next_state = STATE.DISPATCHER;
			Sound.PlayDecideSE();
		}

		/// <summary>
		/// 次の試合に進むボタン
		/// </summary>
		public void ClickNextGame()
		{
			if(m_now_state != STATE.IDLE)
			{
				return;
			}

			int count = UnionCupDataManager.GetInstance().mMessanger.GetMatchCount();
			// At the daily limit only a notice is shown. Otherwise MATCHING begins, and its INIT
			// plays the sound and requests an opponent.
			if ( count == m_matchCountMax )
			{

				DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_GUILDCUP_D_10GAMEFINISH"), BaseDialog.ButtonType.Ok, null);
			}
			else
			{
                m_next_state = STATE.MATCHING;
			}
		}
		
		/// <summary>
		/// スタメン登録ボタン
		/// </summary>
		public void ClickStartingMember()
		{
			if(m_now_state != STATE.IDLE)
			{
				return;
			}
			Sound.PlayDecideSE();
			SceneChanger.Instance.SceneChange(SceneChanger.SceneName.FORMATION);
		}

		private void proc_idle()
		{
			switch(m_internal_state)
			{
			case INTERNAL_STATE.INIT:
				m_internal_state = INTERNAL_STATE.MAIN;
				break;

			case INTERNAL_STATE.MAIN:
				// Back button handling is skipped while any dialog is open, so back does not act
				// behind a dialog.
				if( !DialogManager.mInstance.IsExistDialogAll )
				{
					BackButtonManager.Instance.BackButtonProc(this.gameObject);
				}
				break;

			case INTERNAL_STATE.TERM:
				break;
			}
		}

		private void proc_helper()
		{
			switch(m_internal_state)
			{
			case INTERNAL_STATE.INIT:
				// Stays in INIT each frame until the scene has loaded. If the scene is already
				// active, it is not initialised again.
				if( !RentalPlayer.IsLoaded() )
				{
					break;
				}
				
				if( !RentalPlayer.IsActive() )
				{
					RentalPlayer.SceneSetActive(true);
					RentalPlayer.GetScene().Init(RentalPlayer.WINDOW.HELPER, true);
				}
				
				m_internal_state = INTERNAL_STATE.MAIN;
				break;

			case INTERNAL_STATE.MAIN:
				// The rental scene turning itself inactive is the signal that the window closed,
				// which returns the screen to idle.
				if( !RentalPlayer.IsActive() )
				{
					m_next_state = STATE.IDLE;
				}
				break;

			case INTERNAL_STATE.TERM:
				break;
			}
		}

		private void proc_dispatcher()
		{
			switch(m_internal_state)
			{
			case INTERNAL_STATE.INIT:
				if( !RentalPlayer.IsLoaded() )
				{
					break;
				}
				
				if( !RentalPlayer.IsActive() )
				{
					RentalPlayer.SceneSetActive(true);
					RentalPlayer.GetScene().Init(RentalPlayer.WINDOW.GUILD, true);
				}
				
				m_internal_state = INTERNAL_STATE.MAIN;
				break;

			case INTERNAL_STATE.MAIN:
				if( !RentalPlayer.IsActive() )
				{
					m_next_state = STATE.IDLE;
				}
				break;

			case INTERNAL_STATE.TERM:
				break;
			}
		}

		private void proc_reset()
		{			
			switch(m_internal_state)
			{
			case INTERNAL_STATE.INIT:
				// The request is sent once. Update holds every frame while IsConnect is true, so
				// MAIN sees only the final status code.
				UnionCupDataManager.GetInstance().mMessanger.UseRematchGuildCup();
				m_internal_state = INTERNAL_STATE.MAIN;
				break;
				
			// Waits in MAIN until the request has ended. Any code other than the three known ones
			// moves the state to RESET_FAILURE.
			case INTERNAL_STATE.MAIN:
				if( UnionCupDataManager.GetInstance().mMessanger.mStatusCode == Network.StatusCode.RESULT_SUCCESS )
				{
					m_next_state = STATE.RESET_SUCCESS;
				}
				else if(UnionCupDataManager.GetInstance().mMessanger.mStatusCode == Network.StatusCode.GUILD_CUP_NOT_USE_REVENGE_TICKET)
				{
					m_next_state = STATE.IDLE;
				}
				else if(UnionCupDataManager.GetInstance().mMessanger.mStatusCode == Network.StatusCode.NOT_ENOUGH_REVENGE_TICKET)
				{
					// Out of tickets: the shop offer opens while the state drops back to idle.
					this.openItemShopDialog();
					m_next_state = STATE.IDLE;
                }
                else
                {
                    m_next_state = STATE.RESET_FAILURE;
                }
                break;

			case INTERNAL_STATE.TERM:
				break;
			}
        }
        
        private void proc_reset_success()
		{
			switch(m_internal_state)
			{
			case INTERNAL_STATE.INIT:
                m_dialog_result = -1;
                // RESET is set only by the use-item dialog, which opens only with a non-null
                // m_useWhistle. The message shows the count before and after use, e.g. 3 and 2.
                // Its OK reloads this scene so init redraws with fresh data.
                ItemData item_data = ItemDataManager.Get(this.m_useWhistle.item_id);
                if (item_data != null)
                {
                    DialogManager.mInstance.CallAppliDialogBase(StringUtility.Format(TextDataManager.Change("MSG_GUILDCUP_D_GUILDCUPUSERMAIN2"),
                        m_useWhistle.cnt.ToString(),
                        (m_useWhistle.cnt-1).ToString(),
                        item_data.name),
                        BaseDialog.ButtonType.Ok, delegate (Dialog dialog, int result)
                        {
                            SceneChanger.Instance.SceneChange(SceneChanger.SceneName.UNION_CUP_USER_MENU);
                        });
                    m_internal_state = INTERNAL_STATE.MAIN;
                }
                else
                {
                    // Without item data no dialog is shown and the screen returns straight to
                    // idle.
                    m_next_state = STATE.IDLE;
                }
                break;
				
			case INTERNAL_STATE.MAIN:
				if(m_dialog_result == 0)
				{
					m_next_state = STATE.IDLE;
				}
				break;

			case INTERNAL_STATE.TERM:
				break;
			}
		}
		
		private void proc_reset_failure()
		{
			switch(m_internal_state)
			{
			case INTERNAL_STATE.INIT:
				m_dialog_result = -1;
				// CallBackDialogCommon writes the pressed button into m_dialog_result, which MAIN
				// polls. m_dialog_result is cleared to -1 first so an earlier answer is not
				// reused.
				DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_GUILDCUP_D_GUILDCUPUSERMAIN4"), BaseDialog.ButtonType.Ok, CallBackDialogCommon);
				m_internal_state = INTERNAL_STATE.MAIN;
				break;
				
			case INTERNAL_STATE.MAIN:
				if(m_dialog_result == 0)
				{
					m_next_state = STATE.IDLE;
				}
				break;

			case INTERNAL_STATE.TERM:
				break;
			}
		}

		private GuildWeekTotalPointItemData get_next_award(GuildCupSchedulesData schedule, System.Nullable<int> week_total_point)
		{
			// Scans entries in list order and skips null ones. A null total returns the first
			// non-null entry; otherwise the first threshold strictly above the total is returned.
			// For example, thresholds 100, 300, 600 with a total of 300 return 600. A missing or
			// empty list, or every threshold passed, gives null.
			if (schedule != null && schedule.mWeekTotalPointAwardItems != null && schedule.mWeekTotalPointAwardItems.Count > 0)
			{
				for (int i = 0; i < schedule.mWeekTotalPointAwardItems.Count; i++)
				{
					if (schedule.mWeekTotalPointAwardItems[i] != null)
					{
						if (week_total_point == null || week_total_point.Value < schedule.mWeekTotalPointAwardItems[i].week_total_point)
						{
							return schedule.mWeekTotalPointAwardItems[i];
						}
					}
				}
			}

			return null;
		}

        private void localize()
		{
            // Sets the fixed labels. init later overwrites eTitleText with a formatted version of
            // the same key.
            eTitleText.text = TextDataManager.Change("MSG_GUILDCUP_T_CUPTITLE_2");

            eScorePanelTitleText.text = TextDataManager.Change("MSG_GUILDCUP_T_PLAYERSCORE");
            eBestScoreTitleText.text = TextDataManager.Change("MSG_GUILDCUP_T_PLAYERRANKING");
            eCurrentScoreTitleText.text = TextDataManager.Change("MSG_GUILDCUP_T_NOWSCORE");
            eMatchCountTitleText.text = TextDataManager.Change("MSG_GUILDCUP_T_TODAYGAMENUM2");

            eAwardPanelTitleText.text = TextDataManager.Change("MSG_GUILDCUP_T_NEXTREASURE");
            eTotalScoreTitleText.text = TextDataManager.Change("MSG_GUILDCUP_T_TOTALSCOREINGAME");
            eNextAwardTitleText.text = TextDataManager.Change("MSG_GUILDCUP_T_NEXTTOTALPOINTNEED");
            eAwardDetailTitleText.text = TextDataManager.Change("MSG_GUILDCUP_T_PRIZEITEM");
            ePennantTitleText.text = TextDataManager.Change("MSG_GUILDCUP_T_UNIONPENNANT");

            eBtnAwardText.text = TextDataManager.Change("MSG_COMMON_B_REWARDLIST");
            eBtnLobbyText.text = TextDataManager.Change("MSG_GUILDCUP_B_GUILDLOBBY01");
            eBtnGetReadyText.text = TextDataManager.Change("MSG_COMMON_B_NEXTGAME");
            eBtnFormationText.text = TextDataManager.Change("MSG_CLUBHOUSE_B_FORMATION");
            eBtnDispatchText.text = TextDataManager.Change("MSG_COMMON_B_UNIONPLAYER");
            eBtnResetText.text = TextDataManager.Change("MSG_GUILDCUP_B_RESET");
        }

        public static void CallBackDialogCommon(Dialog _dialog, int _result)
        {
            // Static callback, so a dialog opened from any instance writes the one shared result
            // field.
            m_dialog_result = _result;
        }


        /// <summary>
        /// 対戦相手をマッチングする。
        /// </summary>
        private void proc_get_matching()
		{
			UnionCupDataManager mgr = UnionCupDataManager.GetInstance();
			switch(m_internal_state)
			{
			case INTERNAL_STATE.INIT:
				Sound.PlayDecideSE();
				// Day 0 shows the error and returns to idle. The dialog's OK then leaves for the
				// stored top-menu origin scene.
				int idNowDay = mgr.GetGuildCupDay();
				if( idNowDay == 0 )
				{
                    DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_ERROR_97"), BaseDialog.ButtonType.Ok, delegate (Dialog dialog, int result)
                    {
                        SceneChanger.Instance.SceneChange(UnionCupDataManager.mUnionCupTopMenuFromScene, true);
                    });

                    m_internal_state = INTERNAL_STATE.MAIN;
                    m_next_state = STATE.IDLE;
                }
				else
				{
					// The opponent request is sent once. MAIN reads its outcome only after Update
					// stops holding frames for the connection.
					mgr.mMessanger.GetGuildCupMatchOpponent();
					m_internal_state = INTERNAL_STATE.MAIN;
				}
				break;

			case INTERNAL_STATE.MAIN:
				// On success it calls GoToMatch to hand off to the match. Any other status goes
				// back to idle.
				if( !mgr.mMessanger.IsConnect() )
				{
					if( mgr.mMessanger.mStatusCode == Network.StatusCode.RESULT_SUCCESS )
					{
						m_next_state = STATE.MATCHING;
						mgr.GoToMatch();
					}
					else
					{
						m_next_state = STATE.IDLE;
					}
				}
				break;
			}
		}

		void onClickBackButton()
		{
			// Registered in init as the menu's return-button callback.
			SceneChanger.Instance.SceneChange(SceneChanger.SceneName.UNION_CUP_TOP_MENU, true);
		}

		void openItemShopDialog()
        {

            // The whistle's display name comes from the first item in the UNION_WHISTLE category,
            // or stays empty if none is found.
            ItemData icon_item = ItemDataManager.GetItemFromCategoryID(ItemCategoryId.UNION_WHISTLE, 0);
            string itemunitname = string.Empty;
            if (icon_item != null)
            {
                itemunitname = icon_item.name;
            }

            string _text = TextDataManager.Change("MSG_MATCH_BEFORE_D_USE_ITEM_CHECK2");
            _text = StringUtility.Format(_text, itemunitname);

            DialogManager.mInstance.CallAppliDialogBase(_text, BaseDialog.ButtonType.YesNo, delegate (Dialog dialog, int result)
             {
                 // Result 1 opens the item shop on UNION_WHISTLE_ID and ignores the shop's
                 // outcome. Any other answer returns the screen to idle.
                 if (result == 1)
                 {
                     ItemManager.mInstance.ItemShop(ItemShopDialog.DrawType.ITEM, UNION_WHISTLE_ID, delegate (bool flg) { });
                 }
                 else
                 {
                     this.m_next_state = STATE.IDLE;
                 }
             });
        }
    }
}
