/*
 * Builds the extra-reward list shown after a draw. Each time the object is enabled, generate fills
 * the three labels. It then looks up the current user gacha's step data and, for each addition
 * item, creates a prefab panel under the grid layout and initializes it as a footballer, item or
 * max-level footballer. Next it sizes the layout to the rows it holds and decides whether
 * scrolling is needed. Panels are tracked in m_additionPanel and destroyed only when
 * SetActive(false) runs clear, so hiding through SetActive is what releases them.
 */
namespace Scout
{
	using System.Collections.Generic;

	using UnityEngine;
    using UnityEngine.UI;

    public class ScoutResultAddition : ScoutBase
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
		/// Components of the panels that generate initialized and kept; null until a list is built,
		/// and clear destroys each entry's GameObject and drops the list again.
		/// </summary>
		private List<ScoutBase>					m_additionPanel;

		/// <summary>
		/// Divisor for the layout's vertical position: a layout 349 high is placed at y = -349 / 2
		/// = -174.5.
		/// </summary>
		private readonly int					LAYOUT_POS_CORECTION		=	2;

		void Awake()
		{
			m_additionPanel                     = null;
		}

		/// <summary>
		/// Runs generate on every activation, so the labels and panels are rebuilt each time the
		/// view is shown.
		/// </summary>
		private void OnEnable()
        {
			generate();
		}
    
		/// <summary>
		/// Deactivating through this override, not only the base, also empties the labels and
		/// destroys the tracked panels.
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
			SetActive(false);

			// SE.
			Sound.PlayDecideSE();

