/*
 * Fills a dialog with the club name, message and an optional date from a GuildScoutUser. Update
 * then moves the state from In to Normal on the frame after Start and watches the back button
 * until the dialog is closed.
 */
using UnityEngine;
using UnityEngine.UI;

// ユニオン加入希望（オファー）の詳細ウィンドウ．
public class FreeOfferReadingWindow : Dialog
{
	/// <summary>
	/// Shows a player's request to join a union: the club and the message; close ends with 0.
	/// </summary>
	private enum STATUS
	{
		None,
		In,
		Normal,
		Out,
	}

	public	Text	e_ClubNameText	=	null;
	public	Text	e_MessageText	=	null;
	public	Text	e_DateText		=	null;

	private STATUS	state			=	STATUS.None;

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
			// In lasts only one frame, so the back and close buttons work only from the following
			// frame.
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

	public void SetText( GuildScoutUser data)
	{
		e_ClubNameText.text	=	data.other_user.club_name;
		e_MessageText.text	=	data.message;
		// The date field may be left unassigned in the prefab, but the club name and message
		// fields must be set.
		if( e_DateText != null)
		{
			e_DateText.text	=	data.set_time;
		}
	}

	public void OnButtonClickClose()
	{
		// Clicks outside Normal are ignored, so a second click before Finish runs does not play
		// the cancel sound again.
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayCancelSE();
		state = STATUS.Out;
	}
}
