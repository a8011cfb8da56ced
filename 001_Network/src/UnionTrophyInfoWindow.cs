/*
 * A modal dialog that shows two texts, filled by SetData before or after it opens. Start puts it
 * in In. The first Update moves it to Normal, where the device back button is routed to
 * OnButtonClickClose. A close that is accepted plays the cancel sound and sets Out, and the next
 * Update ends the dialog with 0.
 */
using UnityEngine;
using UnityEngine.UI;

// ユニオンのトロフィー情報ウィンドウ．
public class UnionTrophyInfoWindow : Dialog
{
	/// <summary>
	/// Shows what a trophy was given for and when; close ends with 0.
	/// </summary>
	private enum STATUS
	{
		None,
		In,
		Normal,
		Out,
	}

	public	Text	e_InfoText	=	null;
	public	Text	e_DateText	=	null;

	private STATUS	state		=	STATUS.None;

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
			// In lasts one frame, so a close is refused until the frame after Start.
			case STATUS.In:
				state = STATUS.Normal;
				break;
			case STATUS.Normal:
				BackButtonManager.Instance.BackButtonProc(this.gameObject, OnButtonClickClose);
				break;
			case STATUS.Out:
				Finish( 0);
				break;
		}
	}

	public void SetData( string info, string date)
	{
		e_InfoText.text	=	info;
		e_DateText.text	=	date;
	}

	public void OnButtonClickClose()
	{
		// Taps outside Normal are ignored, so a repeated close while Out plays no second sound.
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayCancelSE();
		state = STATUS.Out;
	}
}
