/*
 * Copies a chosen UI object onto an overlay panel and sets that panel's alpha, so the copy stands
 * out against a darkened screen. SetButton, SetDragButton and SetObject each add up the local
 * positions of the source and its ancestors, clone the source under e_ParentObj at that offset,
 * and set the overlay alpha to FADEBLACK_VAL, or to 0 when is_clear is true. StartAlphaFade and
 * SetAlphaFade start a fade that Update advances once per frame through updateAlphaFade. SetAlpha
 * writes the alpha into the Image on e_ParentObj. DeleteButton removes the copies but leaves the
 * alpha unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///  ボタンをくっきり表示するパネル
/// </summary>
public class ButtonPanel : MonoBehaviour
{

	//***********************************************************
	// 変数定義
	//***********************************************************
	// 外部設定 //
	[HideInInspector]
	public GameObject			e_ParentObj	= null;	// 表示するボタンの親オブジェクト

	
	// 汎用処理用 //
	/// <summary>
	/// 該当ボタンのアルファ値変更タイプ
	/// </summary>
	public enum FadeType { NONE = 0, CLEAR, BLACK };
	
	/// <summary>
	/// This is the fade in progress. updateAlphaFade sets it back to NONE once the target is
	/// reached, and StartAlphaFade only begins a new fade while it is NONE.
	/// </summary>
	public FadeType		m_fadeType		= FadeType.NONE;	// アルファ値変更タイプ
	/// <summary>
	/// Carries the alpha from frame to frame during a fade. SetAlphaFade seeds it from the panel
	/// Image.
	/// </summary>
	private float		m_fadeAlpha		= 0f;				// アルファ値

	public float		FADEBLACK_VAL	= 0.6f;				// 表示時のアルファ値
	public float		FADESPEED		= 0.05f;			// フェードのスピード

	
	//***********************************************************
	// 関数定義
	//***********************************************************
	public void Awake()
	{
		// 指定のオブジェクトがない場合
		if (e_ParentObj == null) {
			// Falls back to a child named "Panel". That object must carry an Image, because
			// SetAlpha and SetAlphaFade read one from it.
			e_ParentObj = this.transform.Find("Panel").gameObject;
		}
	}

	// Update is called once per frame
	void Update () {
		updateAlphaFade();
	}

	/// <summary>
	/// 指定のボタンを登録して、ボタンをくっきりって、他のところを暗くする
	/// </summary>
	/// <param name="buttonobj">ボタンのオブジェクト</param>
	public GameObject SetButton(GameObject buttonobj, bool is_clear = false)
	{
		Vector3	buttonpos = new Vector3(0, 0, 0);
		// Adds the localPosition of the button and of each ancestor up to the root, with no scale
		// or rotation applied. For example, a button at (10, 20) under a parent at (100, 0) gives
		// (110, 20).
		for(Transform trans = buttonobj.transform; trans != null; trans = trans.parent) {
			buttonpos += trans.localPosition;
		}
		GameObject obj = GameObject.Instantiate(buttonobj);
		// Passing false keeps the copy's local values rather than its world pose. The next line
		// then replaces its position with the summed offset.
		obj.transform.SetParent(e_ParentObj.transform, false);
		obj.transform.localPosition = buttonpos;

		if( !is_clear ) {
			SetAlpha(FADEBLACK_VAL);
		} else {
			SetAlpha(0);
		}
		return obj;
	}
	public GameObject SetDragButton(GameObject buttonobj, bool is_clear = false)
	{
		Vector3	buttonpos = new Vector3(0, 0, 0);
		for(Transform trans = buttonobj.transform; trans != null; trans = trans.parent) {
			buttonpos += trans.localPosition;
		}
		GameObject obj;
		// An object with a PlayerPanelBase is copied through that component's Clone, and the
		// copy's GameObject is used. Any other object goes through Instantiate.
		PlayerPanelBase ppb = buttonobj.GetComponent<PlayerPanelBase>();
		if( ppb != null ) {
			PlayerPanelBase clone_ppb = ppb.Clone();
			obj = clone_ppb.gameObject;
		} else {
			obj = GameObject.Instantiate(buttonobj);
		}
		obj.transform.SetParent(e_ParentObj.transform, false);
		obj.transform.localPosition = buttonpos;

		if( !is_clear ) {
			SetAlpha(FADEBLACK_VAL);
		} else {
			SetAlpha(0);
		}

		DragPanel drag = buttonobj.GetComponent<DragPanel>();
		if( drag ) {//DragPanel だったら、隠しパネルも表示しておく
			// The copy's DragPanel is activated, and the source's mTutorialPanel is pointed at it,
			// which links the original panel to its copy on the overlay.
			DragPanel tutorial_drag = obj.GetComponent<DragPanel>();
			tutorial_drag.gameObject.SetActive(true);
			drag.mTutorialPanel = tutorial_drag;
		}


		return obj;
	}

	public GameObject SetObject(GameObject obj, bool is_clear = false)
	{
		Vector3	pos = new Vector3(0, 0, 0);
		for(Transform trans = obj.transform; trans != null; trans = trans.parent) {
			pos += trans.localPosition;
		}

		GameObject clone_obj = GameObject.Instantiate(obj);
		clone_obj.transform.SetParent(e_ParentObj.transform, false);
		clone_obj.transform.localPosition = pos;

		if( !is_clear ) {
			SetAlpha(FADEBLACK_VAL);
		} else {
			SetAlpha(0);
		}

		return clone_obj;
	}

	/// <summary>
	/// 指定のボタンを削除
	/// </summary>
	public void DeleteButton()
	{
		// Removes every child of e_ParentObj, not only the last copy. Destroy takes effect at the
		// end of the frame, so the children stay in place while the loop enumerates them.
		foreach(Transform childTransform in e_ParentObj.transform)
		{
			Destroy(childTransform.gameObject);
		}
	}

	/// <summary>
	/// アルファフェード開始
	/// </summary>
	/// <param name="alpha">アルファ値</param>
	public void StartAlphaFade(float alpha)
	{
		// Only an exact match with FADEBLACK_VAL animates. The alpha drops to 0 and then rises by
		// FADESPEED per frame, reaching 0.6 after about twelve frames with the defaults. A call
		// made while a fade runs is ignored, and any other value is applied at once.
		if( alpha == FADEBLACK_VAL ) {
			if( this.m_fadeType == FadeType.NONE ) {
				SetAlpha(0);
				SetAlphaFade(FadeType.BLACK);
			}
		} else {
			SetAlpha(alpha);
		}

	}
	/// <summary>
	/// アルファフェード開始
	/// </summary>
	/// <param name="type">フェードタイプ</param>
	public void SetAlphaFade(FadeType type)
	{
		m_fadeType = type;
		// The fade starts from the Image's current alpha, so a CLEAR fade from 0.6 also takes
		// about twelve frames to reach 0.
		Image parent_img = this.e_ParentObj.GetComponent<Image>();
		Color old_col = parent_img.color;
		this.m_fadeAlpha = old_col.a;
	}

	// アルファフェードアップデート
	void updateAlphaFade()
	{
		if( this.m_fadeType == FadeType.NONE) return;
		
		switch( this.m_fadeType )
		{
		// Both branches clamp to their target and reset the type to NONE, so the SetAlpha call
		// below writes the exact end value.
		case FadeType.CLEAR:
			this.m_fadeAlpha -= FADESPEED;
			if( this.m_fadeAlpha <= 0 ) {
				this.m_fadeAlpha = 0;
				this.m_fadeType = FadeType.NONE;
			}
			break;
		case FadeType.BLACK:
			this.m_fadeAlpha += FADESPEED;
			if( this.m_fadeAlpha >= FADEBLACK_VAL ) {
				this.m_fadeAlpha = FADEBLACK_VAL;
				this.m_fadeType = FadeType.NONE;
			}
			break;
		}
		SetAlpha(this.m_fadeAlpha);
	}

	// アルファ値更新
	public void SetAlpha(float alpha)
	{
		Image parent_img = this.e_ParentObj.GetComponent<Image>();
		Color parent_panel_col = parent_img.color;
		parent_panel_col.a = alpha;
		parent_img.color = parent_panel_col;
	}

}
