/*
 * Shows a review prompt with a title, a message and one close button, all texts taken from the
 * text table. Start fills the texts and enters In, and the first Update moves it to Normal. In
 * Normal the back key works as the close button. Closing plays the cancel sound and sets Out,
 * whose Finish reports Close to the callback passed to Initialize.
 */
using UnityEngine;
using UnityEngine.UI;

// レビュー催促ダイアログ．Dialog.Create( DialogManager.DialogType.Review ) で生成する．
public class DialogReview : Dialog
{
	private enum STATUS
	{
		None,
		In,
		Normal,
		Out,
	}

	// テキスト．
	public	Text	e_TitleText		=	null;
	public	Text	e_MessageText	=	null;
	public	Text	e_CloseText		=	null;	// 閉じるボタン．

	// 結果の通知先．
	private ResultData	m_resultData	=	null;

	// 結果格納用．
	private BaseDialog.Result	m_result	=	BaseDialog.Result.Close;

	private STATUS state	=	STATUS.None;

	/** 結果の通知先をセット */
	public void Initialize( ResultData data)
	{
		// Keeps the context as well as the callback. data must not be null, because its callback
		// is read at once.
		m_resultData	=	data;
		SetCallback( m_resultData.callback);
	}

	/** 初期化 */
	public override void Start()
	{
		base.Start();

		if( e_TitleText != null)
		{
			e_TitleText.text	=	TextDataManager.Change("MSG_REVIEW_PROMPT_01");
		}
		if( e_MessageText != null)
		{
			e_MessageText.text	=	TextDataManager.Change("MSG_REVIEW_PROMPT_02");
		}
		if( e_CloseText != null)
		{
			e_CloseText.text	=	TextDataManager.Change("MSG_REVIEW_PROMPT_05");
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
			case STATUS.In:
				state = STATUS.Normal;
				break;
			case STATUS.Normal:
				// Back is the close button.
				BackButtonManager.Instance.BackButtonProc(this.gameObject, OnButtonClickClose);
				break;
			case STATUS.Out:
				// Runs every frame while Out; Dialog.Finish ignores the calls after the one that
				// closes the dialog.
				Finish( (int)m_result);
				break;
		}
	}

	/** 結果セット */
	private void SetResult( BaseDialog.Result result)
	{
		m_result	=	result;
		state = STATUS.Out;
	}

	/** 閉じるボタン */
	public void OnButtonClickClose()
	{
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayCancelSE();

		SetResult( BaseDialog.Result.Close);
	}
}
