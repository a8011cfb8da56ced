/*
 * Each AddObjectParam call builds one toggle from e_TogglePrefab under a shared ToggleGroup and
 * stores its id in a parallel list, so GetToggleId can map the first checked toggle back to its
 * id. The state goes to In on Start and to Normal one frame later. Choosing OK or close moves it
 * to Out, where Update hands the result to Finish. SetButtonType decides which buttons are shown
 * and what the back key does.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// 選択ウィンドウダイアログ．
public class SelectWindowDialog : Dialog
{
	/// <summary>
	/// One choice: its id, the name shown in bold and the line below it.
	/// </summary>
	public class DataParam
	{
		public int		id;
		public string	name;
		public string	text;
	}

	public enum ButtonType
	{
		/// <summary>
		/// SystemNotSet is the starting value. Until SetButtonType is called, the buttons keep the
		/// prefab's visibility and the back key matches no case, so it does nothing.
		/// </summary>
		SystemNotSet	=	-1,
		Ok				=	0,
		OkClose			=	1,
	}

	public enum TitleType
	{
		Nationality,
		City,
		Hometown,
	}

	public enum Result
	{
		OK		=	0,
		CLOSE	=	1,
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
	public	GameObject	e_ButtonClose	=	null;

	// テキスト．
	public	Text		e_TitleText		=	null;
	public	Text		e_SubTitleText	=	null;

	// 選択肢．
	public	GameObject	e_TogglePrefab	=	null;	// Toggle と Text（名前、説明）
	public	Transform	e_Content		=	null;
	public	ToggleGroup	e_ToggleGroup	=	null;

	private ButtonType				m_buttonType	=	ButtonType.SystemNotSet;
	private Result					m_result		=	Result.CLOSE;
	private STATUS					state			=	STATUS.None;
	private List<Toggle>			m_toggleList	=	new List<Toggle>();
	private List<int>				m_idList		=	new List<int>();

	/** 初期化 */
	public override void Start()
	{
		base.Start();

		// Zeroes x and y and keeps z, which centres the dialog in its parent.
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
				state = STATUS.Normal;
				break;
			case STATUS.Normal:
				// Back closes where a close button is shown, otherwise it confirms.
				BackButtonManager.Instance.BackButtonProc(this.gameObject, delegate {
					switch (m_buttonType)
					{
						case ButtonType.OkClose:
							OnButtonClickClose();
							break;
						case ButtonType.Ok:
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

	/** 選択肢を追加 */
	public void AddObjectParam( DataParam param, bool select)
	{
		GameObject obj = Instantiate( e_TogglePrefab) as GameObject;
		obj.transform.SetParent( e_Content, false);
		obj.SetActive( true);

		// Inactive children are included. The first Text found takes the bold name and the second
		// takes the line below, in hierarchy order.
		Text[] texts = obj.GetComponentsInChildren<Text>( true);
		if( texts.Length > 0)
		{
			texts[0].text = param.name;
		}
		if( texts.Length > 1)
		{
			texts[1].text = param.text;
		}

		Toggle toggle = obj.GetComponent<Toggle>();
		toggle.group = e_ToggleGroup;
		toggle.isOn = select;
		// m_toggleList and m_idList grow together, so index i of one list always matches index i
		// of the other.
		m_toggleList.Add( toggle);
		m_idList.Add( param.id);
	}

	/** 選択中のID（選択なしなら -1） */
	public int GetToggleId()
	{
		for( int i = 0; i < m_toggleList.Count; i++)
		{
			if( m_toggleList[i].isOn)
			{
				// Returns the first toggle that is on, in the order the toggles were added.
				return m_idList[i];
			}
		}
		return -1;
	}

	/** ボタンタイプ */
	public void SetButtonType( ButtonType type)
	{
		m_buttonType	=	type;
		// Ok shows for both Ok and OkClose, Close shows only for OkClose, and SystemNotSet hides
		// both buttons.
		e_ButtonOk.SetActive( type == ButtonType.Ok || type == ButtonType.OkClose);
		e_ButtonClose.SetActive( type == ButtonType.OkClose);
	}

	/** タイトル：title が null なら種類の既定 */
	public void SetTitleType( TitleType type, string title, string sub_title)
	{
		// Only a null title takes the default for its type; an empty string is shown as given.
		if( title == null)
		{
			switch( type)
			{
				case TitleType.Nationality:	title = TextDataManager.Change("MSG_COMMON_T_SEARCH_TITLE_NATIONALITY");	break;
				case TitleType.City:		title = TextDataManager.Change("MSG_COMMON_T_SEARCH_TITLE_CITY");			break;
				case TitleType.Hometown:	title = TextDataManager.Change("MSG_COMMON_T_SEARCH_TITLE_HOMETOWN");		break;
			}
		}
		if( e_TitleText != null)
		{
			e_TitleText.text	=	title;
		}
		if( e_SubTitleText != null)
		{
			// A null sub_title hides the line, while an empty string keeps it shown with no text.
			e_SubTitleText.gameObject.SetActive( sub_title != null);
			e_SubTitleText.text	=	sub_title;
		}
	}

	/** 結果セット */
	private void SetResult( Result result)
	{
		m_result	=	result;
		state = STATUS.Out;
	}

	/** Okボタン */
	public void OnButtonClickOk()
	{
		// Presses during In or after a result is set are ignored, so a second press cannot change
		// the result.
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayDecideSE();
		SetResult( Result.OK);
	}

	/** 閉じるボタン */
	public void OnButtonClickClose()
	{
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayCancelSE();
		SetResult( Result.CLOSE);
	}
}
