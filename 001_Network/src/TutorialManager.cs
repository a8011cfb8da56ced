using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// チュートリアルの画面マスクと強調ボタン．
/// The manager owns a canvas above the screens. A mask darkens (or, "clear", only blocks) the
/// screen except for one hole; objects asked for are cloned onto the canvas above the mask at the
/// place of their original, so only they can be seen or pressed. Clones made for the mask go with
/// EndMask, clones made for buttons go with EndButton.
/// </summary>
public class TutorialManager : MonoBehaviour
{
	/// <summary>
	/// Parts that the tutorial can lock, in the order of the GetButtonDisableValue table: the
	/// header parts, then the top screen's buttons (TopScene reads them from index 6), then the
	/// footer parts.
	/// </summary>
	public enum HeaderParts
	{
		TEAM_EMBLEM,
		CHAT_BUTTON,
		GUILD_EMBLEM,
		TOLL_MONEY,
		MATCH_POINT,
		TRAINING_POINT,
	}

	public enum TopParts
	{
		NEWS = HeaderParts.TRAINING_POINT + 1,
		SCHEDULE,
		PRESENT,
		ACHIEVEMENT,
		WEB,
	}

	public enum FooterParts
	{
		TOP = TopParts.WEB + 1,
		GAME,
		TRAINING,
		TEAM,
		SCOUT,
		COMMUNITY,
		OTHERS,
		NUM,
	}

	/// <summary>
	/// The tutorial event that unlocks each part, in table order. A part stays locked (1) until
	/// its event flag is saved (a footer, from the end of the compulsory part); all parts are free
	/// once TUTORIAL_STATUS_COMPLETE is.
	/// </summary>
	private static readonly string[] UNLOCK_EVENT_TBL = {
		"TUTORIAL_STATUS_COMPULSORY_END",			// TEAM_EMBLEM
		"TUTORIAL_STATUS_CHAT_OPEN",				// CHAT_BUTTON
		"TUTORIAL_STATUS_GUILD_OPEN",				// GUILD_EMBLEM
		"TUTORIAL_STATUS_IAP_SHOP_OPEN",			// TOLL_MONEY
		"TUTORIAL_STATUS_COMPULSORY_END",			// MATCH_POINT
		"TUTORIAL_STATUS_COMPULSORY_END",			// TRAINING_POINT
		"TUTORIAL_STATUS_COMPULSORY_END",			// NEWS
		"TUTORIAL_STATUS_COMPULSORY_END",			// SCHEDULE
		"TUTORIAL_STATUS_COMPULSORY_END",			// PRESENT
		"TUTORIAL_STATUS_JUNIOR_AREA_BONUS_GET",	// ACHIEVEMENT
		"TUTORIAL_STATUS_COMPULSORY_END",			// WEB
		"TUTORIAL_STATUS_SIGN_UP",					// TOP
		"TUTORIAL_STATUS_SIGN_UP",					// GAME
		"TUTORIAL_STATUS_DAILY_TRAINING_OPEN",		// TRAINING
		"TUTORIAL_STATUS_FOOTER_TEAM_BUTTON_OPEN",	// TEAM
		"TUTORIAL_STATUS_PLAY_GACHA_1",				// SCOUT
		"TUTORIAL_STATUS_CHAT_OPEN",				// COMMUNITY
		"TUTORIAL_STATUS_COMPULSORY_END",			// OTHERS
	};

