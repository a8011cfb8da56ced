/*
 * Shows a purchase-complete message with two coin amounts and closes with an OK result. Start
 * fills the fixed labels and enters In, and Update moves to Normal on the next frame. In Normal,
 * Update routes the back button to the OK handler; in Out, it passes the stored result to Finish.
 * Callers supply the text through SetMessage and choose the buttons through SetButtonType.
 * OnButtonClickOk acts only in Normal and moves the dialog to Out through SetResult.
 */
using UnityEngine;
using UnityEngine.UI;

// コイン購入完了ダイアログ．
public class BfbCoinBuyDialog : Dialog
{
	public enum BUTTON_TYPE
	{
		SystemNotSet	=	-1,
		Ok	=	0,
	}

	public enum RESULT
	{
		Ok	=	0,
		/// <summary>
		/// Kind counts the real results and is the value m_result holds until SetResult runs.
		/// </summary>
		Kind	=	1,	// 種類数．
	}

	private enum STATUS
	{
		None,
		In,
		Normal,
		Out,
	}

	// ボタンオブジェクト参照 ===========================================

	// ボタン．
	public	GameObject	e_ButtonOk	=	null;		// OK ボタン．

	// テキスト．
	public	Text	e_Text	=	null;	// 購入完了メッセージ．

	public	Text	e_BfbText	=	null;
	public	Text	e_BfbNumText	=	null;
	public	Text	e_FreeText	=	null;
	public	Text	e_FreeNumText	=	null;

	public	Text	e_SubText	=	null;
	public	Text	e_OkText	=	null;	

	// ButtonType ===========================================
	private BUTTON_TYPE	m_buttonType	=	BUTTON_TYPE.SystemNotSet;

	// 結果格納用．
	private RESULT m_result	=	RESULT.Kind;

	// 遷移関係 ===========================================
	private STATUS state;

	/** 初期化 */
	public override void Start()
	{
		// BackGround部分のダイアログ継承．
		base.Start();

		// Only x and y are zeroed, so the dialog sits at its parent's origin while z keeps its
		// prefab value.
		Vector3 localPosition	=	this.transform.localPosition;
		localPosition.x = 0.0f;
		localPosition.y = 0.0f;
		this.transform.localPosition	=	localPosition;

		if( e_BfbText != null)
		{
			e_BfbText.text	=	TextDataManager.Change("MSG_CLUBINFO_T_SPOINTS1");
		}
		if( e_FreeText != null)
		{
			e_FreeText.text	=	TextDataManager.Change("MSG_CLUBINFO_T_SPOINTS2");
		}

		if( e_SubText != null)
		{
			e_SubText.text	=	TextDataManager.Change("MSG_MONEY_D_BUYCOMPLETE_ATTENTION");
		}

		if( e_OkText != null)
		{
			e_OkText.text	=	TextDataManager.Change("MSG_COMMON_B_OK");
		}

		state = STATUS.In;
	}

	/** 毎フレーム走るループ処理. */
	private void Update()
	{
		switch (state)
		{
			default:
			case STATUS.None:
				break;
			// There is no entry animation here, so In lasts a single frame before input is
			// accepted.
			case STATUS.In:
				// 初期化．
				state = STATUS.Normal;
				break;
			case STATUS.Normal:
				/** ボタンイベント処理 */
				BackButtonManager.Instance.BackButtonProc(this.gameObject, delegate {
					// The back button acts only when the button type is Ok; with SystemNotSet it
					// does nothing.
					switch (m_buttonType)
					{
						default:
							break;
						case BUTTON_TYPE.Ok:
							OnButtonClickOk();
							break;
					}
				});
				break;
			case STATUS.Out:
				Finish( (int)m_result);
				break;
		}
	}

	/** メッセージセット */
	public void SetMessage( string text, string bfb_coin, string free_coin)
	{
		// A null in any argument leaves all three labels untouched, because every check runs
		// before any text is written.
		if( text == null)
		{
			return;
		}
		if( bfb_coin == null)
		{
			return;
		}
		if( free_coin == null)
		{
			return;
		}

		if( e_Text != null)
		{
			// Each template's {0} is replaced with the caller's string as given, with no number
			// formatting applied.
			e_Text.text	=	TextDataManager.Change("MSG_MONEY_D_BUYCOMPLETE").Replace("{0}", text);
		}

		if( e_BfbNumText != null)
		{
			e_BfbNumText.text	=	TextDataManager.Change("MSG_SHOP_T_PURCHASE6_BFBCOIN").Replace("{0}", bfb_coin);
		}

		if( e_FreeNumText != null)
		{
			e_FreeNumText.text	=	TextDataManager.Change("MSG_SHOP_T_PURCHASE6_BFBCOIN").Replace("{0}", free_coin);
		}
	}
	
	/** ボタンタイプ */
	public void SetButtonType( BUTTON_TYPE type)
	{
		// 設定．
		m_buttonType	=	type;

		// ボタンタイプを更新する．
		UpdateButtonType();
	}
	
	/** ボタンタイプ更新 */
	private void UpdateButtonType()
	{
		BUTTON_TYPE	type	=	m_buttonType;
		SetButtonTypeProcess( type);
	}

	private	void	SetButtonTypeProcess( BUTTON_TYPE type)
	{
		// いったん初期化．
		if( e_ButtonOk != null)
		{
			// The OK button is hidden first, so any type other than Ok, including SystemNotSet,
			// leaves it hidden.
			e_ButtonOk.gameObject.SetActive( false);
		}

		// 引数のタイプ毎に挙動を変える．
		switch( type)
		{
			default:	break;	// 処理無．

			case BUTTON_TYPE.SystemNotSet:	
				break;
			case BUTTON_TYPE.Ok:
				if( e_ButtonOk!=null)
				{
					GetButton(RESULT.Ok).gameObject.SetActive( true);
				}
				break;
		}
	}

	/** ボタンを返す */
	private GameObject GetButton( RESULT idnt)
	{
		switch( idnt)
		{
			case RESULT.Ok:	return e_ButtonOk;
		}
		// Only RESULT.Ok maps to a button; passing Kind reaches this throw.
		throw new System.Exception( "wrong button idnt="+idnt);
	}

	/** 結果セット */
	private void SetResult( RESULT result)
	{
		m_result	=	result;
		state = STATUS.Out;
	}


	//
	// ボタンイベント===============================================================
	//

	/** Okボタンを押した場合の挙動．*/
	public void OnButtonClickOk()
	{
		// Ignoring clicks outside Normal stops a press during In or Out from replaying the sound
		// or rewriting the result.
		if (state != STATUS.Normal)
		{
			return;
		}

		Sound.PlayDecideSE();

		SetResult( RESULT.Ok);
	}
}
