/*
 * Shows a dialog that lists award panels. Start centres the dialog, copies mTitleText into the
 * message text and enters In, so mTitleText must be set before Start runs. Update moves from In to
 * Normal on the next frame. In Normal it maps the back key to OK, and in Out it hands mResult to
 * Finish. SetTitle writes eTitleText, which is separate from the message.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

// 報酬（ご本人表彰）ダイアログ．
public class AwardDialog : Dialog
{
	/// <summary>
	/// Lists the awards given (one AwardPanel each) under the message; OK and Close both end with
	/// 0, as on the level-up dialog.
	/// </summary>
	public enum ButtonType
	{
		SystemNotSet = -1,
		Ok = 0,
		OkClose,
		Kind,
	}

	public enum Result
	{
		Ok = 0,
		Close,
		Kind,
	}

	private enum Status
	{
		None = 0,
		In,
		Normal,
		Out,
	}

	public Button		eButtonOk;
	public Button		eButtonClose;
	public Text			eTitleText;
	public Text			eMessageText;
	public GameObject	ePanelPrefab;
	public GameObject	eContentsPanel;
	public ScrollRect	eScroll;

	[HideInInspector]
	public string mTitleText = string.Empty;

	private List<AwardPanel>	m_panelList = new List<AwardPanel>();
	private ButtonType			m_buttonType = ButtonType.SystemNotSet;
	private int					mResult = (int)Result.Ok;
	private Status				state = Status.None;

	public override void Start()
	{
		base.Start();

		// Only x and y are zeroed and z is kept, which centres the dialog in its parent.
		var p = this.transform.localPosition;
		p.x = 0f;
		p.y = 0f;
		this.transform.localPosition = p;

		if (eMessageText != null)
		{
			eMessageText.text = mTitleText;
		}
		Sound.Play(Sound.JINGLE.ID_004);
		this.state = Status.In;
	}

	private void Update()
	{
		switch (state)
		{
			case Status.None:
				break;
			// The In state lasts one frame, so buttons respond from the following Update onward.
			case Status.In:
				state = Status.Normal;
				break;
			case Status.Normal:
				BackButtonManager.Instance.BackButtonProc(this.gameObject, OnButtonClickOk);
				break;
			case Status.Out:
				Finish(mResult);
				break;
		}
	}

	public void SetTitle(string title)
	{
		if (this.eTitleText != null)
		{
			this.eTitleText.text = title;
		}
	}

	/** 報酬を追加 */
	public void AddParam(AwardPanel.ITEM_PARAM param)
	{
		GameObject obj = Instantiate(ePanelPrefab) as GameObject;
		obj.transform.SetParent(eContentsPanel.transform, false);
		obj.SetActive(true);
		AwardPanel panel = obj.GetComponent<AwardPanel>();
		panel.SetParam(param);
		m_panelList.Add(panel);
		// 3 panels fit the window; more scroll.
		if (eScroll != null)
		{
			// With 3 panels the list does not scroll; adding the 4th turns vertical scrolling on.
			eScroll.vertical = (m_panelList.Count > 3);
		}
	}

	public void SetButtonType(ButtonType type)
	{
		m_buttonType = type;
		// Ok shows only the OK button, OkClose shows both buttons, and SystemNotSet and Kind hide
		// both.
		eButtonOk.gameObject.SetActive(type == ButtonType.Ok || type == ButtonType.OkClose);
		eButtonClose.gameObject.SetActive(type == ButtonType.OkClose);
	}

	private void SetResult(int result)
	{
		this.mResult = result;
		// Finish is not called here; Update calls it on the next frame.
		this.state = Status.Out;
	}

	public void OnButtonClickOk()
	{
		// This check ignores taps before the first Update and any taps after a result has been
		// chosen.
		if (this.state != Status.Normal)
		{
			return;
		}
		Sound.PlayDecideSE();
		this.SetResult((int)Result.Ok);
	}

	public void OnButtonClickClose()
	{
		if (this.state != Status.Normal)
		{
			return;
		}
		Sound.PlayCancelSE();
		// Close reports the same result as OK; only the sound differs.
		this.SetResult((int)Result.Ok);
	}
}
