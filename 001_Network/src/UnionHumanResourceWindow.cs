/*
 * Lets the player pick one personnel action for a union member, in a dialog that runs a state
 * machine in Update. Start enters In, and the next frame opens Normal, where the buttons and the
 * back key work. Any choice or close moves to Out, which finishes the dialog with the result code.
 */
using UnityEngine;
using UnityEngine.UI;

// ユニオンの人事ウィンドウ．
public class UnionHumanResourceWindow : Dialog
{
	/// <summary>
	/// The leader may change the leader or a sub-leader or dismiss a member; a sub-leader may only
	/// dismiss. A choice ends with 1 (GetResultType tells which), close with 0.
	/// </summary>
	public enum Type
	{
		LEADER,			// 団長
		SUB_LEADER,		// 副団長
	}

	public enum ButtonType
	{
		NONE = -1,
		LEADER_CHANGE,		// 団長交代
		SUB_LEADER_CHANGE,	// 副団長の任命
		MEMBER_DISCHAGE,	// 除名
	}

	private enum STATUS
	{
		None,
		In,
		Normal,
		Out,
	}

	public	GameObject	e_ButtonLeaderChange	=	null;
	public	GameObject	e_ButtonSubLeaderChange	=	null;
	public	GameObject	e_ButtonMemberDischage	=	null;

	private ButtonType	m_resultType	=	ButtonType.NONE;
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
			// The one-frame In step keeps clicks from being taken in the frame the dialog starts,
			// since every handler requires Normal.
			case STATUS.In:
				state = STATUS.Normal;
				break;
			case STATUS.Normal:
				BackButtonManager.Instance.BackButtonProc(this.gameObject, OnButtonClickClose);
				break;
			case STATUS.Out:
				Finish( m_resultType == ButtonType.NONE ? 0 : 1);
				break;
		}
	}

	public void SetData( Type type)
	{
		// Sub-leaders see only the dismissal button; the leader sees all three.
		e_ButtonLeaderChange.SetActive( type == Type.LEADER);
		e_ButtonSubLeaderChange.SetActive( type == Type.LEADER);
		e_ButtonMemberDischage.SetActive( true);
	}

	/** 選んだ人事 */
	public ButtonType GetResultType()
	{
		return m_resultType;
	}

	public void OnButtonClickLeaderChange()
	{
		select( ButtonType.LEADER_CHANGE);
	}

	public void OnButtonClickSubLeaderChange()
	{
		select( ButtonType.SUB_LEADER_CHANGE);
	}

	public void OnButtonClickMemberDischage()
	{
		select( ButtonType.MEMBER_DISCHAGE);
	}

	public void OnButtonClickClose()
	{
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayCancelSE();
		m_resultType	=	ButtonType.NONE;
		state = STATUS.Out;
	}

	/// <summary>
	/// Shared by the three action buttons; it is ignored outside Normal, so a second tap after a
	/// choice does nothing.
	/// </summary>
	private void select( ButtonType type)
	{
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayDecideSE();
		m_resultType	=	type;
		state = STATUS.Out;
	}
}