			// The review request on the scene runs only when its addition flag is set, and only
			// after the panel is hidden and the sound has played.
			if (eScoutScene != null && eScoutScene.m_additionScoutReview == true)
			{
				eScoutScene.StartReview(false, false, true);
			}
        }

		private void generate()
		{
			if (eScoutScene == null) return;

			if (eTitleText != null)
			{
				eTitleText.text							= TextDataManager.Change("MSG_GACHARESULT_T_CHECK44");
			}

			if (eText != null)
			{
				eText.text								= TextDataManager.Change("MSG_GACHARESULT_D_CHECK23");
			}

			if (eTextSubTitle != null)
			{
				eTextSubTitle.text						= TextDataManager.Change("MSG_GACHARESULT_T_CHECK45");
			}

			ScoutScene i								= eScoutScene;
			if(i == null) return;

			// mGachaId must be a valid index into mUserGachas with a non-null entry, or nothing
			// below runs and the scrollbar keeps its previous state.
			Messanger message							= i.GetMessanger();
			if (message != null       &&
				message.mUserGachas != null &&
				message.mUserGachas.Count > i.mGachaId  &&
				message.mUserGachas[i.mGachaId] != null)
			{
				// The schedule is looked up by gacha_schedule_id and the step data by that id plus
				// the current step; panels are built only when both exist and the step lists at
				// least one addition item.
				GachaSchedulesData scheduleGacha		= GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(message.mUserGachas[i.mGachaId].gacha_schedule_id);
				GachaStepsData scheduleGachaSteps		= GachaStepsDataManager.GetGachaStepsDataWithGroupId(message.mUserGachas[i.mGachaId].gacha_schedule_id, message.mUserGachas[i.mGachaId].step);
				if (scheduleGacha      != null &&
					scheduleGachaSteps != null &&
					scheduleGachaSteps.addition_item_data != null &&
					scheduleGachaSteps.addition_item_data.Count > 0)
				{
					// Create panel.
					m_additionPanel = new List<ScoutBase>();

					// Take a sample.
					for (int j = 0; j < scheduleGachaSteps.addition_item_data.Count; j++)
					{
						// target_type also indexes ePanels, so each type that appears needs a
						// prefab at that slot.
						AwardItem ai					= scheduleGachaSteps.addition_item_data[j];

						// Take a sample.
						GameObject panel				= (GameObject)Instantiate(ePanels[ai.target_type]);
						panel.transform.SetParent(eLayout.transform);

						// Substitute AwardItem from AwardGroup if target_type is substitute.
						AwardItem subsutiteAwardParam	= GameCommonManager.GetSubsutituteAwardItem(ai);

						// Footballer rewards use the substituted award's target_value for the
						// player data, while the original item's cnt feeds both SetupMyTeam and
						// Init.
						if (ai.target_type == ScoutScene.TargetTypePcFootballer)
						{
							AdditionFootballer  af				= panel.GetComponent<AdditionFootballer>();
							// fd is built with a constructor, so it is never null here; the null
							// checks only guard the component lookup.
							OwnedFootballerData fd				= new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, subsutiteAwardParam.target_value);
							if (af != null && fd != null)
							{
								fd.SetupMyTeam(scheduleGachaSteps.addition_item_data[j].cnt);
								af.Init(ref fd, scheduleGachaSteps.addition_item_data[j].cnt);
								m_additionPanel.Add(af);
								fd.pcData						= null;
								fd.commonData					= null;
								fd.dynamicData					= null;
								fd.levelData					= null;
							}
							af									= null;
							if (fd != null)
							{
								fd.pcData						= null;
								fd.commonData					= null;
								fd.dynamicData					= null;
								fd.levelData					= null;
								fd								= null;
							}
						}
						else if(ai.target_type == ScoutScene.TargetTypeItem)
						{
							AdditionItem ad						= panel.GetComponent<AdditionItem>();
							// The item record comes from the substituted target_value, but the
							// shown count is the original ai.cnt.
							ItemData id							= DataBase.ManagerBase<ItemDataManager, ItemData>.Get(subsutiteAwardParam.target_value);
							if (ad != null && id != null)
							{
								ad.Init(ref id, ai.cnt);
								m_additionPanel.Add(ad);
							}
							ad									= null;
							id									= null;
						}
						else if(ai.target_type == ScoutScene.TargetTypeMaxFootballer)
						{
							AdditionFootballer af				= panel.GetComponent<AdditionFootballer>();
							// The max-footballer record is found with the original target_value,
							// while the player data uses the substituted one; Init receives the
							// record's level rather than a count.
							MaxFootballerData maxFootBallerData	= MaxFootballerDataManager.Get(ai.target_value);
							if (maxFootBallerData != null)
							{
								OwnedFootballerData fd			= new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, subsutiteAwardParam.target_value);
								if (af != null && fd != null)
								{
									fd.SetupMaxFootballer(maxFootBallerData);
									af.Init(ref fd, maxFootBallerData.level);
									m_additionPanel.Add(af);
									fd.pcData						= null;
									fd.commonData					= null;
									fd.dynamicData					= null;
									fd.levelData					= null;
								}
								af									= null;
								if (fd != null)
								{
									fd.pcData						= null;
									fd.commonData					= null;
									fd.dynamicData					= null;
									fd.levelData					= null;
									fd								= null;
								}
							}
							maxFootBallerData						= null;
						}

						// Arrange coordinates.
						RectTransform rectTransform					= panel.transform.GetComponent<RectTransform>();
						// SetParent keeps the world transform by default, so z and scale are reset
						// here to make the panel sit flat at unit scale inside the layout.
						rectTransform.localPosition					= new Vector3(rectTransform.localPosition.x, rectTransform.localPosition.y, 0.0f);
						rectTransform.localScale					= Vector3.one;
					}

					// Layoutの数から必要なサイズを割り出す.
					float fit										= 0.0f;
					RectTransform parent							= eLayout.GetComponent<RectTransform>();
					RectTransform scrollRect						= eScrollRect.GetComponent<RectTransform>();
					// Height = cell height × rows + (spacing × rows − 1) + top and bottom padding,
					// with rows = ceil(count / constraintCount); constraintCount is treated as
					// items per row and must not be zero. Example: cell 100, 3 per row and 7
					// panels give rows 3 and 300; spacing 10 gives 29; padding 10 + 10 makes fit
					// 349. The layout is then moved to y = -fit / 2.
					if (parent != null && scrollRect != null)
					{
						// レイアウトサイズ.
						fit											=	(int)eLayout.cellSize.y						*	//	GridLayoutGroupのCell部.
																		((m_additionPanel.Count +
																		  eLayout.constraintCount - 1) /
																		 eLayout.constraintCount)					+	//	GridLayoutGroupのCell部*行数.
																		((int)eLayout.spacing.y						*	//	GridLayoutGroupのspacingY.
																		((m_additionPanel.Count +
																		  eLayout.constraintCount - 1) /
																		 eLayout.constraintCount) - 1)				+   //	GridLayoutGroupの間隔*行数.
																		(eLayout.padding.top +
																		 eLayout.padding.bottom);					//	GridLayoutGroupの上下padding.

						// Layoutサイズの設定.
						parent.sizeDelta							= new Vector2(parent.sizeDelta.x, fit);


						// Layoutの大きさから座標を割り出す.
						parent.localPosition						=	new Vector3(
																			parent.localPosition.x,
																			-fit / LAYOUT_POS_CORECTION,
																			parent.localPosition.z);

						// スクロールか固定か.
						eScrollRect.vertical						= true;

						// When the content is shorter than the viewport, the layout is stretched
						// to the viewport height, vertical scrolling is turned off, and it is
						// recentred at y 0. Equal heights then keep the scrollbar hidden by the
						// check that follows.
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
				else
				{
					// With no schedule, no step data or no addition items, no panels are made and
					// the scrollbar is hidden.
					eScrollbar.gameObject.SetActive(false);
				}
				scheduleGacha						= null;		
				scheduleGachaSteps					= null;
			}
			message									= null;		
		}

		/// <summary>
		/// Empties the labels, then for each tracked panel calls its own SetActive(false) before
		/// destroying its GameObject, so each panel runs its own deactivation first.
		/// </summary>
		private void clear()
        {
			if (eTitleText != null)
            {
				eTitleText.text					= string.Empty;
			}

			if (eText != null)
            {
				eText.text						= string.Empty;
			}

			if (eTextSubTitle != null)
			{
				eTextSubTitle.text				= string.Empty;
			}

			if (m_additionPanel != null)
			{
				for(int i = 0; i < m_additionPanel.Count; i++)
				{
					if (m_additionPanel[i] != null)
					{
						m_additionPanel[i].SetActive(false);
						Destroy(m_additionPanel[i].gameObject);
						m_additionPanel[i]		= null;
					}
				}
				m_additionPanel					= null;
			}
		}
	}
}
