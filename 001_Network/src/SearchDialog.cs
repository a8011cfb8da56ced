/*
 * Update moves the dialog from In to Normal one frame after Start. The buttons and the back key
 * act only in Normal, and each of them sets a result and switches to Out, after which Update hands
 * that result to Finish. The caller passes a SearchTopClass to SetParam before calling SetMode,
 * which draws the rows from it. The prev and next buttons change each SearchParam's mIndex in
 * place, so the object that was passed in also holds the choices afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 検索条件ダイアログ．
/// Shows the selects of a SearchTopClass (each a list of ids with their texts, stepped with its
/// prev/next buttons) and one text input. Decide ends with Result.Decide (0), close with
/// Result.Close; the caller reads the choices with GetParamIdResult / GetParamTextResult.
/// </summary>
public class SearchDialog : Dialog
{
	public enum Result
	{
		Decide = 0,
		Close,
		/// <summary>
		/// Kind is only the starting value of m_result; the buttons set Decide or Close.
		/// </summary>
		Kind,
	}

	/// <summary>
	/// 選択肢ひとつ分（ID と表示文字列）
	/// </summary>
	public class SearchParam
	{
		public string		mTitle = string.Empty;
		public List<int>	mIds = new List<int>();
		public List<string>	mTexts = new List<string>();
		/// <summary>
		/// Index into mIds and mTexts, which Add keeps the same length. Stepping wraps it around at
		/// either end.
		/// </summary>
		public int			mIndex = 0;		// 選択中

		public void Add(int id, string text)
		{
			mIds.Add(id);
			mTexts.Add(text);
		}
	}

	/// <summary>
	/// 検索条件の全体：選択肢の並び（GetParamIdResult の番号順）と入力欄
	/// </summary>
	public class SearchTopClass
	{
		public List<SearchParam>	mParams = new List<SearchParam>();
		public bool					mIsInput = false;
		public string				mInputPlaceHolder = string.Empty;
	}

	private enum STATUS
	{
		None,
		In,
		Normal,
		Out,
	}

	public Text			e_TitleText;
	public Text			e_InfoText;
	public Text			e_DecideButtonText;
	public Text			e_CloseMessageText;
	public Text[]		e_ParamTitleText;		// 選択肢のタイトル（番号順）
	public Text[]		e_ParamText;			// 選択中の文字列（番号順）
	public GameObject[]	e_ParamObject;			// 選択肢の行（番号順）
	public InputField	e_InputField;

	private SearchTopClass	m_param = new SearchTopClass();
	private bool			m_isEmptyClose = true;
	private Result			m_result = Result.Kind;
	private STATUS			state = STATUS.None;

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
				// Back acts like the close button, and only while the dialog is in Normal.
				BackButtonManager.Instance.BackButtonProc(this.gameObject, OnButtonClickClose);
				break;
			case STATUS.Out:
				Finish((int)m_result);
				break;
		}
	}

	public void SetParam(SearchTopClass param)
	{
		m_param = param;
	}

	public void SetTitle(string title)
	{
		if (e_TitleText != null)
		{
			e_TitleText.text = title;
		}
	}

	public void SetInfoText(string message)
	{
		if (e_InfoText != null)
		{
			e_InfoText.text = message;
		}
	}

	public void SetDecideButtonText(string text)
	{
		if (e_DecideButtonText != null)
		{
			e_DecideButtonText.text = text;
		}
	}

	/// <summary>
	/// Decide with an empty input closes the dialog (is_empty_close) instead of searching.
	/// </summary>
	public void SetIsEmptyClose(bool is_empty_close)
	{
		m_isEmptyClose = is_empty_close;
	}

	/// <summary>
	/// 閉じる時の案内を表示する
	/// </summary>
	public void SetCloseMessage()
	{
		if (e_CloseMessageText != null)
		{
			e_CloseMessageText.gameObject.SetActive(true);
			e_CloseMessageText.text = TextDataManager.Change("MSG_COMMON_D_CLOSE");
		}
	}

	/// <summary>
	/// 条件の数に合わせて行と入力欄を表示する
	/// </summary>
	public void SetMode()
	{
		for (int i = 0; i < e_ParamObject.Length; i++)
		{
			// A row shows only if a param exists for it and is not null. Params beyond the number
			// of rows are not shown at all.
			bool active = i < m_param.mParams.Count && m_param.mParams[i] != null;
			e_ParamObject[i].SetActive(active);
			if (active)
			{
				e_ParamTitleText[i].text = m_param.mParams[i].mTitle;
				updateParamText(i);
			}
		}
		e_InputField.gameObject.SetActive(m_param.mIsInput);
		if (m_param.mIsInput)
		{
			// The input is emptied on every SetMode, so GetParamTextResult returns only text typed
			// since then.
			e_InputField.text = string.Empty;
			// Expects a child object named Placeholder that holds a Text under the input field.
			e_InputField.transform.Find("Placeholder").gameObject.GetComponent<Text>().text = m_param.mInputPlaceHolder;
		}
	}

	/// <summary>
	/// no 番目の選択中の ID（選択肢がなければ -1）
	/// </summary>
	public int GetParamIdResult(int no)
	{
		SearchParam param = getParam(no);
		if (param == null || param.mIds.Count == 0)
		{
			return -1;
		}
		// Returns the id at mIndex, which stepParam keeps within the list.
		return param.mIds[param.mIndex];
	}

	/// <summary>
	/// no 番目の選択中の文字列
	/// </summary>
	public string GetParamIdResult2Text(int no)
	{
		SearchParam param = getParam(no);
		if (param == null || param.mTexts.Count == 0)
		{
			return string.Empty;
		}
		return param.mTexts[param.mIndex];
	}

	/// <summary>
	/// 入力欄の文字列
	/// </summary>
	public string GetParamTextResult()
	{
		return e_InputField.text;
	}

	// 選択肢を送る
	public void OnButtonClickNext(int no)
	{
		stepParam(no, 1);
	}

	public void OnButtonClickPrev(int no)
	{
		stepParam(no, -1);
	}

	public void OnButtonClickDecide()
	{
		if (state != STATUS.Normal)
		{
			return;
		}
		// With an input shown, an empty text and m_isEmptyClose (true unless changed), Decide ends
		// as Close and plays the cancel sound.
		if (m_param.mIsInput && m_isEmptyClose && string.IsNullOrEmpty(e_InputField.text))
		{
			Sound.PlayCancelSE();
			setResult(Result.Close);
			return;
		}
		Sound.PlayDecideSE();
		setResult(Result.Decide);
	}

	public void OnButtonClickClose()
	{
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayCancelSE();
		setResult(Result.Close);
	}

	private void setResult(Result result)
	{
		m_result = result;
		state = STATUS.Out;
	}

	private SearchParam getParam(int no)
	{
		if (no < 0 || no >= m_param.mParams.Count)
		{
			return null;
		}
		return m_param.mParams[no];
	}

	private void stepParam(int no, int step)
	{
		SearchParam param = getParam(no);
		if (state != STATUS.Normal || param == null || param.mIds.Count == 0)
		{
			return;
		}
		Sound.PlayDecideSE();
		// Adding Count before the modulo keeps the result from going negative. With 3 ids, prev
		// from 0 gives (0 - 1 + 3) % 3 = 2, and next from 2 gives (2 + 1 + 3) % 3 = 0.
		param.mIndex = (param.mIndex + step + param.mIds.Count) % param.mIds.Count;
		updateParamText(no);
	}

	private void updateParamText(int no)
	{
		// A param with no text slot can still be stepped, but its choice is not shown.
		if (no < e_ParamText.Length)
		{
			e_ParamText[no].text = GetParamIdResult2Text(no);
		}
	}
}
