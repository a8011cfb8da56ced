/*
 * Lists every result of the last draw as one panel per entry in mGachaResults, built from a
 * footballer or item prefab under a grid layout. The layout is sized and centred to fit its rows.
 * generate runs on each enable and from Refresh, always clearing earlier panels first. It computes
 * boMailbox, one flag passed to every panel, from the transaction key, the retry count and the
 * timer. It also lights the OK button's TapHere child during the early tutorial step.
 * ClickOkButton hides the view, ends the tutorial button, may advance the scene tutorial, and
 * starts the review once.
 */
namespace Scout
{
	using System.Collections.Generic;

	using UnityEngine;
    using UnityEngine.UI;

    public class ScoutResultEleven : ScoutBase
    {
		// ScoutScene.
		public ScoutScene						eScoutScene;

		// Title Text.
		public Text								eTitleText;

		// Text : Message.
		public Text								eText;

		// Text : Subtitle.
		public Text								eTextSubTitle;
        
		// スクロールバー.
		public Scrollbar						eScrollbar;

		// ドラッグ反転スクロール.
		public ScrollRect						eScrollRect;

		// レイアウト.
		public GridLayoutGroup					eLayout;

		// Prafab.
		public GameObject[]						ePanels;

		/// <summary>
		/// Must have a child named TapHere whenever the tutorial condition in generate holds,
		/// because its gameObject is read right after Find.
		/// </summary>
		public GameObject eButtonOK;

		/// <summary>
		/// Components of the panels initialized in generate; clear destroys their GameObjects and
		/// resets this to null.
		/// </summary>
		private List<ScoutBase>					m_elevenPanel;

		/// <summary>
		/// Divisor that centres the layout: y = (viewport height − fit) / 2.
		/// </summary>
		private readonly int					LAYOUT_POS_CORECTION		=	2;

		void Awake()
		{
			m_elevenPanel                       = null;
		}

		private void OnEnable()
        {
			generate();
		}
    
		/// <summary>
		/// Hiding through this override also destroys the result panels and empties the labels.
		/// </summary>
		public override void SetActive(bool active)
		{
			// Inter class processes.
			base.SetActive(active);

			// Active is false ?
			if (!active)
			{
				clear();
			}
		}

		/*
         *	OK Button.
         */
		public void ClickOkButton()
        {
			// Panel.off.
			gameObject.SetActive(false);

			// チュートリアルフラグ解放
			TutorialManager.GetInstance().EndButton();

			{
				// The scene tutorial advances only while the compulsory tutorial is unfinished,
				// the first gacha has been played and the user team has not yet been saved.
				if (eScoutScene != null && eScoutScene.eScoutTutorial != null)
				{
					bool bCompEnd = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_COMPULSORY_END" );
					bool bPlayGacha1 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_PLAY_GACHA_1" );
					bool bSaveUsrTeam1 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_SAVE_USER_TEAM_1" );

					if ( (false == bCompEnd) &&
						 (true == bPlayGacha1) &&
						 (false == bSaveUsrTeam1 ) )
					{
						eScoutScene.eScoutTutorial.TutorialProc( ScoutScene.State.RESULT );
					}
				}
			}
			// Review.
			if (eScoutScene != null && eScoutScene.m_elevenScoutReview == true)
			{
				// The eleven-review flag is cleared right after starting, so a later OK press does
				// not start the review again.
				eScoutScene.StartReview(false, true, false);
				eScoutScene.m_elevenScoutReview = false;
			}

			// SE.
			Sound.PlayDecideSE();
        }

		/// <summary>
		/// Rebuilds in place without toggling the object; generate's clear removes the old panels
		/// first.
		/// </summary>
		public void Refresh()
        {
			generate();
		}

