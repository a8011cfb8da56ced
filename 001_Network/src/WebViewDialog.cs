/*
 * A dialog around a WebViewObject page with a title, a close button and an optional upper button.
 * The caller sets the labels and which buttons show with SetParam, then calls Open with the URL.
 * Update runs the same In, Normal and Out cycle as the other dialogs. Both buttons pass through
 * SetResult, which stores the result, hides the web view and sets Out. The next Update then
 * finishes with that result as an int.
 */
using UnityEngine;
using UnityEngine.UI;

// ウェブビューダイアログ．
public class WebViewDialog : Dialog
{
	/// <summary>
	/// Close has only the close button (result Close = 0). UpClose adds the upper button with the
	/// caller's label, which ends with Up = 1 (the caller switches pages with it).
	/// </summary>
	public enum ButtonType
	{
		Close,
		UpClose,
	}

	public enum Result
	{
		Close	=	0,
		Up		=	1,
	}

	private enum STATUS
	{
		None,
		In,
		Normal,
		Out,
	}

	public	Text			e_TitleText		=	null;
	public	GameObject		e_ButtonUp		=	null;
	public	Text			e_ButtonUpText	=	null;
	public	GameObject		e_ButtonClose	=	null;
	public	GameObject		e_Secretary		=	null;	// 秘書
	public	GameObject		e_NewsIcon		=	null;	// ニュース表示
	public	WebViewObject	e_WebView		=	null;

	private ButtonType	m_buttonType	=	ButtonType.Close;
	private Result		m_result		=	Result.Close;
	private STATUS		state			=	STATUS.None;

	public override void Start()
	{
		base.Start();
		state = STATUS.In;
	}

	private void Update()
	{
		switch (state)
		{
			default:
			case STATUS.None:
				break;
			case STATUS.In:
				state = STATUS.Normal;
				break;
			case STATUS.Normal:
				BackButtonManager.Instance.BackButtonProc(this.gameObject, OnButtonClickClose);
				break;
			case STATUS.Out:
				// m_result stays Close unless the upper button set Up, so a back-button close also
				// ends with 0.
				Finish( (int)m_result);
				break;
		}
	}

	/** 表示の設定 */
	public void SetParam( string title, string btn_text, ButtonType buttonType, bool isSecretary, bool is_news)
	{
		m_buttonType	=	buttonType;
		if( e_TitleText != null)
		{
			e_TitleText.text	=	title;
		}
		// e_ButtonUp has no null check, unlike the optional title, secretary and news objects, so
		// every prefab must assign it.
		e_ButtonUp.SetActive( m_buttonType == ButtonType.UpClose);
		if( e_ButtonUpText != null)
		{
			e_ButtonUpText.text	=	btn_text;
		}
		e_ButtonClose.SetActive( true);
		if( e_Secretary != null)
		{
			e_Secretary.SetActive( isSecretary);
		}
		if( e_NewsIcon != null)
		{
			e_NewsIcon.SetActive( is_news);
		}
	}

	/** ページを開く */
	public void Open( string url)
	{
		// Each Open initialises the view, starts loading and makes it visible, and SetResult hides
		// it again.
		e_WebView.Init( null, true);
		e_WebView.LoadURL( url);
		e_WebView.SetVisibility( true);
	}

	private void SetResult( Result result)
	{
		m_result	=	result;
		// The view is hidden at once, one frame before Update calls Finish.
		e_WebView.SetVisibility( false);
		state = STATUS.Out;
	}

	/** 上のボタン */
	public void OnButtonClickUp()
	{
		// The upper button is refused unless SetParam chose UpClose, so a Close-type dialog can
		// never end with Up.
		if (state != STATUS.Normal || m_buttonType != ButtonType.UpClose)
		{
			return;
		}
		Sound.PlayDecideSE();
		SetResult( Result.Up);
	}

	/** 閉じるボタン */
	public void OnButtonClickClose()
	{
		// Only Normal accepts a close, which also blocks a close right after the upper button has
		// set Out.
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayCancelSE();
		SetResult( Result.Close);
	}
}
