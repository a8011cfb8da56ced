/*
 * Drives the union lobby screen: it fills labels, member counts, emblem, cup status and a paged
 * activity log from UnionMessenger's cached guild data, and passes button presses to the owning
 * UnionScene. Init stores the scene, and Start runs init, which rebuilds every panel and then runs
 * the tutorial check. Update is a small state machine: it polls for a finished log page request,
 * waits for the rental window to close, and when the cup countdown ends shows a dialog and then
 * walks the ReloadState steps that refetch the guild, fade out, rerun init and fade in. The
 * handlers share m_buttonInputFlag to block repeated presses until a reload, a drawn log page or
 * the rental window closing clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Network;

namespace UnionClient {
	/// <summary>
	/// 「ユニオンロビー」UI.
	/// </summary>
	public class UnionLobby : MonoBehaviour {

		/// <summary>
		/// 「処理状態」
		/// </summary>
		enum State 
		{
			/// <summary>
			/// Top-level mode read by Update; NONE falls to its default branch, which alone polls
			/// log requests and the cup countdown, while TUTORIAL_CHECK and TUTORIAL_WAIT do
			/// nothing each frame.
			/// </summary>
			NONE = 0,
			TUTORIAL_CHECK,
			TUTORIAL_WAIT,
			RELOAD,
			WAIT_CLOSE_UNION_RENTAL_WINDOW,
			NUM,
		};

		/// <summary>
		/// Steps of the reload after the cup timer ends, advanced once per frame by proc_reload;
		/// PUSH_WAIT holds until the dialog's OK sets GET_GUILD_DATA, and the init call in the
		/// RELOAD step puts the value back to NONE.
		/// </summary>
		enum ReloadState
		{
			NONE,
			PUSH_WAIT,
			GET_GUILD_DATA,
			GET_GUILD_DATA_WAIT,
			START_FADE_WAIT,
			RELOAD,
			END_FADE_WAIT,
			END,
			NUM,
		};

		/// <summary>
		/// ボタンメニューリスト
		/// </summary>
		enum BtnMenuList
		{
			/// <summary>
			/// Indexes both e_BtnMenuButtonText and m_BtnMenuChangeTextTable, so a new entry needs
			/// a text key at the same position in the table.
			/// </summary>
			DETAIL_MATCH = 0,
			PLAYER_SETTING,
			UNION_MEMBER,
			SEARCH_UNION,
			HISTORY_MATCH,
			NUM,
		};

		public CampaignTelopScroll	e_CampaignTelopScroll		 = null;		// Campaign表示領域
		public Text e_CampaignTitleUnionName = null;
		public RawImage e_CampaignTitleNationality = null;
		public Text e_UnionInfoButtonText = null;
		public GameObject e_UnionInfoButtonAura = null;
		public RawImage e_UnionInfoButtonEmblem = null;

		public Text e_TrophyButtonText		 = null;
		public GameObject e_TrophyButtonAura = null;

		
		public Text e_UnionCupButtonText = null;
		public LockImage e_UnionCupLockImage = null;
		public GameObject e_UnionCupAura = null;
		public Text e_UnionCupNotFindText = null;
		public Text e_UnionCupNotFind2Text = null;
		public Text e_UnionCupSpanText = null;
		public GameObject e_UnionCupTimeBase = null;
		public Text e_UnionCupTimeText = null;
		public RemainingTime e_UnionCupRemainingTime = null;
		public RawImage e_UnionCupRankingIcon = null;
		public Text e_UnionCupRankingText = null;
        public GameObject e_UnionCupInfoBase = null;
        public Text e_UnionCupScoreTitleText = null;
		public Text e_UnionCupScoreNumText = null;
		public Text e_UnionCupLimitedText = null;
		public Text e_UnionCupPeriodText = null;

		public Text e_ActiveLogButtonText     = null;
		public GameObject	e_ObjActiveLogPanel  		 = null;
		public GameObject e_ObjLogListParent = null;
		public GameObject	e_ObjNoLogText  		 	 = null;
		public GameObject e_ObjPageParent				 = null;
		public GameObject e_ObjArrowLeft				 = null;
		public GameObject e_ObjArrowRight			 	 = null;
		public Text e_TextPageNum						 = null;
		public Text e_TextPageAllNum					 = null;
		public GameObject e_ObjLogScrollBar			 = null;
		public UnityEngine.UI.GridLayoutGroup e_LogLayoutScrollArea;
		public RectTransform e_LogRectTransScrollArea;
		public RectTransform e_LogRectTransScrollMask;
		public ScrollRect e_LogScrollRect;

		public Text e_MemberNowText     = null;
		public Text e_MemberMaxText     = null;
		public GameObject	e_MemberBadgeObj  		 = null;
		public Text e_MemberBadgeText     = null;

		public LockImage e_UnionCupInfoLockImage = null;
		public LockImage e_UnionCupHistoryLockImage = null;
		/// <summary>
		/// Sized to NUM by default, but the inspector can resize a public array; init reads indexes
		/// 0 to NUM-1, so it needs at least that many entries, though null entries are skipped.
		/// </summary>
		public Text[] e_BtnMenuButtonText         = new Text[(int)BtnMenuList.NUM];

		public GameObject e_TutorialChatFocus	 = null;	// チュートリアル用

		/// <summary>
		/// ボタンメニューリストで使うテキスト文字参照配列
		/// </summary>
		static readonly string[]	m_BtnMenuChangeTextTable	= {
			"MSG_GUILD_B_GAMEINFO",		// 試合情報
			"MSG_COMMON_B_UNIONPLAYER",		// ギルドプレイヤー
			"MSG_GUILD_B_INMEMBER",		// 所属メンバー
			"MSG_GUILD_B_GUILDSEARCH2",		// ギルド検索
			"MSG_GUILD_B_GAMERECORD",		// 試合履歴
		};

		// -1 だったら、参加情報なし
		private int m_unionCupScheduleId = 0;

		// ボタン入力フラグ
		private bool m_buttonInputFlag = false;

		/// <summary>
		/// Zero-based page of the activity log; the label shows it plus one, and a page request's
		/// offset is this times the page size.
		/// </summary>
		private int m_currentLogPage;
		/// <summary>
		/// Page count, found by rounding the notice total up to whole pages; setLogAll recomputes
		/// it from each response and sets it to 1 when the list is empty.
		/// </summary>
		private int m_maxLogPage;
		/// <summary>
		/// Set when an arrow click sends a notice request; Update then waits for the connection to
		/// finish before redrawing the list and releasing the button lock.
		/// </summary>
		private bool m_logApiFlag = false;
		/// <summary>
		/// True when the current cup is between phases; it decides whether the countdown targets
		/// the next phase start and which dialog text appears when the countdown ends.
		/// </summary>
		private bool m_isCupInterval = false;

		/// <summary>
		/// Stays NONE until Start runs init, which sets TUTORIAL_CHECK and resolves it in the same
		/// call.
		/// </summary>
		private State m_state = State.NONE;
		private ReloadState m_reloadState = ReloadState.NONE;

		/// <summary>
		/// ユニオンシーン参照
		/// </summary>
		private UnionScene m_unionScene	= null;

		/// <summary>
		/// 初期化.
		/// </summary>
		public void Init(UnionScene scene)
		{
			// Needs to run before Start for the scene-dependent parts: with no scene, init leaves
			// the history icon unlocked and every navigation call is skipped.
			m_unionScene = scene;
		}

		// 初期化.
		void Awake() 
		{
			// Reset here; init overwrites it only when mGuild is present, so with no guild the cup
			// panel keeps 0 rather than -1.
			m_unionCupScheduleId = 0;
			m_buttonInputFlag = false;

			e_UnionInfoButtonEmblem.gameObject.SetActive(false);
			e_MemberBadgeObj.SetActive(false);
			UnionMessenger.Instance.SetFreeForcusPanel(0);
		}

		void Start()
		{
			init();
		}

		private void init()
		{
			UnionMessenger union_messenger = UnionMessenger.Instance;
			string text = string.Empty;

			// 試合情報
			if(e_UnionInfoButtonText != null) {
				text = string.Format( TextDataManager.Change( "MSG_GUILD_T_INFO_TITLE" ));
				e_UnionInfoButtonText.text = text;
			}
			if(e_UnionInfoButtonAura != null) {
				e_UnionInfoButtonAura.SetActive(true);
			}
			
			// 勲章
			if(e_TrophyButtonText != null) {
				text = string.Format( TextDataManager.Change( "MSG_GUILD_T_TROPHYROOM_TITLE" ));
				e_TrophyButtonText.text = text;
			}
			if(e_TrophyButtonAura != null) {
				e_TrophyButtonAura.SetActive(true);
			}

			// ユニオンカップボタン
			if(e_UnionCupButtonText != null) {
				text = string.Format( TextDataManager.Change( "MSG_MATCH_BEFORE_T_EXPLAIN_07" ));
				e_UnionCupButtonText.text = text;
			}

			// One text is shared by both not-found labels; cupInfoDataInit may later replace the
			// second label's text.
			text = string.Format( TextDataManager.Change( "MSG_GUILD_B_NEXTWAIT" ));
			if(e_UnionCupNotFindText != null) {
				e_UnionCupNotFindText.text = text;
			}

			if(e_UnionCupNotFind2Text != null) {
				e_UnionCupNotFind2Text.text = text;
			}


			// 開催中、アイコン
			if(e_UnionCupScoreTitleText != null) {
				text = string.Format( TextDataManager.Change( "MSG_GUILD_B_GUILDCUPPOINT2" ));
				e_UnionCupScoreTitleText.text = text;
			}

			// 開催中、アイコン
			if(e_UnionCupLimitedText != null) {		
				text = string.Format( TextDataManager.Change( "MSG_GUILD_B_GUILDCUPTIME4" ));
				e_UnionCupLimitedText.text = text;
			}
			
			// 活動履歴
			if(e_ActiveLogButtonText != null) {
				text = string.Format( TextDataManager.Change( "MSG_GUILD_T_ACTLOG_TITLE" ));
				e_ActiveLogButtonText.text = text;
			}
			
			// Page size from game constants; with 23 notices and a size of 10, (23 + 9) / 10 gives
			// 3 pages, and the view starts on page index 0.
			int log_num = GameConstantDataManager.Get( "GET_GUILD_NOTICE_NUMBER" ).intValue;
			m_currentLogPage = 0;
			m_maxLogPage = (UnionMessenger.Instance.mNoticeTotalCountMy + (log_num -1)) / log_num;
			// Draws whatever notices UnionMessenger already holds, without a new request.
			setLogAll(UnionMessenger.Instance.mGuildNoticeMy, UnionMessenger.Instance.mNoticeTotalCountMy);

			// 各ボタンテキスト
			for (int i = 0; i < (int)BtnMenuList.NUM; i++)
			{
				if(e_BtnMenuButtonText[i] != null) {
					text = string.Format( TextDataManager.Change( m_BtnMenuChangeTextTable[i] ));
					e_BtnMenuButtonText[i].text = text;
				}
			}

			// メンバー数
			if(e_MemberMaxText != null) {
				// The denominator comes from MAX_GUILD_USER and is filled even when mGuild is
				// null; the current count below is filled only when guild data exists.
				int member_num = GameConstantDataManager.Get( "MAX_GUILD_USER" ).intValue;
				text = string.Format( TextDataManager.Change( "MSG_COMMON_B_GUILDMEMBERS_NUM_DENOM" ), member_num );
				e_MemberMaxText.text = text;
			}


			// ギルドの念の為に。。
			if(union_messenger.mGuild != null) {
				// ユニオン
				if(e_CampaignTitleUnionName != null) {
					text = union_messenger.mGuild.guild_name;
					text = string.Format( TextDataManager.Change("MSG_GUILD_T_GUILDNAME"), text );
					e_CampaignTitleUnionName.text = text;
				}

				// 国旗
				if(e_CampaignTitleNationality != null) {
					int id = union_messenger.mGuild.nationality_id;		// 国id
					GameCommonManager.SetNationalityImage( e_CampaignTitleNationality.gameObject, id );
				}

				// メンバー数
				if(e_MemberNowText != null) {
					int member_num = union_messenger.mGuild.guild_member_count;
					text = string.Format( TextDataManager.Change( "MSG_COMMON_B_GUILDMEMBERS_NUM_NUM" ), member_num );
					e_MemberNowText.text = text;
				}

				// スカウトバッジ
				if(e_MemberBadgeObj != null) {
					// 招待中の数
					int offering_num = union_messenger.mGuildInvitingCount;
					// The badge shows only when at least one invitation is pending; its text is
					// updated either way.
					bool active = (offering_num > 0);

					// バッジテキスト
					if(e_MemberBadgeText != null) {
						text = string.Format( TextDataManager.Change( "MSG_GUILD_T_OFFERLISTNUM" ), offering_num );
						e_MemberBadgeText.text = text;
					}

					e_MemberBadgeObj.SetActive(active);
				}

				// エンブレム
				setEmblemImage();

				// 開催中のカップスケジュールID
				m_unionCupScheduleId = union_messenger.mCurrentGuildCupScheduleId == null ? -1 : union_messenger.mCurrentGuildCupScheduleId.Value;
			}

			// アイコン(試合情報)
			if(e_UnionCupInfoLockImage != null) {
				// Locked exactly when no current cup schedule id exists; ClickButtonCupDetail
				// reads this flag to choose between a dialog and navigation.
				e_UnionCupInfoLockImage.mLocked = !union_messenger.mCurrentGuildCupScheduleId.HasValue;
			}

			// アイコン(試合履歴)
			if(e_UnionCupHistoryLockImage != null) {
				// Starts unlocked; it is locked only when a scene is present and IsPreviousCup
				// returns false.
				e_UnionCupHistoryLockImage.mLocked = false;
				if (m_unionScene != null) {		// ユニオンシーンじゃなかったら、履歴はロックしない
					e_UnionCupHistoryLockImage.mLocked = ! m_unionScene.IsPreviousCup();
				}
			}

			// キャンペーンリストの構築
			buidCampaignList();

			// ユニオンカップ部分の処理のみ判定するためメソッドにしておく
			cupInfoDataInit();

			// 入力フラグリセット
			m_buttonInputFlag = false;

			// リロード処理のリセット(初回起動時は不要だが、起動後にこのメソッドがコールされる)
			m_reloadState = ReloadState.NONE;

			// チュートリアル
			m_state = State.TUTORIAL_CHECK;
			// Runs after the press lock and m_reloadState have been cleared above; since
			// proc_reload's RELOAD step calls init, those resets are what end a reload. The check
			// resolves at once to NONE or TUTORIAL_WAIT.
			stateTutorialCheck();
		}

		/// <summary>
		/// Shows the emblem only when the guild's emblem item id maps to item data; otherwise the
		/// object is hidden, as Awake left it.
		/// </summary>
		private void setEmblemImage() {
			int emblemId = UnionMessenger.Instance.mGuild.guild_emblem_guild_item_id;
			GuildItemsData data = GuildItemsDataManager.Get(emblemId);

			bool active = false;
			if (data != null) {
				e_UnionInfoButtonEmblem.texture = data.LoadImage();
				active = true;
			}

			e_UnionInfoButtonEmblem.gameObject.SetActive(active);
		}

		/// <summary>
		/// Picks one of three cup layouts: a running cup whose schedule id is found, an upcoming
		/// cup when none runs but GetBefore_0_Data finds one for the user's division within
		/// UNIONCUP_PRE_ANNOUNCEMENT_DAY days, or neither. isEmpty ends true only for a running cup
		/// with no ranking yet; it chooses the second not-found label's text and whether the rank
		/// icon and score title appear.
		/// </summary>
		private void cupInfoDataInit() {
			string text = string.Empty;

			bool isCup = false;
			bool isDaySpace = false;
			GuildCupSchedulesData data = null;
			bool isEmpty = true;

			if(m_unionCupScheduleId != -1) {
				data = GuildCupSchedulesDataManager.Get(m_unionCupScheduleId);
				if (data != null) {
					isCup = true;
				}
			}

			// With no running cup, the countdown and day label are hidden first; data then holds
			// the upcoming schedule, which the period text below uses.
			if (!isCup) {
				// カップ開催情報がない場合、開催日時情報は空
				isEmpty = false;

				if(e_UnionCupRemainingTime != null) {
					e_UnionCupRemainingTime.enabled = false;
				}

				if(e_UnionCupSpanText != null) {
					e_UnionCupSpanText.gameObject.SetActive(false);
				}

				int delayDayCount = GameConstantDataManager.Get( "UNIONCUP_PRE_ANNOUNCEMENT_DAY" ).intValue;
				data = GuildCupSchedulesDataManager.GetBefore_0_Data( GameStateManager.mUserData.mValue.division_id , delayDayCount);

				if (data != null) {
					isDaySpace = true;
				}
			}
			else {
				// カップ残り時間
				if(e_UnionCupTimeText != null) {
					TimeSpan remainingTime = new TimeSpan(0);
					// The countdown only starts while now lies between the day 1 start and day 7
					// end in the schedule's time zone; outside that span the timer is not touched.
					if (GameStateManager.IsWithinTheTime(data.time_zone_type, data.day_1_start_at, data.day_7_end_at, out remainingTime)) {
						e_UnionCupRemainingTime.enabled = true;
						e_UnionCupRemainingTime.SetType(RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.HOUR_1);

						string dayText = string.Empty;

						UnionMessenger union_messenger = UnionMessenger.Instance;
						// Between phases the timer counts to the next phase start and the label
						// names the next day, so a GetGuildCupDay of 3 shows day 4; otherwise it
						// counts to today's limit.
						m_isCupInterval = union_messenger.GetGuildCupInterval(m_unionCupScheduleId);
						if (m_isCupInterval) {
							remainingTime = union_messenger.GetNextPhaseBeginTimer(m_unionCupScheduleId);
							int date = union_messenger.GetGuildCupDay(m_unionCupScheduleId) + 1;
							dayText = string.Format(TextDataManager.Change("MSG_COMMON_TIMEDISPLAY_NEXT"), date);
						}
						else {
							remainingTime = union_messenger.GetLimitTime(m_unionCupScheduleId, false);
							dayText = TextDataManager.Change("MSG_COMMON_TIMEDISPLAY_TODAY");
						}

						if(e_UnionCupSpanText != null) {
							e_UnionCupSpanText.text = dayText;
							e_UnionCupSpanText.gameObject.SetActive(true);
						}

						e_UnionCupRemainingTime.SetTimer(remainingTime, true);
					}
				}

				// 暫定枠(「探し中」をするか、次回開催を待つするか)
				if (UnionMessenger.Instance.mCurrentGuildCupResult.guild_ranking != null) {
					// A ranking means results exist, so rank and score are shown; without one
					// isEmpty stays true and the no-data message appears instead.
					isEmpty = false;

					// 順位
					int rank = (int)UnionMessenger.Instance.mCurrentGuildCupResult.guild_ranking;

					// 順位アイコン
					if(e_UnionCupRankingIcon != null) {
						GameCommonManager.SetRankingIconImage(e_UnionCupRankingIcon.gameObject, rank);
					}

					// 順位テキスト
					if(e_UnionCupRankingText != null) {
						text = string.Empty;

						// 4位以下の場合は、順位テキストを表示する
						if(rank > 3) { 
							// Ranks 1 to 3 rely on the icon alone and get empty text; rank 5, for
							// example, gets the rank text formatted with 5 plus the suffix from
							// GetRankEndString(5).
							text = string.Format( TextDataManager.Change("MSG_GUILDCUP_T_RANK04"), rank ) + GameCommonManager.GetRankEndString(rank);
						}

						e_UnionCupRankingText.text = text;
					}
				}
				else {
					isEmpty = true;
				}

				// ユニオンポイント
				if(e_UnionCupScoreNumText != null) {					
					// Score text is only written when a point total exists; otherwise the label
					// keeps its earlier text.
					if(UnionMessenger.Instance.mCurrentGuildCupResult.total_guild_get_point != null) {
						int totalPoint = (int)UnionMessenger.Instance.mCurrentGuildCupResult.total_guild_get_point;
						text = string.Format( TextDataManager.Change( "MSG_GUILD_B_GUILDCUPPOINT" ), totalPoint );
						e_UnionCupScoreNumText.text = text;
					}
				}
			}

			// 開催日時
			if (data != null) {
				if(e_UnionCupPeriodText != null) {					
					string strStart = string.Empty;
					string strStartCenter = string.Empty;
					DateTime startDt;
					if(DateTime.TryParse(data.day_1_start_at, out startDt)) {
						// Schedule times are converted to the device's local zone before
						// formatting as date plus AM/PM time.
						DateTime dt = LocalTimeZone.ConvertToLocalTime(startDt);
						strStart = dt.ToString(GameCommonManager.GetYMD(GameCommonManager.YMDType.NORMAL));
						strStartCenter = dt.ToString(GameCommonManager.GetAmPm());
					}

					string strEnd = string.Empty;
					string strEndCenter = string.Empty;
					DateTime endDt;
					if (DateTime.TryParse (data.day_7_end_at, out endDt)) {
						DateTime dt = LocalTimeZone.ConvertToLocalTime(endDt);
						strEnd = dt.ToString(GameCommonManager.GetYMD(GameCommonManager.YMDType.NORMAL));
						strEndCenter = dt.ToString(GameCommonManager.GetAmPm());
					}

					text = string.Format( TextDataManager.Change( "MSG_CUPMENU_T_07_SCHEDULE" ), strStart, strStartCenter, strEnd, strEndCenter );

					e_UnionCupPeriodText.text = text;
				}
			}

			// Only the text depends on isEmpty here; each layout branch below decides whether the
			// label is visible.
			if(e_UnionCupNotFind2Text != null) {				
				if (isEmpty) {
					text = string.Format(TextDataManager.Change("MSG_GUILD_T_NO_GAMEPLAY_DATA"));
					e_UnionCupNotFind2Text.text = text;
				}
				else {
					text = string.Format(TextDataManager.Change("MSG_GUILD_B_NEXTWAIT"));
					e_UnionCupNotFind2Text.text = text;
				}
			}

			// データ存在とか
			if(isCup) {
				// ユニオンカップボタンのロック
				if(e_UnionCupLockImage != null) {
					e_UnionCupLockImage.mLocked = false;
				}

				// 試合情報
				if(e_UnionCupAura != null) {
					e_UnionCupAura.SetActive(true);
				}

				if(e_UnionCupNotFindText != null) {
					e_UnionCupNotFindText.gameObject.SetActive(false);
				}

				if(e_UnionCupNotFind2Text != null) {
					// Shown only while the running cup has no ranking; the rank icon and score
					// title take the opposite visibility.
					e_UnionCupNotFind2Text.gameObject.SetActive(isEmpty);
				}

				if(e_UnionCupTimeBase != null) {
					e_UnionCupTimeBase.SetActive(true);
				}

				if(e_UnionCupInfoBase != null) {
					e_UnionCupInfoBase.SetActive(true);
				}


				if(e_UnionCupRankingIcon != null) {
					e_UnionCupRankingIcon.gameObject.SetActive(!isEmpty);
				}

				if(e_UnionCupScoreTitleText != null) {
					e_UnionCupScoreTitleText.gameObject.SetActive(!isEmpty);
				}
			}
			else if(isDaySpace) {
				// ユニオンカップボタンのロック
				if(e_UnionCupLockImage != null) {
					// Upcoming cup: the button stays locked and the info base stays visible with
					// the next-wait message, but time, rank and score title are hidden.
					e_UnionCupLockImage.mLocked = true;
				}

				// 試合情報
				if(e_UnionCupAura != null) {
					e_UnionCupAura.SetActive(false);
				}

				if(e_UnionCupNotFindText != null) {
					e_UnionCupNotFindText.gameObject.SetActive(false);
				}

				if(e_UnionCupNotFind2Text != null) {
					e_UnionCupNotFind2Text.gameObject.SetActive(true);
				}

				if(e_UnionCupTimeBase != null) {
					e_UnionCupTimeBase.SetActive(false);
				}

				if(e_UnionCupRankingIcon != null) {
					e_UnionCupRankingIcon.gameObject.SetActive(false);
				}

				if(e_UnionCupInfoBase != null) {
					e_UnionCupInfoBase.SetActive(true);
				}

				if(e_UnionCupScoreTitleText != null) {
					e_UnionCupScoreTitleText.gameObject.SetActive(false);
				}


			}
			else {
				// ユニオンカップボタンのロック
				if(e_UnionCupLockImage != null) {
					// Neither running nor upcoming: only the first not-found label is shown and
					// the whole info base is hidden.
					e_UnionCupLockImage.mLocked = true;
				}

				// 試合情報
				if(e_UnionCupAura != null) {
					e_UnionCupAura.SetActive(false);
				}

				if(e_UnionCupNotFindText != null) {
					e_UnionCupNotFindText.gameObject.SetActive(true);
				}

				if(e_UnionCupNotFind2Text != null) {
					e_UnionCupNotFind2Text.gameObject.SetActive(false);
				}

				if(e_UnionCupTimeBase != null) {
					e_UnionCupTimeBase.SetActive(false);
				}

				if(e_UnionCupRankingIcon != null) {
					e_UnionCupRankingIcon.gameObject.SetActive(false);
				}

				if(e_UnionCupInfoBase != null) {
					e_UnionCupInfoBase.SetActive(false);
				}
			}

		}



		/// <summary>
		/// キャンペーンリストを構築する
		/// </summary>
		private void buidCampaignList() {
			// Rebuilt from scratch on every init, so a reload does not stack entries: clear, add
			// the scene's campaign key types, append the guide text, then start from index 0.
			if (e_CampaignTelopScroll != null) {
                e_CampaignTelopScroll.AllClear();
                e_CampaignTelopScroll.AddType(
                    UnionScene.m_CampaignKeyList);
				string str = "MSG_GUILD_T_GUIDE02";
		        str = TextDataManager.Change(str);
		        e_CampaignTelopScroll.AddString(str);
				e_CampaignTelopScroll.startTelop(0);
			}
		}

		/// <summary>
		/// チームの試合情報ボタン押下
		/// </summary>
		public void ClickButtonUnionInfo()
		{
			// Taking the lock stops a double tap from navigating twice; this handler never
			// releases it.
			if (m_buttonInputFlag == true) {
				return;
			}
			m_buttonInputFlag = true;

			if (m_unionScene != null) {
				m_unionScene.GoToUnionInfo();
			}

			Sound.PlayDecideSE();
		}

		/// <summary>
		/// トロフィールームボタン押下
		/// </summary>
		public void ClickButtonTorphy()
		{
			if (m_buttonInputFlag == true) {
				return;
			}
			m_buttonInputFlag = true;

			if (m_unionScene != null) {
				m_unionScene.GoToUnionTrophyRoom(UnionMessenger.Instance.mGuild.guild_id);
			}

			Sound.PlayDecideSE();
		}

		/// <summary>
		/// ユニオンカップボタン押下
		/// </summary>
		public void ClickButtonUnionCup()
		{
			// Checks the lock but does not take it, and calls the cup manager directly, so it
			// works without a scene.
			if (m_buttonInputFlag == true) {
				return;
			}

			//カップ案内画面へ
			UnionCupDataManager.mUnionCupTopMenuFromScene = SceneChanger.SceneName.UNION;
			UnionCupDataManager.GetInstance().GoToUnionCupSceneFromMenu();

			Sound.PlayDecideSE();
		}

		/// <summary>
		/// 試合詳細ボタン押下
		/// </summary>
		public void ClickButtonCupDetail()
		{
			if (m_buttonInputFlag == true) {
				return;
			}

			// Locked shows an OK-only dialog whose callback does nothing, unlocked opens cup info;
			// the decide sound plays in both cases.
			if(e_UnionCupInfoLockImage.mLocked == true) {
				DialogManager.mInstance.CallAppliDialogBase( 
					string.Format( TextDataManager.Change( "MSG_GUILD_D_NEXTWAIT" ) ),
					BaseDialog.ButtonType.Ok,
					(Dialog dialog, int result) => {
						// ボタン押下処理
					},
					true,
					null,
					false
				);
			}
			else {
				if (m_unionScene != null) {
					m_unionScene.GoToUnionCupInfo();
				}
			}

			Sound.PlayDecideSE();
		}

		/// <summary>
		/// メンバーレンタルボタン押下
		/// </summary>
		public void ClickButtonRental()
		{
			if (m_buttonInputFlag == true) {
				return;
			}

			if (m_unionScene != null) {
				// This handler calls ClickUnionPlayer, while ClickButtonPlayer calls
				// ClickUnionRental; it does not take the press lock.
				m_unionScene.ClickUnionPlayer();
			}


			Sound.PlayDecideSE();
		}

		public void ClickButtonPlayer() {
			// Requires a scene, because the wait state polls m_unionScene every frame; no sound is
			// played here.
			if (m_buttonInputFlag == true || m_unionScene == null) {
				return;
			}
			m_buttonInputFlag = true;

			// The state is set before the window opens so Update starts polling GetNowState for
			// FREE_END, which releases the lock.
			m_state = State.WAIT_CLOSE_UNION_RENTAL_WINDOW;
			if (m_unionScene != null) {
				m_unionScene.ClickUnionRental();
			}
		}

		/// <summary>
		/// メンバー一覧ボタン押下
		/// </summary>
		public void ClickButtonMember()
		{
			if (m_buttonInputFlag == true) {
				return;
			}

			// The player's own guild is given to SetScoutGuildData before the member screen opens
			// with a null argument.
			UnionMessenger.Instance.SetScoutGuildData(UnionMessenger.Instance.mGuild);

			if (m_unionScene != null) {
				m_unionScene.GoToUnionMember(null);
			}

			Sound.PlayDecideSE();
		}

		/// <summary>
		/// ユニオン検索ボタン押下
		/// </summary>
		public void ClickButtonSearch()
		{
			if (m_buttonInputFlag == true) {
				return;
			}
			m_buttonInputFlag = true;

			if (m_unionScene != null) {
				m_unionScene.GoToUnionSearch();
			}

			Sound.PlayDecideSE();
		}

		/// <summary>
		/// 試合履歴ボタン押下
		/// </summary>
		public void ClickButtonHistory()
		{
			if (m_buttonInputFlag == true) {
				return;
			}

			// Same pattern as the cup detail button, using the history lock set in init and the
			// MSG_GUILD_T_NO_JOIN_GAME dialog.
			if(e_UnionCupHistoryLockImage.mLocked == true) {
				DialogManager.mInstance.CallAppliDialogBase( 
					string.Format( TextDataManager.Change( "MSG_GUILD_T_NO_JOIN_GAME" ) ),
					BaseDialog.ButtonType.Ok,
					(Dialog dialog, int result) => {
						// ボタン押下処理
					},
					true,
					null,
					false
				);
			}
			else {

				if (m_unionScene != null) {
					m_unionScene.GoToUnionCupHistory();
				}
			}

			Sound.PlayDecideSE();
		}

		/// <summary>
		/// 活動履歴リストの「←」ボタンを押下
		/// </summary>
		public void ClickButtonLogArrowLeft()
		{
			if (m_buttonInputFlag == true) {
				return;
			}
			m_buttonInputFlag = true;

			// Wraps around: with 3 pages, page index 0 moves to 2.
			m_currentLogPage--;
			if (m_currentLogPage < 0) {
				m_currentLogPage = m_maxLogPage - 1;
			}

			int pageMax = GameConstantDataManager.Get( "GET_GUILD_NOTICE_NUMBER" ).intValue;
			// The offset counts notices, not pages: page index 2 with 10 per page requests from
			// offset 20.
			int offset = pageMax * m_currentLogPage;

			// Update picks up the reply, redraws the list and releases the lock once IsConnect is
			// false.
			m_logApiFlag = true;
			UnionMessenger.Instance.GetGuildNotices(null, null, offset);

			Sound.PlayDecideSE();
		}

		/// <summary>
		/// 活動履歴リストの「→」ボタンを押下
		/// </summary>
		public void ClickButtonLogArrowRight()
		{
			if (m_buttonInputFlag == true) {
				return;
			}
			m_buttonInputFlag = true;

			m_currentLogPage++;
			if (m_currentLogPage > m_maxLogPage - 1) {
				m_currentLogPage = 0;
			}

			int pageMax = GameConstantDataManager.Get( "GET_GUILD_NOTICE_NUMBER" ).intValue;
			// Wraps the other way: with 3 pages, page index 2 moves to 0, giving offset 0.
			int offset = pageMax * m_currentLogPage;

			m_logApiFlag = true;
			UnionMessenger.Instance.GetGuildNotices(null, null, offset);

			Sound.PlayDecideSE();
		}

		/// <summary> 
		/// 更新処理
		/// </summary>
		void Update()
		{
			// default sits before RELOAD and the tutorial cases, but C# matches cases regardless
			// of order, so default handles NONE and NUM.
			switch( m_state ) {
			case State.WAIT_CLOSE_UNION_RENTAL_WINDOW:
				proc_waitCloseUnionRentalWindow();
				break;
			default:
				// A pending notice request takes priority; the countdown check waits until that
				// page has been drawn.
				if (m_logApiFlag == true) {
					// 通信中か？
					if(! UnionMessenger.Instance.IsConnect() ) {
						setLogAll(UnionMessenger.Instance.mGuildNoticeMy, UnionMessenger.Instance.mNoticeTotalCountMy);
						m_logApiFlag = false;
						m_buttonInputFlag	= false;
					}
				}
				else if (! DialogManager.mInstance.IsExistDialogAll && ! ChatWindow.IsChatOpen() && e_UnionCupRemainingTime.mIsEnd) {
					// Reached when no dialog is open, the chat is closed and the countdown has
					// ended; the dialog's OK moves PUSH_WAIT on to GET_GUILD_DATA.
					m_state = State.RELOAD;
					m_reloadState = ReloadState.PUSH_WAIT;

					int day = UnionMessenger.Instance.GetGuildCupDay(m_unionCupScheduleId);
					string key;
					if (m_isCupInterval) {
						key = "MSG_GUILD_D_TIMER_ZERO_NEXT_START";
					} else {
						key = "MSG_GUILD_D_TIMER_ZERO_TODAY_END";
					}
					
					// A day value of 0 outside an interval is shown as 7; inside an interval the
					// value is used as returned.
					if (day == 0 && !m_isCupInterval) day = 7;	// 7日目のフォロー
					string massage = string.Format( TextDataManager.Change(key), day );
					DialogManager.mInstance.CallAppliDialogBase( massage,
						BaseDialog.ButtonType.Ok,
						(Dialog dialog, int result) => {
							m_reloadState = ReloadState.GET_GUILD_DATA;
						},
						true,
						null,
						false
					);
				}
				break;
			case State.RELOAD:
				proc_reload();
				break;
			case State.TUTORIAL_CHECK:
				break;
			case State.TUTORIAL_WAIT:
				break;
			}
		}

		/// <summary>
		/// Advances at most one step per frame; NONE and PUSH_WAIT idle, and PUSH_WAIT is left only
		/// through the dialog callback.
		/// </summary>
		private void proc_reload() {
			switch( m_reloadState ) {
			case ReloadState.NONE:
			case ReloadState.PUSH_WAIT:
				break;
			case ReloadState.GET_GUILD_DATA:
				// The request is sent with a null callback; completion is detected by polling in
				// the next step.
				UnionMessenger.Instance.GetGuild(null);

				m_reloadState = ReloadState.GET_GUILD_DATA_WAIT;
				break;
			case ReloadState.GET_GUILD_DATA_WAIT:
				// Waits for the request to finish; only a None status starts the 0.25 second
				// fade-out, and any other status keeps the reload in this step.
				if(! UnionMessenger.Instance.IsConnect() ) {
					if(UnionMessenger.Instance.mStatusCode == StatusCode.None) {
						// フェード開始
						Fader.Instance.FadeStart(Fader.Type.FADE_OUT, 0.25f, false);

						m_reloadState = ReloadState.START_FADE_WAIT;
					}
				}
				break;
			case ReloadState.START_FADE_WAIT:

				// フェード終了待ち
				if(! Fader.Instance.IsFade()) {
					m_reloadState = ReloadState.RELOAD;
				}

				break;
			case ReloadState.RELOAD:
				// init rebuilds the screen while faded out and also sets m_reloadState to NONE and
				// m_state by the tutorial check, so this step runs once and the reload ends here;
				// the fade-in then starts over the rebuilt screen.
				init();

				// フェード開始
				Fader.Instance.FadeStart(Fader.Type.FADE_IN, 0.25f, false);
				break;
			case ReloadState.END_FADE_WAIT:
				// フェード終了待ち
				if(! Fader.Instance.IsFade()) {
					m_reloadState = ReloadState.END;
				}

				break;
			case ReloadState.END:
				m_state = State.NONE;
                m_reloadState = ReloadState.NONE;
                break;
			}
		}

		private void proc_waitCloseUnionRentalWindow() {
			// ClickButtonPlayer enters this state only when Init has supplied the scene.
			if (m_unionScene.GetNowState() == UnionScene.State.FREE_END) {
				// Until FREE_END is reported, Update runs nothing else, so log polling and the
				// countdown check pause.
				m_buttonInputFlag = false;
				m_state = State.NONE;
			}
		}

		/// <summary>
		/// チュートリアル遷移確認
		/// </summary>
		private void stateTutorialCheck()
		{
			// マスクの生成
			e_TutorialChatFocus.SetActive(false);
			// The focus object is hidden first so it stays hidden when the guide is already done;
			// the guide shows until guild_join_guide_end is saved, which the dialog callback does.
			if( ! SaveDataManager.Data.m_TutorialEventData.GetFirstFlag("guild_join_guide_end") ) {
				// シークレタリィ会話
				TutorialManager.mInstance.SetMask( e_TutorialChatFocus );
				GameObject maskobj;
				maskobj = TutorialManager.mInstance.SetMaskObject( e_TutorialChatFocus );
				maskobj.SetActive( true );
				DialogManager.mInstance.CallSecretaryDialogClear(
					TextDataManager.Change( "MSG_TOP_S_ADVICE" ),
					GameStateManager.GetAssistantMessage( "MSG_TUTORIAL_S_SECRETARY86500" ),
					(Dialog dialog, int result) => {
						SaveDataManager.Data.m_TutorialEventData.SetFirstFlag("guild_join_guide_end");
						// フリーズ解除
						this.m_state = State.NONE;
						// ボタンフォーカス消去
						TutorialManager.GetInstance().EndButton();
						// マスクの消去
						TutorialManager.GetInstance().EndMask();
					}
					, false
				);
				// TUTORIAL_WAIT blocks Update's default branch until the callback sets NONE.
				m_state = State.TUTORIAL_WAIT;
			} else {
				this.m_state = State.NONE;
			}
		}

		/// <summary>
		/// 全ての活動履歴を反映させる
		/// </summary>
		/// <param name="list">List.</param>
		private void setLogAll(List<GuildNotice> list, int total_log_num)
		{
			// 既存のを削除
			foreach(Transform obj in e_ObjLogListParent.transform)
			{
				// Object.Destroy removes the old rows at the end of the frame, so they still count
				// as children during this call.
				UnityEngine.Object.Destroy (obj.gameObject);
			}

			if(list != null && list.Count > 0) {
				// リストを表示
				e_ObjLogListParent.SetActive(true);
				e_ObjNoLogText.SetActive(false);
				e_ObjPageParent.SetActive(true);

				// 生成とデータの投入
				foreach(GuildNotice data in list) {
					// 生成
					GameObject newObj = (GameObject)Instantiate(e_ObjActiveLogPanel);
					newObj.transform.SetParent (e_ObjLogListParent.transform, false);
					newObj.SetActive(true);

					ActiveLogPanel aLogPanel = newObj.GetComponent<ActiveLogPanel>();
					aLogPanel.SetAllText(data);
				}

				// スクロールエリア調整
				setLogScrollArea(list.Count);

				// ページ
				int pageMax = GameConstantDataManager.Get( "GET_GUILD_NOTICE_NUMBER" ).intValue;
				int page = m_currentLogPage + 1;
				e_TextPageNum.text = page.ToString();
				// Rounds up: 23 notices with 10 per page gives (23 + 9) / 10 = 3.
				m_maxLogPage = (total_log_num + (pageMax -1)) / pageMax;
				e_TextPageAllNum.text = m_maxLogPage.ToString();
				if(e_ObjArrowLeft != null) {
					// The left arrow shows from page 2 on and the right arrow before the last
					// page, so page 1 of 3 shows only the right one.
					e_ObjArrowLeft.SetActive(page > 1);
				}
				if(e_ObjArrowRight != null) {
					e_ObjArrowRight.SetActive(page < m_maxLogPage);
				}

			} else {
				// スクロールエリア
				setLogScrollArea(0);

				// リストを非表示
				e_ObjLogListParent.SetActive(false);
				e_ObjNoLogText.SetActive(true);
				e_ObjPageParent.SetActive(true);

				// ページ
				int page = 1;
				// An empty list forces one page, so the label reads 1 / 1 and both arrows are
				// hidden.
				m_maxLogPage = 1;
				e_TextPageNum.text = page.ToString();
				e_TextPageAllNum.text = m_maxLogPage.ToString();
				if(e_ObjArrowLeft != null) {
					e_ObjArrowLeft.SetActive(false);
				}
				if(e_ObjArrowRight != null) {
					e_ObjArrowRight.SetActive(false);
				}
				// The empty-log text uses the same MSG_GUILD_T_NO_JOIN_GAME key as the history
				// dialog.
				e_ObjNoLogText.GetComponent<Text>().text = TextDataManager.Change( "MSG_GUILD_T_NO_JOIN_GAME" ); 
			}
		}


		private void setLogScrollArea(int length) {
			if(e_LogLayoutScrollArea != null && e_LogScrollRect != null) {
				RectTransform TransScrollArea = e_LogLayoutScrollArea.GetComponent<RectTransform>();
				RectTransform TransScrollMask = e_LogScrollRect.GetComponent<RectTransform>();

				if(TransScrollArea != null && TransScrollMask != null) {
					// h is the content height beyond the mask: 5 rows of cell 100 with spacing 10
					// and padding 20 + 20 give 550 + 40 - 400 = 190 for a 400 mask. A negative
					// result means the rows fit, so scrolling and the scroll bar are turned off
					// and h becomes the mask height.
					float h = (e_LogLayoutScrollArea.cellSize.y + e_LogLayoutScrollArea.spacing.y) * length + ( e_LogLayoutScrollArea.padding.top + e_LogLayoutScrollArea.padding.bottom ) - TransScrollMask.sizeDelta.y;
					bool scroll_able = true;

					if(h < 0) {
						scroll_able = false;
						h = TransScrollMask.sizeDelta.y;
					}

					TransScrollArea.sizeDelta = new Vector2( TransScrollArea.sizeDelta.x, h );
					// Each redraw jumps back to the top of the list.
					e_LogScrollRect.verticalNormalizedPosition = 1f;
					e_LogScrollRect.vertical = scroll_able;
					e_ObjLogScrollBar.gameObject.SetActive( scroll_able );
				}
			}
		}

		/// <summary>
		/// リロード中？
		/// </summary>
		/// <returns></returns>
		public bool IsReloading() {
			// True from PUSH_WAIT until init resets it, covering the dialog, the fetch and the
			// fade-out.
			return m_reloadState != ReloadState.NONE;
		}
	}
}
