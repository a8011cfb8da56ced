/*
 * A Unity UI panel for a career selection screen that shows a name, clear stars, award and legend
 * buttons, a background texture from an asset bundle and a formation-unlock icon. SetParam fills
 * the panel from an AreaParam and stores the callback that OnClickButton later calls with that
 * same AreaParam. Moving and growing in are run by a small state machine in Update: SetMoveWidth
 * or SetScale park the panel in a wait state, StartMove or StartScale start it, and Update returns
 * to NONE when done. Size changes go through SetAnimation, which shares m_lastAnimation and
 * m_isSmall with SetBigPanel, SetSmallPanel and SetOnOff.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using MiniJSON;

public class AreaObject : MonoBehaviour
{
	/// <summary>
	/// The integer value of each member indexes IMAGE_ASSET_BUNDLE_FILE_NAME_LIST in loadTexture,
	/// so the two must stay in the same order; AREA and AREA_EVENT map to the same file name
	/// pattern.
	/// </summary>
	public enum PanelType
	{
		CATEGORY = 0,
		AREA,
		AREA_EVENT,
		LEAGUE,
		DIFFICULTY,
	}

	/// <summary>
	/// パネル情報
	/// </summary>
	public class AreaParam
	{
		public int mId;
		public int mMode;
		public string mName;
		/// <summary>
		/// A negative value hides every star; otherwise the low three bits are the clear flags for
		/// stars 0 to 2.
		/// </summary>
		public int mClear;
		public string mPanelImage;
		public int mAssetbundleNo;
		/// <summary>
		/// A JSON array string; null hides the award button and makes OnClickButtonMission return
		/// at once.
		/// </summary>
		public string mAwardItems;
		public string mEntryAwardItems;
		/// <summary>
		/// Chooses area parsing (AreaAward) or league parsing (LeagueAwards) of mAwardItems, and
		/// which id slot the legend window gets.
		/// </summary>
		public bool mIsArea;

		public PanelType mPanelType;
	}

	public delegate void Callback(AreaParam param);

	private static string WAIT_ANIMATION_NAME = "Wait";
	private static string BIG_ANIMATION_NAME = "Big";
	private static string SMALL_ANIMATION_NAME = "Small";
	private static string ADD_SCALE_WAIT_ANIMATION_NAME = "AddScaleWait";
	private static string ADD_SCALE_ANIMATION_NAME = "AddScale";

	//! AssetBundleのパス
	private static readonly string[] IMAGE_ASSET_BUNDLE_FILE_NAME_LIST =
	{
		"panel_career_world{0}",
		"panel_career_area{0}",
		"panel_career_area{0}",
		"panel_career_league{0}",
		"panel_career_dificulty{0}",
	};

	/// <summary>
	/// The last name requested; SetAnimation ignores a repeat of it and SetOnOff replays it.
	/// </summary>
	private string m_lastAnimation = string.Empty;

	public RawImage eBgImage = null;
	public Text eAreaName = null;
	public Animator e_ObjectAnim = null;
	public AnimationControler e_ObjectAnimCtrl = null;

	public Button eLegendButton = null;
	public Button eAwardButton = null;
	public Image eStarPanel = null;
	public Image eStarPanelR = null;
	/// <summary>
	/// Set by SetParam to eText or eTextShort; whether its text is empty picks the centred or the
	/// right-side star layout.
	/// </summary>
	private Text m_text = null;
	public Text eText = null;
	public Text eTextShort = null;

	public GameObject eDisableObject = null;
	public GameObject eDisableInfoObject = null;
	public GameObject eLockObject = null;
	public GameObject eTapIconObject = null;
	public GameObject eFormationIconObject = null;

	/// <summary>
	/// Indices into eStarImage: the three CENTER entries are used when the chosen text is empty,
	/// the three RIGHT entries when it has text, and NUM (6) is the array length.
	/// </summary>
	enum StarPattern
	{ 
		CENTER_00,
		CENTER_01,
		CENTER_02,
		RIGHT_01,
		RIGHT_02,
		RIGHT_03,
		NUM,
	};

	/// <summary>
	/// Number of clear bits; star index i reads bit i for 0 to 2 and bit i - 3 for 3 to 5.
	/// </summary>
	private static readonly int STAR_NUM = 3;
	public Image[] eStarImage = new Image[6];

	//! 最小時・最大時の判定
	private bool m_isSmall = false;
	/// <summary>
	/// Read once in Start, so GetHalfWidth returns 0 until Start has run.
	/// </summary>
	private float m_panelWidth = 0.0f;

	public ParamBackUpper eParamBackUpper = null;

	//! 背景テクスチャ
	private Texture	m_defaultTexture = null;

	public bool mIsUse = false;

	/// <summary>
	/// SetEnable passes its flag straight to the active state of both disable overlay objects.
	/// </summary>
	public bool m_IsEnable = false;

	private AreaParam m_areaParam = new AreaParam();
	private Callback m_callback = null;

	/// <summary>
	/// MOVE_WAIT and SCALE_WAIT are parked states; Update does nothing in them until StartMove or
	/// StartScale.
	/// </summary>
	public enum State
	{
		NONE,
		MOVE_WAIT,
		MOVE,
		SCALE_WAIT,
		SCALE,
	}
	private State m_state = State.NONE;

	/// <summary>
	/// Anchored-position units moved per second. At 60 fps a frame moves about 20 units, so a
	/// 300-unit step takes about 15 frames.
	/// </summary>
	private readonly float MOVE_WIDTH = 1200.0f;
	private float m_oneWidth = 0.0f;
	private float m_moveWidth = 0.0f;
	private float m_scale = 0.0f;
	public RectTransform eRectTransform = null;
	public RectTransform eScaleRectTransform = null;

	public int GetId()
	{
		return m_areaParam.mId;
	}

	private void Awake()
	{
		eParamBackUpper.enabled = false;
	}

	// Use this for initialization
	private void Start ()
	{
		m_panelWidth = eScaleRectTransform.rect.width;
	}
	
	// Update is called once per frame
	private void Update ()
	{
		switch(m_state)
		{
		case State.NONE:
			break;
		case State.MOVE:
			{
				float moveWidth = MOVE_WIDTH * Time.deltaTime;
				// The last step is clamped so the total lands exactly on m_oneWidth; with 290
				// moved, a 20-unit step and a 300 target, only 10 is added.
				if(m_moveWidth + moveWidth >= m_oneWidth)
				{
					moveWidth = m_oneWidth - m_moveWidth;
				}
				m_moveWidth += moveWidth;
				eRectTransform.anchoredPosition += (Vector2.right * moveWidth);
				if(m_moveWidth >= m_oneWidth)
				{
					m_state = State.NONE;
				}
			}
			break;
		case State.SCALE:
			{
				// SCALE ends when the controller reports finish; SetAnimation clears that flag
				// when AddScale starts.
				if(e_ObjectAnimCtrl.m_IsFinish == true)
				{
					m_state = State.NONE;
				}
			}
			break;
		}
	}

	/// <summary>
	/// アニメーションが終了しているか
	/// </summary>
	/// <returns>アニメーションの終了状態</returns>
	public bool IsAnimeFinish()
	{
		bool finishFlg = false;
		// With no controller this reports false, not finished.
		if(e_ObjectAnimCtrl != null)
		{
			finishFlg = e_ObjectAnimCtrl.m_IsFinish;
		}

		return finishFlg;
	}

	public bool IsStateNone()
	{
		bool noneFlg = false;
		if(m_state == State.NONE)
		{
			noneFlg = true;
		}

		return noneFlg;
	}

	/// <summary>
	/// パネルのパラメータ変更
	/// </summary>
	/// <param name="param">パネルの情報</param>
	/// <param name="call">パネル決定ボタン押下コールバック</param>
	public void SetParam(AreaParam param, CareerAreaSelect.Type type, Callback call = null)
	{
		// A null param leaves the previous data and visuals unchanged.
		if(param == null)
		{
			return;
		}

		m_areaParam = param;

		if(m_areaParam.mPanelType == PanelType.DIFFICULTY)
		{
			eAreaName.text = string.Empty;
		}
		else
		{
			eAreaName.text = param.mName;
		}

		// A negative mClear shows the full text and hides every star; otherwise the short text is
		// shown. The text itself comes from SetText, so it must be set before this call for the
		// star layout to match.
		if (m_areaParam.mClear < 0)
		{
			m_text = eText;
			eText.gameObject.SetActive(true);
			eTextShort.gameObject.SetActive(false);
		}
		else
		{
			m_text = eTextShort;
			eText.gameObject.SetActive(false);
			eTextShort.gameObject.SetActive(true);
		}

		//星表示
		if (m_areaParam.mClear < 0)
		{
			if (eStarPanel != null)
			{
				eStarPanel.gameObject.SetActive(false);
			}

			if (eStarPanelR != null)
			{
				eStarPanelR.gameObject.SetActive(false);
			}

			for (int i = 0; i < (int)StarPattern.NUM; i++)
			{
				if (eStarImage[i] != null)
				{
					eStarImage[i].gameObject.SetActive(false);
				}
			}
		}
		else
		{
			// Empty text shows the centred star panel, otherwise the right-side panel.
			if (m_text.text.Length <= 0)
			{
				if (eStarPanel != null)
				{
					eStarPanel.gameObject.SetActive(true);
				}
				if (eStarPanelR != null)
				{
					eStarPanelR.gameObject.SetActive(false);
				}
			}
			else
			{
				if (eStarPanelR != null)
				{
					eStarPanelR.gameObject.SetActive(true);
				}
				if (eStarPanel != null)
				{
					eStarPanel.gameObject.SetActive(false);
				}
			}

			// Hides the layout group that does not match the text, then shows each remaining star
			// by its bit. With mClear 5 (binary 101) and empty text, CENTER_00 and CENTER_02 show
			// and CENTER_01 hides; with text, RIGHT_01 and RIGHT_03 show.
			for (int i = 0; i < (int)StarPattern.NUM; i++)
			{
				if (m_text != null)
				{
					StarPattern star_pattern = (StarPattern)i;
					if (m_text.text.Length <= 0)
					{
						if (star_pattern >= StarPattern.RIGHT_01)
						{
							if (eStarImage[i] != null)
							{
								eStarImage[i].gameObject.SetActive(false);
							}
							continue;
						}
					}
					else
					{
						if (star_pattern <= StarPattern.CENTER_02)
						{
							if (eStarImage[i] != null)
							{
								eStarImage[i].gameObject.SetActive(false);
							}
							continue;
						}
					}
				}

				if (eStarImage[i] != null)
				{
					int count = i;
					if (i >= STAR_NUM)
					{
						count = i - STAR_NUM;
					}
					if ((m_areaParam.mClear & (1 << count)) != 0)
					{
						eStarImage[i].gameObject.SetActive(true);
					}
					else
					{
						eStarImage[i].gameObject.SetActive(false);
					}
				}
			}
		}

		//エリア達成状況詳細ボタン
		if (eAwardButton != null)
		{
			// The button shows only when award data exists, and the tutorial check below can hide
			// it again.
			if(param.mAwardItems != null)
			{
				eAwardButton.gameObject.SetActive(true);
			}
			else
			{
				eAwardButton.gameObject.SetActive(false);
			}
			// エアリード「ルーキーエリア準備中」クリア後にパネルが表示されるよう、
			// エアリード時は非表示にする
			if( !SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_RECEIVE_ACHIEVEMENT_AWARD"))
			{
				eAwardButton.gameObject.SetActive(false);
			}
		}

		setEnableLegendButton(type, param.mIsArea, param.mId);

		// A null call keeps any earlier callback; only SetActive(false) clears it.
		if (call != null)
		{
			m_callback = call;
		}

		if (m_defaultTexture == null)
		{
			m_defaultTexture = eBgImage.texture;
		}

		loadTexture();
	}

	/// <summary>
	/// ボタンが押された場合の動作
	/// </summary>
	public void OnClickButton()
	{
		// Without a stored callback a click does nothing; after the callback runs, TutorialManager
		// is told the button was used.
		if(m_callback != null)
		{
			m_callback(m_areaParam);
			TutorialManager.GetInstance().EndButton();
		}
	}

	public void OnClickButtonLock()
	{
		// The lock dialog is shown only once the compulsory tutorial flag is set.
		if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPULSORY_END") == false)
		{
			return;
		}
		DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_TUTORIAL_D_ROCK03"), BaseDialog.ButtonType.Ok, delegate(Dialog d, int result) { });
	}

	public void OnClickButtonDisable()
	{
		string messageString = string.Empty;

		// Picks a message key by panel type; for LEAGUE the method returns with no dialog under
		// the listed tutorial flag combinations.
		switch(m_areaParam.mPanelType)
		{
		case PanelType.CATEGORY:
			messageString = "MSG_GAME_D_FINISHEVENT_SPECIAL";
			break;
		case PanelType.AREA:
			messageString = "MSG_TUTORIAL_D_END00";
			break;
		case PanelType.AREA_EVENT:
			messageString = "MSG_GAME_D_FINISHEVENT_02";
			break;
		case PanelType.LEAGUE:
			// エアリードトログラム「ルーキー杯準備中」クリア後にパネルが表示されるよう、
			// エアリード時は非表示にする
			if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_RECEIVE_ACHIEVEMENT_AWARD") == false)
			{
				return;
			}
			// エアリードトログラム「シニア杯終了」後の「エアリードタイム挑戦成功！」クリア後にパネルが表示されるよう、
			// エアリード時は非表示にする
			if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SENIOR_AREA_END") == true &&
				SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ENTIRE_TRAINING_DESCRIPTION") == false)
			{
				return;
			}
			if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_EXCELLENCE_AREA_END") == true &&
				SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_TUTORIAL_CUP_START") == false)
			{
				return;
			}
			messageString = "MSG_TUTORIAL_D_END01";
			break;
		case PanelType.DIFFICULTY:
			messageString = "MSG_GAME_D_FINISHEVENT_02";
			break;
		}

		DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change(messageString), BaseDialog.ButtonType.Ok, delegate(Dialog d, int result) { });
	}

	public void OnClickButtonLegend()
	{
		Sound.PlayDecideSE();

		if (m_areaParam != null)
		{
			// Needs a CareerAreaSelect among the parents; area panels pass their id as the first
			// OpenWindow argument, league panels as the second.
			CareerAreaSelect careerAreaSelect = GetComponentInParent<CareerAreaSelect>();

			if (m_areaParam.mIsArea)
			{
				careerAreaSelect.eRaidBattleLogWindow.SetTextTitle(TextDataManager.Change("MSG_LEGENDLIST_T_TITLE"));
				careerAreaSelect.eRaidBattleLogWindow.SetTextSubTitle(TextDataManager.Change("MSG_LEGENDLIST_T_AREAHEADLINE"));
				careerAreaSelect.eRaidBattleLogWindow.OpenWindow(m_areaParam.mId, null);
			}
			else
			{
				careerAreaSelect.eRaidBattleLogWindow.SetTextTitle(TextDataManager.Change("MSG_LEGENDLIST_T_TITLE"));
				careerAreaSelect.eRaidBattleLogWindow.SetTextSubTitle(TextDataManager.Change("MSG_LEGENDLIST_T_LEAGUEHEADLINE"));
				careerAreaSelect.eRaidBattleLogWindow.OpenWindow(null, m_areaParam.mId);
			}
		}
	}

	public void OnClickButtonMission()
	{
		// Builds the dialog list in order: awards from mAwardItems sorted by evaluation type, then
		// entry awards appended with type NONE, then clear marks from the star bits, then the
		// last-entry mark.
		string mission_award_items = m_areaParam.mAwardItems;

		if (mission_award_items == null)
		{
			return;
		}

		List<MissionAwardPanel.MISSION_PARAM> missionParam = new List<MissionAwardPanel.MISSION_PARAM>();
		if (m_areaParam.mIsArea)
		{
			IList jsonDict = (IList)Json.Deserialize(mission_award_items);
			if (jsonDict != null)
			{
				foreach (IDictionary dict in jsonDict)
				{
					// A null element or a failed parse aborts the whole method, so no dialog opens
					// at all.
					if (dict == null)
					{
						return;
					}

					CareerDataManager.AreaAward award;
					if (!JsonHelper.FromJson(dict, out award))
					{
						return;
					}

					MissionAwardPanel.MISSION_PARAM mission_param = new MissionAwardPanel.MISSION_PARAM();
					mission_param.evaluation_type = (MissionAwardPanel.EVALUATION_TYPE)award.area_evaluation_type;
					mission_param.condition_type = 0;
					mission_param.condition_value = 0;
					mission_param.is_area = true;
					mission_param.is_last = false;
					// マスタデータのテスト用暫定対応
					if (award.area_award_items.Count > 0)
					{
						AwardItem item = award.area_award_items[0];

						AwardItem subsutituteItem = GameCommonManager.GetSubsutituteAwardItem(item);

						mission_param.award_item = subsutituteItem;
					}
					else
					{
						mission_param.award_item = null;
					}
					missionParam.Add(mission_param);
				}
			}
		}
		else
		{
			IList jsonDict = (IList)Json.Deserialize(mission_award_items);
			if (jsonDict != null)
			{
				foreach (IDictionary dict in jsonDict)
				{
					if (dict == null)
					{
						return;
					}

					CareerDataManager.LeagueAwards award;
					if (!JsonHelper.FromJson(dict, out award))
					{
						return;
					}

					MissionAwardPanel.MISSION_PARAM mission_param = new MissionAwardPanel.MISSION_PARAM();
					mission_param.evaluation_type = (MissionAwardPanel.EVALUATION_TYPE)award.league_evaluation_type;
					mission_param.condition_type = award.condition_type;
					mission_param.condition_value = award.condition_value;
					mission_param.is_area = false;
					mission_param.is_last = false;
					// マスタデータのテスト用暫定対応
					if (award.league_award_items.Count > 0)
					{
						AwardItem item = award.league_award_items[0];

						AwardItem subsutituteItem = GameCommonManager.GetSubsutituteAwardItem(item);

						mission_param.award_item = subsutituteItem;
					}
					else
					{
						mission_param.award_item = null;
					}
					missionParam.Add(mission_param);
				}
			}
		}
		// Ascending by evaluation type; List.Sort is not stable, so entries with equal types may
		// change order. Entry awards are added after this sort and stay at the end.
		missionParam.Sort((MissionAwardPanel.MISSION_PARAM a, MissionAwardPanel.MISSION_PARAM b) =>
		{
			return (int)a.evaluation_type - (int)b.evaluation_type;
		});

		// 入場報酬
		if (m_areaParam.mEntryAwardItems != null)
		{
			mission_award_items = m_areaParam.mEntryAwardItems;
			IList jsonDict = (IList)Json.Deserialize(mission_award_items);
			if (jsonDict != null)
			{
				foreach (IDictionary dict in jsonDict)
				{
					if (dict == null)
					{
						return;
					}

					AwardItem award;
					if (!JsonHelper.FromJson(dict, out award))
					{
						return;
					}

					MissionAwardPanel.MISSION_PARAM mission_param = new MissionAwardPanel.MISSION_PARAM();
					mission_param.evaluation_type = MissionAwardPanel.EVALUATION_TYPE.NONE;
					mission_param.condition_type = 0;
					mission_param.condition_value = 0;
					{
						AwardItem subsutituteItem = GameCommonManager.GetSubsutituteAwardItem(award);

						mission_param.award_item = subsutituteItem;
					}
					mission_param.is_area = m_areaParam.mIsArea ? true : false;
					mission_param.is_last = false;
					missionParam.Add(mission_param);
				}
			}
		}

		// Bit i marks the first entry whose evaluation type equals i + 1; with mClear 2 only bit 1
		// is set, so the first entry of type 2 gets is_clear. The entry is read, changed and
		// written back, as a struct element in a list requires.
		for (int i = 0; i < STAR_NUM; i++)
		{
			if ((m_areaParam.mClear & (1 << i)) != 0)
			{
				for (int j = 0; j < missionParam.Count; j++)
				{
					MissionAwardPanel.MISSION_PARAM param = missionParam[j];
					if (i == (int)param.evaluation_type - 1)
					{
						param.is_clear = true;
						missionParam[j] = param;
						break;
					}
				}
			}
		}

		// The last entry is marked only when the list is not empty; it can be empty, for example
		// when both JSON strings decode to empty lists or when mAwardItems decodes to null.
		if (missionParam.Count > 0)
		{
			MissionAwardPanel.MISSION_PARAM param2 = missionParam[missionParam.Count - 1];
			param2.is_last = true;
			missionParam[missionParam.Count - 1] = param2;
		}

		DialogManager.mInstance.CallMissionAwardDialog(missionParam.ToArray(), delegate(Dialog d, int result) { });
	}

	/// <summary>
	/// アニメーションを再生する。
	/// </summary>
	/// <param name="str">アニメーション名</param>
	public void SetAnimation(string str)
	{
		// Repeats of the last name are ignored. A Wait request while small only records Small as
		// last, keeping the small pose. Playing resets the finish flag that Update and
		// IsAnimeFinish read.
		if(m_lastAnimation != str)
		{
			if(str == WAIT_ANIMATION_NAME)
			{
				if(m_isSmall == true)
				{
					m_lastAnimation = SMALL_ANIMATION_NAME;

					return;
				}
			}

			e_ObjectAnim.enabled = true;
			e_ObjectAnim.Play(str);
			e_ObjectAnimCtrl.m_IsFinish = false;
			m_lastAnimation = str;
		}
	}

	public void SetMoveWidth(float one_width)
	{
		// Parks the panel and resets progress; movement starts only with StartMove.
		m_state = State.MOVE_WAIT;

		m_moveWidth = 0.0f;
		m_oneWidth = one_width;
	}

	public void MoveWidth()
	{
		// Jumps the rest of the way at once, only while a move is running.
		if(m_state == State.MOVE)
		{
			float moveWidth = m_oneWidth - m_moveWidth;
			eRectTransform.anchoredPosition += (Vector2.right * moveWidth);
			m_state = State.NONE;
		}
	}

	public void StartMove()
	{
		// An inactive object gets no Update, so the whole step is applied at once and the state
		// goes straight to NONE.
		if(gameObject.activeSelf == false)
		{
			m_state = State.NONE;
			m_moveWidth = 0.0f;
			eRectTransform.anchoredPosition += (Vector2.right * m_oneWidth);
		}
		else
		{
			m_state = State.MOVE;
		}
	}

	public void SetScale()
	{
		// Starts from zero scale with AddScaleWait and counts as small until StartScale plays
		// AddScale.
		m_state = State.SCALE_WAIT;
		m_scale = 0.0f;
		eScaleRectTransform.localScale = new Vector3(m_scale, m_scale, m_scale);
		SetAnimation(ADD_SCALE_WAIT_ANIMATION_NAME);
		m_isSmall = true;
	}

	public void StartScale()
	{
		m_state = State.SCALE;
		SetAnimation(ADD_SCALE_ANIMATION_NAME);
		m_isSmall = false;
	}

	/// <summary>
	/// パネルを大きく表示する。
	/// </summary>
	public void SetBigPanel()
	{
		// Ignored during SCALE. The big panel moves to the last sibling so it draws above the
		// others and its buttons become usable; SetSmallPanel does the reverse.
		if(m_isSmall == true)
		{
			if(m_state != State.SCALE)
			{
				SetAnimation(BIG_ANIMATION_NAME);
				gameObject.transform.SetAsLastSibling();
				m_isSmall = false;
				eAwardButton.interactable = true;
				eLegendButton.interactable = true;
				eBgImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
		}
	}

	/// <summary>
	/// パネルを小さくする
	/// </summary>
	public void SetSmallPanel()
	{
		if(m_isSmall == false)
		{
			if(m_state != State.SCALE)
			{
				SetAnimation(SMALL_ANIMATION_NAME);
				gameObject.transform.SetAsFirstSibling();
				m_isSmall = true;
				eAwardButton.interactable = false;
				eLegendButton.interactable = false;
				eBgImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
		}
	}

	public float GetHalfWidth() { return m_panelWidth / 2.0f; }

	public bool GetIsSmall()
	{
		return m_isSmall;
	}

	public float GetPosX()
	{
		if(eRectTransform != null)
		{
			return eRectTransform.anchoredPosition.x;
		}

		return 0.0f;
	}

	private void loadTexture()
	{
		// A missing or empty image name restores the default texture and returns before the
		// formation icon is updated, so the icon keeps its previous state.
		bool defaultFlg = false;

		if(m_areaParam == null)
		{
			defaultFlg = true;
		}
		else if(m_areaParam.mPanelImage == null)
		{
			defaultFlg = true;
		}
		else if(m_areaParam.mPanelImage.Length == 0)
		{
			defaultFlg = true;
		}

		if(defaultFlg == true)
		{
			if(m_defaultTexture != null)
			{
				if(eBgImage.texture != m_defaultTexture)
				{
					eBgImage.texture = m_defaultTexture;
				}
			}

			return;
		}

		if(AssetBundleLoader.mInstance)
		{
			//ファイル名を作成
			string fileName = string.Format(IMAGE_ASSET_BUNDLE_FILE_NAME_LIST[(int)m_areaParam.mPanelType], m_areaParam.mAssetbundleNo);
			//ファイルのアセットバンドルが存在していたら
			if (AssetBundleLoader.mInstance.IsExistFile(fileName))
			{
				//アセットバンドルをロード
				AssetBundle bundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(fileName);

				if (bundle != null)
				{
					Texture2D img_tmp = bundle.LoadAsset(m_areaParam.mPanelImage, typeof(Texture2D)) as Texture2D;

					if (img_tmp != null)
					{
						eBgImage.texture = img_tmp;
					}
				}
			}
		}

		// 解禁情報
		bool isFormationUnlocked = false;
		// The constant is a default that the first formation award found replaces.
		int formationId = GameConstantDataManager.Get("INIT_FORMATION_ID_1").intValue;
		if (m_areaParam.mIsArea)
		{
			//エリアの解禁情報
			IList jsonDict = (IList)Json.Deserialize(m_areaParam.mAwardItems);
			if (jsonDict != null)
			{
				// 陣形
				int formationAwardType = GameConstantDataManager.Get("TARGET_TYPE_FORMATION").intValue;
				foreach (IDictionary dict in jsonDict)
				{
					CareerDataManager.AreaAward award;
					if (!JsonHelper.FromJson(dict, out award))
					{
						continue;
					}

					//特に評価はしない
					foreach (var awardItem in award.area_award_items)
					{
						if (awardItem.target_type == formationAwardType)
						{
							isFormationUnlocked = true;
							formationId = awardItem.target_value;
							break;
						}
					}
					if (isFormationUnlocked)
					{
						break;
					}
				}
			}
		}

		if (isFormationUnlocked)
		{
			FormationData formation = FormationDataManager.Get(formationId);
			eFormationIconObject.GetComponentInChildren<RawImage>().texture = formation.LoadIcon();
			eFormationIconObject.GetComponentInChildren<Text>().text = formation.name;
			// The check mark shows when the formation's id is in GameStateManager's formation
			// list.
			if (GameStateManager.mFomationData.mValue.Contains(formation.id))
			{
				eFormationIconObject.transform.Find("Check").gameObject.SetActive(true);
			}
			else
			{
				eFormationIconObject.transform.Find("Check").gameObject.SetActive(false);
			}
			eFormationIconObject.SetActive(true);
		}
		else
		{
			eFormationIconObject.SetActive(false);
		}
	}

	public void SetText(string str)
	{
		// Both texts get the string; SetParam decides which one is visible.
		if (eText != null)
		{
			eText.text = str;
		}
		if (eTextShort != null)
		{
			eTextShort.text = str;
		}
	}

	public void SetEnable(bool flg)
	{
		m_IsEnable = flg;

		if(eDisableObject != null)
		{
			eDisableObject.SetActive(flg);
		}

		if(eDisableInfoObject != null)
		{
			eDisableInfoObject.SetActive(flg);
		}
	}

	/// <summary>
	/// 設定情報表示ボタンの有効・無効をチェック
	/// </summary>
	private void setEnableLegendButton(CareerAreaSelect.Type type, bool isArea, int id)
	{
		// Hidden first, then shown for NORMAL, EVENT and LEAGUE only when the area has any league
		// with IsAdventRaid, or the league itself has it; other types leave it hidden.
		eLegendButton.gameObject.SetActive(false);

		switch (type)
		{
			case CareerAreaSelect.Type.NORMAL:
			case CareerAreaSelect.Type.EVENT:
			case CareerAreaSelect.Type.LEAGUE:
				if (isArea)
				{
					CareerAreasData careerAreasData = CareerAreasDataManager.Get(id);
					CareerLeaguesData[] careerLeaguesData = CareerLeaguesDataManager.MakeList(careerAreasData.id);
					foreach(var data in careerLeaguesData)
					{
						if (data.IsAdventRaid())
						{
							eLegendButton.gameObject.SetActive(true);
							break;
						}
					}
				}
				else
				{
					CareerLeaguesData careerLeaguesData = CareerLeaguesDataManager.Get(id);
					if (careerLeaguesData != null && careerLeaguesData.IsAdventRaid())
					{
						eLegendButton.gameObject.SetActive(true);
					}
				}
				break;
		}
	}
	/// <summary>
	/// パネルの中の一時ロック表示状態のセット
	/// </summary>
	/// <param name="flg"></param>
	public void SetLock(bool flg)
	{
		if(eLockObject != null)
		{
			eLockObject.SetActive(flg);
		}
	}

	/// <summary>
	/// 解禁表示チュートリアルタップ矢印の設定
	/// </summary>
	/// <param name="flg"></param>
	public void SetTapIcon(bool flg)
	{
		if(eTapIconObject != null)
		{
			eTapIconObject.SetActive(flg);
		}
	}

	/// <summary>
	/// パネルの表示を設定する。
	/// </summary>
	/// <param name="flg">表示するか</param>
	public void SetActive(bool flg)
	{
		//表示を設定
		mIsUse = flg;
		this.gameObject.SetActive(flg);

		//コールバックをNULLにして、パネルのクリックを無効にする
		if (!flg)
		{
			// A null callback makes OnClickButton do nothing while the panel is hidden.
			m_callback = null;
		}
		else
		{
			// Forces NONE and a finished animation, so a reused panel does not resume a move or
			// scale.
			m_state = State.NONE;
			e_ObjectAnimCtrl.m_IsFinish = true;
		}
	}

	/// <summary>
	/// モーションを再開する
	/// </summary>
	public void SetOnOff(bool flg)
	{
		gameObject.SetActive(flg);
		if(flg == true)
		{
			// Reactivating replays the last animation at normalized time 1.0, its end pose.
			e_ObjectAnim.Play(m_lastAnimation, 0, 1.0f);
		}
	}
}
