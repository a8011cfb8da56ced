/*
 * Top menu of the free-union area, with three panels: search, offer and make. Init sets the title,
 * starts the In animation and the telop, and fills each panel's title, info and badge from the
 * parallel message tables. It then restores the scroll focus from UnionMessenger and enters
 * TUTORIAL_CHECK. Update runs that check once: on the first visit a secretary dialog appears, and
 * its callback saves the flag and returns to NONE; later visits go straight to NONE. The click
 * handlers act only in NONE. Each scrolls to its panel, stores that panel as the focus for the
 * next visit, and asks the scene to navigate.
 */
using UnityEngine;
using UnityEngine.UI;
using Network;

namespace UnionClient
{
	/// <summary>
	/// ユニオン（フリー）画面：トップ
	/// </summary>
	public class UnionFreeTop : MonoBehaviour
	{
		public UnionPanelManager e_UnionPanelManager;
		/// <summary>
		/// Indexed by PanelType; a slot left null is skipped by initPanel.
		/// </summary>
		public UnionFreeTopPanel[] e_PanelList = new UnionFreeTopPanel[(int)PanelType.NUM];
		public Text e_TextTitle;
		public CampaignTelopScroll e_CampaignTelop;
		public Animator e_Animator;

		public enum PanelType
		{
			SEARCH,
			OFFER,
			MAKE,
			NUM,
		}

		/// <summary>
		/// The title and info tables are indexed by PanelType and must follow the enum order; NUM
		/// sets the size of both tables and the panel array.
		/// </summary>
		private static readonly string[] PANEL_TITLE_MSG_ID_TABLE = new string[(int)PanelType.NUM]{
			TextDataManager.MSG_GUILD_B_GUILDSEARCHTITLE,
			TextDataManager.MSG_GUILD_B_GUILDOFFERTITLE,
			TextDataManager.MSG_GUILD_B_GUILDBUILDTITLE,
		};
		private static readonly string[] PANEL_INFO_MSG_ID_TABLE = new string[(int)PanelType.NUM]{
			TextDataManager.MSG_GUILD_T_GUILDSEARCHINFO,
			TextDataManager.MSG_GUILD_T_GUILDOFFERINFO,
			TextDataManager.MSG_GUILD_T_GUILDBUILDINFO,
		};

		/// <summary>
		/// ステート
		/// </summary>
		enum State
		{
			NONE,
			TUTORIAL_CHECK,     // チュートリアルチェック
			TUTORIAL_WAIT,      // チュートリアルダイアログ待ち
			NUM
		};
		
		UnionScene	m_unionScene;
		/// <summary>
		/// Init sets TUTORIAL_CHECK, and clicks stay blocked until the tutorial step returns to
		/// NONE.
		/// </summary>
		State m_state = State.NONE;

		//--------------------------------------------------------------

		void Update()
		{
			switch (m_state)
			{
				case State.TUTORIAL_CHECK:
					stateTutorialCheck();
					break;
				case State.TUTORIAL_WAIT:
					stateTutorialWait();
					break;
				case State.NONE:
				default:
					break;
			}
		}

		//--------------------------------------------------------------

		///<summary>
		/// チュートリアルチェック
		/// </summary>
		private void stateTutorialCheck()
		{
			// ユニオンフリートップ画面を開いたのが初めてなら、チュートリアルダイアログを表示
			if ( !SaveDataManager.Data.m_TutorialEventData.GetFirstFlag("guild_guide_end") )
			{
				DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change("MSG_TOP_S_ADVICE"),
					GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY86000"),
					(Dialog dialog2, int result2) =>
					{
						SaveDataManager.Data.m_TutorialEventData.SetFirstFlag("guild_guide_end");
						m_state = State.NONE;
					}, false);

				// The state waits here; the dialog callback, not Update, moves it back to NONE.
				m_state = State.TUTORIAL_WAIT;
			}
			else
			{
				m_state = State.NONE;
			}
		}

		/// <summary>
		/// チュートリアルダイアログ待ち
		/// </summary>
		private void stateTutorialWait()
		{
			// チュートリアルダイアログのコールバック処理でステートを切り替える
		}

