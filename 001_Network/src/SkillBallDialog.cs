/*
 * Runs a two-mode picker for using a skill ball item: a scrolling list of owned footballers, or
 * one footballer's three skill slots with OK buttons. Callers fill it with
 * SetParameterOwnedFootballerDataList or SetParameterOwnedFootballerData, and each of these sets
 * the button type and the info message. The click handlers store the chosen id and result, then
 * call SetResult, which fires the Out animation. Update waits for the AnimationControler finish
 * flag on the way in and on the way out before calling Finish. GetSelectId and
 * GetOwnedFootballerData expose the stored choice.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class SkillBallDialog : Dialog
{
	public enum ButtonType
	{
		SystemNotSet = -1,
		FootballerClose,
		SkillClose,
		Close,

		/// <summary>
		/// Kind is a count; if passed as a button type, it falls to the default branch and leaves
		/// the close button hidden.
		/// </summary>
		Kind,
	}

	public enum Result
	{
		Footballer,
		Skill,
		Close,

		/// <summary>
		/// Kind counts the results and is also mResult's value until a button handler sets one.
		/// </summary>
		Kind,
	}

	private enum Status
	{
		None,
		In,
		Normal,
		Out,
	}
	// ButtonType ===========================================
	private ButtonType mButtonType = ButtonType.SystemNotSet;
	// 結果格納用．
	private int mResult = (int)Result.Kind;

	public GameObject eButtonClose = null;          // 閉じる

	public Text eTitleText = null;
	public Text eMessageInfoText = null;

	// リストウィンドウ
	public GameObject eListWindow = null;
	public GameObject eItemUseSkillBallPanelPrefab = null;
	public GameObject eItemUseMisaEraserPanelPrefab = null;
	/// <summary>
	/// Holds every panel cloned by AddObjectFootballer and AddObjectSkill; its count sets each new
	/// panel's position and the content height.
	/// </summary>
	private List<GameObject> mPanelList = new List<GameObject>();
	public GameObject eItemUseSkillBallPanel = null;
	public GameObject eItemUseMisaEraserPanel = null;
	/// <summary>
	/// Three skill slot panels, filled by SetParameterOwnedFootballerData in the order skill_id1,
	/// skill_id2, skill_id3.
	/// </summary>
	public ItemUseSkillBallSkillPanel[] eItemUseSkillBallSkillPanel = new ItemUseSkillBallSkillPanel[3];

	public GameObject eUseSkillBall = null;
	public ItemUseMisaEraserPanel ePlayerInfo = null;

	public Text eTextListWindow = null;
	public Text ePlayerTextTitle = null;

	// シーン上に配置したオブジェクトのため	InspectorよりScrollRectをアタッチ		
	public GameObject eScrollWindow = null;
	public GameObject eScrollMask = null;
	/// <summary>
	/// Resolved lazily from eScrollMask by ResetObject or the AddObject methods, then reused.
	/// </summary>
	ScrollRect scrollRect;
	RectTransform scrollRectTransform;

	//元データのリスト
	OwnedFootballerData[] mFootballerDataList;

	OwnedFootballerData mFootballerData;

	GridLayoutGroup mGridLayoutGroup;

	Animator m_Anim;
	AnimationControler m_AnimCtrl;

	private int mSelectId;
	private Status state;

	/** 初期化 */
	public override void Start()
	{
		base.Start();

		m_Anim = gameObject.GetComponent<Animator>();
		m_AnimCtrl = gameObject.GetComponent<AnimationControler>();
		// The flag is cleared so that Update's In state waits until m_IsFinish becomes true again.
		if (m_AnimCtrl != null)
		{
			m_AnimCtrl.m_IsFinish = false;
		}
		Vector3 localPosition = this.transform.localPosition;
		localPosition.x = 0.0f;
		localPosition.y = 0.0f;
		this.transform.localPosition = localPosition;

		if (eItemUseSkillBallPanel != null)
		{
			eItemUseSkillBallPanel.SetActive(false);
		}
		if (eItemUseMisaEraserPanel != null)
		{
			eItemUseMisaEraserPanel.SetActive(false);
		}

		state = Status.In;
		if (m_Anim != null)
		{
			m_Anim.SetTrigger("In");
		}
	}

	private void Update()
	{
		switch (state)
		{
			default:
			case Status.None:
				break;
			case Status.In:
				// Without an AnimationControler, the wait is skipped and input is accepted on the
				// next frame.
				if (m_AnimCtrl == null)
				{
					state = Status.Normal;
				}
				else if (m_AnimCtrl.m_IsFinish)
				{
					state = Status.Normal;
				}
				break;
			case Status.Normal:
				/** ボタンイベント処理 */
				BackButtonManager.Instance.BackButtonProc(this.gameObject, delegate {
					// All three close-type button types make the back button behave like the close
					// button; with SystemNotSet the back button does nothing.
					switch (mButtonType)
					{
						default:
							break;
						case ButtonType.FootballerClose:
							OnButtonClickClose();
							break;
						case ButtonType.SkillClose:
							OnButtonClickClose();
							break;
						case ButtonType.Close:
							OnButtonClickClose();
							break;
					}
				});
				break;
			case Status.Out:
				// Animationがあるかどうか
				if (m_AnimCtrl == null)
				{
					// Finish waits for the Out animation to report completion; SetResult arranged
					// this by clearing the flag and firing the Out trigger.
					Finish(mResult);
				}
				else if (m_AnimCtrl.m_IsFinish)
				{
					Finish(mResult);
				}
				break;
		}
	}

	/** メッセージセット */
	public void SetMessage(string message)
	{
		if (eMessageInfoText == null)
		{
			// Falls back to a direct child named InfoText when the field is not assigned in the
			// Inspector.
			eMessageInfoText = this.transform.Find("InfoText").gameObject.GetComponent<Text>();
		}
		if (eMessageInfoText != null)
		{
			eMessageInfoText.text = message;
		}
	}
	public void SetTitleText(string title)
	{
		if (eTitleText != null)
		{
			eTitleText.text = title;
		}

	}
	/** 選手リストセット */
	public void SetParameterOwnedFootballerDataList(ButtonType type, OwnedFootballerData[] data, int itemId)
	{
		// The item's name fills {0} of the target-player prompt, which SetMessage shows at the
		// end.
		string strText = string.Empty;
		strText = TextDataManager.Change("MSG_COMMON_T_USETARGETPLAYER");
		strText = strText.Replace("{0}", GameCommonManager.GetItemName(itemId));

		mFootballerDataList = data;

		SetButtonType(type);

		// eListWindow is used without a null check, so it must be assigned for list mode.
		eListWindow.SetActive(true);

		if(eUseSkillBall != null)
		{
			eUseSkillBall.SetActive(false);
		}

		// ここでスクロール領域にオブジェクトをインスタンス化させる
		// 公式は初期化して物をつくっている
		ResetObject();

		// FootballerClose builds one footballer panel per entry and SkillClose builds one skill
		// panel per entry; Close builds nothing.
		switch (type)
		{
			case ButtonType.FootballerClose:
				foreach (var item in mFootballerDataList)
				{
					AddObjectFootballer(item);
				}
				break;
			case ButtonType.SkillClose:
				foreach (var item in mFootballerDataList)
				{
					AddObjectSkill(item);
				}
				break;
		}

		// スクロールのリセット
		if (scrollRect != null)
		{		
			// Zeroing both position and velocity returns the refilled list to its top with no
			// leftover scroll momentum.
			scrollRect.content.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
			scrollRect.velocity = new Vector2(0.0f, 0.0f);

			RectTransform contentRectTransform = scrollRect.content.GetComponent<RectTransform>();
			contentRectTransform.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
		}

		if(eTextListWindow != null)
		{
			eTextListWindow.text = TextDataManager.Change("MSG_ITEM_T_PLAYERLIST");
		}

		SetMessage(strText);
	}

	public void SetParameterOwnedFootballerData(ButtonType type, OwnedFootballerData data, int itemId)
	{
		string strText = string.Empty;
		strText = TextDataManager.Change("MSG_ITEM_T_SKILLBALLGUID2");
		strText = strText.Replace("{0}", GameCommonManager.GetItemName(itemId));

		if (ePlayerTextTitle != null)
		{
			ePlayerTextTitle.text = TextDataManager.Change("MSG_ITEM_T_PLAYERSET");
		}

		mFootballerData = data;

		// ePlayerInfo is used without a null check, so it must be assigned for the
		// single-footballer mode.
		ePlayerInfo.SetParam(this, mFootballerData);

		// The footballer's three current skill ids, indexed by slot 0 to 2.
		int[] array = new int[] {
									mFootballerData.skill_id1,
									mFootballerData.skill_id2,
									mFootballerData.skill_id3 
		};

		int targetIndex = 0;
		bool isUpdate = false;
		SkillData itemSkill = SkillDataManager.GetFormSkillBallItemId(itemId);
		SkillData curSkill = null;
		// Finds the first slot that already holds the item's skill. If skill_id2 matches, the loop
		// stops with targetIndex 1 and isUpdate true; with no match, targetIndex ends at 3 and
		// isUpdate stays false.
		foreach (int skillId in array)
		{
			curSkill = SkillDataManager.Get(skillId);
			if (curSkill != null
				&& itemSkill.skill_id == curSkill.skill_id)
			{
				isUpdate = true;
				break;
			}
			targetIndex++;
		}

		// A skill_slot_number of 1 to 3 names a slot whose skill is read from commonData, and 0
		// skips this block. If that skill matches the item's skill and the item's level is higher,
		// that slot replaces the loop's target. Example: slot number 2, commonData level 1 and
		// item level 2 give targetIndex 1.
		if(mFootballerData.skill_slot_number != 0)
		{
			int forceIndex = 0;
			bool isForce = false;
			SkillData forceSkill = null;
			switch (mFootballerData.skill_slot_number)
			{
				case 1:
					forceSkill = SkillDataManager.Get(mFootballerData.commonData.skill_id1);
					break;
				case 2:
					forceSkill = SkillDataManager.Get(mFootballerData.commonData.skill_id2);
					break;
				case 3:
					forceSkill = SkillDataManager.Get(mFootballerData.commonData.skill_id3);
					break;
			} 
			if(forceSkill != null
			   && itemSkill.skill_id == forceSkill.skill_id
			   )
			{
				if(itemSkill.level > forceSkill.level)
				{
					isForce = true;
				}
				forceIndex = mFootballerData.skill_slot_number - 1;
			}
			if(isForce)
			{
				isUpdate = true;
				targetIndex = forceIndex;
			}
		}

		// With a target, only that slot's OK button is active; with none, all are. The loop
		// indexes the three-element array, so the panel array must not exceed three entries.
		for (int i2 = 0; i2 < eItemUseSkillBallSkillPanel.Length; i2++)
		{
			eItemUseSkillBallSkillPanel[i2].SetParam(this, i2, array[i2]);

			if (isUpdate)
			{
				if (targetIndex == i2)
				{
					eItemUseSkillBallSkillPanel[i2].eBtnOk.SetActive(true);
				}
				else
				{
					eItemUseSkillBallSkillPanel[i2].eBtnOk.SetActive(false);
				}
			}
			else
			{
				eItemUseSkillBallSkillPanel[i2].eBtnOk.SetActive(true);
			}
		}

		// skill_slot_number is one-based, so a value of 3 colours panel index 2 cyan.
		if(mFootballerData.skill_slot_number != 0)
		{
			eItemUseSkillBallSkillPanel[mFootballerData.skill_slot_number-1].SetSkillNameColor(GameCommonManager.SKILL_TEXT_COLOR_CYAN);
		}

		// ボタンの状態
		SetButtonType(type);

		if (eUseSkillBall != null)
		{
			eUseSkillBall.SetActive(true);
		}

		if (eTextListWindow != null)
		{
			eTextListWindow.text = TextDataManager.Change("MSG_ITEM_T_SKILLLISTTITLE");
		}

		SetMessage(strText);
	}

	/** ボタンタイプ */
	public void SetButtonType(ButtonType type)
	{
		mButtonType = type;
		UpdateButtonType();
	}

	/** ボタンタイプ更新 */
	private void UpdateButtonType()
	{
		var type = mButtonType;
		SetButtonTypeProcess(type);
	}

	private void SetButtonTypeProcess(ButtonType type)
	{
		// いったん初期化．
		if (eButtonClose != null)
		{
			// The close button is hidden first by passing false and then deactivating it, so any
			// type outside the three close types leaves it hidden.
			GameStateManager.DeactivateChildren(eButtonClose.gameObject, false);
			eButtonClose.gameObject.SetActive(false);
		}

		switch (type)
		{
			default:
				break;   // 処理無．

			case ButtonType.SystemNotSet:
				break;
			case ButtonType.FootballerClose:
				if (eButtonClose != null)
				{
					GameStateManager.DeactivateChildren(GetButton(Result.Close).gameObject, true);
					GetButton(Result.Close).gameObject.SetActive(true);
				}
				break;
			case ButtonType.SkillClose:
				if (eButtonClose != null)
				{
					GameStateManager.DeactivateChildren(GetButton(Result.Close).gameObject, true);
					GetButton(Result.Close).gameObject.SetActive(true);
				}
				break;
			case ButtonType.Close:
				if (eButtonClose != null)
				{
					GameStateManager.DeactivateChildren(GetButton(Result.Close).gameObject, true);
					GetButton(Result.Close).gameObject.SetActive(true);
				}
				break;
		}
	}

	/** ボタンを返す */
	private GameObject GetButton(Result idnt)
	{
		switch (idnt)
		{
			// Footballer and Skill have no dedicated button here and return null; Kind reaches the
			// throw.
			case Result.Footballer:
				return null;
			case Result.Skill:
				return null;
			case Result.Close:
				return eButtonClose;
		}
		throw new System.Exception("wrong button idnt=" + idnt);
	}

	/** 結果セット */
	private void SetResult(int result)
	{
		// Clearing the flag before the Out trigger makes Update's Out state wait for this
		// animation rather than act on an earlier completion.
		if (m_AnimCtrl != null)
		{
			m_AnimCtrl.m_IsFinish = false;
		}
		mResult = result;
		state = Status.Out;
		if (m_Anim != null)
		{
			m_Anim.SetTrigger("Out");
		}
	}

	///////////////////////////////////////////////////
	// ボタンイベント
	///////////////////////////////////////////////////

	/** 選手ボタンを押した場合の挙動．*/
	public void OnButtonClickFootballer(int id)
	{
		Sound.PlayDecideSE();
		mSelectId = id;

		// If no entry has the clicked id, mFootballerData keeps its previous value;
		// mFootballerDataList must already be set by list mode.
		foreach (var item in mFootballerDataList)
		{
			if (mSelectId == item.id)
			{
				mFootballerData = item;
				break;
			}
		}
		SetResult( (int)Result.Footballer );
	}

	/** スキルボタンを押した場合の挙動．*/
	public void OnButtonClickSkill(int id)
	{
		Sound.PlayDecideSE();
		mSelectId = id;
		SetResult( (int)Result.Skill );
	}

	/** 閉じるボタンを押した場合の挙動．*/
	public void OnButtonClickClose()
	{
		Sound.PlayCancelSE();
		SetResult( (int)Result.Close );

	}

	private void ResetObject()
	{
		if (eScrollMask != null)
		{
			if(scrollRect == null)
			{
				scrollRect = eScrollMask.GetComponent<ScrollRect>();	
			}
		}

		// scrollRect.content is read without a null check, so eScrollMask must carry a ScrollRect.
		// The width follows this dialog's own RectTransform, and the height starts at zero.
		RectTransform contentRectTransform = scrollRect.content.GetComponent<RectTransform>();

		// サイズの初期化
		contentRectTransform.sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, 0);
	}

	public void AddObjectFootballer(OwnedFootballerData data)
	{
		GameObject cloneObject = GameObject.Instantiate(eItemUseMisaEraserPanelPrefab) as GameObject;
		ItemUseMisaEraserPanel itemUseMisaEraserPanel = cloneObject.GetComponent<ItemUseMisaEraserPanel>();
		mPanelList.Add(cloneObject);

		if (eScrollWindow != null && scrollRectTransform == null)
		{
			scrollRectTransform = eScrollWindow.GetComponent<RectTransform>();
		}

		if (eScrollMask != null)
		{
			if (scrollRect == null)
			{
				scrollRect = eScrollMask.GetComponent<ScrollRect>();
			}
		}

		cloneObject.transform.SetParent(scrollRect.content.transform, false);

		float spacing = 0.0f;
		if (mGridLayoutGroup == null)
		{
			mGridLayoutGroup = scrollRect.content.transform.GetComponent<GridLayoutGroup>();
		}
		if (mGridLayoutGroup != null)
		{
			spacing = mGridLayoutGroup.spacing.y;
		}
		// Panels stack downward by their own height, and the content height adds the grid spacing
		// once per panel. Example: height 100 and spacing 10 place the third panel at y -200 and
		// set the content height to 330.
		RectTransform rectTransform = cloneObject.GetComponent<RectTransform>();
		float height = rectTransform.rect.height;
		float vSpace = height * (mPanelList.Count - 1);
		rectTransform.anchoredPosition = new Vector2(0, -vSpace);

		vSpace = height * mPanelList.Count + spacing * mPanelList.Count;
		RectTransform contentRectTransform = scrollRect.content.GetComponent<RectTransform>();
		contentRectTransform.sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, vSpace);

		// SetParam runs last, after the panel has been parented and placed.
		itemUseMisaEraserPanel.SetParam(this, data);
	}

	public void AddObjectSkill(OwnedFootballerData data)
	{
		GameObject cloneObject = GameObject.Instantiate(eItemUseSkillBallPanelPrefab) as GameObject;
		ItemUseSkillBallPanel itemUseSkillBallPanel = cloneObject.GetComponent<ItemUseSkillBallPanel>();
		mPanelList.Add(cloneObject);

		if (eScrollWindow != null && scrollRectTransform == null)
		{
			scrollRectTransform = eScrollWindow.GetComponent<RectTransform>();
		}

		if (eScrollMask != null)
		{
			if (scrollRect == null)
			{
				scrollRect = eScrollMask.GetComponent<ScrollRect>();
			}
		}

		// Passing false for worldPositionStays keeps the prefab's local layout values under the
		// content.
		cloneObject.transform.SetParent(scrollRect.content.transform, false);

		// GridLayoutBlockのフレーム分
		float spacing = 0.0f;
		if (mGridLayoutGroup == null)
		{
			mGridLayoutGroup = scrollRect.content.transform.GetComponent<GridLayoutGroup>();
		}
		if (mGridLayoutGroup != null)
		{
			spacing = mGridLayoutGroup.spacing.y;
		}
		RectTransform rectTransform = cloneObject.GetComponent<RectTransform>();
		float height = rectTransform.rect.height;
		// Uses the same layout rule as AddObjectFootballer; only the prefab and the panel
		// component differ.
		float vSpace = height * (mPanelList.Count - 1);
		rectTransform.anchoredPosition = new Vector2(0, -vSpace);

		vSpace = height * mPanelList.Count + spacing * mPanelList.Count;
		RectTransform contentRectTransform = scrollRect.content.GetComponent<RectTransform>();
		contentRectTransform.sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, vSpace);

		itemUseSkillBallPanel.SetParam(this, data);
	}

	public int GetSelectId()
	{
		return mSelectId;
	}

	public OwnedFootballerData GetOwnedFootballerData()
	{
		return mFootballerData;
	}
}