	/// <summary>
	/// The compulsory part's leading footer, step by step: until a step's event flag is saved, its
	/// footer (NUM: none) is the only free one, which puts the tap cursor on it. They are the footers
	/// whose sub-menus put their tap cursor on the step's panel (MenuCommonDefine's LockUpdate: the
	/// scout, the career, the coaching, the teacher), none while TOP's achievement is the step
	/// (TopSceneTutorial disables the footer), and TOP, where the assistant's guide ends the part.
	/// </summary>
	private static readonly KeyValuePair<string, FooterParts>[] LEAD_FOOTER_TBL = {
		new KeyValuePair<string, FooterParts>("TUTORIAL_STATUS_PLAY_GACHA_1", FooterParts.SCOUT),
		new KeyValuePair<string, FooterParts>("TUTORIAL_STATUS_JUNIOR_AREA_BONUS_GET", FooterParts.GAME),
		new KeyValuePair<string, FooterParts>("TUTORIAL_STATUS_RECEIVE_ACHIEVEMENT_AWARD", FooterParts.NUM),
		new KeyValuePair<string, FooterParts>("TUTORIAL_STATUS_PLAY_GACHA_2", FooterParts.SCOUT),
		new KeyValuePair<string, FooterParts>("TUTORIAL_STATUS_COACH_DESCRIPTION", FooterParts.TRAINING),
		new KeyValuePair<string, FooterParts>("TUTORIAL_STATUS_ASSISTANT_OPEN", FooterParts.COMMUNITY),
		new KeyValuePair<string, FooterParts>("TUTORIAL_STATUS_COMPULSORY_END", FooterParts.TOP),
	};

	private static readonly string	PREFAB = "Common/Tutorial/TutorialManager";

	/// <summary>
	/// Seconds a focus stays on screen before the tutorial goes on.
	/// </summary>
	public static readonly float	FOCUS_TIME = 1.0f;

	private static TutorialManager	m_instance;

	// マスク（穴の周りを覆う）
	public GameObject				e_Mask;
	public Image					e_MaskImage;
	// マスクの穴
	public RectTransform			e_MaskHole;
	// マスク用のクローンを置く場所
	public Transform				e_MaskLayer;
	// ボタンの後ろのマスク
	public GameObject				e_ButtonMask;
	public Image					e_ButtonMaskImage;
	// ボタン用のクローンを置く場所
	public Transform				e_ButtonLayer;

	// マスクの色（暗）
	public Color					e_MaskColor = new Color(0f, 0f, 0f, 0.6f);

	private bool					m_isSetMask = false;
	private bool					m_isSetButton = false;
	private GameObject				m_buttonObj = null;
	private GameObject				m_copySkipButtonObj = null;
	private List<GameObject>		m_maskCloneList = new List<GameObject>();
	private List<GameObject>		m_buttonCloneList = new List<GameObject>();

	public static TutorialManager mInstance
	{
		get
		{
			return GetInstance();
		}
	}

	public static bool IsExistInstance
	{
		get
		{
			return m_instance != null;
		}
	}

	public static TutorialManager GetInstance()
	{
		if (m_instance == null)
		{
			GameObject obj = Instantiate(Resources.Load(PREFAB)) as GameObject;
			m_instance = obj.GetComponent<TutorialManager>();
			CommonObject.Instance.Attach(obj);
			DontDestroyOnLoad(obj);
		}
		return m_instance;
	}

	void Awake()
	{
		e_Mask.SetActive(false);
		e_ButtonMask.SetActive(false);
	}

	void OnDestroy()
	{
		if (m_instance == this)
		{
			m_instance = null;
		}
	}

	#region マスク

	/// <summary>
	/// Darkens the screen except for obj's rectangle.
	/// </summary>
	public void SetMask(GameObject obj)
	{
		startMask(true);
		setHole(getWorldRect(obj));
	}

	/// <summary>
	/// Darkens (is_clear: only blocks) the screen except for the rectangle around both objects,
	/// grown by scale about its centre.
	/// </summary>
	public void SetMask(GameObject obj1, GameObject obj2, Vector2 scale, bool is_clear)
	{
		Rect r1 = getWorldRect(obj1);
		Rect r2 = getWorldRect(obj2);
		Rect rect = Rect.MinMaxRect(Mathf.Min(r1.xMin, r2.xMin), Mathf.Min(r1.yMin, r2.yMin), Mathf.Max(r1.xMax, r2.xMax), Mathf.Max(r1.yMax, r2.yMax));
		Vector2 center = rect.center;
		rect.size = new Vector2(rect.width * scale.x, rect.height * scale.y);
		rect.center = center;

		startMask(!is_clear);
		setHole(rect);
	}

