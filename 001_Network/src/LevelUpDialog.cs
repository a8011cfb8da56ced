/*
 * Shows a dialog that stacks level-up panels vertically by hand and steps them through a small
 * state machine run from Update. Panels are added through AddParam, which places each one below
 * the previous using the running totalHeight. In the In state the dialog adjusts the layout and
 * reads the tutorial flags. Wait holds until every panel reports its level-up finished, then an
 * optional tutorial shows a secretary message and leaves only OK usable. Normal accepts OK, Close
 * or back input, and Out hides the panels and hands mResult to Finish.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelUpDialog : Dialog {
	/// <summary>
	/// UI パーツ.
	/// </summary>
	public UnityEngine.UI.Button eButtonOk;
	public UnityEngine.UI.Button eButtonClose;
	public UnityEngine.UI.Text eTitleText;
	public UnityEngine.UI.Text eTextLevelUp;
	public UnityEngine.UI.Text eTextListName;
	public GameObject ePanelPrefab;
	public GameObject eContentsPanel;
	public UnityEngine.UI.ScrollRect eScroll;
	public RectTransform e_SctollRect;
	public GameObject eTapCursor;

	public RectTransform e_RectTransform;
	public UnityEngine.UI.GridLayoutGroup	m_GridLayoutGroup;
	public RectTransform m_ContentsPanelRect;

	public UnityEngine.UI.Scrollbar eScrollbar;


	private int mResult;
	[HideInInspector]
	public string mTitleText = string.Empty;

	private static float SKIP_WAIT_TIME;

	private List<LevelUpPanel>	m_levelUpPanelList = new List<LevelUpPanel>();

	public enum ButtonType {
		SystemNotSet = -1,
		Ok = 0,
		OkClose,
		Kind,
	}
	public enum Result {
		Ok = 0,
		Close,
		Kind,
	}
	private enum Status
	{
		None = 0,
		In,
		Wait,
		Tutorial,
		Normal,
		Out,
	}
	/// <summary>
	/// Starts as None, so Update does nothing until Start sets In; SetResult later moves it to Out.
	/// </summary>
	private Status state;

	private float m_wait_timer = 0.0f;

	private enum TutorialSeq{
		NONE,
		INIT,
		MSG_DISP,
		MSG_WAIT,
		END,
		BUTTON_WAIT,
	};
	private TutorialSeq		m_tutorial_seq = TutorialSeq.NONE;
	private bool			m_is_tutorial = false;

	private string[] tutorial_secretary_msg = new string[]{"MSG_TUTORIAL_S_SECRETARY00300","MSG_TUTORIAL_S_SECRETARY00301","MSG_TUTORIAL_S_SECRETARY00302"};

	private ButtonType buttonType = ButtonType.SystemNotSet;

	private List<GameObject> objectList = new List<GameObject>();

	/// <summary>
	/// Running y offset, measured downward, where the next panel goes; it is also the content panel
	/// height set after each add.
	/// </summary>
	float	totalHeight = 0.0f;			// 中身の高さ.

	public override void Start()
	{
		base.Start();

		// localposition初期化
		var p = this.transform.localPosition;
		p.x = 0f;
		p.y = 0f;
		this.transform.localPosition = p;
		
		this.state = Status.In;

		this.eTextLevelUp.text = mTitleText;

		if( null != eTextListName ){
			eTextListName.text = TextDataManager.Change("MSG_TEAMTRAINING_T_LEVELUP_HEADLINE");
		}

		if (null != eTapCursor) {
			eTapCursor.SetActive(false);
		}
	}

	public void PlayJingle(){
		//ファンファーレ再生
		Sound.Play(Sound.JINGLE.ID_004 );
	}

	public void SetTitle(string title)
	{
		if (this.eTitleText != null) {
			this.eTitleText.text =  title;
		}
	}

	public void AddParam(LevelUpReportData.ListItemParam param){
		LevelUpPanel panel = AddObjectPrefab(ePanelPrefab);
		panel.SetParam(param);

		m_levelUpPanelList.Add( panel );
	}

	// 全てのパネルを非表示にする
	private void allPanelDisable(){
		foreach (LevelUpPanel panel in m_levelUpPanelList) {
			panel.SetActive (false);
		}
	}

	/// <summary>
	/// Returns true for an empty list, so a dialog with no panels leaves Wait at once.
	/// </summary>
	private bool isAllPanelLevelupEnd(){
		bool result = true;
		foreach (LevelUpPanel panel in m_levelUpPanelList) {
			if (panel.IsLevelupEnd () == false) {
				result = false;
			}
		}
		return result;
	}

	private void Update () {
		switch (state)
		{
			case Status.None:
				break;
			case Status.In:
				// コンテンツパネルをグリッドのTopPadding分拡張する.
				if( m_ContentsPanelRect != null && m_GridLayoutGroup != null ){
					// Grows the content by twice the grid's top padding; for example, top padding
					// 10 turns a height of 300 into 320.
					m_ContentsPanelRect.sizeDelta = new Vector2(
						m_ContentsPanelRect.sizeDelta.x,
						m_ContentsPanelRect.sizeDelta.y + (m_GridLayoutGroup.padding.top * 2) );
				}

				// グリッドは使用しないので止める.
				if( m_GridLayoutGroup != null ){
					// AddObject sets panel positions by hand, and an enabled GridLayoutGroup would
					// move its children back into its own grid.
					m_GridLayoutGroup.enabled = false;
				}

				checkTutorialFlag();

				// Starting at zero means that if every panel has already finished, the first Wait
				// frame moves on with no pause.
				m_wait_timer = 0.0f;
			
				this.state = Status.Wait;
				break;
			case Status.Wait:
				panelUpdate();

				if (isAllPanelLevelupEnd()) {
					m_wait_timer -= Time.deltaTime;
					if (m_wait_timer <= 0.0f) {
						if (m_is_tutorial == false) {
							this.state = Status.Normal;
						} else {
							m_tutorial_seq = TutorialSeq.MSG_DISP;
							state = Status.Tutorial;
						}
					}
				} else {
					// Each frame with an unfinished panel resets the timer, so the dialog leaves
					// Wait 0.5 s after the last panel finishes.
					m_wait_timer = 0.5f;
				}
				break;
			case Status.Tutorial:
				// updateTutorial returns false only after END has cleared m_is_tutorial, so Normal
				// starts one frame after END with the sequence still at BUTTON_WAIT.
				if (updateTutorial () == false) {
					this.state = Status.Normal;
				}
				break;
			case Status.Normal:
				panelUpdate();
				// Back maps to OK only for the Ok and OkClose button types; with SystemNotSet or
				// Kind it does nothing.
				BackButtonManager.Instance.BackButtonProc(this.gameObject, ()=>{
					switch( buttonType ){
					case ButtonType.Ok:		OnButtonClickOk();break;
					case ButtonType.OkClose:OnButtonClickOk();break;
					}
				});
				break;
			case Status.Out:
				allPanelDisable();
				Finish(mResult);
				break;
		}
	}

	private GameObject GetButton(Result idnt)
	{
		switch (idnt)
		{
			case Result.Ok:
				return this.eButtonOk.gameObject;
			case Result.Close:
				return this.eButtonClose.gameObject;
		}
		// Result.Kind has no button, so asking for it throws.
		throw (new System.Exception("wrong button idnt=" + idnt));
	}

	/// <summary>
	/// Switching to Out makes the next Update hide the panels and pass this value to Finish.
	/// </summary>
	private void SetResult(int result)
	{
		this.mResult = result;
		this.state = Status.Out;
	}
	
	public void OnButtonClickOk()
	{
		// Ignores clicks during the intro, wait or tutorial states, and also once Out has begun,
		// so the result is set only once.
		if (this.state != Status.Normal)	
		{
			return;
		}

		// The tutorial is still at BUTTON_WAIT here, so the mask, the tap cursor and the disabled
		// Close button are restored before closing.
		if( m_tutorial_seq == TutorialSeq.BUTTON_WAIT ){
			TutorialManager obj = TutorialManager.GetInstance();
			if( obj != null ){
				obj.EndMask();
				obj.EndButton();
			}
			if (null != eTapCursor) {
				eTapCursor.SetActive(false);
			}
			this.eButtonClose.enabled = true;
			this.eButtonOk.enabled = true;
			m_tutorial_seq = TutorialSeq.NONE;
		}

		Sound.PlayDecideSE();
		this.SetResult(0);
	}
	
	public void OnButtonClickClose()
	{
		if (this.state != Status.Normal)	
		{
			return;
		}
		Sound.PlayCancelSE();
		// Close reports the same result, 0, as OK.
		this.SetResult(0);
	}
	
	public void SetButtonLabel(Result idnt, string label)
	{
		GameObject b = this.GetButton(idnt);
		Button bt = b.transform.GetComponent<Button> ();
		bt.GetComponentInChildren<Text> ().text = label;
	}
	
	public LevelUpPanel AddObjectPrefab(GameObject prefab)
	{
		// The new panel gets its parent, position and list entry in AddObject.
		GameObject	tmpObject	= Instantiate(prefab) as GameObject;
		LevelUpPanel	btn		= tmpObject.GetComponent<LevelUpPanel>();
		AddObject(btn);
		return btn;
	}
	
	public void AddObject(LevelUpPanel obj)
	{
		RectTransform content = m_ContentsPanelRect;
		
		Vector3 LocalScale = obj.gameObject.transform.localScale;		// LocalScaleが引継がれないので覚えて復帰させる.
		
		// Panelにアイテムを追加.
		obj.gameObject.transform.SetParent(this.eContentsPanel.transform);

		// LocalScaleを補正する.
		obj.gameObject.transform.localScale = LocalScale;

		// リストに加えておく.
		objectList.Add(obj.gameObject);
		
		// サイズ.
		float height = obj.e_PanelRect.rect.height;
		float width  = 0.0f;
		
		// パネルの位置を調整.
		RectTransform rTransform = obj.e_PanelRect;		// 入っているオブジェクトのレクトトランスフォームを参照して直接位置を調整する.
		// The panel's top edge sits at the current total, so with heights of 100 the first panel
		// is at 0 and the next at -100.
		rTransform.localPosition = new Vector2(width, -totalHeight);
			
		// ２個目以降であればパディング分の高さを上乗せする.
		if ( objectList.Count > 1 ) {
			UnityEngine.UI.GridLayoutGroup gridLayoutGroup  = m_GridLayoutGroup;
			totalHeight += gridLayoutGroup.spacing.y;
		}
		
		// 高さの追加.
		totalHeight += height;
		
		// Panelの高さを調整.
		content.sizeDelta = new Vector2( this.e_RectTransform.sizeDelta.x, totalHeight);

		// 規定数を超えていたらScroll可能とする.
		if (objectList.Count <= 3) {
			eScroll.vertical = false;
			if (null != eScrollbar) {
				eScrollbar.gameObject.SetActive (false);
			}
		}
		else{
			eScroll.vertical = true;
			if (null != eScrollbar) {
				eScrollbar.gameObject.SetActive (true);
			}
		}
	}

	public void SetButtonType(ButtonType type) {
		this.buttonType = type;
		UpdateButtonType();
	}

	private void UpdateButtonType()
	{
		ButtonType t = this.buttonType;
		SetButtonTypeProcess(t);
	}

	private void SetButtonTypeProcess(ButtonType type)
	{

		// Both buttons are hidden first, so SystemNotSet and Kind leave neither one visible.
		GameStateManager.DeactivateChildren(this.eButtonClose.gameObject, false);
		GameStateManager.DeactivateChildren(this.eButtonOk.gameObject, false);
		
		this.eButtonClose.gameObject.SetActive(false);
		this.eButtonOk.gameObject.SetActive(false);
		
		switch (type) {
		case ButtonType.SystemNotSet:
			break;
		case ButtonType.Ok:
			GameStateManager.DeactivateChildren(this.GetButton(Result.Ok).gameObject, true);
			
			this.GetButton(Result.Ok).gameObject.SetActive(true);
			break;
		case ButtonType.OkClose:
			GameStateManager.DeactivateChildren(this.GetButton(Result.Ok).gameObject, true);
			GameStateManager.DeactivateChildren(this.GetButton(Result.Close).gameObject, true);
			
			this.GetButton(Result.Ok).gameObject.SetActive(true);
			this.GetButton(Result.Close).gameObject.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// The tutorial runs only when the coach-description flag is unset and the use-coach flag is
	/// set. Both buttons stay disabled until the END step.
	/// </summary>
	private void checkTutorialFlag(){
		m_is_tutorial = false;
		if (null != eTapCursor) {
			eTapCursor.SetActive(false);
		}
		bool flg = SaveDataManager.Data.m_TutorialEventData.GetEventFlag ("TUTORIAL_STATUS_COACH_DESCRIPTION");
		if ( flg == false) {
			bool seqFlg = SaveDataManager.Data.m_TutorialEventData.GetEventFlag ("TUTORIAL_STATUS_USE_COACH");
			if (seqFlg == true) {
				m_is_tutorial = true;
				m_tutorial_seq = TutorialSeq.INIT;
				TutorialManager obj = TutorialManager.GetInstance();
				if( obj != null ){
					obj.SetMaskClear(0,0,0,0);
				}
				this.eButtonClose.enabled = false;
				this.eButtonOk.enabled = false;
			}
		}
	}

	private bool updateTutorial(){
		// 機能OFFか.
		if( m_is_tutorial == false ){
			return false;
		}
		
		// シーケンスに応じた分岐.
		switch( m_tutorial_seq ){
		case TutorialSeq.INIT:
			// 何もしない.
			break;
		// 秘書メッセージを表示する.
		case TutorialSeq.MSG_DISP:
			// 秘書のメッセージを取得する.
			var query = GameCommonManager.SecretaryMessageConcat(tutorial_secretary_msg);
			
			// 秘書のコールバックを登録.
			DialogManager.mInstance.CallSecretaryDialogClear( TextDataManager.Change("MSG_TOP_S_ADVICE") , query, (Dialog dialog,int result) =>{
				m_tutorial_seq = TutorialSeq.END;
			}, false);
			
			m_tutorial_seq = TutorialSeq.MSG_WAIT;
			
			break;
		case TutorialSeq.MSG_WAIT:
			break;
		case TutorialSeq.END:
			m_is_tutorial = false;
			if (null != eTapCursor) {
				eTapCursor.SetActive(true);
			}
			// In the tutorial's final step only OK can be pressed, and the tap cursor marks it.
			this.eButtonClose.enabled = false;
			this.eButtonOk.enabled = true;
			m_tutorial_seq = TutorialSeq.BUTTON_WAIT;
			break;
		}
		
		return true;
	}

	private void panelUpdate() {
		// With zero or one panel, no visibility culling is done.
		if (m_levelUpPanelList.Count <= 1) {
			return;
		}

		// 表示範囲外のパネル(コンテンツパネル以下制御)の表示制御.
		foreach (LevelUpPanel panel in m_levelUpPanelList) {
			// クリッピング外であれば
			if (panel.e_PanelRect.localPosition.y < -m_ContentsPanelRect.anchoredPosition.y - e_SctollRect.sizeDelta.y - 100.0f) {
				panel.gameObject.SetActive (false);
				continue;
			} else if (panel.e_PanelRect.localPosition.y - panel.e_PanelRect.sizeDelta.y > -m_ContentsPanelRect.anchoredPosition.y + 100.0f) {
				panel.gameObject.SetActive (false);
				continue;
			}
			panel.gameObject.SetActive (true);
		}
	}
}
