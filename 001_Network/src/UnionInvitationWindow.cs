/*
 * Shows a join request or composes an invitation in one dialog. SetData chooses whether the
 * message text or the input field is visible. Update moves from In to Normal to Out as in the
 * other union dialogs, and Out finishes with the Result as an int.
 */
using UnityEngine;
using UnityEngine.UI;

// ユニオンへの勧誘・加入申請のウィンドウ．
public class UnionInvitationWindow : Dialog
{
	/// <summary>
	/// INVITATION shows a player's request to join (their club and message) for approval; OFFER
	/// invites a player with a message typed here (GetInputText). OK ends with 1, close with 0.
	/// </summary>
	public enum Type
	{
		INVITATION,		// 加入申請の承認
		OFFER,			// 勧誘する
	}

	public enum Result
	{
		Close	=	0,
		Ok		=	1,
	}

	private enum STATUS
	{
		None,
		In,
		Normal,
		Out,
	}

	public	Text		e_TitleText		=	null;
	public	Text		e_ClubNameText	=	null;
	public	Text		e_MessageText	=	null;	// 申請のメッセージ
	public	InputField	e_InputField	=	null;	// 勧誘のメッセージ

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
				Finish( (int)m_result);
				break;
		}
	}

	public void SetData( Type type, GuildScoutUser data)
	{
		// Both types read the club name from other_user, so data must carry it even for OFFER.
		e_ClubNameText.text	=	data.other_user.club_name;
		bool is_offer = ( type == Type.OFFER);
		e_MessageText.gameObject.SetActive( !is_offer);
		e_InputField.gameObject.SetActive( is_offer);
		if( is_offer)
		{
			// The input is cleared each time, so an earlier invitation's text is not left in the
			// field.
			e_InputField.text	=	string.Empty;
		}
		else
		{
			// The request's own message is inserted into the MSG_GUILD_T_OFFERMESSAGE format.
			e_MessageText.text	=	string.Format( TextDataManager.Change( TextDataManager.MSG_GUILD_T_OFFERMESSAGE), data.message);
		}
		if( e_TitleText != null)
		{
			e_TitleText.text	=	TextDataManager.Change( TextDataManager.MSG_GUILD_T_OFFERMESSAGE2);
		}
	}

	/** 勧誘のメッセージ */
	public string GetInputText()
	{
		// Only meaningful for OFFER, where it is read after the dialog ends with Ok.
		return e_InputField.text;
	}

	public void OnButtonClickOk()
	{
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayDecideSE();
		m_result	=	Result.Ok;
		state = STATUS.Out;
	}

	public void OnButtonClickClose()
	{
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayCancelSE();
		m_result	=	Result.Close;
		state = STATUS.Out;
	}
}
