using UnityEngine;
using UnityEngine.UI;

namespace UnionClient
{
	/// <summary>
	/// ユニオンのメンバー一覧の1行．
	/// Shows one club and, for the list's DispType, the one or two action buttons it offers. A tap
	/// on the row or an action is handed to the list with the club's data and the row number.
	/// </summary>
	public class UnionMemberPanel : MonoBehaviour
	{
		/// <summary>
		/// 行のアクション
		/// </summary>
		public enum ButtonType
		{
			APPOINT_LEADER,		// 団長に任命
			DISMISS_LEADER,		// 団長を代える
			APPOINT_SUB_LEADER,	// 副団長に任命
			DISMISS_SUB_LEADER,	// 副団長を解任
			DISCHAGE,			// 除名
			APPROVAL,			// 加入承認
			DENIAL,				// 加入拒否
			OFFER,				// 招待
			CANCEL,				// 招待取り消し
			NUM,
		}

		public delegate void buttonEvent(GuildScoutUser data);
		public delegate void actionButtonEvent(ButtonType type, GuildScoutUser data, int no);

		public Text			e_ClubNameText;		// クラブ名
		public Text			e_LevelText;		// レベル
		public Text			e_CommentText;		// コメント
		public GameObject	e_Emblem;			// エンブレム
		public GameObject	e_Nationality;		// 国旗
		public GameObject[]	e_ActionButton;		// アクションボタン（ButtonType順）

		private int					m_no = 0;
		private GuildScoutUser		m_data = null;
		private buttonEvent			m_panelButtonEvent = null;
		private actionButtonEvent	m_actionButtonEvent = null;

		/// <summary>
		/// メンバーを表示する
		/// </summary>
		public void DataSet(int no, GuildMember member, UnionMember.DispType disp_type)
		{
			GuildScoutUser data = new GuildScoutUser();
			data.other_user = member.other_user;
			data.message = member.comment;
			data.set_time = member.propose_time;
			DataSet(no, data, disp_type);
		}

		/// <summary>
		/// 候補・申請者を表示する
		/// </summary>
		public void DataSet(int no, GuildScoutUser data, UnionMember.DispType disp_type)
		{
			m_no = no;
			m_data = data;

			OtherUser user = data.other_user;
			e_ClubNameText.text = user.club_name;
			e_LevelText.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_LEVELNUM"), user.level);
			if (e_CommentText != null)
			{
				e_CommentText.text = data.message;
			}
			GameCommonManager.SetEmblemItemImage(e_Emblem, (int)user.emblem_item_id);
			GameCommonManager.SetNationalityImage(e_Nationality, (int)user.nationality_id);

			for (int i = 0; i < e_ActionButton.Length; i++)
			{
				e_ActionButton[i].SetActive(false);
			}
			switch (disp_type)
			{
				case UnionMember.DispType.LEADER_CHANGE:		setActionButton(ButtonType.APPOINT_LEADER);		break;
				case UnionMember.DispType.DISMISS_LEADER:		setActionButton(ButtonType.DISMISS_LEADER);		break;
				case UnionMember.DispType.SUB_LEADER_CHANGE:	setActionButton(ButtonType.APPOINT_SUB_LEADER);	setActionButton(ButtonType.DISMISS_SUB_LEADER);	break;
				case UnionMember.DispType.DISCHAGE:				setActionButton(ButtonType.DISCHAGE);			break;
				case UnionMember.DispType.TO_JOIN:				setActionButton(ButtonType.APPROVAL);			setActionButton(ButtonType.DENIAL);				break;
				case UnionMember.DispType.OFFER:				setActionButton(ButtonType.CANCEL);				break;
				case UnionMember.DispType.TO_OFFER:				setActionButton(ButtonType.OFFER);				break;
			}
		}

		/// <summary>
		/// 行番号を振り直す（前の行が消された時）
		/// </summary>
		public void ResetupListNo(int no)
		{
			m_no = no;
		}

		public void SetPanelButtonEvent(buttonEvent callback)
		{
			m_panelButtonEvent = callback;
		}

		public void SetActionButtonEvent(actionButtonEvent callback)
		{
			m_actionButtonEvent = callback;
		}

		/// <summary>
		/// 行のタップ
		/// </summary>
		public void OnClickPanel()
		{
			if (m_panelButtonEvent != null)
			{
				m_panelButtonEvent(m_data);
			}
		}

		/// <summary>
		/// アクションボタン（ボタンの ButtonType を渡す）
		/// </summary>
		public void OnClickActionButton(int type)
		{
			if (m_actionButtonEvent != null)
			{
				m_actionButtonEvent((ButtonType)type, m_data, m_no);
			}
		}

		private void setActionButton(ButtonType type)
		{
			if ((int)type < e_ActionButton.Length)
			{
				e_ActionButton[(int)type].SetActive(true);
			}
		}
	}
}
