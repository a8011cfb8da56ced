/*
 * Dims the whole 1600 by 1000 screen with four rectangular panels arranged around a clear
 * rectangle, so that one area stays visible. The rectangle is held in e_Xpos, e_Ypos, e_Width and
 * e_Height, in coordinates centred on the middle of the screen. SetSpotObject and the two-object
 * variants derive it from objects' summed local positions and RectTransform sizes, store it
 * through SetSpotPosition, build the panels with setSpotPanel, and set the alpha to FADEBLACK_VAL.
 * Because SetSpotPosition also raises e_SetSizeFlag, Update rebuilds the panels once more on the
 * next frame. e_Panel must hold at least four images, each with a BoxCollider2D.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
///  ボタンをくっきり表示するパネル
/// </summary>
public class SpotSquare : MonoBehaviour {

	//***********************************************************
	// 変数定義
	//***********************************************************
	// 外部設定 //
	[HideInInspector]
	public GameObject e_ParentObj;	// 表示するボタンの親オブジェクト
	/// <summary>
	/// Holds the left, right, top and bottom panels in the order given by the PANEL_INDEX values.
	/// Only the first four are resized or faded.
	/// </summary>
	public Image[]	e_Panel;		// 疎外を作る板
	/// <summary>
	/// Centre of the clear rectangle, in the same screen-centred units as SCREEN_WIDTH and
	/// SCREEN_HEIGHT.
	/// </summary>
	public int		e_Xpos;			// 疎外の位置
	public int		e_Ypos;			// 疎外の位置
	/// <summary>
	/// Full width and height of the clear rectangle. setSpotPanel halves them to find its edges.
	/// </summary>
	public int		e_Width;		// 疎外のX方向のサイズ
	public int		e_Height;		// 疎外のY方向のサイズ
	public bool		e_SetSizeFlag;	// trueにすると、setしたサイズを設定する
	/// <summary>
	/// When true, setSpotPanel sets every panel's alpha to 0 after resizing.
	/// </summary>
	public bool		e_SetClearFlag;	// trueにすると、setしたサイズを設定した後、CLEAR状態にする

	public bool		e_DebugColor;	// デバッグカラータイプ
	/// <summary>
	/// 0 while the panels use the normal colour, and 1 after the debug colours are applied. Update
	/// checks it so that each toggle of e_DebugColor recolours the panels only once.
	/// </summary>
	private int		m_ColorType;	// 各面のカラータイプ
	/// <summary>
	/// Entry 0 is the normal dimming colour. Entries 1 to 4 are the debug colours for panels 0 to
	/// 3.
	/// </summary>
	private Color[] debug_color_type = 
		new Color[]{new Color(0, 0, 0, 0.6f),
					new Color(255, 0, 0, 0.6f),
					new Color( 0, 255, 0, 0.6f),
					new Color(0, 0, 255, 0.6f),
					new Color(255, 255, 255, 0.6f)
					};	// カラーの種類

	
	/// <summary>
	/// 該当ボタンのアルファ値変更タイプ
	/// </summary>
	public enum FadeType { NONE = 0, CLEAR, BLACK };
	
	public FadeType		m_fadeType		= FadeType.NONE;	// アルファ値変更タイプ
	private float		m_fadeAlpha		= 0f;				// アルファ値

	public float		FADEBLACK_VAL	= 0.6f;				// 表示時のアルファ値
	public float		FADESPEED		= 0.05f;			// フェードのスピード

	// パネルの種類
	static int	PANEL_INDEX_LEFT = 0;			// 左
	static int	PANEL_INDEX_RIGHT = 1;			// 右
	static int	PANEL_INDEX_UP = 2;				// 上
	static int	PANEL_INDEX_DOWN = 3;			// 下
	static int	PANEL_INDEX_NUM = 4;			// パネルの数
	/// <summary>
	/// setSpotPanel treats the screen as this size with the origin at its centre, so x runs from
	/// -800 to 800 and y from -500 to 500.
	/// </summary>
	static readonly float SCREEN_WIDTH = 1600;	// スクリーンの横サイズ
	static readonly float SCREEN_HEIGHT = 1000;	// スクリーンの縦サイズ

	//***********************************************************
	// 関数定義
	//***********************************************************
	private void Awake()
	{
		for(int i = 0;i < e_Panel.Length;++i) {
			// Every panel starts in the normal colour and debug colouring is switched off,
			// whatever the Inspector held.
			e_Panel[i].color = debug_color_type[0];
		}
		m_ColorType = 0;		// 初期カラー設定
		e_DebugColor = false;	// デバッグカラー無効

		// 親オブジェクトが指定されていない場合
		if( e_ParentObj == null ) {
			e_ParentObj = transform.Find("Panel").gameObject;
		}
	}

	private void Update()
	{
		updateAlphaFade();
		// デバッグカラーフラグが設定された場合
		if( e_DebugColor ) {
			// デバッグカラーを設定していない場合
			if( this.m_ColorType == 0 ) {
				for( int i=0; i<this.e_Panel.Length; ++i ) {
					// Stops at four panels because debug_color_type has only four entries after
					// index 0.
					if( i >= 4 ) break;
					e_Panel[i].color = debug_color_type[i+1];
				}
				this.m_ColorType = 1;
			}
		}
		// デバッグカラーフラグが解除された場合
		else {
			// デバッグカラーを設定している場合
			if( this.m_ColorType != 0 ) {
				for( int i=0; i<this.e_Panel.Length; ++i ) {
					e_Panel[i].color = debug_color_type[0];
				}
				this.m_ColorType = 0;
			}
		}

		// サイズ設定フラグがONの場合
		if( e_SetSizeFlag ) {
			// Setting e_SetSizeFlag rebuilds the four panels once on the next frame, then the flag
			// is cleared.
			setSpotPanel();
			e_SetSizeFlag = false;
		}
	}

	/// <summary>
	/// セッタ
	/// </summary>
	/// <param name="obj"></param>
	/// <param name="scale"></param>
	/// <param name="is_clear"></param>
	public void SetSpotObject(GameObject obj, Vector2 scale, bool is_clear = false)
	{
		Vector3	pos = new Vector3(0, 0, 0);
		// 位置を取得
		for(Transform trans = obj.transform; trans != null; trans = trans.parent) {
			// The position is the sum of the local positions of the object and each of its
			// ancestors.
			pos += trans.localPosition;
		}
		// サイズを取得
		Vector2 size = new Vector2(0,0);
		RectTransform rect = obj.GetComponent<RectTransform>();
		if (rect != null) {
			// The RectTransform size is multiplied by scale, so a 200 by 100 object with scale
			// (1.1, 1.2) leaves a 220 by 120 clear area. Without a RectTransform the size stays 0,
			// the side panels meet at pos.x, and the whole screen is dimmed.
			size = rect.sizeDelta;	// オブジェクトのサイズ
			size.x *= scale.x;
			size.y *= scale.y;
		}
		// The casts truncate toward zero, so 220.8 becomes 220. With is_clear true, setSpotPanel
		// below sets the alpha to 0 and the following SetAlpha restores FADEBLACK_VAL. The rebuild
		// on the next Update then sets it to 0 again, because e_SetSizeFlag is still set.
		SetSpotPosition((int)pos.x, (int)pos.y, (int)size.x, (int)size.y, is_clear);	// 疎外するサイズを設定

		setSpotPanel();								// 設定
		SetAlpha(FADEBLACK_VAL);
	}

	/// <summary>
	/// オブジェクトを２つ設定する
	/// </summary>
	/// <param name="leftobj"></param>
	/// <param name="rightobj"></param>
	/// <param name="scale"></param>
	public void SetSpotObject2Object(GameObject leftobj, GameObject rightobj, Vector2 scale)
	{
		// 左オブジェクト
		Vector3	left_pos = new Vector3(0, 0, 0);
		for(Transform trans = leftobj.transform; trans != null; trans = trans.parent) {
			left_pos += trans.localPosition;
		}
		Vector2 left_size = new Vector2(0,0);
		RectTransform left_rect = leftobj.GetComponent<RectTransform>();
		if (left_rect != null) {
			left_size = left_rect.sizeDelta;	// オブジェクトのサイズ
		}

		// 右オブジェクト
		Vector3	right_pos = new Vector3(0, 0, 0);
		for(Transform trans = rightobj.transform; trans != null; trans = trans.parent) {
			right_pos += trans.localPosition;
		}
		Vector2 right_size = new Vector2(0,0);
		RectTransform right_rect = rightobj.GetComponent<RectTransform>();
		if (right_rect != null) {
			right_size = right_rect.sizeDelta;		// オブジェクトサイズ
		}

		// サイズの設定
		float left_hialf = left_pos.x - (left_size.x / 2f);
		// The clear area runs from the left edge of leftobj to the right edge of rightobj, and its
		// height comes from leftobj alone. For example, leftobj at x -100 with width 100 and
		// rightobj at x 200 with width 100 give edges at -150 and 250, a width of 400 and a centre
		// at 50.
		float right_hialf = right_pos.x + (right_size.x / 2f);
		float width_size = right_hialf - left_hialf;

		float up_hialf = left_pos.y - (left_size.y / 2f);
		float down_hialf = left_pos.y + (left_size.y / 2f);
		float height_size = down_hialf - up_hialf;


		// サイズの拡張
		float hsize = width_size * scale.x;
		// Scaling grows the area around the same centre, so (1.2, 1.5) turns 400 by 80 into 480 by
		// 120.
		float vsize = height_size * scale.y;

		// is_clear is not passed, so the clear flag is reset to false.
		SetSpotPosition((int)(left_hialf+width_size/2f), (int)(up_hialf+height_size/2f), (int)hsize, (int)vsize);	// 疎外するサイズを設定

		setSpotPanel();								// 設定
		SetAlpha(FADEBLACK_VAL);
	}

	public void SetSpotLLObject2RLObject(GameObject leftobj, GameObject rightobj, Vector2 scale)
	{
		// 左オブジェクト
		Vector3	left_pos = new Vector3(0, 0, 0);
		for(Transform trans = leftobj.transform; trans != null; trans = trans.parent) {
			left_pos += trans.localPosition;
		}
		Vector2 left_size = new Vector2(0,0);
		RectTransform left_rect = leftobj.GetComponent<RectTransform>();
		if (left_rect != null) {
			left_size = left_rect.sizeDelta;	// オブジェクトのサイズ
		}

		// 右オブジェクト
		Vector3	right_pos = new Vector3(0, 0, 0);
		for(Transform trans = rightobj.transform; trans != null; trans = trans.parent) {
			right_pos += trans.localPosition;
		}
		Vector2 right_size = new Vector2(0,0);
		RectTransform right_rect = rightobj.GetComponent<RectTransform>();
		if (right_rect != null) {
			right_size = right_rect.sizeDelta;		// オブジェクトサイズ
		}

		// サイズの設定
		float left_hialf = left_pos.x - (left_size.x / 2f);
		// Here the span ends at the left edge of rightobj, which leaves rightobj outside the clear
		// area. With the numbers above, the edges are -150 and 150, giving a width of 300 and a
		// centre at 0.
		float right_hialf = right_pos.x - (right_size.x / 2f);
		float width_size = right_hialf - left_hialf;

		float up_hialf = left_pos.y - (left_size.y / 2f);
		float down_hialf = left_pos.y + (left_size.y / 2f);
		float height_size = down_hialf - up_hialf;

		// サイズの拡張
		float hsize = width_size * scale.x;
		float vsize = height_size * scale.y;

		SetSpotPosition((int)(left_hialf+width_size/2f), (int)(up_hialf+height_size/2f), (int)hsize, (int)vsize);	// 疎外するサイズを設定

		setSpotPanel();								// 設定
		SetAlpha(FADEBLACK_VAL);
	}

	/// <summary>
	/// オブジェクトの位置でフェード位置をセットする
	/// </summary>
	/// <param name="xpos"></param>
	/// <param name="ypos"></param>
	/// <param name="hsize"></param>
	/// <param name="vsize"></param>
	public void SetSpotPosition(int xpos, int ypos, int hsize, int vsize, bool is_clear = false)
	{
		e_Xpos = xpos;
		e_Ypos = ypos;
		e_Width = hsize;
		e_Height = vsize;
		// Marks the rectangle so Update applies it on the next frame.
		e_SetSizeFlag = true;
		// The clear flag is overwritten on every call, so a later call without is_clear cancels an
		// earlier true.
		e_SetClearFlag = is_clear;
	}

	public void SetSpotPanel()
	{
		// Rebuilds the panels at once instead of waiting for e_SetSizeFlag.
		setSpotPanel();
	}
	/// <summary>
	/// フェードパネルをセットする
	/// </summary>
	private void setSpotPanel()
	{
		// 中央から位置へのサイズ
		float hysize = SCREEN_WIDTH/2f;
		float vsize = SCREEN_HEIGHT/2f;

		// 指定の幅
		float hywid = e_Width/2f;
		float vwid = e_Height/2f;

		// 位置設定
		float width_left = e_Xpos - hywid;
		float width_right = e_Xpos + hywid;
		// height_up is the top edge because y grows upwards in anchoredPosition.
		float height_up = e_Ypos + vwid;
		float height_down = e_Ypos - vwid;

		// 板のサイズを変動
		float left_size = 0f;
		float right_size = 0f;
		float up_size = 0f;
		float down_size = 0f;
		// Each size is the distance from a screen edge to the matching edge of the clear area, and
		// stays 0 when that edge lies at or beyond the screen edge. For example, centre (100, 50)
		// with size 200 by 100 gives edges at x 0 and 200 and y 100 and 0, so left is 800, right
		// 600, top 400 and bottom 500.
		if( hysize > width_left )	left_size = Math.Abs( -hysize - width_left);
		if( hysize > width_right )	right_size = Math.Abs( hysize - width_right);
		if( vsize > height_up )		up_size = Math.Abs( vsize - height_up);
		if( vsize > height_down )	down_size = Math.Abs( -vsize - height_down);

		// 左
		Vector2 pos;
		// The side panels span the full screen height. In the example, the left panel sits at x
		// -400 and covers -800 to 0.
		pos.x = -hysize + left_size/2f;
		pos.y = 0;
		Vector2 size;
		size.x = left_size;
		size.y = SCREEN_HEIGHT;
		RectTransform rt = e_Panel[PANEL_INDEX_LEFT].gameObject.GetComponent<RectTransform>();
		rt.sizeDelta = size;
		rt.anchoredPosition = pos;
		BoxCollider2D bx = rt.GetComponent<BoxCollider2D>();
		// The collider is resized together with the panel, so its area matches what is drawn.
		bx.size = size;

		// 右
		pos.x = hysize - right_size/2f;
		pos.y = 0;
		size.x = right_size;
		size.y = SCREEN_HEIGHT;
		rt = e_Panel[PANEL_INDEX_RIGHT].gameObject.GetComponent<RectTransform>();
		rt.sizeDelta = size;
		rt.anchoredPosition = pos;
		bx = rt.GetComponent<BoxCollider2D>();
		bx.size = size;

		// 上
		pos.x = e_Xpos;
		pos.y = vsize - up_size/2f;
		size.x = e_Width;
		size.y = up_size;
		rt = e_Panel[PANEL_INDEX_UP].gameObject.GetComponent<RectTransform>();
		rt.sizeDelta = size;
		rt.anchoredPosition = pos;
		bx = rt.GetComponent<BoxCollider2D>();
		bx.size = size;

		// 下
		pos.x = e_Xpos;
		// In the example, the bottom panel sits at y -250 and covers -500 to 0.
		pos.y = -vsize + down_size/2f;
		size.x = e_Width;
		size.y = down_size;
		rt = e_Panel[PANEL_INDEX_DOWN].gameObject.GetComponent<RectTransform>();
		rt.sizeDelta = size;
		rt.anchoredPosition = pos;
		bx = rt.GetComponent<BoxCollider2D>();
		bx.size = size;

		// フェードクリア
		if( e_SetClearFlag) {
			SetAlpha(0f);
		}
	}

	/// <summary>
	/// 指定のオブジェクトを複製して親オブジェクトに登録する
	/// </summary>
	/// <param name="obj">オブジェクト</param>
	public GameObject SetObject(GameObject obj)
	{
		if (e_ParentObj == null) {
			return null;
		}

		// Places a copy under e_ParentObj at the summed local position of obj, without changing
		// any panel alpha.
		Vector3	pos = new Vector3(0, 0, 0);
		for(Transform trans = obj.transform; trans != null; trans = trans.parent) {
			pos += trans.localPosition;
		}
		GameObject clone_obj = GameObject.Instantiate(obj);
		clone_obj.transform.SetParent(e_ParentObj.transform, false);
		clone_obj.transform.localPosition = pos;

		return clone_obj;
	}

	/// <summary>
	/// 指定のボタンを削除
	/// </summary>
	public void DeleteObject()
	{
		if (e_ParentObj == null) {
			return;
		}

		// Removes all copies under e_ParentObj. Destroy takes effect at the end of the frame.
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
		// Only an exact match with FADEBLACK_VAL restarts a fade-in from 0, and only while no fade
		// runs. Other values are applied to all four panels at once.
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
		// The start alpha is read from the left panel only. It matches the other three as long as
		// alpha is changed only through SetAlpha.
		Color old_col = e_Panel[PANEL_INDEX_LEFT].color;
		this.m_fadeAlpha = old_col.a;
	}

	// アルファフェードアップデート
	void updateAlphaFade()
	{
		if( this.m_fadeType == FadeType.NONE) return;
		
		switch( this.m_fadeType )
		{
		case FadeType.CLEAR:
			this.m_fadeAlpha -= FADESPEED;
			// Each branch clamps to its target and returns to NONE. With FADESPEED at 0.05, a fade
			// from 0.6 to 0 takes about twelve frames.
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
		// Always loops over exactly four panels, whatever e_Panel.Length is, and replaces only the
		// alpha of each colour.
		for (int i = 0; i < PANEL_INDEX_NUM; ++i) {
			Color panel_col = e_Panel[i].color;
			panel_col.a = alpha;
			e_Panel[i].color = panel_col;
		}
	}

}
