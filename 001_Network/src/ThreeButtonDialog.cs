/*
 * Modal dialog with info text and three buttons, created from a Resources prefab by Show, which
 * does nothing while another instance exists. Its state runs from IN, where the fade-in plays or
 * is held until the screen is tapped, to FADE_IN and then NONE, when the buttons work. A callback
 * that returns true moves it on to OUT, FADE_OUT and then DESTROY, which clears the static flag
 * and destroys the object. InAnimation and OutAnimation advance these states and must be called
 * from outside.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using UnityEngine.UI;

public class ThreeButtonDialog : MonoBehaviour
{
	private enum DialogState
	{
		IN,
		FADE_IN,
		OUT,
		FADE_OUT,
		NONE,
		DESTROY,
	};
	
	public Animator		e_anim;
	
	/// <summary>
	/// Starts at IN, the enum's default value, so a new dialog begins fading in on its first
	/// Update.
	/// </summary>
	private DialogState m_state;
	
	public delegate bool ButtonClickCallback( int idx );

	[StructLayout(LayoutKind.Sequential)]
	public struct stThreeButtonDialogParam
	{
		public stThreeButtonDialogParam( string title, string info, string btn1, string btn2, string btn3, bool tapWait, ButtonClickCallback callback ) {
			this.callback = callback;
			this.title = title;
			this.info = info;
			this.btn1 = btn1;
			this.btn2 = btn2;
			this.btn3 = btn3;
			this.tapWait = tapWait;
		}
		public ButtonClickCallback callback { get; private set; }
		public string title { get; private set; }
		public string info { get; private set; }
		public string btn1 { get; private set; }
		public string btn2 { get; private set; }
		public string btn3 { get; private set; }
		public bool   tapWait { get; private set; }
	}
	private stThreeButtonDialogParam	m_param;

	
	/// <summary>
	/// ダイアログ表示中かどうか？.
	/// </summary>
	/// <value><c>true</c> if this instance is exist dialog; otherwise, <c>false</c>.</value>
	public static bool s_IsExistDialog = false;

	
	/// <summary>
	/// While true, Update stays in IN without playing the fade; OnButtonClickScreen clears it.
	/// </summary>
	private bool	m_waitScreenTap;

	public GameObject	e_ScreenButton;	

	public Text		e_textInfo;
	public Text		e_textBtn1;
	public Text		e_textBtn2;
	public Text		e_textBtn3;

	/// <summary>
	/// Loaded once and reused for every Show.
	/// </summary>
	static ThreeButtonDialog s_prefab = null;
	
	/// <summary>
	/// Raises the awake event.
	/// </summary>
	void Awake()
	{
		s_IsExistDialog = true;
	}
	
	/// <summary>
	/// Update this instance.
	/// フェードイン、フェードアウトの監視用.
	/// </summary>
	void Update()
	{
		if( m_state == DialogState.NONE )
			return;
			
		switch( m_state )
		{
		case DialogState.IN:
			if( m_waitScreenTap ) {
				// スクリーンがタップされるまでは何もしない！
				return;
			}
			e_anim.enabled = true;
			// Play is called again each frame in IN until InAnimation moves the state to FADE_IN.
			e_anim.Play( "FadeInAlpha" );
			break;
		case DialogState.OUT:
			e_anim.enabled = true;
			e_anim.Play( "FadeOutAlpha" );
			break;
		case DialogState.FADE_IN:
		case DialogState.FADE_OUT:
			break;
		case DialogState.DESTROY:
			m_state = DialogState.NONE;
			s_IsExistDialog = false;
			GameObject.Destroy( this.gameObject );
			break;
		}
	}
	
	
	/// <summary>
	/// In the animation.
	/// </summary>
	public void InAnimation()
	{
		// Marks the fade as under way so Update stops restarting it.
		if( m_state == DialogState.IN )
		{
			m_state = DialogState.FADE_IN;
		}
		else if( m_state == DialogState.OUT )
		{
			m_state = DialogState.FADE_OUT;
		}
	}
	
	/// <summary>
	/// Outs the animation.
	/// </summary>
	public void OutAnimation()
	{
		// After the fade-in, NONE enables the buttons; after the fade-out, DESTROY lets Update
		// remove the dialog.
		if( m_state == DialogState.FADE_IN )
		{
			m_state = DialogState.NONE;
		}
		else if( m_state == DialogState.FADE_OUT )
		{
			m_state = DialogState.DESTROY;
		}
	}
	
	//====================================================================================
	//====================================================================================
	//
	//	クラスメソッド
	//
	//
	
	/// <summary>
	/// Show the specified param.
	/// </summary>
	/// <param name="param">表示パラメータ. callback が True を返すと、ダイアログは閉じる.</param>
	public static void Show( stThreeButtonDialogParam param )
	{
		if (s_prefab == null) {
			s_prefab = Resources.Load<ThreeButtonDialog> ("Common/Dialog/Prefab/ThreeButtonDialog");
		}
		// The flag is set in Awake and cleared only at DESTROY, so only one dialog exists at a
		// time.
		if (s_IsExistDialog) {
			return;
		}
		Instantiate (s_prefab).Init(param).gameObject.SetActive (true);
	}
	
	public ThreeButtonDialog Init( stThreeButtonDialogParam param )
	{
		this.m_param = param;
		this.e_textInfo.text = param.info;
		this.e_textBtn1.text = param.btn1;
		this.e_textBtn2.text = param.btn2;
		this.e_textBtn3.text = param.btn3;
		this.m_waitScreenTap = param.tapWait;
		e_ScreenButton.SetActive(m_waitScreenTap);
		return this;
	}

	public void OnButtonClick( int idx )
	{
		// Clicks are ignored during any fade and before the fade-in completes.
		if( m_state != DialogState.NONE )
			return;
			
		// Returning false keeps the dialog open for another choice; the cancel button passes -1.
		bool ret = m_param.callback( idx );
		if( ret ) {
			m_state = DialogState.OUT;
		}
	}
	public void OnButtonClickCancel()
	{
		OnButtonClick(-1);
	}
	public void OnButtonClickScreen()
	{
		m_waitScreenTap = false;
		e_ScreenButton.SetActive(false);
	}
}
