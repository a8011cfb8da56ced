/*
 * Displays one union in a dialog whose Update state machine goes None, In, Normal and Out, with an
 * extra Connect step for accepting an invitation. SetData must be called to fill the texts and to
 * decide whether the accept button shows. Update takes input only in Normal, and Out finishes with
 * the stored ButtonType as an int.
 */
using UnityEngine;
using UnityEngine.UI;

// ユニオン情報ウィンドウ．
public class UnionInfoWindow : Dialog
{
	/// <summary>
	/// Shows a union (name, leader, members, stance, comment). For Accept it answers an
	/// invitation: ACCEPT sends the acceptance and ends once it is done; MEMBER_LIST and
	/// TROPHY_ROOM end at once so the owner can show them. Each ends with its ButtonType.
	/// </summary>
	public enum Type
	{
		Accept,		// 勧誘を受ける
		Info,		// 見るだけ
	}

	public enum ButtonType
	{
		CLOSE = 0,
		ACCEPT,
		MEMBER_LIST,
		TROPHY_ROOM,
	}

	private enum STATUS
	{
		None,
		In,
		Normal,
		Connect,	// 承認の送信中
		Out,
	}

	public	Text		e_GuildNameText		=	null;
	public	Text		e_MasterNameText	=	null;
	public	Text		e_MemberCountText	=	null;
	public	Text		e_StanceText		=	null;
	public	Text		e_CommentText		=	null;
	public	GameObject	e_Emblem			=	null;
	public	GameObject	e_ButtonAccept		=	null;

	private Type		m_type				=	Type.Info;
	private Guild		m_guild				=	null;
	private ButtonType	m_result			=	ButtonType.CLOSE;
	private STATUS		state				=	STATUS.None;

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
			// Waits for the acceptance request to finish; the messenger's status code is not read
			// here, so the result stays ACCEPT either way.
			case STATUS.Connect:
				if( !UnionClient.UnionMessenger.Instance.IsConnect())
				{
					state = STATUS.Out;
				}
				break;
			case STATUS.Out:
				Finish( (int)m_result);
				break;
		}
	}

	public void SetData( Type type, Guild guild, GuildStatus status)
	{
		m_type	=	type;
		m_guild	=	guild;
		e_GuildNameText.text	=	guild.guild_name;
		e_MasterNameText.text	=	guild.master_club_name;
		// Shown as current count over the MAX_GUILD_USER constant; for example, 12 members with a
		// limit of 30 give "12/30".
		e_MemberCountText.text	=	StringUtility.Format( "{0}/{1}", guild.guild_member_count, GameConstantDataManager.Get( "MAX_GUILD_USER" ).intValue);
		GuildStanceData stance = GuildStanceDataManager.Get( guild.guild_stance_id);
		// An unknown stance id, or a null status for the comment, leaves the text empty instead of
		// failing.
		e_StanceText.text	=	( stance != null) ? stance.text : string.Empty;
		e_CommentText.text	=	( status != null) ? status.comment : string.Empty;
		GameCommonManager.SetEmblemItemImage( e_Emblem, guild.guild_emblem_guild_item_id);
		e_ButtonAccept.SetActive( m_type == Type.Accept);
	}

	public void OnButtonClickAccept()
	{
		// The type check keeps an Info window from sending the accept call even if its hidden
		// button fires.
		if (state != STATUS.Normal || m_type != Type.Accept)
		{
			return;
		}
		Sound.PlayDecideSE();
		UnionClient.UnionMessenger.Instance.AcceptGuildScoutProposals( m_guild.guild_id);
		m_result	=	ButtonType.ACCEPT;
		// Connect blocks all buttons and the back key until the send is done.
		state = STATUS.Connect;
	}

	public void OnButtonClickMemberList()
	{
		setResult( ButtonType.MEMBER_LIST);
	}

	public void OnButtonClickTrophyRoom()
	{
		setResult( ButtonType.TROPHY_ROOM);
	}

	public void OnButtonClickClose()
	{
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayCancelSE();
		m_result	=	ButtonType.CLOSE;
		state = STATUS.Out;
	}

	private void setResult( ButtonType result)
	{
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayDecideSE();
		m_result	=	result;
		state = STATUS.Out;
	}
}