	/// <summary>
	/// Darkens the screen except for the rectangle at (x, y) of width w and height h, in the
	/// canvas's local units.
	/// </summary>
	public void SetMask(int x, int y, int w, int h)
	{
		startMask(true);
		setLocalHole(x, y, w, h);
	}

	/// <summary>
	/// Blocks the screen without darkening it, except for obj's rectangle.
	/// </summary>
	public void SetMaskClear(GameObject obj)
	{
		startMask(false);
		setHole(getWorldRect(obj));
	}

	/// <summary>
	/// Blocks the screen without darkening it, except for the given local rectangle.
	/// </summary>
	public void SetMaskClear(int x, int y, int w, int h)
	{
		startMask(false);
		setLocalHole(x, y, w, h);
	}

	/// <summary>
	/// Clones obj above the mask (inactive; the caller shows it). It goes with EndMask.
	/// </summary>
	public GameObject SetMaskObject(GameObject obj)
	{
		GameObject clone = cloneTo(obj, e_MaskLayer, false);
		m_maskCloneList.Add(clone);
		return clone;
	}

	public void EndMask()
	{
		destroyList(m_maskCloneList);
		e_Mask.SetActive(false);
		m_isSetMask = false;
	}

	public bool IsSetMask()
	{
		return m_isSetMask;
	}

	private void startMask(bool is_dark)
	{
		e_Mask.SetActive(true);
		Color color = e_MaskColor;
		if (!is_dark)
		{
			color.a = 0f;
		}
		e_MaskImage.color = color;
		m_isSetMask = true;
	}

	private void setHole(Rect world_rect)
	{
		e_MaskHole.position = new Vector3(world_rect.center.x, world_rect.center.y, e_MaskHole.position.z);
		Vector3 scale = e_MaskHole.lossyScale;
		e_MaskHole.sizeDelta = new Vector2(world_rect.width / (scale.x != 0f ? scale.x : 1f), world_rect.height / (scale.y != 0f ? scale.y : 1f));
	}

	private void setLocalHole(int x, int y, int w, int h)
	{
		e_MaskHole.localPosition = new Vector3(x, y, 0f);
		e_MaskHole.sizeDelta = new Vector2(w, h);
	}

	#endregion

	#region ボタン

	/// <summary>
	/// Clones the button above the button mask, at the place of the original, and returns the
	/// clone (shown). is_mask darkens the screen behind it; otherwise the screen is only blocked.
	/// It goes with EndButton.
	/// </summary>
	public GameObject SetButton(GameObject obj, bool is_mask = true)
	{
		startButtonMask(is_mask);
		m_buttonObj = cloneTo(obj, e_ButtonLayer, true);
		m_buttonCloneList.Add(m_buttonObj);
		return m_buttonObj;
	}

	/// <summary>
	/// Like SetButton for an object to drag; several may be set at once, and each returns its
	/// clone.
	/// </summary>
	public GameObject SetDragButton(GameObject obj, bool is_mask = true)
	{
		startButtonMask(is_mask);
		GameObject clone = cloneTo(obj, e_ButtonLayer, true);
		m_buttonCloneList.Add(clone);
		return clone;
	}

	/// <summary>
	/// Clones obj onto the button layer (object_active: shown at once). It goes with EndButton.
	/// </summary>
	public GameObject CloneObject(GameObject obj, bool object_active = false)
	{
		GameObject clone = cloneTo(obj, e_ButtonLayer, object_active);
		m_buttonCloneList.Add(clone);
		return clone;
	}