		public void AutoScrollPanel(PanelType panel_type)
		{
			if (e_UnionPanelManager != null)
			{
				e_UnionPanelManager.AutoScroll((int)panel_type);
			}
		}

		/// <summary>
		/// 「ユニオンを探す」タッチ
		/// </summary>
		public void OnClickSearch()
		{
			if (m_state != State.NONE)
				return;

			Sound.PlayDecideSE();
			
			AutoScrollPanel(PanelType.SEARCH);
			// The stored focus is what initForcus restores when this screen is built again.
			UnionMessenger.Instance.SetFreeForcusPanel((int)PanelType.SEARCH);

			if (m_unionScene != null)
			{
				m_unionScene.GoToFreeSearch();
			}
		}

		/// <summary>
		/// 「勧誘される」タッチ
		/// </summary>
		public void OnClickOffer()
		{
			if (m_state != State.NONE)
				return;

			Sound.PlayDecideSE();
			
			AutoScrollPanel(PanelType.OFFER);
			UnionMessenger.Instance.SetFreeForcusPanel((int)PanelType.OFFER);

			if ( m_unionScene != null )
			{
				// With no stored scout user the player goes to the offer register screen; with
				// one, to the offer list.
				if (UnionMessenger.Instance.mGuildScoutUser == null)
				{
					m_unionScene.GoToFreeOffer();
				}
				else
				{
					m_unionScene.GoToFreeOfferList();
				}
			}
		}

		/// <summary>
		/// 「ユニオンを作る」タッチ
		/// </summary>
		public void OnClickMake()
		{
			if (m_state != State.NONE)
				return;

			Sound.PlayDecideSE();
			
			AutoScrollPanel(PanelType.MAKE);
			UnionMessenger.Instance.SetFreeForcusPanel((int)PanelType.MAKE);

			if ( m_unionScene != null )
			{
				m_unionScene.GoToFreeMake();
			}
		}

		//--------------------------------------------------------------
		
		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <param name="union_scene">親画面</param>
		public void Init(UnionScene union_scene)
		{
			m_unionScene = union_scene;

			if ( e_TextTitle != null )
			{
				e_TextTitle.text = TextDataManager.Change(TextDataManager.MSG_TOP_MENU_T_GUILD);
			}

			// アニメーション（In）開始
			if (e_Animator != null)
			{
				e_Animator.Play("In");
			}

			//流れるメッセージ設定
			initCampaignTelop();

			initPanel();
			initForcus();

			m_state = State.TUTORIAL_CHECK;
		}

		//--------------------------------------------------------------

		private void initCampaignTelop()
		{
			if (e_CampaignTelop != null)
			{
				e_CampaignTelop.AllClear();
				e_CampaignTelop.AddType(UnionScene.m_CampaignKeyList);
				e_CampaignTelop.AddString(TextDataManager.Change(TextDataManager.MSG_GUILD_T_GUIDE01));
				e_CampaignTelop.startTelop(0);
			}
		}

		private void initPanel()
		{
			for (int i = 0; i < (int)PanelType.NUM; ++i)
			{
				if (e_PanelList[i] != null)
				{
					int badge_count = 0;
					// Only the OFFER panel can get a badge. When a scout user exists, its count is
					// the number of guild statuses; for example, 3 statuses give a badge of 3. The
					// other panels pass 0, which hides the badge.
					if (i == (int)PanelType.OFFER && UnionMessenger.Instance.mGuildScoutUser != null && UnionMessenger.Instance.mGuildStatuses != null)
					{
						badge_count = UnionMessenger.Instance.mGuildStatuses.Count;
					}

					string title = TextDataManager.Change(PANEL_TITLE_MSG_ID_TABLE[i]);
					string info = TextDataManager.Change(PANEL_INFO_MSG_ID_TABLE[i]);
					e_PanelList[i].Init(title, info, badge_count);
				}
			}
		}

		private void initForcus()
		{
			if (e_UnionPanelManager != null)
			{
				// Restores the panel that was last touched, as stored by the click handlers.
				e_UnionPanelManager.InitScrollForcus(UnionMessenger.Instance.mFreeForcusPanel);
			}
		}
	}
}
