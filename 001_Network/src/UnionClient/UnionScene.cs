using UnityEngine;

namespace UnionClient
{
	/// <summary>
	/// ユニオン（ギルド）シーン．
	/// The scene shows one of its screens at a time: the lobby of the player's union, or, without a
	/// union, the free top and its search, offer and make screens; the lobby's box button opens the
	/// union box. The screens ask for the next one through the GoTo methods. The union rental windows open the rental scene over this one; the
	/// state is FREE_END once such a window has closed.
	/// </summary>
	public class UnionScene : SceneBaseInMenuCommon
	{
		public enum State
		{
			NONE,
			LOBBY,				// 所属ユニオン
			FREE_TOP,			// 未所属トップ
			FREE_SEARCH,		// ユニオン検索（未所属）
			FREE_MAKE,			// ユニオン作成
			FREE_OFFER,			// 加入希望の登録
			FREE_OFFER_LIST,	// 受けた勧誘の一覧
			MEMBER,				// メンバー一覧
			SEARCH,				// ユニオン検索
			INFO,				// 試合情報
			TROPHY_ROOM,		// トロフィールーム
			CUP_INFO,			// ユニオンカップ情報
			CUP_HISTORY,		// ユニオンカップ履歴
			BOX,				// ユニオンボックス
			FREE_RENTAL,		// レンタル画面を表示中
			FREE_END,			// レンタル画面を閉じた
		}

		/// <summary>
		/// ユニオン画面のテロップに出すキャンペーン（ユニオンポイント増加）
		/// </summary>
		public static readonly string[] m_CampaignKeyList = new string[]
		{
			"CAMPAIGN_TYPE_CAREER_GUILD_POINT_UP",
			"CAMPAIGN_TYPE_INDIVIDUAL_GUILD_POINT_UP",
			"CAMPAIGN_TYPE_TACTICAL_GUILD_POINT_UP",
		};

		public UnionLobby			e_UnionLobby;
		public UnionFreeTop			e_UnionFreeTop;
		public UnionFreeOfferSet	e_UnionFreeOfferSet;
		public UnionFreeOfferList	e_UnionFreeOfferList;
		public UnionMember			e_UnionMember;
		public UnionSearch			e_UnionSearch;
		public UnionFreeMake		e_UnionFreeMake;
		public GameObject			e_UnionInfo;
		public GameObject			e_UnionTrophyRoom;
		public GameObject			e_UnionCupInfo;
		public GameObject			e_UnionCupHistory;
		public UnionBox				e_UnionBox;

		private State					m_state = State.NONE;
		private State					m_prevState = State.NONE;	// 戻る先
		private RentalPlayer.WINDOW		m_rentalWindow;
		private bool					m_isRentalOpen = false;
		private bool					m_isGetGuild = false;
		private bool					m_isGetMembers = false;
		private UnionMember.Mode		m_memberMode;

		void Awake()
		{
			SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.UNION, this);
			ActivateScene(false, false);
		}