	/// <summary>
	/// Clones the skip button of a tutorial screen onto the button layer, shown, so that it can
	/// still be pressed above the mask. It goes with EndButton.
	/// </summary>
	public GameObject CloneSkipButton(GameObject obj)
	{
		m_copySkipButtonObj = CloneObject(obj, true);
		return m_copySkipButtonObj;
	}

	public void EndButton()
	{
		destroyList(m_buttonCloneList);
		m_buttonObj = null;
		m_copySkipButtonObj = null;
		e_ButtonMask.SetActive(false);
		m_isSetButton = false;
	}

	public bool IsSetButton()
	{
		return m_isSetButton;
	}

	public GameObject GetButtonObj()
	{
		return m_buttonObj;
	}

	public GameObject GetCopySkipButtonObj()
	{
		return m_copySkipButtonObj;
	}

	private void startButtonMask(bool is_mask)
	{
		e_ButtonMask.SetActive(true);
		Color color = e_MaskColor;
		if (!is_mask)
		{
			color.a = 0f;
		}
		e_ButtonMaskImage.color = color;
		m_isSetButton = true;
	}

	#endregion

	#region 押下制限

	/// <summary>
	/// One entry per part (HeaderParts, TopParts, FooterParts order): 1 while the tutorial still
	/// locks the part, 0 when it is free. In the compulsory part only the step's leading footer is
	/// free.
	/// </summary>
	public int[] GetButtonDisableValue()
	{
		int[] values = new int[(int)FooterParts.NUM];
		TutorialData.EventData event_data = SaveDataManager.Data.m_TutorialEventData;
		if (event_data.GetEventFlag("TUTORIAL_STATUS_COMPLETE"))
		{
			return values;
		}
		for (int i = 0; i < values.Length; i++)
		{
			values[i] = event_data.GetEventFlag(UNLOCK_EVENT_TBL[i]) ? 0 : 1;
		}
		foreach (KeyValuePair<string, FooterParts> step in LEAD_FOOTER_TBL)
		{
			if (!event_data.GetEventFlag(step.Key))
			{
				for (int i = (int)FooterParts.TOP; i < (int)FooterParts.NUM; i++)
				{
					values[i] = (i == (int)step.Value) ? 0 : 1;
				}
				break;
			}
		}
		return values;
	}

	/// <summary>
	/// True while the tutorial locks any part.
	/// </summary>
	public bool isButtonDisable()
	{
		foreach (int value in GetButtonDisableValue())
		{
			if (value != 0)
			{
				return true;
			}
		}
		return false;
	}

	#endregion

	// 元の位置にクローンを作る
	private GameObject cloneTo(GameObject obj, Transform parent, bool is_active)
	{
		GameObject clone = Instantiate(obj) as GameObject;
		clone.transform.SetParent(parent, false);
		clone.transform.position = obj.transform.position;
		clone.transform.rotation = obj.transform.rotation;
		RectTransform src = obj.GetComponent<RectTransform>();
		RectTransform dst = clone.GetComponent<RectTransform>();
		if (src != null && dst != null)
		{
			dst.sizeDelta = src.rect.size;
		}
		clone.SetActive(is_active);
		return clone;
	}

	private void destroyList(List<GameObject> list)
	{
		foreach (GameObject obj in list)
		{
			if (obj != null)
			{
				Destroy(obj);
			}
		}
		list.Clear();
	}

	// オブジェクトのワールド矩形
	private Rect getWorldRect(GameObject obj)
	{
		RectTransform rect_transform = obj.GetComponent<RectTransform>();
		if (rect_transform == null)
		{
			Vector3 pos = obj.transform.position;
			return new Rect(pos.x, pos.y, 0f, 0f);
		}
		Vector3[] corners = new Vector3[4];
		rect_transform.GetWorldCorners(corners);
		return Rect.MinMaxRect(corners[0].x, corners[0].y, corners[2].x, corners[2].y);
	}
}
