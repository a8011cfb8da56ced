/*
 * Drives the guild member screen in a Unity scene: it lists guild members, invited users, scout
 * candidates and incoming join requests, and runs leadership, dismissal, invitation and search
 * actions on them. Init picks the mode, Start fills the static texts and queues the first tab, and
 * Update then runs a two-level state machine. Each State handler steps through SubState values
 * across frames, opening dialogs, polling UnionMessenger until its request finishes, and then
 * rebuilding the panel list. Dialog callbacks and panel button callbacks write m_subState or
 * m_state directly, and Update resets m_subState to INIT whenever m_state changes during a frame.
 * The updateMemberList overloads, deleteMemberListPanel and updateListName keep the grid, scroll
 * area and header texts consistent with the shown list.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections.Generic;

using Network;

namespace UnionClient
{
	/// <summary>
	/// Unity component for the member list screen. Init must be called before Start so that m_mode
	/// and m_dispType are set; otherwise both keep their default value, MEMBER.
	/// </summary>
	public class UnionMember : MonoBehaviour
	{
		// 表示用
		public enum DispType
		{
			/// <summary>
			/// Kinds of list display. The order of these members is also the index order of
			/// m_CampaignTelopList, and both hold nine entries before NUM, so adding or moving a
			/// member needs a matching change in that table.
			/// </summary>
			MEMBER,   // メンバー
			OTHER_MEMBER,  // 他人のメンバー

			SUB_LEADER_CHANGE, // 副リーダー入れ替え
			LEADER_CHANGE,     // リーダー入れ替え
			DISCHAGE,          // メンバー除名

			OFFER,     // 招待
			TO_OFFER,  // 団員候補
			TO_JOIN,   // 加入申請

			DISMISS_LEADER, // 団長を帰る

			NUM,
		}

		/// <summary>
		/// Display type whose telop is currently built. NUM means none is built yet, which makes
		/// the next buidCampaignList call always rebuild.
		/// </summary>
		private DispType m_telopType = DispType.NUM;

		// メインウィンドウでのタブ
		public enum ToggleType
		{
			/// <summary>
			/// The values double as indexes into e_ToggleBtn, e_LabelToggle and
			/// m_MemberToggleTextList, so the four tabs must stay in this order in all of them.
			/// </summary>
			MEMBER,   // メンバー
			OFFER,    // 招待
			TO_OFFER, // 団員候補
			TO_JOIN,  // 加入申請

			NUM,
		}

		// パーツ類(references)
		public Toggle[] e_ToggleBtn = new Toggle[4];
		/// <summary>
		/// Parallel to e_ToggleBtn: the label at index i shows the on/off look of toggle i and is
		/// refreshed by SetToggleControl.
		/// </summary>
		public LabelToggle[] e_LabelToggle = new LabelToggle[4];   // e_ToggleBtn.ioOn ラベル

		public CampaignTelopScroll e_CampaignTelopScroll;
		public Text e_CampaignTitle;
		public Button e_SearchButton;
		public Button e_ResourceButton;
		public Text e_ResourceButtonText;
		public Text e_SearchText;                      // 検索条件
		public Text e_SearchHitNumTitle;               // ヒット数表示タイトル
		public Text e_SearchHitNumText;                // ヒット数表示
		public Text e_MemberNumTitle;                  // 人数表示タイトル
		public Text e_MemberNumText;                   //人数表示

		public GameObject e_ToJoinTabBadge;
		public Text e_ToJoinTabBadgeText;

		public Text e_SearchNotFoundText;              // 検索結果無し

		public Scrollbar e_ScrollBar;
		public ScrollRect e_ScrollRect;
		public GridLayoutGroup e_GridLayout;           // ユニットリストの親(リストのパネル)
		/// <summary>
		/// One copy of this prefab is instantiated under e_GridLayout for each row of a list, and
		/// it must carry a UnionMemberPanel and a RectTransform.
		/// </summary>
		public GameObject e_UnionMemberPanelPrefab;    // ユニットリストのParts

		// 場面別(references)
		private List<UnionMemberPanel> m_objectList;
		/// <summary>
		/// Member count shown by updateMemberNumMesage. It is set from the list size only for
		/// member-type lists, is set to 0 when there is no list data, and is bumped by addMember
		/// after an approval.
		/// </summary>
		private int m_listNum;                     // リストに表示されてる数

		// 場面別(state)
		public enum Mode
		{
			/// <summary>
			/// MEMBER is the player's own guild with tabs and management actions; OTHER_MEMBER is a
			/// read-only view of another guild.
			/// </summary>
			MEMBER,
			OTHER_MEMBER,
		}

		// メイン状態遷移
		private enum State
		{
			/// <summary>
			/// Top-level screen state. MAIN waits for input, the *_INIT states load a tab's list,
			/// and the other states each run one action through the SubState steps. NUM is set
			/// after EXIT and has no case in Update, so the machine stays idle from then on.
			/// </summary>
			INIT = 0,

			MAIN,					// メイン
			MEMBERLIST_INIT,
			OFFERLIST_INIT,
			TO_OFFERLIST_INIT,
			TO_JOINLIST_INIT,

			APPROVAL,            // 承認（お誘いの加入申請）
			DENIAL,              // 棄却（お誘いの加入申請）
			OFFER,               // 団員候補にお誘い
			OFFER_CANCEL,        // 団員候補からお誘いキャンセル
			SEARCH_USER,         // ユーザー検索
			RESOURCE_SELECT,     // リソース選択
			DISCHAGE,            // 除名
			APPOINT_LEADER,      // 団長任命
			DISMISS_LEADER,      // 団長解任
			APPOINT_SUB_LEADER,  // 副団長任命
			DISMISS_SUB_LEADER,  // 副団長解任
			NOT_BELONG,          // 団未所属
			EXIT,                // 団メニュー画面を抜ける

            NUM,
		}

		// サブ状態遷移
		private enum SubState
		{
			/// <summary>
			/// Step within the current State. Update sets it back to INIT on every State change.
			/// WAIT and CHAT_WAIT only wait for a callback or a result, and ERROR waits for the
			/// error dialog to close.
			/// </summary>
			INIT,
			WAIT,
			MAIN,
			RESULT,

			END,
			EXIT,
            ERROR,		// エラー表示中
            CHAT_WAIT,
        }

		/// <summary>
		/// Text keys for the four tab labels, indexed by ToggleType.
		/// </summary>
		private string[] m_MemberToggleTextList = new string[]
		{
			"MSG_GUILD_B_MEMBERLIST_MEMBER",    // メンバー			団員
			"MSG_GUILD_B_MEMBERLIST_WAIT",      // 加入申請中		加入申請中
			"MSG_GUILD_B_MEMBERLIST_OFFER",     // 団員候補			団員候補
			"MSG_GUILD_B_MEMBERLIST_REQUEST",   // お誘い			お誘いしたユーザー一覧
		};
		/// <summary>
		/// Telop text keys indexed by DispType. Several entries share a key, which buidCampaignList
		/// uses to skip a rebuild.
		/// </summary>
		private static readonly string[] m_CampaignTelopList = new string[]
		{
			"MSG_GUILD_T_GUILDMENBERLIST",			// メンバー
			"MSG_GUILD_T_GUILDMENBERLIST",			// 団員一覧  他の人の団一覧
			"MSG_GUILD_T_SUBLEADERAPPOINTMENT2",	// 副団長変更
			"MSG_GUILD_T_APPOINTMENT2",				// 団長変更
			"MSG_GUILD_T_KICK3",					// メンバー除名
			"MSG_GUILD_T_GUILDOFFERNOW",			// 招待
			"MSG_GUILD_T_GUILDOFFERGUID",			// 団員候補
			"MSG_GUILD_T_GUILDENTERGUID_LEADERS",	// 所属団体へのお誘い
			"MSG_GUILD_T_GUILDMENBERLIST",			// 団長解任のためMEMBEと同じ
		};

		private Mode m_mode;
		private DispType m_dispType;
		/// <summary>
		/// The member-list variant in use: plain list or one of the leader change, sub leader
		/// change or dismissal views picked from the resource dialog. It is passed to
		/// updateMemberList whenever the member tab reloads.
		/// </summary>
		private DispType m_resourceSelectType;

		private State m_state;
		private SubState m_subState;

		/// <summary>
		/// Row picked by the last panel action button; every action handler reads the target's user
		/// id and club name from it.
		/// </summary>
		private GuildScoutUser m_GuildScoutUserData;

		/// <summary>
		/// Set while UpdateToggleStatus changes toggles, so that ClickToggleButton ignores presses
		/// during that time.
		/// </summary>
		private bool m_is_toggle;
		/// <summary>
		/// Tab press waiting for Update to act on it; NUM means none. Update's MAIN case consumes
		/// it, and it is cleared on return to MAIN.
		/// </summary>
		private ToggleType m_pressToggleType = ToggleType.NUM;
		/// <summary>
		/// Request flags set by the Search and Resource buttons and consumed by Update's MAIN case;
		/// both are cleared on every return to MAIN.
		/// </summary>
		private bool m_is_search_start;
		private bool m_is_resource_start;
		/// <summary>
		/// Search type, picked id and typed text from the last confirmed search dialog, read by
		/// proc_search's MAIN step.
		/// </summary>
		private int m_lastSearchType;
		private int m_lastSearchValueSelect;
		private string m_lastSearchValueInput = string.Empty;
		/// <summary>
		/// Index in m_objectList of the row whose action button was last pressed, used by
		/// proc_offer to remove that row after a successful invitation.
		/// </summary>
		private int m_objectListNo = -1;
		/// <summary>
		/// Search condition text shown by updateSearchMesageName.
		/// </summary>
		private string m_searchKeyword = string.Empty;
		/// <summary>
		/// Message typed in the invitation dialog, sent with ProposeGuildScouts once the user
		/// confirms.
		/// </summary>
		private string m_InvitationMessage;

		private UnionScene m_unionScene;

		/// <summary>
		/// Stores the owning scene and mode and picks the matching display type. It runs before
		/// Start, which reads m_mode.
		/// </summary>
		public void Init(UnionScene scene, Mode mode)
		{
			m_unionScene = scene;

			m_mode = mode;
			m_dispType = DispType.MEMBER;
			if (mode == Mode.OTHER_MEMBER)
			{
				m_dispType = DispType.OTHER_MEMBER;
			}
		}

		void Awake()
		{
		}

		/// <summary>
		/// Rebuilds the scrolling telop for a display type. It skips the rebuild when the current
		/// and new entries use the same text key. For example, a change from MEMBER to
		/// DISMISS_LEADER keeps the telop that is already running, because both map to the same
		/// member-list key.
		/// </summary>
		private void buidCampaignList(DispType type = DispType.MEMBER )
		{
			if (e_CampaignTelopScroll != null)
			{
				// Both bounds checks keep the table lookups inside the array. After Start resets
				// m_telopType to NUM, this test fails and the first call always builds.
				if (m_telopType < DispType.NUM && 
				    type < DispType.NUM && 
				    m_CampaignTelopList[(int)m_telopType] == m_CampaignTelopList[(int)type])
				{
					// 表示用の名称が被っていたら更新しない
					return;
				}
				// The type is recorded before the rebuild, so a later call with a type that shares
				// the same key returns early.
				m_telopType = type;

				e_CampaignTelopScroll.AllClear();
				e_CampaignTelopScroll.AddType(UnionScene.m_CampaignKeyList);
				string msg_id_str = m_CampaignTelopList[(int)type];
				msg_id_str = TextDataManager.Change(msg_id_str);
				e_CampaignTelopScroll.AddString(msg_id_str);
				e_CampaignTelopScroll.startTelop(0);
			}
		}

		/// <summary>
		/// Sets the fixed title and label texts, builds the first telop, hides the search button,
		/// prepares the mode's tabs and list, and finally selects the member tab.
		/// </summary>
		void Start()
		{
			string str = string.Empty;
			m_is_toggle = false;

			if (e_CampaignTitle != null)
			{
				str = TextDataManager.Change("MSG_GUILD_T_MEMBERINFO_TITLE");    //団員情報一覧
				e_CampaignTitle.text = str;
			}

			if (e_ResourceButtonText != null)
			{
				str = TextDataManager.Change("MSG_GUILD_B_MENU");    //メニュー
				e_ResourceButtonText.text = str;
			}

			if (e_SearchNotFoundText != null)
			{
				str = TextDataManager.Change("MSG_COMMON_T_NOSEARCH");
				e_SearchNotFoundText.text = str;
			}

			// ヒット件数
			if (e_SearchHitNumTitle != null)
			{
				str = TextDataManager.Change("MSG_GUILD_T_OFFERLISTNUM2");
				e_SearchHitNumTitle.text = str;
			}

			// 団員数
			if (e_MemberNumTitle != null)
			{
				str = TextDataManager.Change("MSG_COMMON_T_UNIONMEMBERNUM");
				e_MemberNumTitle.text = str;
			}

			// Forces buidCampaignList to rebuild even if an earlier telop used the same key.
			m_telopType = DispType.NUM;
			buidCampaignList(m_dispType);
			e_SearchButton.gameObject.SetActive(false);
			m_is_search_start = false;
			m_is_resource_start = false;

			if (m_mode == Mode.MEMBER)
			{
				// メンバーリスト
				initMemberListScene();
			}
			else
			{
				// 他人のリストリスト
				initOtherListScene();
			}

			// Selecting the member tab also queues it in m_pressToggleType. In MEMBER mode,
			// Update's MAIN case then moves to MEMBERLIST_INIT and fetches the member list from
			// the server. In OTHER_MEMBER mode the MAIN case ignores tab presses, so this queued
			// press is never consumed.
			UpdateToggleStatus((int)ToggleType.MEMBER);
		}

		// メンバーリスト画面初期化処理
		void initMemberListScene()
		{
			// Own-guild setup: it shows the resource button only to leaders, labels and shows all
			// four tabs, updates the join request badge and draws any cached member list.
			m_resourceSelectType = DispType.MEMBER;
			dispResourceButton();

			for (var tgl = ToggleType.MEMBER; tgl < ToggleType.NUM; ++tgl)
			{
				if (e_ToggleBtn[(int)tgl] != null)
				{
					SetLableToggleText(tgl, m_MemberToggleTextList[(int)tgl]);
					e_ToggleBtn[(int)tgl].gameObject.SetActive(true);
				}
			}

			// The badge shows the pending join request count next to the tab.
			setToJoinMemberBadge();

			// メンバー表示
			if (UnionMessenger.Instance.mGuildMembers != null)
			{
				// Draws the cached members right away; the server fetch from the first Update
				// replaces them later.
				updateMemberList(UnionMessenger.Instance.mGuildMembers, m_resourceSelectType);
			}
		}

		/// <summary>
		/// Shows the join request badge with the count formatted into its text when
		/// mGuildInvitingCount is above zero, and hides it otherwise, including when the text
		/// component is missing.
		/// </summary>
		private void setToJoinMemberBadge()
		{
			if (e_ToJoinTabBadge != null)
			{
				bool bActive = false;

				if(e_ToJoinTabBadgeText != null)
				{
					var num = UnionMessenger.Instance.mGuildInvitingCount;
					if(num>0)
					{
						var xstr = TextDataManager.Change("MSG_GUILD_T_GUILDAPPLYBADGENUM");
						var str = string.Format(xstr, num);
						e_ToJoinTabBadgeText.text = str;
						bActive = true;
					}
				}
				e_ToJoinTabBadge.SetActive(bActive);
			}
		}

		// 他人のメンバーリスト画面初期化処理
		void initOtherListScene()
		{
			// Other-guild setup: only the member tab stays visible, the badge is hidden and the
			// resource button stays hidden, because dispResourceButton checks m_dispType, which is
			// OTHER_MEMBER here.
			m_resourceSelectType = DispType.OTHER_MEMBER;
			dispResourceButton();

			if (e_ToggleBtn[0] != null)
			{
				SetLableToggleText(ToggleType.MEMBER, "MSG_GUILD_B_MEMBERLIST_MEMBER");
				e_ToggleBtn[0].gameObject.SetActive(true);
			}

			if (e_ToggleBtn[1] != null)
			{
				e_ToggleBtn[1].gameObject.SetActive(false);
			}
			if (e_ToggleBtn[2] != null)
			{
				e_ToggleBtn[2].gameObject.SetActive(false);
			}
			if (e_ToggleBtn[3] != null)
			{
				e_ToggleBtn[3].gameObject.SetActive(false);
			}

			if (e_ToJoinTabBadge != null)
			{
				e_ToJoinTabBadge.SetActive(false);
			}

			// メンバー表示
			if (UnionMessenger.Instance.mGuildMembers != null)
			{
				updateMemberList(UnionMessenger.Instance.mGuildMembers, m_resourceSelectType);
			}
		}

		/// <summary>
		/// Writes the localized label for one tab. It returns without effect for an index outside
		/// e_LabelToggle or for a missing label or view.
		/// </summary>
		void SetLableToggleText(ToggleType type, string msg_id_str)
		{
			int tgl = (int)type;
			if (tgl < 0 || e_LabelToggle.Length <= tgl)
			{
				return;
			}
			if (e_LabelToggle[tgl] == null)
			{
				return;
			}
			if (e_LabelToggle[tgl].view != null)
			{
				string str = TextDataManager.Change(msg_id_str);
				e_LabelToggle[tgl].view.text = str;
			}

		}

		/// <summary>
		/// Shows the resource (menu) button only on the own-guild list and only when the current
		/// user holds the leader or one of the two sub leader positions. It hides the button in
		/// every other case.
		/// </summary>
		public void dispResourceButton()
		{
			if (e_ResourceButton != null)
			{
				bool active = false;
				if (m_dispType == DispType.MEMBER)
				{
					// メンバーリスト
					int user_id = GameStateManager.mUserData.mValue.user_id;
					var position = UnionUtility.CheckUnionPosition(user_id);
					if (position == UnionUtility.UnionPosition.LEADER ||
					    position == UnionUtility.UnionPosition.SUB_LEADER1 ||
					    position == UnionUtility.UnionPosition.SUB_LEADER2)
					{
						// 団長/副団長
						active = true;
					}
				}
				else
				{
					// 他人のメンバーリスト
					active = false;
				}
				e_ResourceButton.gameObject.SetActive(active);
			}
		}

		/// <summary>
		/// Only records the request. It is ignored outside MAIN or while a request is pending, and
		/// Update's MAIN case opens the resource dialog on the next frame.
		/// </summary>
		public void ClickButtonResource()
		{
			if (m_state != State.MAIN)
			{
				return;
			}

			if (m_is_resource_start)
			{
				return;
			}

			m_is_resource_start = true;
			Sound.PlayDecideSE();
		}

		/// <summary>
		/// Like ClickButtonResource, this only records the request for Update to turn into
		/// SEARCH_USER. proc_search's INIT step also clears the flag.
		/// </summary>
		public void ClickButtonSearch()
		{
			if (m_state != State.MAIN)
			{
				return;
			}

			if (m_is_search_start)
			{
				return;
			}

			m_is_search_start = true;
			Sound.PlayDecideSE();
		}

		/// <summary>
		/// Tab press handler. It is ignored while an earlier press waits for Update, and also while
		/// UpdateToggleStatus is running.
		/// </summary>
		public void ClickToggleButton(int num)
		{
			if (m_pressToggleType != ToggleType.NUM)
			{
				return;
			}
			// If setting a toggle's isOn inside UpdateToggleStatus raises the toggle's change
			// event and re-enters here, this return stops the loop.
			if (m_is_toggle)
			{
				// もともと押されていたら再度押してもピクリとも動かない
				return;
			}

			m_is_toggle = true;
			UpdateToggleStatus(num);

			Sound.PlayDecideSE();
		}

		/// <summary>
		/// Turns on the selected tab and turns off any other active tab that is on. A valid index
		/// is also queued as m_pressToggleType for Update. An index outside 0..3 queues nothing,
		/// and the loop then only turns tabs off.
		/// </summary>
		public void UpdateToggleStatus(int selectofs)
		{
			m_is_toggle = true;
			if (0 <= selectofs && selectofs < (int)ToggleType.NUM)
			{
				m_pressToggleType = (ToggleType)selectofs;
			}

			// Inactive tabs are skipped, so the hidden tabs in the other-guild view keep their
			// state.
			for (int i = 0; i < e_ToggleBtn.Length; ++i)
			{
				if (e_ToggleBtn[i].gameObject.activeSelf)
				{
					if (i == selectofs)
					{
						SetToggleControl(i, true);
					}
					else
					{
						if (e_ToggleBtn[i].isOn)
						{
							SetToggleControl(i, false);
						}
					}
				}
			}

			m_is_toggle = false;
		}

		// 外側のボタンを押す == ON/OFFの位置が逆
		public void SetToggleControl(int ofs, bool is_on)
		{
			// Sets one tab on or off and refreshes its label. An on tab is also disabled, so
			// clicking the current tab again does nothing. An off tab is re-enabled. Indexes
			// outside either array are ignored.
			if (ofs < 0 ||
			    ofs >= e_ToggleBtn.Length ||
			    ofs >= e_LabelToggle.Length)
			{
				return;
			}

			if (is_on)
			{
				e_ToggleBtn[ofs].isOn = true;
				e_ToggleBtn[ofs].enabled = false;
				e_LabelToggle[ofs].UpdateView();
			}
			else
			{
				e_ToggleBtn[ofs].isOn = false;
				e_ToggleBtn[ofs].enabled = true;
				e_LabelToggle[ofs].UpdateView();
			}
		}

		/// <summary>
		/// Runs one step of the state machine per frame. Handlers set m_state themselves; after the
		/// switch, a change of state resets m_subState so the next handler starts at INIT.
		/// </summary>
		void Update()
		{
			// Captured before the switch, so only changes made during this frame count. A state
			// set by callbackMemberActionButton between frames is not seen as a change here; it
			// relies on m_subState already being INIT, which holds because entering MAIN reset it.
			State old_state = m_state;

			switch (m_state)
			{
				case State.INIT:
					m_state = State.MAIN;
					break;

				// Order of priority: a queued tab press first, then search, then resource. The
				// other-guild view reacts to none of them.
				case State.MAIN:
					// メンバー以外のリストでボタンが押されても反応しない
					if (m_dispType != DispType.OTHER_MEMBER)
					{
						if (m_pressToggleType != ToggleType.NUM)
						{
							if (m_pressToggleType == ToggleType.MEMBER)
							{
								// メンバーリスト
								m_state = State.MEMBERLIST_INIT;
							}
							if (m_pressToggleType == ToggleType.OFFER)
							{
								// お誘い団員
								m_state = State.OFFERLIST_INIT;
							}
							if (m_pressToggleType == ToggleType.TO_OFFER)
							{
								// 団員候補
								m_state = State.TO_OFFERLIST_INIT;
							}
							if (m_pressToggleType == ToggleType.TO_JOIN)
							{
								// 加入申請リスト
								m_state = State.TO_JOINLIST_INIT;
							}
						}
						else if (m_is_search_start)
						{
							m_state = State.SEARCH_USER;
							break;
						}
						else if (m_is_resource_start)
						{
							m_state = State.RESOURCE_SELECT;
						}
					}
					break;

				// A reload of the member tab keeps a leader change, sub leader change or dismissal
				// view from the resource dialog, but drops the display types of the other tabs
				// back to MEMBER. This runs on every frame spent in this state.
				case State.MEMBERLIST_INIT:
					if (m_resourceSelectType == DispType.OFFER || 
					    m_resourceSelectType == DispType.TO_OFFER || 
					    m_resourceSelectType == DispType.TO_JOIN)
					{
						m_resourceSelectType = DispType.MEMBER;
					}
					proc_member_init();
					break;

				case State.OFFERLIST_INIT:
					proc_member_init();
					break;

				// Candidate tab: it clears earlier search results, shows the empty candidate list,
				// swaps the resource button for the search button and goes straight to
				// SEARCH_USER, so the search dialog opens on the next frame.
				case State.TO_OFFERLIST_INIT:
					UnionMessenger.Instance.SearchUserInit();
					updateMemberList(UnionMessenger.Instance.mGuildScoutCandidates, DispType.TO_OFFER);
					e_ResourceButton.gameObject.SetActive(false);
					e_SearchButton.gameObject.SetActive(true);

					buidCampaignList(DispType.TO_OFFER);

					m_state = State.SEARCH_USER;
					break;

                case State.TO_JOINLIST_INIT:
                    proc_member_init();
                    break;

				// 承認（お誘いの加入申請）
				case State.APPROVAL:
					proc_approval();
					break;

				// 棄却（お誘いの加入申請）
				case State.DENIAL:
					proc_denial();
					break;

				// 団員候補にお誘い
				case State.OFFER:
					proc_offer();
					break;

				// 団員候補からお誘いキャンセル
				case State.OFFER_CANCEL:
					proc_offer_cancel();
					break;

				// 捜査設定
				case State.SEARCH_USER:
					proc_search();
					break;

				// リソース選択
				case State.RESOURCE_SELECT:
					proc_resource();
					break;

				// 除名
				case State.DISCHAGE:
					proc_dischage();
					break;

				// 団長任命
				case State.APPOINT_LEADER:
					proc_appoint_leader();
					break;

				// 団長解任
				case State.DISMISS_LEADER:
					proc_dismiss_leader();
					break;

				// 副団長任命
				case State.APPOINT_SUB_LEADER:
					proc_appoint_sub_leader();
					break;

				// 副団長解任
				case State.DISMISS_SUB_LEADER:
					proc_dismiss_sub_leader();
					break;

				// 団未所属
				case State.NOT_BELONG:
					proc_not_belong();
					break;

				// 抜ける
				case State.EXIT:
					// EXIT hands control back to the scene. NUM has no case, so every later Update
					// does nothing here.
					m_unionScene.OnButtonClickReturn();
					m_state = State.NUM;
					break;
			}

			// 状態遷移したので初期化する
			if (old_state != m_state)
			{
				// Entering MAIN ends any request: pending search, resource and tab presses are
				// dropped, so a click made during an action does not run afterwards.
				m_subState = SubState.INIT;

				if (m_state == State.MAIN)
				{
					m_is_search_start = false;
					m_is_resource_start = false;
					m_pressToggleType = ToggleType.NUM;
				}
			}
		}

		// メンバーリスト取得
		private void proc_member_init()
		{
			// Loads the list for MEMBERLIST_INIT, OFFERLIST_INIT and TO_JOINLIST_INIT. All three
			// send the same GetGuildUsers request and then read different lists from
			// UnionMessenger. INIT sends the request, MAIN polls until the connection ends, and
			// END returns to MAIN.
			UnionMessenger mes = UnionMessenger.Instance;

			switch (m_subState)
			{
				case SubState.INIT:
					mes.GetGuildUsers();

					m_subState = SubState.MAIN;
					break;

				case SubState.MAIN:
					// The request is still running; this step repeats on the next frame.
					if (mes.IsConnect())
					{
						return;
					}

					// On success the current state picks which list to draw and which header and
					// buttons to show.
					if (mes.mStatusCode == StatusCode.NONE)
					{
						// フラグ等処理
						switch (m_state)
						{
							case State.MEMBERLIST_INIT:
								updateMemberList(mes.mGuildMembers, m_resourceSelectType);
								e_SearchButton.gameObject.SetActive(false);
								dispResourceButton();

								buidCampaignList(m_resourceSelectType);

								break;
							case State.OFFERLIST_INIT:
								updateMemberList(mes.mGuildInvited, DispType.OFFER);
								e_ResourceButton.gameObject.SetActive(false);
								e_SearchButton.gameObject.SetActive(false);

								buidCampaignList(DispType.OFFER);
								break;
                            case State.TO_JOINLIST_INIT:
                                updateMemberList( mes.mGuildInviting, DispType.TO_JOIN );
                                e_ResourceButton.gameObject.SetActive(false);
                                e_SearchButton.gameObject.SetActive(false);

                                buidCampaignList(DispType.TO_JOIN);
                                break;
						}
						m_subState = SubState.END;
					}
					else
					{
						// A failure because the player no longer belongs to a guild goes to
						// NOT_BELONG. Any other failure just returns to MAIN, and the old list
						// stays on screen.
						if (mes.mNotBelong)
						{
							m_state = State.NOT_BELONG;
							break;
						}

						m_subState = SubState.END;
					}
					break;

				case SubState.END:
					m_state = State.MAIN;
					break;
			}
		}

		// リソーススル
		void proc_resource()
		{
			// Resource (menu) selection. INIT waits until no dialog is open and checks the user's
			// position again. A leader gets the LEADER window and a sub leader gets the SUB_LEADER
			// window; any other user goes straight to END.
			switch (m_subState)
			{
				case SubState.INIT:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						int user_id = GameStateManager.mUserData.mValue.user_id;
						var position = UnionUtility.CheckUnionPosition(user_id);
						if (position == UnionUtility.UnionPosition.LEADER ||
						    position == UnionUtility.UnionPosition.SUB_LEADER1 ||
						    position == UnionUtility.UnionPosition.SUB_LEADER2)
						{
							UnionHumanResourceWindow.Type type = UnionHumanResourceWindow.Type.LEADER;
							if (position != UnionUtility.UnionPosition.LEADER)
							{
								type = UnionHumanResourceWindow.Type.SUB_LEADER;
							}
							// m_subState stays INIT until this callback runs. A confirmed choice
							// (result 1) redraws the cached member list in the chosen view without
							// a server request, and every outcome ends at END.
							DialogManager.mInstance.CallUnionHumanResourceDialog(
								type, (dialog, _result) =>
								{
									if (_result == 1)
									{
										UnionHumanResourceWindow.ButtonType result_type = dialog.gameObject.GetComponent<UnionHumanResourceWindow>().GetResultType();
										switch (result_type)
										{
											case UnionHumanResourceWindow.ButtonType.LEADER_CHANGE:
												m_resourceSelectType = DispType.LEADER_CHANGE;
												break;
											case UnionHumanResourceWindow.ButtonType.SUB_LEADER_CHANGE:
												m_resourceSelectType = DispType.SUB_LEADER_CHANGE;
												break;
											case UnionHumanResourceWindow.ButtonType.MEMBER_DISCHAGE:
												m_resourceSelectType = DispType.DISCHAGE;
												break;
											default:
												// Any other button, including one not listed here,
												// returns to the plain member view.
												m_resourceSelectType = DispType.MEMBER;
												break;
										}
										updateMemberList(UnionMessenger.Instance.mGuildMembers, m_resourceSelectType);
										buidCampaignList(m_resourceSelectType);
										e_SearchButton.gameObject.SetActive(false);
									}
									m_subState = SubState.END;
									return;
								});
						}
						else
						{
							m_subState = SubState.END;
						}
					}
					break;

				case SubState.END:
					m_state = State.MAIN;
					break;
			}
		}

		// 人検索
		void proc_search()
		{
			// User search for scout candidates. INIT opens the search dialog, WAIT idles until
			// callbackUserSearchDialog moves to MAIN or END, MAIN checks the input and sends the
			// search, RESULT polls for the answer, and ERROR waits for an error dialog to close.
			UnionMessenger mes = UnionMessenger.Instance;

			switch (m_subState)
			{
				// 捜査設定
				case SubState.INIT:
					// Only users allowed to scout get the dialog; any other user gets an error
					// message and ends through ERROR.
					if (UnionUtility.IsGuildToOffer(GameStateManager.UserId))
					{
						UnionSearchUser.OpenUserSearchSettingDialog(new Dialog.Callback(callbackUserSearchDialog));
						m_is_search_start = false;
						m_searchKeyword = string.Empty;
						m_subState = SubState.WAIT;
					}
					else
					{
						string message = string.Empty;
						message = TextDataManager.Change("MSG_ERROR_34");
						DialogManager.mInstance.CallAppliDialogBase(message,BaseDialog.ButtonType.Ok,null);
						m_subState = SubState.ERROR;
					}
					break;

				case SubState.WAIT:
					break;

				case SubState.MAIN:
					// Free-text search types use the typed text, which also becomes the shown
					// condition; selectable types send the picked id as a string.
					string search_value = string.Empty;
					if (!UnionSearchUser.IsSelectableUnionSearchType(m_lastSearchType))
					{
						search_value = m_lastSearchValueInput;
						m_searchKeyword = m_lastSearchValueInput;
					}
					else
					{
						search_value = m_lastSearchValueSelect.ToString();
					}

					bool is_search_break = false;
					int search_limit;
					// Inputs that cannot match are not sent. For an invitation id, the length must
					// equal INVITATION_ID_DIGITS: with a constant of 8, a five-character input
					// stops the search. For club level, text that does not parse, or a level
					// outside LevelMin..LevelMax, stops it. Other search types are not checked
					// here.
					if (m_lastSearchType == GameConstantDataManager.Get("GUILD_SCOUT_SEARCH_TYPE_INVITATION_ID").intValue)
					{
						search_limit = GameConstantDataManager.Get("INVITATION_ID_DIGITS").intValue;
						if (search_value.Length != search_limit)
						{
							is_search_break = true;
						}
					}
					else if (m_lastSearchType == GameConstantDataManager.Get("GUILD_SCOUT_SEARCH_TYPE_CLUB_LEVEL").intValue)
					{
						int cl;
						if (int.TryParse(search_value, out cl))
						{
							if (cl > ClubLevelDataManager.Instance.LevelMax ||
								cl < ClubLevelDataManager.Instance.LevelMin)
							{
								is_search_break = true;
							}
						}
						else
						{
							is_search_break = true;
						}
					}

					// A stopped search clears the candidates and shows the empty list instead of
					// keeping older results.
					if (is_search_break)
					{
						mes.SearchUserInit();
						updateMemberList(mes.mGuildScoutCandidates, DispType.TO_OFFER);
						m_subState = SubState.END;
					}
					else
					{
						mes.GetGuildScoutCandidates(null, m_lastSearchType, search_value);
						m_subState = SubState.RESULT;
					}
					break;

				// Only REQUIREMENTS gets its own message. Other failures end without a dialog and
				// keep the previous list.
				case SubState.RESULT:
					if (mes.IsConnect()) { return; }

					if (mes.mStatusCode == StatusCode.NONE)
					{
						updateMemberList(mes.mGuildScoutCandidates, DispType.TO_OFFER);
					}
					else
					{
						string error_message = string.Empty;

						if (mes.mStatusCode == StatusCode.REQUIREMENTS)
						{
							error_message = TextDataManager.Change("MSG_ERROR_34");
						}

						if (!string.IsNullOrEmpty(error_message))
						{
							DialogManager.mInstance.CallAppliDialogBase(error_message,BaseDialog.ButtonType.Ok,null);
							m_subState = SubState.ERROR;
							break;
						}
					}

					m_subState = SubState.END;
					break;

				case SubState.ERROR:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						m_subState = SubState.END;
					}
					break;

				case SubState.END:
					m_state = State.MAIN;
					break;
			}
		}

		/// <summary>
		/// Result of the search dialog; 0 counts as a confirmed search and anything else ends the
		/// search. The hometown type reads the picked id and text from parameter 3, and every other
		/// type reads them from parameter 1; the typed text is always stored.
		/// </summary>
		void callbackUserSearchDialog(Dialog dialog, int result)
		{
			if (result == 0)
			{
				SearchDialog dlg = (SearchDialog)dialog;
				m_lastSearchType = dlg.GetParamIdResult(0);
				m_searchKeyword = string.Empty;
				if (m_lastSearchType == GameConstantDataManager.Get("GUILD_SCOUT_SEARCH_TYPE_HOMETOWN").intValue)
				{
					m_lastSearchValueSelect = dlg.GetParamIdResult(3);
					m_searchKeyword = dlg.GetParamIdResult2Text(3);
				}
				else
				{
					m_lastSearchValueSelect = dlg.GetParamIdResult(1);
					m_searchKeyword = dlg.GetParamIdResult2Text(1);
				}
				m_lastSearchValueInput = dlg.GetParamTextResult();

				// A wrong-length invitation id gets a warning here, but the step still moves to
				// MAIN, where the same length test clears the list instead of sending the search.
				if (m_lastSearchType == GameConstantDataManager.Get("GUILD_SCOUT_SEARCH_TYPE_INVITATION_ID").intValue)
				{
					string search_value = string.Empty;
					if (!UnionSearchUser.IsSelectableUnionSearchType(m_lastSearchType))
					{
						search_value = m_lastSearchValueInput;
					}
					else
					{
						search_value = m_lastSearchValueSelect.ToString();
					}

					if (search_value.Length != GameConstantDataManager.Get("INVITATION_ID_DIGITS").intValue)
					{
						DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_COMMON_D_USERID"), BaseDialog.ButtonType.Ok, (dialog2, result2) => {
							return; }, true);
					}
				}

				m_subState = SubState.MAIN;
				return;
			}

			m_subState = SubState.END;
		}

		// 承認（お誘いの加入申請）
		void proc_approval()
		{
			// Accepts a join request. INIT shows the invitation dialog with the request and waits
			// until no other dialog is open; confirming (result 1) sends the accept and moves to
			// MAIN. MAIN polls the request; success goes on to CHAT_WAIT, and a known error code
			// shows a message through ERROR.
			UnionMessenger mes = UnionMessenger.Instance;

			switch (m_subState)
			{
				case SubState.INIT:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						DialogManager.mInstance.CallUnionInvitationDialog(UnionInvitationWindow.Type.INVITATION, m_GuildScoutUserData, (dialog, _result) =>
						{
							if (_result == 1)
							{
								UnionMessenger.Instance.AcceptGuildJoinProposals(m_GuildScoutUserData.other_user.user_id);
								m_subState = SubState.MAIN;
							}
							else
							{
								m_subState = SubState.END;
							}
							return;
						});
					}
					break;

				case SubState.MAIN:
					if (mes.IsConnect()) { return; }

					// On success the count goes up by one instead of being refetched, the accepted
					// row leaves the join request list, the badge is updated and the new member is
					// invited to the guild chat room.
					if (mes.mStatusCode == StatusCode.NONE)
					{
						// message
						DialogManager.mInstance.CallAppliDialogBase(
							string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDINFO14"), m_GuildScoutUserData.other_user.club_name),
							BaseDialog.ButtonType.Ok, null);
						// 団員数絶対値ではなく団員人数プラス１に
						addMember(1);

                        // お誘い確認しているメンバーから外す
                        updateMemberList(mes.mGuildInviting, DispType.TO_JOIN);
                        // The badge reads mGuildInvitingCount, so it shows whatever count
                        // UnionMessenger holds after the accept.
                        setToJoinMemberBadge();

						// チャットルームへ参加
						KonnectChatInterface.Invite( GameStateManager.mUserData.mValue.guild_chat_room_no, KonnectUser.GetUserId( m_GuildScoutUserData.other_user.invitation_id, m_GuildScoutUserData.other_user.division_id ) );
						// Waits until the chat service reports the result of the room invite
						// before returning to MAIN.
						m_subState = SubState.CHAT_WAIT;
					}
					else
					{
						string error_message = string.Empty;
						if (mes.mStatusCode == StatusCode.GUILD_ALREADY_BELONGS)
						{
							error_message = TextDataManager.Change("MSG_ERROR_128");
						}
						else if (mes.mStatusCode == StatusCode.GUILD_INCONSISTENT)
						{
							error_message = TextDataManager.Change("MSG_ERROR_129");
						}
						else if (mes.mStatusCode == StatusCode.GUILD_LIMIT_JOIN)
						{
							error_message = TextDataManager.Change("MSG_ERROR_37");
						}
						else if (mes.mStatusCode == StatusCode.REQUIREMENTS)
						{
							error_message = TextDataManager.Change("MSG_ERROR_34");
						}

						if (!string.IsNullOrEmpty(error_message))
						{
							DialogManager.mInstance.CallAppliDialogBase(error_message, BaseDialog.ButtonType.Ok, null);
							m_subState = SubState.ERROR;
							break;
						}

						m_subState = SubState.END;
					}
					break;

				case SubState.ERROR:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						m_subState = SubState.END;
					}
					break;

				case SubState.CHAT_WAIT:
					if (KonnectChatInterface.ResultReceiver.Invite.IsReceived())
					{
						m_subState = SubState.END;
					}
					break;

				case SubState.END:
					m_state = State.MAIN;
					break;
			}
		}

		// 棄却（お誘いの加入申請）
		void proc_denial()
		{
			// Declines a join request after a yes/no dialog. On success the row leaves the join
			// request list and the badge is updated; a known error code shows a message and waits
			// in ERROR for the dialog to close.
			switch (m_subState)
			{
				case SubState.INIT:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						DialogManager.mInstance.CallAppliDialogBase(
							string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDINFO15"), m_GuildScoutUserData.other_user.club_name),
							BaseDialog.ButtonType.YesNoClose, (dialog, _result) =>
							{
								if (_result == 1)
								{
									UnionMessenger.Instance.DeclineGuildJoinProposals(m_GuildScoutUserData.other_user.user_id);
									m_subState = SubState.MAIN;
								}
								else
								{
									m_subState = SubState.END;
								}
								return;
							});
					}
					break;

				case SubState.MAIN:
					UnionMessenger mes = UnionMessenger.Instance;

					if (mes.IsConnect()) { return; }

					if (mes.mStatusCode == StatusCode.NONE)
					{
						// message
						DialogManager.mInstance.CallAppliDialogBase(
							string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDINFO16"), m_GuildScoutUserData.other_user.club_name),
							BaseDialog.ButtonType.Ok, null);
						// お誘い確認しているメンバーから外す
						updateMemberList(mes.mGuildInviting, DispType.TO_JOIN);
						setToJoinMemberBadge();

						m_subState = SubState.END;
					}
					else
					{
						string error_message = string.Empty;

						if (mes.mStatusCode == StatusCode.GUILD_ALREADY_BELONGS)
						{
							error_message = TextDataManager.Change("MSG_ERROR_128");
						}
						else if (mes.mStatusCode == StatusCode.GUILD_INCONSISTENT)
						{
							error_message = TextDataManager.Change("MSG_ERROR_129");
						}
						else if (mes.mStatusCode == StatusCode.REQUIREMENTS)
						{
							error_message = TextDataManager.Change("MSG_ERROR_34");
						}

						if (!string.IsNullOrEmpty(error_message))
						{
							DialogManager.mInstance.CallAppliDialogBase(error_message,BaseDialog.ButtonType.Ok,null);
							m_subState = SubState.ERROR;
							break;
						}

						m_subState = SubState.END;
					}
					break;

				case SubState.ERROR:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						m_subState = SubState.END;
					}
					break;

				case SubState.END:
					m_state = State.MAIN;
					break;
			}
		}

		// 団員候補にお誘い
		void proc_offer()
		{
			// Invites a scout candidate. The invitation window collects a message, which is read
			// even when the window is cancelled. A second yes/no dialog confirms, and only then is
			// the proposal sent with that message.
			UnionMessenger mes = UnionMessenger.Instance;

			switch (m_subState)
			{
				case SubState.INIT:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						DialogManager.mInstance.CallUnionInvitationDialog(UnionInvitationWindow.Type.OFFER, m_GuildScoutUserData, (dialog, _result) =>
						{
							m_InvitationMessage = dialog.gameObject.GetComponent<UnionInvitationWindow>().GetInputText();
							if (_result == 1)
							{
								DialogManager.mInstance.CallAppliDialogBase(
									string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDINFO10"), m_GuildScoutUserData.other_user.club_name),
									BaseDialog.ButtonType.YesNoClose, (dialog2, _result2) =>
									{
										if (_result2 == 1)
										{
											UnionMessenger.Instance.ProposeGuildScouts(m_GuildScoutUserData.other_user.user_id, m_InvitationMessage);
											m_subState = SubState.MAIN;
										}
										else
										{
											m_subState = SubState.END;
										}
										return;
									});
							}
							else
							{
								m_subState = SubState.END;
							}
							return;
						});
					}
					break;

				case SubState.MAIN:
					if (mes.IsConnect()) { return; }

					// On success only the invited row is removed locally, using the index stored
					// by callbackMemberActionButton, so the rest of the search results stay on
					// screen.
					if (mes.mStatusCode == StatusCode.NONE)
					{
						// message
						DialogManager.mInstance.CallAppliDialogBase(
							string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDINFO13"), m_GuildScoutUserData.other_user.club_name),
							BaseDialog.ButtonType.Ok, null);	// 団員候補を削除
						// お誘い確認しているメンバーから外す
						deleteMemberListPanel(m_objectListNo, DispType.TO_OFFER);

						m_subState = SubState.END;
					}
					else
					{
						// Each known status code maps to one message. A user scout limit message
						// is filled in with MAX_GUILD_USER_SCOUT. Codes not listed here end
						// without a dialog.
						string error_message = string.Empty;

						if (mes.mStatusCode == StatusCode.GUILD_ALREADY_BELONGS)
						{
							error_message = TextDataManager.Change("MSG_ERROR_128");
						}
						else if (mes.mStatusCode == StatusCode.GUILD_ALREADY_INVITED)
						{
							error_message = TextDataManager.Change("MSG_ERROR_35");
						}
						else if (mes.mStatusCode == StatusCode.GUILD_ALREADY_REQUEST)
						{
							error_message = TextDataManager.Change("MSG_ERROR_36");
						}
						else if (mes.mStatusCode == StatusCode.GUILD_LIMIT_JOIN)
						{
							error_message = TextDataManager.Change("MSG_ERROR_37");
						}
						else if (mes.mStatusCode == StatusCode.GUILD_LIMIT_SCOUT)
						{
							error_message = TextDataManager.Change("MSG_GUILD_D_GUILDINFO17");
						}
						else if (mes.mStatusCode == StatusCode.USER_LIMIT_SCOUT)
						{
							String msg = TextDataManager.Change("MSG_ERROR_43");
							error_message = string.Format(msg, GameConstantDataManager.Get("MAX_GUILD_USER_SCOUT").intValue);
						}

						if (mes.mStatusCode == StatusCode.REQUIREMENTS)
						{
							error_message = TextDataManager.Change("MSG_ERROR_34");
						}

						if (!string.IsNullOrEmpty(error_message))
						{
							DialogManager.mInstance.CallAppliDialogBase(error_message, BaseDialog.ButtonType.Ok, null);
							m_subState = SubState.ERROR;
							break;
						}

						m_subState = SubState.END;
					}
					break;

				case SubState.ERROR:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						m_subState = SubState.END;
					}
					break;

				case SubState.END:
					m_state = State.MAIN;
					break;
			}
		}

		// 団員候補からお誘いキャンセル
		void proc_offer_cancel()
		{
			// Withdraws an invitation after a yes/no dialog. On success the invited list is
			// redrawn from UnionMessenger.
			switch (m_subState)
			{
				case SubState.INIT:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						DialogManager.mInstance.CallAppliDialogBase(
							string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDINFO8"), m_GuildScoutUserData.other_user.club_name),
							BaseDialog.ButtonType.YesNoClose, (dialog, _result) =>
							{
								if (_result == 1)
								{
									UnionMessenger.Instance.WithdrawGuildScoutProposals(m_GuildScoutUserData.other_user.user_id);
									m_subState = SubState.MAIN;
								}
								else
								{
									m_subState = SubState.END;
								}
								return;
							});
					}
					break;

				case SubState.MAIN:
					UnionMessenger mes = UnionMessenger.Instance;

					if (mes.IsConnect()) { return; }

					if (mes.mStatusCode == StatusCode.NONE)
					{
						// message
						DialogManager.mInstance.CallAppliDialogBase(
							string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDINFO11"), m_GuildScoutUserData.other_user.club_name),
							BaseDialog.ButtonType.Ok, null);
						// お誘い確認しているメンバーから外す
						updateMemberList(mes.mGuildInvited, DispType.OFFER);

						m_subState = SubState.END;
					}
					else
					{
						string error_message = string.Empty;

						if (mes.mStatusCode == StatusCode.GUILD_INCONSISTENT)
						{
							error_message = TextDataManager.Change("MSG_ERROR_129");
						}
						else if (mes.mStatusCode == StatusCode.REQUIREMENTS)
						{
							error_message = TextDataManager.Change("MSG_ERROR_34");
						}

						if (!string.IsNullOrEmpty(error_message))
						{
							DialogManager.mInstance.CallAppliDialogBase(error_message,BaseDialog.ButtonType.Ok,null);
							m_subState = SubState.ERROR;
							break;
						}

						m_subState = SubState.END;
					}
					break;

				// Unlike the other handlers, an error here reloads the invited list
				// (OFFERLIST_INIT) once its dialog closes, instead of just returning to MAIN.
				case SubState.ERROR:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						m_state = State.OFFERLIST_INIT;
					}
					break;

				case SubState.END:
					m_state = State.MAIN;
					break;
			}
		}

		// 除名
		void proc_dischage()
		{
			// Removes a member from the guild. INIT first refuses while mCurrentGuildCupScheduleId
			// is set, then asks for confirmation before sending the request.
			UnionMessenger mes = UnionMessenger.Instance;

			switch (m_subState)
			{
				case SubState.INIT:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						if (mes.mCurrentGuildCupScheduleId != null)
						{
							// 戦争に参戦中
							DialogManager.mInstance.CallAppliDialogBase(
							        string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER5")),
							        BaseDialog.ButtonType.Ok, null);
							m_subState = SubState.END;
							break;
						}

						DialogManager.mInstance.CallAppliDialogBase(
							string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER12"), m_GuildScoutUserData.other_user.club_name),
							BaseDialog.ButtonType.YesNoClose, (dialog, _result) =>
							{
								if (_result == 1)
								{
									UnionMessenger.Instance.ForcedWithdrawGuilds(m_GuildScoutUserData.other_user.user_id);
									m_subState = SubState.MAIN;
								}
								else
								{
									m_subState = SubState.END;
								}
								return;
							});
					}
					break;

				case SubState.MAIN:
					if (mes.IsConnect()) { return; }

					if (mes.mStatusCode == StatusCode.NONE)
					{
						// message
						DialogManager.mInstance.CallAppliDialogBase(
							string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER13"), m_GuildScoutUserData.other_user.club_name),
							BaseDialog.ButtonType.Ok, null);	// 団員を除名
						// Both success (RESULT) and a shown error (ERROR) reload the member tab
						// from the server, with the dismissal view kept so further members can be
						// removed.
						m_subState = SubState.RESULT;
					}
					else
					{
						string error_message = string.Empty;
						if (mes.mStatusCode == StatusCode.GUILD_INCONSISTENT)
						{
							error_message = TextDataManager.Change("MSG_ERROR_129");
						}
						else if (mes.mStatusCode == StatusCode.REQUIREMENTS)
						{
							error_message = TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER14");
						}
						else if (mes.mStatusCode == StatusCode.GUILD_CUP_NOT_WITHDRAW)
						{
							error_message = TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER5");
						}

						if (!string.IsNullOrEmpty(error_message))
						{
							DialogManager.mInstance.CallAppliDialogBase(error_message,BaseDialog.ButtonType.Ok,null);
							m_subState = SubState.ERROR;
							break;
						}

						m_subState = SubState.END;
					}
					break;

				case SubState.ERROR:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						// 再読込
						m_resourceSelectType = DispType.DISCHAGE;
						m_state = State.MEMBERLIST_INIT;
					}
					break;

				case SubState.RESULT:
					// 再読込
					m_resourceSelectType = DispType.DISCHAGE;
					m_state = State.MEMBERLIST_INIT;
					break;

				case SubState.END:
					m_state = State.MAIN;
					break;
			}
		}

		// 副団長任命
		void proc_appoint_sub_leader()
		{
			// Appoints a sub leader. The target is written into whichever slot
			// GetBlankSubLeaderPosition reports: 1 fills the first slot and any other value fills
			// the second. The other slot and all other SaveGuild arguments are passed as null.
			switch (m_subState)
			{
				case SubState.INIT:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						DialogManager.mInstance.CallAppliDialogBase(
							string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER6"), m_GuildScoutUserData.other_user.club_name),
							BaseDialog.ButtonType.YesNoClose, (dialog, _result) =>
							{
								if (_result == 1)
								{
									System.Nullable<int> sub_leader_id1;
									sub_leader_id1 = null;
									System.Nullable<int> sub_leader_id2;
									sub_leader_id2 = null;
									int blank_position = UnionUtility.GetBlankSubLeaderPosition();
									if (blank_position == 1)
									{
										sub_leader_id1 = m_GuildScoutUserData.other_user.user_id;
									}
									else
									{
										sub_leader_id2 = m_GuildScoutUserData.other_user.user_id;
									}

									UnionMessenger.Instance.SaveGuild(null, null, null, null, null, null, null, null, sub_leader_id1, sub_leader_id2);
									m_subState = SubState.MAIN;
								}
								else
								{
									m_subState = SubState.END;
								}
								return;
							});
					}
					break;

				// Success and a shown error both reload the member tab in the plain view; losing
				// guild membership goes to NOT_BELONG.
				case SubState.MAIN:
					if (UnionMessenger.Instance.IsConnect()) { return; }

					if (UnionMessenger.Instance.mStatusCode == StatusCode.NONE)
					{
						// message
						DialogManager.mInstance.CallAppliDialogBase(
							string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER7"), m_GuildScoutUserData.other_user.club_name),
							BaseDialog.ButtonType.Ok, null);
						m_subState = SubState.RESULT;
					}
					else
					{
						if (UnionMessenger.Instance.mNotBelong)
						{
							m_state = State.NOT_BELONG;
							break;
						}

						string error_message = string.Empty;
						if (UnionMessenger.Instance.mStatusCode == StatusCode.REQUIREMENTS)
						{
							error_message = TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER14");
						}

						if (!string.IsNullOrEmpty(error_message))
						{
							DialogManager.mInstance.CallAppliDialogBase(error_message,BaseDialog.ButtonType.Ok,null);
							m_subState = SubState.ERROR;
							break;
						}

						m_subState = SubState.END;
					}
					break;

				case SubState.ERROR:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						// 再読込
						m_resourceSelectType = DispType.MEMBER;
						m_state = State.MEMBERLIST_INIT;
					}
					break;

				case SubState.RESULT:
					// 再読込
					m_resourceSelectType = DispType.MEMBER;
					m_state = State.MEMBERLIST_INIT;
					break;

				case SubState.END:
					m_state = State.MAIN;
					break;
			}
		}

		// 副団長解任
		void proc_dismiss_sub_leader()
		{
			// Removes a sub leader by writing 0 into the slot the target holds and null everywhere
			// else; a target in neither slot sends null for both.
			switch (m_subState)
			{
				case SubState.INIT:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						DialogManager.mInstance.CallAppliDialogBase(
							string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER10"), m_GuildScoutUserData.other_user.club_name),
							BaseDialog.ButtonType.YesNoClose, (dialog, _result) =>
							{
								if (_result == 1)
								{
									System.Nullable<int> sub_leader_id1;
									sub_leader_id1 = null;
									System.Nullable<int> sub_leader_id2;
									sub_leader_id2 = null;
									UnionUtility.UnionPosition position = UnionUtility.CheckUnionPosition(m_GuildScoutUserData.other_user.user_id);
									if (position == UnionUtility.UnionPosition.SUB_LEADER1)
									{
										sub_leader_id1 = 0;
									}
									else if (position == UnionUtility.UnionPosition.SUB_LEADER2)
									{
										sub_leader_id2 = 0;
									}
									UnionMessenger.Instance.SaveGuild(null, null, null, null, null, null, null, null, sub_leader_id1, sub_leader_id2);
									m_subState = SubState.MAIN;
								}
								else
								{
									m_subState = SubState.END;
								}
								return;
							});
					}
					break;

				case SubState.MAIN:
					if (UnionMessenger.Instance.IsConnect()) { return; }

					if (UnionMessenger.Instance.mStatusCode == StatusCode.NONE)
					{
						// message
						DialogManager.mInstance.CallAppliDialogBase(
							string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER11"), m_GuildScoutUserData.other_user.club_name),
							BaseDialog.ButtonType.Ok, null);
						// When the user removes themselves, the screen is left once the message
						// dialog closes instead of being reloaded.
						if (m_GuildScoutUserData.other_user.user_id == GameStateManager.UserId)
						{
							m_subState = SubState.EXIT;
						}
						else
						{
							m_subState = SubState.RESULT;
						}
					}
					else
					{
						if (UnionMessenger.Instance.mNotBelong)
						{
							m_state = State.NOT_BELONG;
							break;
						}

						string error_message = string.Empty;
						if (UnionMessenger.Instance.mStatusCode == StatusCode.REQUIREMENTS)
						{
							error_message = TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER14");
						}

						if (!string.IsNullOrEmpty(error_message))
						{
							DialogManager.mInstance.CallAppliDialogBase(error_message,BaseDialog.ButtonType.Ok,null);
							m_subState = SubState.ERROR;
							break;
						}

						m_subState = SubState.END;
					}
					break;

				case SubState.ERROR:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						// 再読込
						m_resourceSelectType = DispType.MEMBER;
						m_state = State.MEMBERLIST_INIT;
					}
					break;

				case SubState.RESULT:
					// 再読込
					m_resourceSelectType = DispType.MEMBER;
					m_state = State.MEMBERLIST_INIT;
					break;

				case SubState.END:
					m_state = State.MAIN;
					break;

				case SubState.EXIT:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						m_state = State.EXIT;
					}
					break;
			}
		}

		// 団長任命
		void proc_appoint_leader()
		{
			// Hands the leader role to the target member with one SaveGuild call that carries the
			// new leader id and, when the target held a sub leader slot, the current user's id for
			// that slot.
			switch (m_subState)
			{
				case SubState.INIT:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						DialogManager.mInstance.CallAppliDialogBase(
							string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER1"), m_GuildScoutUserData.other_user.club_name),
							BaseDialog.ButtonType.YesNoClose, (dialog, _result) =>
							{
								if (_result == 1)
								{
									System.Nullable<int> sub_leader_id1;
									sub_leader_id1 = null;
									System.Nullable<int> sub_leader_id2;
									sub_leader_id2 = null;
									UnionUtility.UnionPosition position = UnionUtility.CheckUnionPosition(m_GuildScoutUserData.other_user.user_id);
									if (position == UnionUtility.UnionPosition.SUB_LEADER1)
									{
										// The new leader is named; the current user takes the
										// slot the new leader held. When the target holds no sub
										// leader slot, both ids stay null and SaveGuild receives
										// no sub leader change.
										sub_leader_id1 = GameStateManager.UserId;
									}
									else if (position == UnionUtility.UnionPosition.SUB_LEADER2)
									{
										sub_leader_id2 = GameStateManager.UserId;
									}
									UnionMessenger.Instance.SaveGuild(null, null, null, null, null, null, null, m_GuildScoutUserData.other_user.user_id, sub_leader_id1, sub_leader_id2);
									m_subState = SubState.MAIN;
								}
								else
								{
									m_subState = SubState.END;
								}
								return;
							});
					}
					break;

				case SubState.MAIN:
					if (UnionMessenger.Instance.IsConnect()) { return; }

					if (UnionMessenger.Instance.mStatusCode == StatusCode.NONE)
					{
						// message
						DialogManager.mInstance.CallAppliDialogBase(
							string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER2"), m_GuildScoutUserData.other_user.club_name),
							BaseDialog.ButtonType.Ok, null);
						// After a successful handover the screen is always left through EXIT once
						// the message dialog closes.
						m_subState = SubState.EXIT;
					}
					else
					{
						if (UnionMessenger.Instance.mNotBelong)
						{
							m_state = State.NOT_BELONG;
							break;
						}

						string error_message = string.Empty;
						if (UnionMessenger.Instance.mStatusCode == StatusCode.REQUIREMENTS)
						{
							error_message = TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER14");
						}

						if (!string.IsNullOrEmpty(error_message))
						{
							DialogManager.mInstance.CallAppliDialogBase(error_message,BaseDialog.ButtonType.Ok,null);
							m_subState = SubState.ERROR;
							break;
						}

						m_subState = SubState.END;
					}
					break;

				case SubState.ERROR:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						// 再読込
						m_resourceSelectType = DispType.MEMBER;
						m_state = State.MEMBERLIST_INIT;
					}
					break;

				case SubState.END:
					m_state = State.MAIN;
					break;

				case SubState.EXIT:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						m_state = State.EXIT;
					}
					break;
			}
		}

		// 団長解任
		void proc_dismiss_leader()
		{
			// Takes over the leader role: the current user's id is sent as the new leader. The
			// DISMISS_LEADER display type, which offers this action, is chosen in updateMemberList
			// when the leader has not played for a set number of days.
			switch (m_subState)
			{
				case SubState.INIT:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						DialogManager.mInstance.CallAppliDialogBase(
							string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER3"), m_GuildScoutUserData.other_user.club_name),
							BaseDialog.ButtonType.YesNoClose, (dialog, _result) =>
							{
								if (_result == 1)
								{
									int user_id = GameStateManager.UserId;
									UnionMessenger.Instance.SaveGuild(null, null, null, null, null, null, null, user_id, null, null);
									m_subState = SubState.MAIN;
								}
								else
								{
									m_subState = SubState.END;
								}
								return;
							});
					}
					break;

				case SubState.MAIN:
					if (UnionMessenger.Instance.IsConnect()) { return; }

					if (UnionMessenger.Instance.mStatusCode == StatusCode.NONE)
					{
						// message
						DialogManager.mInstance.CallAppliDialogBase(
							string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDMEMBER4"), m_GuildScoutUserData.other_user.club_name),
							BaseDialog.ButtonType.Ok, null);
						m_subState = SubState.EXIT;
					}
					else
					{
						if (UnionMessenger.Instance.mNotBelong)
						{
							m_state = State.NOT_BELONG;
							break;
						}

						string error_message = string.Empty;
						if (UnionMessenger.Instance.mStatusCode == StatusCode.REQUIREMENTS)
						{
							error_message = TextDataManager.Change("MSG_ERROR_34");
						}

						if (!string.IsNullOrEmpty(error_message))
						{
							DialogManager.mInstance.CallAppliDialogBase(error_message,BaseDialog.ButtonType.Ok,null);
							m_subState = SubState.ERROR;
							break;
						}

						m_subState = SubState.END;
					}
					break;

				case SubState.ERROR:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						// 再読込
						m_resourceSelectType = DispType.MEMBER;
						m_state = State.MEMBERLIST_INIT;
					}
					break;

				case SubState.END:
					m_state = State.MAIN;
					break;

				case SubState.EXIT:
					if (!DialogManager.mInstance.IsExistDialogAll)
					{
						m_state = State.EXIT;
					}
					break;
			}
		}

		/// <summary>
		/// Shows the no-guild message once no other dialog is open, and returns to MAIN at once.
		/// Closing the message moves the scene to its free top screen through GoToFreeTop.
		/// </summary>
		public void proc_not_belong()
		{
			if (!DialogManager.mInstance.IsExistDialogAll)
			{
				// メッセージ表示
				DialogManager.mInstance.CallAppliDialogBase(
					string.Format(TextDataManager.Change("MSG_ERROR_33")),
					BaseDialog.ButtonType.Ok, (dialog, _result) =>
					{
						// フリーダムに移行
						m_unionScene.GoToFreeTop();
						return;
					});

				m_state = State.MAIN;
			}
		}


		// 外側のリストメッセージ
		private void updateListName(DispType disp_type = DispType.MEMBER )
		{
			// Picks the header for the list: a hit count for the invited and join request lists, a
			// search condition plus hit count for candidates, and the member list title for every
			// other type. The member count line is updated in every case.
			switch (disp_type)
			{
				case DispType.OFFER:
				case DispType.TO_JOIN:
					updateSearchNumMessage();
					break;
				case DispType.TO_OFFER:
					updateSearchMesageName();
					break;
				default:
					updateMemberListName();
					break;
			}
			updateMemberNumMesage();
		}

		// 検索条件メッセージ表示
		void updateSearchMesageName()
		{
			// The hit count is m_objectList.Count, so this must run after the list has been
			// rebuilt.
			string str = string.Empty;
			if (e_SearchText != null)
			{
				str = string.Format(TextDataManager.Change("MSG_COMMON_T_SEARCHCONDITION02"), m_searchKeyword);
				e_SearchText.text = str;
				e_SearchText.gameObject.SetActive(true);
			}
			if (e_SearchHitNumTitle != null)
			{
				e_SearchHitNumTitle.gameObject.SetActive(true);
			}

			// 検索件数
			if (e_SearchHitNumText != null)
			{
				int num = m_objectList.Count;
				str = string.Format(TextDataManager.Change("MSG_GUILD_T_OFFERLISTNUM"), num);
				e_SearchHitNumText.text = str;
				e_SearchHitNumText.gameObject.SetActive(true);
			}
		}

		// 検索条件メッセージ非表示
		void updateSearchNumMessage()
		{
			string str = string.Empty;
			if (e_SearchText != null)
			{
				e_SearchText.gameObject.SetActive(false);
			}
			if (e_SearchHitNumTitle != null)
			{
				e_SearchHitNumTitle.gameObject.SetActive(true);
			}

			// 検索件数
			if (e_SearchHitNumText != null)
			{
				int num = m_objectList.Count;
				str = string.Format(TextDataManager.Change("MSG_GUILD_T_OFFERLISTNUM"), num);
				e_SearchHitNumText.text = str;
				e_SearchHitNumText.gameObject.SetActive(true);
			}
		}

		// リストメッセージ表示
		void updateMemberListName()
		{
			string str = string.Empty;
			if (e_SearchText != null)
			{
				str = TextDataManager.Change("MSG_GUILD_T_MEMBERLISTNAME");
				e_SearchText.text = str;
				e_SearchText.gameObject.SetActive(true);
			}
			// 検索件数
			if (e_SearchHitNumTitle != null)
			{
				e_SearchHitNumTitle.gameObject.SetActive(false);
			}
			if (e_SearchHitNumText != null)
			{
				e_SearchHitNumText.gameObject.SetActive(false);
			}
		}

		// 表示件数更新
		void updateMemberNumMesage()
		{
			// Shows m_listNum against MAX_GUILD_USER, using the MSG_COMMON_B_GUILDMEMBERS_NUM text
			// as the format.
			string str = string.Empty;
			if(e_MemberNumText!=null)
			{
				int num = m_listNum;
				int max = GameConstantDataManager.Get( "MAX_GUILD_USER" ).intValue;
				str = string.Format(TextDataManager.Change("MSG_COMMON_B_GUILDMEMBERS_NUM"), num, max);
				e_MemberNumText.text = str;
			}
		}
		// 団員数加減算
		void addMember(int num)
		{
			// Adds to the shown member count and keeps it in 0..MAX_GUILD_USER. With a constant of
			// 30, 29 plus 1 gives 30, and 30 plus 1 stays 30.
			var lv = m_listNum + num;
			int max = GameConstantDataManager.Get( "MAX_GUILD_USER" ).intValue;
			m_listNum = Mathf.Clamp(lv, 0, max);
		}
		
		// リスト削除
		void resetMemberList()
		{
			// Empties the panel list and schedules every grid child for destruction. Unity's
			// Destroy takes effect at the end of the frame, so old children remain in the
			// hierarchy for the rest of this frame but are no longer in m_objectList.
			if (m_objectList != null)
			{
				m_objectList.Clear();
			}
			foreach (Transform child in e_GridLayout.transform)
			{
				GameObject.Destroy(child.gameObject);
			}
		}

		// リスト登録
		void updateMemberList(List<GuildMember> data_list, DispType disp_type = DispType.MEMBER)
		{
			// Rebuilds the grid from guild member data. It may switch the view to DISMISS_LEADER,
			// stops early when the invited list is opened on a full guild, sorts the data, creates
			// one panel per entry, sizes the grid and scroll area, and updates the headers.
			resetMemberList();

			UnionMessenger mes = UnionMessenger.Instance;

			// In the plain member view, the leader's last played time is compared, in UTC, with
			// the current time minus MASTER_CHANGE_LOGIN_DAY days. With 7 days, a leader who last
			// played 10 days ago is older than the limit, CompareTo returns a positive value and
			// the list switches to DISMISS_LEADER. Only the first row matching the leader's id is
			// checked.
			if (disp_type == DispType.MEMBER && data_list != null && mes != null && mes.mGuild != null)
			{
				// 団長が一定期間在籍してなかったら団長解任アクションをオンにする
				int master_id = mes.mGuild.master_user_id;
				for(int ii=0; ii<data_list.Count; ++ii)
				{
					if(master_id == data_list[ii].other_user.user_id)
					{
						int day = GameConstantDataManager.Get("MASTER_CHANGE_LOGIN_DAY").intValue;
						DateTime std_play_at = GameStateManager.GetTimeZoneTypeTime((int)GameStateManager.TimeZoneType.UTC).AddDays(-day);
						DateTime play_at = GameStateManager.GetTimeZoneTypeTime((int)GameStateManager.TimeZoneType.UTC, DateTime.Parse(data_list[ii].other_user.played_at));

						if(std_play_at.CompareTo(play_at)>0)
						{
							disp_type = DispType.DISMISS_LEADER;
						}
						break;
					}
				}
			}

			// 団員候補のお誘いが一杯
			m_objectList = new List<UnionMemberPanel>();
			// When the guild already has MAX_GUILD_USER members, the invited list shows the
			// full-guild text instead of rows. This return skips the panels and header updates,
			// and m_objectList stays empty.
			if (disp_type == DispType.OFFER && mes != null && mes.mGuild != null)
			{
				int max = GameConstantDataManager.Get( "MAX_GUILD_USER" ).intValue;
				int num = mes.mGuild.guild_member_count;

				if (max <= num)
				{
					string str = TextDataManager.Change("MSG_GUILD_T_GUILDMEMBERMAX");
					e_SearchNotFoundText.text = str;
					e_SearchNotFoundText.gameObject.SetActive(true);
					e_ScrollBar.gameObject.SetActive(false);
					return;
				}
			}

			int size = 0;
			if (e_GridLayout != null && data_list != null)
			{
				// Content height is top plus bottom padding plus one cell height and vertical
				// spacing per created row. For example, padding 10 and 10, cell 100, spacing 5 and
				// three rows give 20 + 3 × 105 = 335.
				float parts_height = e_GridLayout.cellSize.y;
				float height = (e_GridLayout.padding.top + e_GridLayout.padding.bottom);
				float parts_height2 = parts_height + e_GridLayout.spacing.y;

				// List.Sort orders the caller's list in place, so the list held by UnionMessenger
				// is reordered as well.
				data_list.Sort(new GuildMemberToSortAtPlayedAt());

				size = data_list.Count;

				// Only member-type views reset the shown member count. The leader change, sub
				// leader change, dismissal and other lists leave it unchanged.
				if (disp_type == DispType.MEMBER || disp_type == DispType.OTHER_MEMBER || disp_type == DispType.DISMISS_LEADER)
				{
					m_listNum = size;
				}

				if (e_UnionMemberPanelPrefab != null)
				{
					for (int i = 0; i < size; ++i)
					{
						var child = GameObject.Instantiate(e_UnionMemberPanelPrefab) as GameObject;
						child.transform.SetParent(e_GridLayout.transform);
						child.transform.localPosition = Vector3.zero;
						child.GetComponent<RectTransform>().localScale = Vector3.one;

						child.gameObject.SetActive(true);

						UnionMemberPanel unit_panel = child.GetComponent<UnionMemberPanel>();

						// The row index given here is what the panel later passes to
						// callbackMemberActionButton, and is stored in m_objectListNo.
						unit_panel.DataSet(i, data_list[i], disp_type);
						// パネルのボタンの登録
						unit_panel.SetPanelButtonEvent(new UnionMemberPanel.buttonEvent(callbackMemberPanelButton));
						unit_panel.SetActionButtonEvent(new UnionMemberPanel.actionButtonEvent(callbackMemberActionButton));

						m_objectList.Add(unit_panel);

						height += parts_height2;
					}
				}

				if (e_ScrollRect != null)
				{
					float g_height = 0;
					var gimage = e_GridLayout.GetComponent<RectTransform>();
					var wimage = e_ScrollRect.GetComponent<RectTransform>();
					if (gimage != null && wimage != null)
					{
						// The grid's pivot is expected at its centre, so y = -height/2 puts the
						// top of the content at the top of the viewport. With height 335 the grid
						// sits at -167.5.
						g_height = height;
						gimage.sizeDelta = new Vector2(gimage.sizeDelta.x, g_height);

						gimage.localPosition = new Vector3(
							gimage.localPosition.x,
							-(g_height / 2f),
							gimage.localPosition.z);

						e_ScrollRect.vertical = true;
						// When the content is shorter than the viewport, the grid takes the
						// viewport's height at y = 0 and vertical scrolling is turned off, so a
						// short list cannot be dragged.
						if (g_height < wimage.sizeDelta.y)
						{
							g_height = wimage.sizeDelta.y;
							e_ScrollRect.vertical = false;
							gimage.sizeDelta = new Vector2(gimage.sizeDelta.x, g_height);
							gimage.localPosition = new Vector3(
								gimage.localPosition.x,
								0,
								gimage.localPosition.z);
						}

						// Each rebuild scrolls back to the top.
						e_ScrollRect.verticalNormalizedPosition = 1f;
					}

					if (e_ScrollBar != null)
					{
						e_ScrollBar.gameObject.SetActive(((e_ScrollRect.GetComponent<RectTransform>().sizeDelta.y < g_height) && true));
					}
				}
			}
			else
			{
				// No grid or no data counts as zero members for the count display.
				m_listNum = 0;
			}

			// An empty list shows the "no results" text and hides the scroll bar. This path uses
			// e_SearchNotFoundText and e_ScrollBar without null checks, so both must be assigned.
			if (size > 0)
			{
				e_SearchNotFoundText.gameObject.SetActive(false);
			}
			else
			{
				string str = TextDataManager.Change("MSG_COMMON_T_NOSEARCH");
				e_SearchNotFoundText.text = str;
				e_SearchNotFoundText.gameObject.SetActive(true);
				e_ScrollBar.gameObject.SetActive(false);
			}

			updateListName(disp_type);
		}

		/// <summary>
		/// Same rebuild as the GuildMember overload for scout-type data, without the leader check,
		/// sorting, full-guild check or member count. Every panel is set up as TO_OFFER; disp_type
		/// only chooses the header text in updateListName.
		/// </summary>
		void updateMemberList(List<GuildScoutUser> data_list, DispType disp_type = DispType.TO_OFFER)
		{
			resetMemberList();

			m_objectList = new List<UnionMemberPanel>();

			int size = 0;
			if (e_GridLayout != null && data_list != null)
			{
				float parts_height = e_GridLayout.cellSize.y;
				float height = (e_GridLayout.padding.top + e_GridLayout.padding.bottom);
				float parts_height2 = parts_height + e_GridLayout.spacing.y;

				size = data_list.Count;

				if (e_UnionMemberPanelPrefab != null)
				{
					for (int i = 0; i < size; ++i)
					{
						var child = GameObject.Instantiate(e_UnionMemberPanelPrefab) as GameObject;
						child.transform.SetParent(e_GridLayout.transform);
						child.transform.localPosition = Vector3.zero;
						child.GetComponent<RectTransform>().localScale = Vector3.one;
						child.gameObject.SetActive(true);

						UnionMemberPanel unit_panel = child.GetComponent<UnionMemberPanel>();
						unit_panel.DataSet(i, data_list[i], DispType.TO_OFFER);
						// パネルのボタンの登録
						unit_panel.SetPanelButtonEvent(new UnionMemberPanel.buttonEvent(callbackMemberPanelButton));
						unit_panel.SetActionButtonEvent(new UnionMemberPanel.actionButtonEvent(callbackMemberActionButton));

						m_objectList.Add(unit_panel);

						height += parts_height2;
					}
				}

				if (e_ScrollRect != null)
				{
					float g_height = 0;
					var gimage = e_GridLayout.GetComponent<RectTransform>();
					var wimage = e_ScrollRect.GetComponent<RectTransform>();
					if (gimage != null && wimage != null)
					{
						g_height = height;
						gimage.sizeDelta = new Vector2(gimage.sizeDelta.x, g_height);

						gimage.localPosition = new Vector3(
							gimage.localPosition.x,
							-(g_height / 2f),
							gimage.localPosition.z);

						e_ScrollRect.vertical = true;
						if (g_height < wimage.sizeDelta.y)
						{
							g_height = wimage.sizeDelta.y;
							e_ScrollRect.vertical = false;
							gimage.sizeDelta = new Vector2(gimage.sizeDelta.x, g_height);
							gimage.localPosition = new Vector3(
								gimage.localPosition.x,
								0,
								gimage.localPosition.z);
						}

						e_ScrollRect.verticalNormalizedPosition = 1f;
					}

					if (e_ScrollBar != null)
					{
						e_ScrollBar.gameObject.SetActive(((e_ScrollRect.GetComponent<RectTransform>().sizeDelta.y < g_height) && true));
					}
				}
			}

			// The "no results" text is set on every call and shown only when no row was created.
			bool message_active = false;

			if (size == 0)
			{
				message_active = true;
				e_ScrollBar.gameObject.SetActive(false);
			}

			if (e_SearchNotFoundText != null)
			{
				string str = TextDataManager.Change("MSG_COMMON_T_NOSEARCH");
				e_SearchNotFoundText.text = str;
				e_SearchNotFoundText.gameObject.SetActive(message_active);
			}

			updateListName(disp_type);
		}


		// パネルボタン
		void callbackMemberPanelButton(GuildScoutUser data)
		{
			// Opens the club information view for the tapped row's user; a null entry does
			// nothing.
			if (data != null)
			{
				ClubInformation.CreateInstance();
				if (ClubInformation.IsInstance)
				{
					ClubInformation.Instance.SetActive(true);
					ClubInformation.Instance.SetOtherClubInfo(data.other_user);
				}
			}
		}

		// 指定パネル削除
		void deleteMemberListPanel(int no, DispType disp_type)
		{
			// Removes one row without a reload. It destroys the matching grid child, removes the
			// entry, renumbers the later rows so their stored index matches their position again,
			// and then recomputes the grid height from the remaining count. For example, removing
			// row 1 of 4 renumbers the old rows 2 and 3 as 1 and 2.
			if (m_objectList == null)
			{
				return;
			}

			foreach (Transform child in e_GridLayout.transform)
			{
				if (child.gameObject == m_objectList[no].gameObject)
				{
					GameObject.Destroy(child.gameObject);
					break;
				}
			}
			m_objectList.RemoveAt(no);

			// Only the rows after the removed one change position, so the earlier rows keep their
			// numbers.
			for (int ii = no; ii < m_objectList.Count; ++ii)
			{
				m_objectList[ii].ResetupListNo(ii);
			}

			int size = m_objectList.Count;
			// An empty list skips the resize and only shows the "no results" state below.
			if (e_GridLayout != null && 0 < size)
			{
				float parts_height = e_GridLayout.cellSize.y;
				float height = (e_GridLayout.padding.top + e_GridLayout.padding.bottom);
				float parts_height2 = parts_height + e_GridLayout.spacing.y;
				height += parts_height2 * m_objectList.Count;

				if (e_ScrollRect != null)
				{
					float g_height = 0;
					var gimage = e_GridLayout.GetComponent<RectTransform>();
					var wimage = e_ScrollRect.GetComponent<RectTransform>();
					if (gimage != null && wimage != null)
					{
						g_height = height;
						gimage.sizeDelta = new Vector2(gimage.sizeDelta.x, g_height);

						gimage.localPosition = new Vector3(
							gimage.localPosition.x,
							-(g_height / 2f),
							gimage.localPosition.z);

						e_ScrollRect.vertical = true;
						if (g_height < wimage.sizeDelta.y)
						{
							g_height = wimage.sizeDelta.y;
							e_ScrollRect.vertical = false;
							gimage.sizeDelta = new Vector2(gimage.sizeDelta.x, g_height);
							gimage.localPosition = new Vector3(
								gimage.localPosition.x,
								0,
								gimage.localPosition.z);
						}

						e_ScrollRect.verticalNormalizedPosition = 1f;
					}

					if (e_ScrollBar != null)
					{
						e_ScrollBar.gameObject.SetActive(((e_ScrollRect.GetComponent<RectTransform>().sizeDelta.y < g_height) && true));
					}
				}
			}

			bool message_active = false;

			if (size == 0)
			{
				message_active = true;
				e_ScrollBar.gameObject.SetActive(false);
			}

			if (e_SearchNotFoundText != null)
			{
				e_SearchNotFoundText.gameObject.SetActive(message_active);
			}

			updateListName(disp_type);
		}


		// アクションボタン
		public void callbackMemberActionButton(UnionMemberPanel.ButtonType type, GuildScoutUser data, int no)
		{
			// Stores the row index and target for the chosen action, plays the confirm sound and
			// starts the matching state directly. Update does not reset m_subState for this
			// change, so the action begins from the INIT value left when the screen last returned
			// to MAIN. Button types not listed below change nothing except the stored index.
			m_objectListNo = no;
			Sound.PlayDecideSE();

			switch (type)
			{
				case UnionMemberPanel.ButtonType.APPOINT_LEADER:
					{
						m_GuildScoutUserData = data;
						m_state = State.APPOINT_LEADER;
					}
					break;

				case UnionMemberPanel.ButtonType.DISMISS_LEADER:
					{
						m_GuildScoutUserData = data;
						m_state = State.DISMISS_LEADER;
					}
					break;

				case UnionMemberPanel.ButtonType.APPOINT_SUB_LEADER:
					{
						m_GuildScoutUserData = data;
						m_state = State.APPOINT_SUB_LEADER;
					}
					break;

				case UnionMemberPanel.ButtonType.DISMISS_SUB_LEADER:
					{
						m_GuildScoutUserData = data;
						m_state = State.DISMISS_SUB_LEADER;
					}
					break;
				case UnionMemberPanel.ButtonType.DISCHAGE:
					{
						m_GuildScoutUserData = data;
						m_state = State.DISCHAGE;
					}
					break;
				case UnionMemberPanel.ButtonType.APPROVAL:
					{
						m_GuildScoutUserData = data;
						m_state = State.APPROVAL;
					}
					break;
				case UnionMemberPanel.ButtonType.DENIAL:
					{
						m_GuildScoutUserData = data;
						m_state = State.DENIAL;
					}
					break;
				case UnionMemberPanel.ButtonType.OFFER:
					{
						m_GuildScoutUserData = data;
						m_state = State.OFFER;
					}
					break;
				case UnionMemberPanel.ButtonType.CANCEL:
					{
						m_GuildScoutUserData = data;
						m_state = State.OFFER_CANCEL;
					}
					break;
			}
		}
	}
}