		protected override void init()
		{
			base.init();
			MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER);
			MenuCommon.Instance.SetOnButtonClickReturnCallback(OnButtonClickReturn);
			m_prevState = State.NONE;
			// The screens show the union that the messenger holds: the player's own is fetched
			// before the first screen is chosen (waitInit).
			changeState(State.NONE);
			UnionMessenger.Instance.GetGuild();
			m_isGetGuild = true;
		}

		/// <summary>
		/// Waits for the player's union; with one the lobby opens, without one (GUILD_NOT_BELONG) the
		/// free top.
		/// </summary>
		protected override bool waitInit()
		{
			if (m_isGetGuild)
			{
				if (UnionMessenger.Instance.IsConnect())
				{
					return false;
				}
				m_isGetGuild = false;
				if (UnionMessenger.Instance.mGuild != null)
				{
					GoToUnionTop();
				}
				else
				{
					GoToFreeTop();
				}
			}
			return base.waitInit();
		}

		void Update()
		{
			// The phone's back key does what the header's back does.
			BackButtonManager.Instance.BackButtonProc(gameObject);
			// The player's union fetched for the lobby (GoToUnionTop) opens its screen as at the start.
			if (m_isGetGuild)
			{
				waitInit();
			}
			if (m_isGetMembers && !UnionMessenger.Instance.IsConnect())
			{
				m_isGetMembers = false;
				e_UnionMember = reopen(e_UnionMember);
				changeState(State.MEMBER);
				e_UnionMember.Init(this, m_memberMode);
			}

			switch (m_state)
			{
				case State.FREE_RENTAL:
					// The rental scene is loaded on request; its window opens once it is there and
					// the state ends when the window has closed the scene.
					if (!m_isRentalOpen)
					{
						if (RentalPlayer.IsLoaded())
						{
							RentalPlayer.SceneSetActive(true);
							RentalPlayer.GetScene().Init(m_rentalWindow, true);
							m_isRentalOpen = true;
						}
					}
					else if (!RentalPlayer.IsActive())
					{
						m_isRentalOpen = false;
						MenuCommon.Instance.SetOnButtonClickReturnCallback(OnButtonClickReturn);
						m_state = State.FREE_END;
					}
					break;
			}
		}

		public State GetNowState()
		{
			return m_state;
		}

		/// <summary>
		/// 前回のユニオンカップに参加したか（履歴を見られるか）
		/// </summary>
		public bool IsPreviousCup()
		{
			return UnionMessenger.Instance.mCurrentGuildCupResult != null;
		}

		#region 画面遷移

		public void GoToUnionTop()
		{
			// The lobby shows the union that the messenger holds: where it holds none (an offer
			// accepted) or another than the player's, the player's is fetched first (Update).
			if (UnionMessenger.Instance.mGuild == null || UnionMessenger.Instance.mGuild.guild_id != GameStateManager.mUserData.mValue.guild_id)
			{
				UnionMessenger.Instance.GetGuild();
				m_isGetGuild = true;
				return;
			}
			e_UnionLobby = reopen(e_UnionLobby);
			changeState(State.LOBBY);
			e_UnionLobby.Init(this);
		}

		public void GoToFreeTop()
		{
			changeState(State.FREE_TOP);
			e_UnionFreeTop.Init(this);
		}

		public void GoToFreeSearch()
		{
			changeState(State.FREE_SEARCH);
			e_UnionSearch.Init(this, UnionMessenger.UnionSearchMode.FREE_SEARCH);
		}

		public void GoToFreeMake()
		{
			changeState(State.FREE_MAKE);
			e_UnionFreeMake.Init(this);
		}

		public void GoToFreeOffer()
		{
			changeState(State.FREE_OFFER);
			e_UnionFreeOfferSet.Init(this, UnionFreeOfferSet.Type.SET_OFFER);
		}

		public void GoToFreeOfferList()
		{
			changeState(State.FREE_OFFER_LIST);
			e_UnionFreeOfferList.Init(this);
		}

		/// <summary>
		/// メンバー一覧：guild が null なら自分のユニオン
		/// </summary>
		public void GoToUnionMember(Guild guild)
		{
			// The member screen shows the members that the messenger holds: they are fetched
			// first, and the screen opens with the reply (Update).
			UnionMessenger.Instance.GetGuildUsers(guild == null ? (int?)null : guild.guild_id);
			m_memberMode = guild == null ? UnionMember.Mode.MEMBER : UnionMember.Mode.OTHER_MEMBER;
			m_isGetMembers = true;
		}

		public void GoToUnionSearch()
		{
			changeState(State.SEARCH);
			e_UnionSearch.Init(this, UnionMessenger.UnionSearchMode.SCOUT);
		}

		public void GoToUnionInfo()
		{
			changeState(State.INFO);
		}

		public void GoToUnionTrophyRoom(int guild_id)
		{
			UnionMessenger.Instance.GetGuildAchievements(guild_id);
			changeState(State.TROPHY_ROOM);
		}

		public void GoToUnionCupInfo()
		{
			changeState(State.CUP_INFO);
		}

		public void GoToUnionCupHistory()
		{
			changeState(State.CUP_HISTORY);
		}

		/// <summary>
		/// ユニオンボックス：ロビーのボタンから
		/// </summary>
		public void ClickUnionBox()
		{
			changeState(State.BOX);
			e_UnionBox.Init(this);
		}

		/// <summary>
		/// メンバーレンタル：ユニオンのヘルパー設定を開く
		/// </summary>
		public void ClickUnionPlayer()
		{
			openRental(RentalPlayer.WINDOW.GUILD);
		}

		/// <summary>
		/// 選手レンタル：ヘルパー設定を開く
		/// </summary>
		public void ClickUnionRental()
		{
			openRental(RentalPlayer.WINDOW.HELPER);
		}

		/// <summary>
		/// 戻る：下位の画面からはその前の画面へ、最上位からはトップへ
		/// </summary>
		public void OnButtonClickReturn()
		{
			if (m_state == State.FREE_RENTAL)
			{
				return;
			}
			if (m_state == State.LOBBY || m_state == State.FREE_TOP || m_prevState == State.NONE)
			{
				SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TOP, true);
				return;
			}
			if (m_prevState == State.LOBBY || isBelongUnion())
			{
				GoToUnionTop();
			}
			else
			{
				GoToFreeTop();
			}
		}

		#endregion

		private bool isBelongUnion()
		{
			return GameStateManager.mUserData.mValue.guild_id != 0;
		}

		private void openRental(RentalPlayer.WINDOW window)
		{
			m_rentalWindow = window;
			m_isRentalOpen = false;
			if (!RentalPlayer.IsLoaded())
			{
				RentalPlayer.SceneLoad();
			}
			m_state = State.FREE_RENTAL;
		}

		// The lobby and the member screen build themselves in their Start: each opens as a new copy of
		// its object, as a screen's prefab does.
		private T reopen<T>(T screen) where T : Component
		{
			T copy = Instantiate(screen);
			copy.name = screen.name;
			copy.transform.SetParent(screen.transform.parent, false);
			Destroy(screen.gameObject);
			return copy;
		}

		// 画面を切り替える
		private void changeState(State state)
		{
			if (m_state != State.FREE_RENTAL && m_state != State.FREE_END)
			{
				m_prevState = m_state;
			}
			m_state = state;
			// The header's back is the scene's again where a view (the offer form) had set its own.
			MenuCommon.Instance.SetOnButtonClickReturnCallback(OnButtonClickReturn);

			e_UnionLobby.gameObject.SetActive(state == State.LOBBY);
			e_UnionFreeTop.gameObject.SetActive(state == State.FREE_TOP);
			e_UnionFreeOfferSet.gameObject.SetActive(state == State.FREE_OFFER);
			e_UnionFreeOfferList.gameObject.SetActive(state == State.FREE_OFFER_LIST);
			e_UnionMember.gameObject.SetActive(state == State.MEMBER);
			e_UnionSearch.gameObject.SetActive(state == State.SEARCH || state == State.FREE_SEARCH);
			e_UnionFreeMake.gameObject.SetActive(state == State.FREE_MAKE);
			e_UnionInfo.SetActive(state == State.INFO);
			e_UnionTrophyRoom.SetActive(state == State.TROPHY_ROOM);
			e_UnionCupInfo.SetActive(state == State.CUP_INFO);
			e_UnionCupHistory.SetActive(state == State.CUP_HISTORY);
			e_UnionBox.gameObject.SetActive(state == State.BOX);
		}
	}
}
