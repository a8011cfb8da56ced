/*
 * Builds and shows the list of units a gacha can give, split into a footballer tab and an item
 * tab, plus an explanation tab. SetGachaId reads the user's gacha through eScoutScene's Messanger
 * and collects the units from its schedule and step data. It removes duplicates, splits the units
 * into per-mode arrays and picks a starting tab. generate sizes and positions the scroll content
 * for a mode. Each frame, update turns the scroll offset into the index of the first visible row
 * and calls generatePanel, which reuses a small pool of row objects. clear and clearPanel undo
 * this on hide or destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Scout.Types;



namespace Scout
{
	/// <summary>
	/// ScoutBase
	/// </summary>
	public class ScoutBase : MonoBehaviour
	{
		/// <summary>
		/// Virtual so that ScoutCandidate can clear its state when it is hidden; rows are kept as
		/// ScoutBase so that clearPanel can hide them before destroying them.
		/// </summary>
		public virtual void SetActive(bool active)
		{
			gameObject.SetActive(active);
		}
	}

	/// <summary>
	/// ScoutCandidate
	/// </summary>
	public class ScoutCandidate : ScoutBase
	{
		/// <summary>
		/// Supplies the Messanger holding the user's gacha list and receives the close and OK
		/// clicks.
		/// </summary>
		public ScoutScene eScoutScene;
		public ScoutTutorial eScoutTutorial;

		public ScrollRect eObjectPanel;
		public RectTransform eRectPanel;
		public GameObject eObjectList;
		public RectTransform eRectList;

		public Text eTitleText;
        public Text eTextSubTitle;
        public Text eTextTotal;
        public Text eTextTotalNum;

        /// <summary>
        /// Only the X of the list position comes from here; generate computes Y each time it lays
        /// out the list.
        /// </summary>
        public float eObjectListPositionX;
		
		public ToggleGroup eToggleGroup;
		public Toggle eTogglePlayer;
		public LockToggle eLockTogglePlayer;
		public LabelToggle eLabelTogglePlayer;
		public Toggle eToggleItem;
		public LockToggle eLockToggleItem;
		public LabelToggle eLabelToggleItem;
		public Toggle eToggleExplain;
		public LockToggle eLockToggleExplain;
		public LabelToggle eLabelToggleExplain;

		public GameObject eObjectCandidate;
		public GameObject eObjectExplain;
		public Text eTextExplain;
		/// <summary>
		/// Indexed two ways: the entry at CANDIDATE_PANEL_ID gives the row height for all layout
		/// math, and generatePanel instantiates the entry whose index equals a unit's target_type.
		/// </summary>
		public RectTransform[] eCandidatePanel;
		public Text eTextEmpty;
		public Scrollbar eScrollbar;
		public ScrollRect eScrollRect;
		public GridLayoutGroup eLayout;

        public Text eTextBtnFootballer;
        public Text eTextBtnItem;
        public Text eTextBtnExplain;
        public Text eTextBtnOK;

        /// <summary>
        /// PLAYER and ITEM also index m_gachaUnitsList and NUM sizes it, so the EXPLAIN slot stays
        /// null and the list code skips that mode.
        /// </summary>
        private enum Mode
		{
			PLAYER,
			ITEM,
			EXPLAIN,

			NUM,
		};

		private readonly int CANDIDATE_PANEL_ID			= 1;
		/// <summary>
		/// Halves heights to convert between the list's centre-based positions and its top edge.
		/// </summary>
		private readonly int PANEL_HEIGHT_CORRECT		= 2;
		/// <summary>
		/// Extra rows built beyond those that fit in the visible panel, so that neighbouring rows
		/// exist while scrolling.
		/// </summary>
		private readonly int GENERATE_PANEL_COUNT_CORRECT = 4;

        private int				m_gachaId;
		private Mode			m_modeId;
		/// <summary>
		/// Index of the first row in view, recomputed from the scroll position in update;
		/// generatePanel starts one row above it.
		/// </summary>
		private int 			m_listedId;
		/// <summary>
		/// Pool of row objects for the current mode, where slot i shows unit m_listedId - 1 + i; it
		/// is sized by the first generatePanel call after clearPanel.
		/// </summary>
		private ScoutBase[]		m_candidatePanel;
		/// <summary>
		/// Per-mode unit arrays built by SetGachaId; only the PLAYER and ITEM slots are filled, and
		/// the field is null before that call and after clear.
		/// </summary>
		private GachaUnitsData[][]	m_gachaUnitsList;	// ガチャ候補

		void Awake()
		{
			m_gachaId 		= 0;
			m_listedId		= 0;
			m_candidatePanel = null;
		}

		void Start()
		{
			// Registration is removed by ClickCloseButton or ClickOkButton, and update routes the
			// back press to ClickCloseButton.
			BackButtonManager.Instance.AddList(gameObject, false);
		}

		void Update()
		{
			update();
		}
		
		void OnDestroy()
		{
			clear();
		}


		/// <summary>
		/// Hiding also drops texts, rows and candidate lists, so SetGachaId has to run again before
		/// the panel is shown with content.
		/// </summary>
		public override void SetActive(bool active)
		{
			base.SetActive(active);
			if (active == false)
			{
				clear();
			}
		}

		public void ClickPlayerButton()
		{
			Mode modeId = Mode.PLAYER;
			// Acts only when this toggle turns on and the mode changes, so the off event of
			// another toggle in the group, or picking the current tab again, does not rebuild the
			// list; the label is refreshed either way.
			if (eTogglePlayer != null && eTogglePlayer.isOn == true && m_modeId != modeId)
			{
				Sound.PlayDecideSE();
				generate(modeId);
				eObjectExplain.SetActive(false);
				eObjectCandidate.SetActive(true);
			}

			if (eLabelTogglePlayer != null)
			{
				eLabelTogglePlayer.UpdateView();
			}
		}

		public void ClickItemButton()
		{
			Mode modeId = Mode.ITEM;
			if (eToggleItem != null && eToggleItem.isOn == true && m_modeId != modeId)
			{
				Sound.PlayDecideSE();
				generate(modeId);
				eObjectExplain.SetActive(false);
				eObjectCandidate.SetActive(true);
			}

			if (eLabelToggleItem != null)
			{
				eLabelToggleItem.UpdateView();
			}
		}

		public void ClickExplainButton()
		{
			Mode modeId = Mode.EXPLAIN;
			// Explain mode does not call generate: it only records the mode and swaps objects,
			// leaving the built rows under the hidden candidate object.
			if (eToggleExplain != null && eToggleExplain.isOn == true && m_modeId != modeId)
			{
				Sound.PlayDecideSE();
				m_modeId = modeId;
				eObjectExplain.SetActive(true);
				eObjectCandidate.SetActive(false);
			}

			if (eLabelToggleExplain != null)
			{
				eLabelToggleExplain.UpdateView();
			}
		}

		public void ClickCloseButton()
		{
			eScoutScene.ClickCandidateCloseButton();
			BackButtonManager.Instance.DeleteList(gameObject);
		}

		public void ClickOkButton()
		{
			eScoutScene.ClickCandidateOkButton();
			BackButtonManager.Instance.DeleteList(gameObject);
		}

		/// <summary>
		/// id indexes messanger.mUserGachas; the units come from the step data at
		/// CANDIDATE_DISPLAY_STEP, not from the user's current step.
		/// </summary>
		public void SetGachaId(int id)
		{
			// Clearing first removes the rows and lists of any gacha shown before.
			clear();
			m_gachaId = id;
			Messanger messanger = eScoutScene.GetMessanger();
			
			List<GachaUnitsData> dataList = null;
			if (messanger != null && messanger.mUserGachas != null && messanger.mUserGachas.Count > m_gachaId)
			{
				GachaSchedulesData schedulesData = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(messanger.mUserGachas[m_gachaId].gacha_schedule_id);
				GachaStepsData stepsData = GachaStepsDataManager.GetGachaStepsDataWithGroupId(messanger.mUserGachas[m_gachaId].gacha_schedule_id, GachaStepsData.CANDIDATE_DISPLAY_STEP);
				if (schedulesData != null && stepsData != null)
				{
					// The listed types share one unit source; any other ex_gacha_type leaves
					// dataList null, which later selects explain mode.
					switch ((ExGachaType)schedulesData.ex_gacha_type)
					{
						case ExGachaType.NORMAL:        // 通常ガチャ
						case ExGachaType.BOX:           // BOXガチャ
						case ExGachaType.STEPUP_LOOP:   // ステップアップ加算ループ
						case ExGachaType.STEPUP:        // ステップアップ
						case ExGachaType.LIMIT:         // 残り回数有限
						case ExGachaType.RETRY:         // リトライ必須ガチャ
							// With a nonzero eleven id, the rare group's units come first and the
							// regular group's follow; repeats across both are dropped by the split
							// below.
							if (stepsData.gacha_eleven_id != 0)
							{
								dataList = GachaUnitsDataManager.MakeList(stepsData.eleven_gacha_rare_group);
								dataList.AddRange(GachaUnitsDataManager.MakeList(stepsData.gacha_group));
							}
							else
							{
								dataList = GachaUnitsDataManager.MakeList(stepsData.gacha_group);
							}
							break;

						case ExGachaType.SPECIFIED:     // ピックアップ（一枚指定型）
							dataList = new List<GachaUnitsData>();
							List<int> groupList = new List<int>();
							// groupList skips a group id that appears more than once, so its units
							// are not added twice.
							foreach(int groupId in stepsData.specified_gacha_groups_Data)
							{
								if (groupList.Contains(groupId) == false)
								{
									dataList.AddRange(GachaUnitsDataManager.MakeList(groupId));
									groupList.Add(groupId);
								}
							}
							groupList = null;
							break;
					}
				}

				schedulesData	= null;
				stepsData		= null;
			}

			// Footballer categories go to players and the item target type goes to items; nulls
			// and other types are dropped, and Contains keeps only the first occurrence. For
			// example, [A, itemB, A] gives players [A] and items [itemB].
			List<GachaUnitsData> players	= new List<GachaUnitsData>();
			List<GachaUnitsData> items		= new List<GachaUnitsData>();
			if (dataList != null)
			{
				for(int i=0; i<dataList.Count; ++i)
				{
					if (dataList[i] != null)
					{
						if (ScoutScene.IsCategoryFootballer(dataList[i].target_type) == true)
						{
							if(players.Contains(dataList[i]) == false)
							{
								players.Add(dataList[i]);
							}
						}
						else if (dataList[i].target_type == ScoutScene.TargetTypeItem)
						{
							if (items.Contains(dataList[i]) == false)
							{
								items.Add(dataList[i]);
							}
						}
					}
				}
			}

			// Has NUM slots; the EXPLAIN slot is left null.
			m_gachaUnitsList	= new GachaUnitsData[(int)(Mode.NUM)][];
			m_gachaUnitsList[(int)(Mode.PLAYER)]	= players.ToArray();
			m_gachaUnitsList[(int)(Mode.ITEM)]		= items.ToArray();

			Mode modeId = Mode.PLAYER;
			// No units at all selects explain mode with the gacha's description; only items
			// selects ITEM; otherwise PLAYER, even when units exist but none is a player or item.
			if (dataList == null || dataList.Count < 1)
			{
				modeId = Mode.EXPLAIN;
				eToggleGroup.gameObject.SetActive(true);
				eObjectCandidate.SetActive(false);
				eObjectExplain.SetActive(true);
				if (eTextExplain != null && messanger != null && messanger.mUserGachas != null && messanger.mUserGachas.Count > m_gachaId && messanger.mUserGachas[m_gachaId] != null)
				{
					GachaSchedulesData explainSchedulesData = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(messanger.mUserGachas[m_gachaId].gacha_schedule_id);
					if (explainSchedulesData != null)
					{
						eTextExplain.text = explainSchedulesData.GetDescription();
					}
				}
			}
			else if(	m_gachaUnitsList != null
					&&	m_gachaUnitsList[(int)(Mode.PLAYER)] != null
					&&	m_gachaUnitsList[(int)(Mode.ITEM)] != null)
			{
				if (m_gachaUnitsList[(int)(Mode.PLAYER)].Length < 1 &&
					m_gachaUnitsList[(int)(Mode.ITEM)].Length > 0)
				{
					modeId = Mode.ITEM;
				}
				eToggleGroup.gameObject.SetActive(true);
				eObjectCandidate.SetActive(true);
				eObjectExplain.SetActive(false);
			}
			// generate sets m_modeId before the toggles are switched below, so a later Click call
			// for that same mode fails its m_modeId check and does not rebuild.
			generate(modeId);

			if (eLockTogglePlayer != null)
			{
				// A tab is locked when its list is empty; Reset applies the flag.
				eLockTogglePlayer.mLocked = false;
				if (m_gachaUnitsList[(int)(Mode.PLAYER)] != null && m_gachaUnitsList[(int)(Mode.PLAYER)].Length < 1)
				{
					eLockTogglePlayer.mLocked = true;
				}
				eLockTogglePlayer.Reset();
			}

			if (eLockToggleItem != null)
			{
				eLockToggleItem.mLocked = false;
				if (m_gachaUnitsList[(int)(Mode.ITEM)] != null && m_gachaUnitsList[(int)(Mode.ITEM)].Length < 1)
				{
					eLockToggleItem.mLocked = true;
				}
				eLockToggleItem.Reset();
			}

			// Toggle states are set to match the chosen mode.
			if (modeId == Mode.PLAYER)
			{
				if (eTogglePlayer != null)	eTogglePlayer.isOn		= true;
				if (eToggleItem != null)	eToggleItem.isOn		= false;
				if (eToggleExplain != null)	eToggleExplain.isOn		= false;
			}
			else if (modeId == Mode.ITEM)
			{
				if (eToggleItem != null)	eToggleItem.isOn		= true;
				if (eTogglePlayer != null)	eTogglePlayer.isOn		= false;
				if (eToggleExplain != null)	eToggleExplain.isOn		= false;
			}
			else
			{
				if (eToggleExplain != null)	eToggleExplain.isOn		= true;
				if (eTogglePlayer != null)	eTogglePlayer.isOn		= false;
				if (eToggleItem != null)	eToggleItem.isOn		= false;
			}

			dataList	= null;
			players		= null;
			items		= null;
		}

		/// <summary>
		/// Sizes the content to hold every row of the mode and moves it to the top. It then builds
		/// the visible rows, shows the empty state or scrolling only when needed, and fills the
		/// labels. Example: rows 100 high with spacing 10 and 20 units give a list height of 2200.
		/// </summary>
		void generate(Mode mode = Mode.PLAYER)
		{
			m_modeId = mode;

			clearPanel();

			// 候補
			if (m_gachaUnitsList != null)
			{
				// EXPLAIN has no list, so only the label part runs for it.
				if ((int)m_modeId == (int)Mode.PLAYER || m_modeId == Mode.ITEM)
				{
					if (m_gachaUnitsList[(int)m_modeId] != null)
					{
						float preHeight = eCandidatePanel[CANDIDATE_PANEL_ID].GetComponent<RectTransform>().rect.height;
						if(eLayout != null)
						{
							preHeight += eLayout.spacing.y;
						}
						float listHeight = preHeight * m_gachaUnitsList[(int)m_modeId].Length;
						float rectTop = listHeight / PANEL_HEIGHT_CORRECT;

						eRectList.sizeDelta = new Vector2(eRectList.rect.width, listHeight);
						// Shifts the list down by half its excess over the panel, so update's
						// formula gives 0 at rest. Example: list 2200 and panel 440 give y = -880,
						// and -880 + 1100 - 220 = 0.
						rectTop = -((eRectList.rect.height - eRectPanel.rect.height) / PANEL_HEIGHT_CORRECT);
						eRectList.localPosition = new Vector3(eObjectListPositionX, rectTop, 0.0f);

						generatePanel();

						if (m_gachaUnitsList[(int)m_modeId].Length > 0)
						{
							if (eLayout != null)
							{
								eLayout.gameObject.SetActive(true);
							}
							if (eTextEmpty != null)
							{
								eTextEmpty.gameObject.SetActive(false);
							}
						}
						else if (eLayout != null)
						{
							eLayout.gameObject.SetActive(false);
						}

						// Scrolling and the scrollbar are on only when the list is taller than the
						// viewport; three rows of 110 (330) in a 440 panel stay fixed.
						bool isScroll = (eRectList.rect.height > eRectPanel.rect.height) ? true : false;
						eObjectPanel.enabled = isScroll;
						if (eScrollbar)
						{
							eScrollbar.gameObject.SetActive(isScroll);
						}
					}
				}
			}

			// ラベル
			if (eTitleText != null)
			{
				eTitleText.text = TextDataManager.Change("MSG_GACHADETAIL_T_SCOUTINFO");
			}

			if (eTextSubTitle != null)
			{
				// Any mode other than PLAYER gets the item subtitle.
				eTextSubTitle.text = ((int)m_modeId == (int)Mode.PLAYER) ? TextDataManager.Change("MSG_GACHADETAIL_T_01") : TextDataManager.Change("MSG_GACHADETAIL_T_09");
			}

            if (eTextTotal != null)
            {
                eTextTotal.text = TextDataManager.Change("MSG_GACHADETAIL_T_12");
            }

            // Shows the length of the mode's array; skipped for explain, since that slot is null.
            if (eTextTotalNum != null && m_gachaUnitsList != null && m_gachaUnitsList[(int)m_modeId] != null)
            {
                eTextTotalNum.text = StringUtility.Format(TextDataManager.Change("MSG_GACHADETAIL_T_13"), m_gachaUnitsList[(int)m_modeId].Length.ToString());
            }

            if ( eTextBtnFootballer != null )
            {
                eTextBtnFootballer.text = TextDataManager.Change("MSG_GACHADETAIL_B_05");
            }

            if (eTextBtnItem != null)
            {
                eTextBtnItem.text = TextDataManager.Change("MSG_GACHADETAIL_B_03");
            }

            if (eTextBtnExplain != null)
            {
                eTextBtnExplain.text = TextDataManager.Change("MSG_GACHADETAIL_B_04");
            }

            if (eTextBtnOK != null)
            {
                eTextBtnOK.text = TextDataManager.Change("MSG_COMMON_B_OK");
            }
        }

		/// <summary>
		/// Row pitch is the row height plus the layout spacing. Example: pitch 110, list 2200 and
		/// panel 440 with the list at y = -550 give -550 + 1100 - 220 = 330, which is index 3. Rows
		/// are rebuilt only when the index changes.
		/// </summary>
		void update()
		{
			RectTransform panelRect = eCandidatePanel[CANDIDATE_PANEL_ID];

			float listHeight = eRectList.rect.height;
			float panelWidth = panelRect.rect.height;
			panelWidth += eLayout.spacing.y;
			float listPositionY = eRectList.localPosition.y + listHeight / PANEL_HEIGHT_CORRECT - eRectPanel.rect.height / PANEL_HEIGHT_CORRECT;

			int listedId = (int)(listPositionY / panelWidth);
			int first = (int)(0 / panelWidth);
			int last = (int)(listHeight / panelWidth);

			// Clamped to 0 through list height / pitch (0 to 20 in the example), so overscroll
			// gives no negative or past-end index.
			if (listedId < first)
			{
				listedId = first;
			}
			if (listedId > last)
			{
				listedId = last;
			}

			if (m_listedId != listedId)
			{
				m_listedId = listedId;
				generatePanel();
			}

			// The back button is polled every frame and closes through ClickCloseButton.
			BackButtonManager.Instance.BackButtonProc(gameObject, new BackButtonManager.Callback(this.ClickCloseButton));
		}

		/// <summary>
		/// Hides and destroys every pooled row and drops the array, so the next generatePanel
		/// allocates it for the new mode's count.
		/// </summary>
		void clearPanel()
		{
			if (m_candidatePanel != null)
			{
				for (int i = 0; i < m_candidatePanel.Length; i++)
				{
					if (m_candidatePanel[i] != null)
					{
						m_candidatePanel[i].SetActive(false);
						GameObject.Destroy(m_candidatePanel[i].gameObject);
						m_candidatePanel[i] = null;
					}
				}
				m_candidatePanel = null;
			}
		}

		/// <summary>
		/// Fills the pool with units starting one row above the view. Slot objects are created on
		/// first use and reused afterwards, and slots past the end of the list are hidden.
		/// </summary>
		void generatePanel()
		{
			if (m_gachaUnitsList != null && m_gachaUnitsList[(int)m_modeId] != null)
			{
				RectTransform panelRect = eCandidatePanel[CANDIDATE_PANEL_ID];
				if(eLayout != null)
				{
					eLayout.enabled = false;
				}
				// Whole rows that fit in the panel plus 4, capped at the unit count. For example,
				// 440/100 gives 4 + 4 = 8 slots, but only 5 if there are 5 units.
				int generateCnt	= (int)(eRectPanel.rect.height / panelRect.rect.height) + GENERATE_PANEL_COUNT_CORRECT;
				if (generateCnt > m_gachaUnitsList[(int)m_modeId].Length)
				{
					generateCnt = m_gachaUnitsList[(int)m_modeId].Length;
				}

				if (m_candidatePanel == null)
				{
					m_candidatePanel = new ScoutBase[generateCnt];
				}

				// Starting one row above the view keeps a row ready when scrolling up.
				int listedId = m_listedId - 1;
				if (listedId < 0)
				{
					listedId = 0;
				}

				float preHeight = eCandidatePanel[CANDIDATE_PANEL_ID].GetComponent<RectTransform>().rect.height;
				preHeight += eLayout.spacing.y;
				float listHeight = preHeight * m_gachaUnitsList[(int)m_modeId].Length;
				// Positions count down from half the list height, and each slot sits at the centre
				// of its row. Example: 20 units with pitch 110 and listedId 2 give rectTop 1100 -
				// 220 = 880, so the first row is at 825 and the next at 715.
				float rectTop = listHeight / PANEL_HEIGHT_CORRECT;
				rectTop -= (preHeight * listedId);

				for (int i = 0; i < generateCnt; ++i)
				{
					GameObject gameObject = null;
					if (m_candidatePanel != null && i < m_candidatePanel.Length && m_candidatePanel[i] != null)
					{
						gameObject = m_candidatePanel[i].gameObject;
					}

					if (0 > listedId + i || listedId + i >= m_gachaUnitsList[(int)m_modeId].Length)
					{
						// 範囲外なので本体を非表示化
						if (gameObject != null)
						{
							gameObject.SetActive(false);
						}
					}
					else
					{
						if (gameObject == null)
						{
							// パネル作成
							gameObject = (GameObject)Instantiate(eCandidatePanel[m_gachaUnitsList[(int)m_modeId][listedId + i].target_type].gameObject);
							if (gameObject == null)
							{
								continue;
							}

							gameObject.transform.SetParent(eObjectList.transform, false);
						}

						// カスタマイズ
						gameObject.SetActive(true);
						// The row is placed by hand; the layout group was disabled above so that
						// it does not reposition the children.
						gameObject.GetComponent<RectTransform>().localPosition = new Vector3(0, rectTop - (preHeight / PANEL_HEIGHT_CORRECT), 0);

						if (m_gachaUnitsList[(int)m_modeId][listedId + i].target_type == ScoutScene.TargetTypePcFootballer)
						{
							CandidateFootballer candidateFootballer	= gameObject.GetComponent<CandidateFootballer>();
							// The id goes through Substitute; a temporary owned data object at
							// level 1 feeds the row, with cnt_min and cnt_max as the shown range.
							int	cId = SubstituteFootballerDataManager.Substitute(m_gachaUnitsList[(int)m_modeId][listedId + i].target_value, true);
							OwnedFootballerData ownedFootballerData	= new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, cId);

							if (candidateFootballer != null && ownedFootballerData != null)
							{
								// レベルを合わせる ＝ ほぼ基礎が変わることはないので基礎として低レベルを指定しておく
								ownedFootballerData.SetupMyTeam(OwnedFootballerData.LEVEL_1);
								candidateFootballer.Init(ref ownedFootballerData, m_gachaUnitsList[(int)m_modeId][listedId + i].cnt_min, m_gachaUnitsList[(int)m_modeId][listedId + i].cnt_max);
								m_candidatePanel[i] = candidateFootballer;
							}

							candidateFootballer = null;

							// Once the row is initialised, the temporary data's references are
							// cleared.
							if (ownedFootballerData != null)
							{
								ownedFootballerData.pcData		= null;
								ownedFootballerData.commonData	= null;
								ownedFootballerData.dynamicData	= null;
								ownedFootballerData.levelData	= null;
							}
							ownedFootballerData = null;
						}
						else if (m_gachaUnitsList[(int)m_modeId][listedId + i].target_type == ScoutScene.TargetTypeItem)
						{
							CandidateItem candidateItem	= gameObject.GetComponent<CandidateItem>();
							int	iId = SubstituteItemDataManager.Substitute(m_gachaUnitsList[(int)m_modeId][listedId + i].target_value, true);
							ItemData itemData = DataBase.ManagerBase<ItemDataManager, ItemData>.Get(iId);
							if (candidateItem != null && itemData != null)
							{
								candidateItem.Init(ref itemData, m_gachaUnitsList[(int)m_modeId][listedId + i].cnt_min, m_gachaUnitsList[(int)m_modeId][listedId + i].cnt_max);
								m_candidatePanel[i] = candidateItem;
							}
							candidateItem = null;

							itemData = null;
						}
						else if (m_gachaUnitsList[(int)m_modeId][listedId + i].target_type == ScoutScene.TargetTypeMaxFootballer)
						{
							CandidateFootballer candidateFootballer	= gameObject.GetComponent<CandidateFootballer>();
							// target_value keys the MaxFootballerData, whose pc_footballer_id
							// gives the footballer; its level is passed as both min and max, and
							// the unit is skipped if no data is found.
							MaxFootballerData maxFootballerData = MaxFootballerDataManager.Get(m_gachaUnitsList[(int)m_modeId][listedId + i].target_value);
							if (maxFootballerData != null)
							{
								int	cId = SubstituteFootballerDataManager.Substitute(maxFootballerData.pc_footballer_id, true);
								OwnedFootballerData ownedFootballerData	= new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, cId);

								if (candidateFootballer != null && ownedFootballerData != null)
								{
									ownedFootballerData.SetupMaxFootballer(maxFootballerData);
									candidateFootballer.Init(ref ownedFootballerData, ownedFootballerData.level, ownedFootballerData.level);
									m_candidatePanel[i] = candidateFootballer;
								}

								candidateFootballer = null;

								if (ownedFootballerData != null)
								{
									ownedFootballerData.pcData		= null;
									ownedFootballerData.commonData	= null;
									ownedFootballerData.dynamicData	= null;
									ownedFootballerData.levelData	= null;
								}
								ownedFootballerData = null;
							}
							maxFootballerData = null;
						}

						gameObject = null;
						// Advances by one pitch only for slots that show a unit.
						rectTop -= preHeight;
					}
				}

				// The explain text is refreshed from the schedule description, but only when step
				// data for the user's current step also exists.
				Messanger messanger = eScoutScene.GetMessanger();
				if (messanger != null && messanger.mUserGachas != null && messanger.mUserGachas.Count > m_gachaId && messanger.mUserGachas[m_gachaId] != null)
				{
					GachaSchedulesData schedulesData	= GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(messanger.mUserGachas[m_gachaId].gacha_schedule_id);
					GachaStepsData stepsData			= GachaStepsDataManager.GetGachaStepsDataWithGroupId(messanger.mUserGachas[m_gachaId].gacha_schedule_id, messanger.mUserGachas[m_gachaId].step);

					if (schedulesData != null && stepsData != null)
					{
						eTextExplain.text = schedulesData.GetDescription();
					}

					schedulesData	= null;
					stepsData		= null;
				}

				messanger	= null;
			}
		}

		/// <summary>
		/// Blanks every label, destroys the rows and drops the candidate lists; m_gachaId and
		/// m_listedId keep their values.
		/// </summary>
		void clear()
		{
			if (eTitleText != null)
			{
				eTitleText.text = string.Empty;
			}
            if (eTextSubTitle != null)
            {
                eTextSubTitle.text = string.Empty;
            }
            if (eTextTotal != null)
            {
                eTextTotal.text = string.Empty;
            }
            if (eTextTotalNum != null)
            {
                eTextTotalNum.text = string.Empty;
            }
            if (eTextExplain != null)
			{
				eTextExplain.text = string.Empty;
			}
			if (eTextEmpty != null)
			{
				eTextEmpty.text = string.Empty;
			}

            if ( eTextBtnFootballer != null )
            {
                eTextBtnFootballer.text = string.Empty;
            }
            if (eTextBtnItem != null)
            {
                eTextBtnItem.text = string.Empty;
            }
            if (eTextBtnExplain != null)
            {
                eTextBtnExplain.text = string.Empty;
            }
            if (eTextBtnOK != null)
            {
                eTextBtnOK.text = string.Empty;
            }

            clearPanel();

			if (m_gachaUnitsList != null)
			{
				for (int i = 0; i < m_gachaUnitsList.Length; i++)
				{
					if (m_gachaUnitsList[i] != null)
					{
						for (int j = 0; j < m_gachaUnitsList[i].Length; ++j)
						{
							m_gachaUnitsList[i][j] = null;
						}
						m_gachaUnitsList[i] = null;
					}
				}
				m_gachaUnitsList = null;
			}
		}
	}

}