		private void generate()
		{
			clear();

			if (eScoutScene == null) return;
		
			ScoutScene i							= eScoutScene;
			if(i == null) return;
	
			Messanger message						= i.GetMessanger();
			bool boMailbox							= false;
			if (message != null       &&
				message.mUserGachas != null &&
				message.mUserGachas.Count > i.mGachaId  &&
				message.mUserGachas[i.mGachaId] != null)
			{
				GachaSchedulesData scheduleGacha	= GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(message.mUserGachas[i.mGachaId].gacha_schedule_id);

				// boMailbox is false only when a transaction key exists, mRetryNum is below the
				// schedule's retry_num and the elapsed-limit span is non-zero. Example: key set,
				// mRetryNum 1, retry_num 3 and a non-zero span give false; mRetryNum 3 gives true.
				// It stays false when the user gacha guard fails, and the schedule lookup must
				// succeed here.
				System.TimeSpan ts = message.TimerGetElapsedLimit(false);
				boMailbox							= !(message.mTransactionKey != null && 
														message.mRetryNum < scheduleGacha.retry_num &&
														System.TimeSpan.Compare(ts, System.TimeSpan.Zero) != 0);
				scheduleGacha						= null;
			}
			if (message != null && message.mGachaResults != null)
			{
				if (eTitleText != null)
				{
					eTitleText.text					= TextDataManager.Change("MSG_GACHA_LIST_01");
				}

				if (eText != null)
				{
					// Chooses all-player, all-item or mixed wording; if none of the three checks
					// matches, the label keeps the empty text set by clear.
					if (ScoutScene.IsGachaResultAllPlayer(message.mGachaResults))
					{
                        eText.text = StringUtility.Format(TextDataManager.Change("MSG_GACHARESULT_D_CHECK17"), message.mGachaResults.Count.ToString());
					}
					else if(ScoutScene.IsGachaResultAllItem(message.mGachaResults))
					{
						eText.text					= StringUtility.Format(TextDataManager.Change("MSG_GACHARESULT_D_CHECK17_ITEM"), message.mGachaResults.Count.ToString());
					}
					else if(ScoutScene.IsGachaResultMixture(message.mGachaResults))
					{
                        eText.text = StringUtility.Format(TextDataManager.Change("MSG_GACHARESULT_D_CHECK17_MIX"), ScoutScene.GetGachaResultPlayerCount(message.mGachaResults).ToString(), ScoutScene.GetGachaResultItemCount(message.mGachaResults).ToString());
					}
				}

				if (eTextSubTitle != null)
				{
					eTextSubTitle.text				= TextDataManager.Change("MSG_GACHA_LIST_02");
				}

				// Create panel.
				m_elevenPanel						= new List<ScoutBase>();

				// Take a sample.
				for (int j = 0; j < message.mGachaResults.Count; j++)
				{
					// Take a sample.
					GameObject panel				= (GameObject)Instantiate(ePanels[message.mGachaResults[j].target_type]);
					// target_type indexes ePanels, so each result type needs a prefab at that
					// slot. The loop index j is passed to each panel's Init along with boMailbox.
					panel.transform.SetParent(eLayout.transform);

					if (ScoutScene.IsCategoryFootballer(message.mGachaResults[j].target_type))
					{
						ElevenFootballer ef			= panel.GetComponent<ElevenFootballer>();
						// Player data is built with the scene's m_UsedMyTicket, and the entry's
						// cnt is passed to both SetupMyTeam and Init.
						OwnedFootballerData fd		= ScoutScene.GetOwnedFootballerData(message.mGachaResults[j], eScoutScene.m_UsedMyTicket);
						if (ef != null && fd != null)
						{
							fd.SetupMyTeam(message.mGachaResults[j].cnt);
							ef.Init(ref fd, message.mGachaResults[j].cnt, message.mGachaResults[j].gacha_result, boMailbox, j);
							m_elevenPanel.Add(ef);
						}
						ef							= null;
						if (fd != null)
						{
							fd.pcData				= null;
							fd.commonData			= null;
							fd.dynamicData			= null;
							fd.levelData			= null;
							fd						= null;
						}
					}
					else if(message.mGachaResults[j].target_type == ScoutScene.TargetTypeItem)
					{
						ElevenItem ei				= panel.GetComponent<ElevenItem>();
						// Item panels get the entry's count, result value, boMailbox and index; an
						// entry with no item data is left untracked.
						ItemData id					= ScoutScene.GetItemData(message.mGachaResults[j]);
						if (ei != null && id != null)
						{
							ei.Init(ref id, message.mGachaResults[j].cnt, message.mGachaResults[j].gacha_result, boMailbox, j);
							m_elevenPanel.Add(ei);
						}
						ei							= null;
						id							= null;
					}

					// Arrange coordinates.
					RectTransform rectTransform				= panel.transform.GetComponent<RectTransform>();
					// SetParent keeps world values by default, so z and scale are reset to sit
					// flat at unit scale in the layout.
					rectTransform.localPosition				= new Vector3(rectTransform.localPosition.x, rectTransform.localPosition.y, 0.0f);
					rectTransform.localScale				= Vector3.one;
				}

				// Layoutの数から必要なサイズを割り出す.
				float fit										= 0.0f;
				RectTransform parent							= eLayout.GetComponent<RectTransform>();
				RectTransform scrollRect						= eScrollRect.GetComponent<RectTransform>();
				// Uses the same height formula as the addition list, but centres with (viewport −
				// fit) / 2. Example: viewport 600 and fit 800 give y = -100, leaving the content
				// to scroll.
				if (parent != null && scrollRect != null)
				{
					// レイアウトサイズ.
					fit											=	(int)eLayout.cellSize.y						*	//	GridLayoutGroupのCell部.
																	((m_elevenPanel.Count +
																	  eLayout.constraintCount - 1) /
																	 eLayout.constraintCount)					+	//	GridLayoutGroupのCell部*行数.
																	((int)eLayout.spacing.y						*	//	GridLayoutGroupのspacingY.
																	((m_elevenPanel.Count +
																	  eLayout.constraintCount - 1) /
																	 eLayout.constraintCount) - 1)				+   //	GridLayoutGroupの間隔*行数.
																	(eLayout.padding.top +
																	 eLayout.padding.bottom);					//	GridLayoutGroupの上下padding.

					// Layoutサイズの設定.
				    parent.sizeDelta							= new Vector2(parent.sizeDelta.x, fit);

					// Layoutの大きさから座標を割り出す.
					float y	= (scrollRect.sizeDelta.y - fit) / LAYOUT_POS_CORECTION;
					parent.localPosition						=	new Vector3(
																			parent.localPosition.x,
																			y,
																			parent.localPosition.z);

					// スクロールか固定か.
				    eScrollRect.vertical						= true;

				    // Content shorter than the viewport is stretched to it, scrolling is disabled,
				    // and y becomes 0, which also keeps the scrollbar hidden below.
				    if (fit < scrollRect.sizeDelta.y)
				    {
						// 足りない場合はScrollRectの大きさに.
						fit										= scrollRect.sizeDelta.y;
						eScrollRect.vertical					= false;

						// Scrollしない場合はLayoutサイズの変更.
				        parent.sizeDelta						= new Vector2(parent.sizeDelta.x, fit);

						parent.localPosition					=	new Vector3(
																		parent.localPosition.x,
																		0.0f,
																		parent.localPosition.z);
				    }
				}

				// スクロールバーを表示するかどうか.
				eScrollbar.gameObject.SetActive(eScrollRect.GetComponent<RectTransform>().sizeDelta.y < eLayout.GetComponent<RectTransform>().sizeDelta.y && true);
			}
			message										= null;
			
			// The tutorial check runs even when there were no results to list.
			bool bCompEnd = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_COMPULSORY_END" );
			bool bPlayGacha1 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_PLAY_GACHA_1" );
			bool bSaveUsrTeam1 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_SAVE_USER_TEAM_1" );

			if ( (false == bCompEnd) &&
					(true == bPlayGacha1) &&
					(false == bSaveUsrTeam1 ) &&
					(eButtonOK != null) )
			{
				GameObject tapHereObj = eButtonOK.transform.Find("TapHere").gameObject;
				if ( tapHereObj != null )
					tapHereObj.SetActive( true );
			}
		}

		/// <summary>
		/// Labels are emptied, and each tracked panel runs its own SetActive(false) before its
		/// GameObject is destroyed.
		/// </summary>
		private void clear()
        {
			if (eTitleText != null)
            {
				eTitleText.text						= string.Empty;
			}

			if (eText != null)
            {
				eText.text							= string.Empty;
			}

			if (eTextSubTitle != null)
			{
				eTextSubTitle.text					= string.Empty;
			}

			if (m_elevenPanel != null)
			{
				for(int i = 0; i < m_elevenPanel.Count; i++)
				{
					if (m_elevenPanel[i] != null)
					{
						m_elevenPanel[i].SetActive(false);
						Destroy(m_elevenPanel[i].gameObject);
						m_elevenPanel[i]			= null;
					}
				}
				m_elevenPanel						= null;
			}
		}
	}
}
