/*
 * Shows an item purchase confirmation or report. The caller fills the texts and currency icon with
 * SetMessage and picks the buttons with SetButtonType. Start centres the dialog and sets state In,
 * and the first Update moves it to Normal, where input is accepted. A click in Normal plays a
 * sound, stores the result and sets Out, and the next Update passes that result to Finish as an
 * int.
 */
using UnityEngine;
using UnityEngine.UI;

// アイテム購入ダイアログ．
public class ItemBuyDialog : Dialog
{
	/// <summary>
	/// Purchase confirmation (YesNoClose) or report (Ok): title, the items bought, and the price in
	/// the currency of the purchase type. Yes and Ok end with 0.
	/// </summary>
	public enum BUTTON_TYPE
	{
		SystemNotSet	=	-1,
		Ok				=	0,
		YesNoClose		=	1,
	}

	public enum RESULT
	{
		Ok		=	0,		// Yes も同じ
		No		=	1,
		Close	=	2,
		Kind	=	3,
	}

	private enum STATUS
	{
		None,
		In,
		Normal,
		Out,
	}

	// ボタン．
	public	GameObject	e_ButtonOk		=	null;
	public	GameObject	e_ButtonYes		=	null;
	public	GameObject	e_ButtonNo		=	null;
	public	GameObject	e_ButtonClose	=	null;

	// テキスト．
	public	Text		e_TitleText		=	null;
	public	Text		e_SubTitleText	=	null;
	public	Text		e_Text			=	null;	// 購入するアイテム
	public	Text		e_MoneyText		=	null;	// 価格

	// 通貨アイコン（purchase_type 順：1 クラブマネー、2 コイン）．
	public	GameObject[]	e_MoneyIcon	=	null;

	private BUTTON_TYPE	m_buttonType	=	BUTTON_TYPE.SystemNotSet;
	private RESULT		m_result		=	RESULT.Kind;
	private STATUS		state			=	STATUS.None;

	/** 初期化 */
	public override void Start()
	{
		base.Start();

		// Only x and y are zeroed, so the dialog sits at its parent's origin but keeps its z.
		Vector3 localPosition	=	this.transform.localPosition;
		localPosition.x = 0.0f;
		localPosition.y = 0.0f;
		this.transform.localPosition	=	localPosition;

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
			case STATUS.In:
				// Until this first Update after Start, every click handler ignores input.
				state = STATUS.Normal;
				break;
			case STATUS.Normal:
				// The back button acts as Ok for an Ok dialog and as Close for a YesNoClose one,
				// and does nothing while the type is SystemNotSet.
				BackButtonManager.Instance.BackButtonProc(this.gameObject, delegate {
					switch (m_buttonType)
					{
						case BUTTON_TYPE.Ok:
							OnButtonClickOk();
							break;
						case BUTTON_TYPE.YesNoClose:
							OnButtonClickClose();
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
	public void SetMessage( string title, string sub_title, string message, string money, int purchase_type)
	{
		if( e_TitleText != null)
		{
			e_TitleText.text	=	title;
		}
		if( e_SubTitleText != null)
		{
			e_SubTitleText.text	=	sub_title;
		}
		if( e_Text != null)
		{
			e_Text.text	=	message;
		}
		if( e_MoneyText != null)
		{
			e_MoneyText.text	=	money;
		}
		// Icon i is shown only when i + 1 equals purchase_type, so a purchase_type of 2 shows only
		// e_MoneyIcon[1], and 0 hides every icon.
		for( int i = 0; i < e_MoneyIcon.Length; i++)
		{
			e_MoneyIcon[i].SetActive( i + 1 == purchase_type);
		}
	}

	/** ボタンタイプ */
	public void SetButtonType( BUTTON_TYPE type)
	{
		m_buttonType	=	type;
		// SystemNotSet hides all four buttons.
		e_ButtonOk.SetActive( type == BUTTON_TYPE.Ok);
		e_ButtonYes.SetActive( type == BUTTON_TYPE.YesNoClose);
		e_ButtonNo.SetActive( type == BUTTON_TYPE.YesNoClose);
		e_ButtonClose.SetActive( type == BUTTON_TYPE.YesNoClose);
	}

	/** 結果セット */
	private void SetResult( RESULT result)
	{
		m_result	=	result;
		state = STATUS.Out;
	}

	public void OnButtonClickOk()
	{
		// Once a result is set the state is Out, so a second click neither replays a sound nor
		// overwrites the first result.
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayDecideSE();
		SetResult( RESULT.Ok);
	}

	public void OnButtonClickYes()
	{
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayDecideSE();
		SetResult( RESULT.Ok);
	}

	public void OnButtonClickNo()
	{
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayCancelSE();
		SetResult( RESULT.No);
	}

	public void OnButtonClickClose()
	{
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayCancelSE();
		SetResult( RESULT.Close);
	}
}
