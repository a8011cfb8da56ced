/*
 * Lists the unions that invited the player and acts on what their panels ask for. Init stores the
 * scene and requests the invitations. Update waits until the messenger has no request in flight,
 * then rebuilds the panels from the messenger's guild statuses. Declining an invitation ends in
 * the same rebuild. While idle, Update reads the flags a panel has set and opens that union's
 * trophy room or member list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace UnionClient
{
	/// <summary>
	/// 受けた勧誘の一覧（ユニオン未所属）．
	/// Lists the unions that invited the player, one UnionFreeOfferPanel each. A panel asks the
	/// list to decline an invitation, to reload, or (through the flags) to show the selected
	/// union's trophy room or members, which the list does on its next update.
	/// </summary>
	public class UnionFreeOfferList : MonoBehaviour
	{
		/// <summary>
		/// GetGuildUserProposals の種類：ユニオンから受けた勧誘
		/// </summary>
		private const int PROPOSAL_TYPE_SCOUT = 1;

		/// <summary>
		/// GET_WAIT and DECLINE_WAIT end the same way. IDLE is the only state that reads the panel
		/// flags.
		/// </summary>
		private enum State
		{
			NONE,
			GET_WAIT,		// 一覧の取得待ち
			IDLE,
			DECLINE_WAIT,	// 辞退の送信待ち
		}

		public GameObject	e_OfferPanelPrefab;
		public Transform	e_ListParent;
		public Text			e_EmptyText;

		// パネルから：次にトロフィールーム／メンバー一覧を表示する
		public bool					m_isNextTrophyRoom = false;
		public bool					m_isNextUnionMember = false;
		public UnionFreeOfferPanel	m_selectOfferPanel = null;

		private UnionScene						m_unionScene = null;
		private State							m_state = State.NONE;
		private List<UnionFreeOfferPanel>		m_panelList = new List<UnionFreeOfferPanel>();
		/// <summary>
		/// Kept in step with m_panelList: the status at an index belongs to the panel at that
		/// index. This is how a selected panel finds its guild.
		/// </summary>
		private List<GuildStatus>				m_guildStatusList = new List<GuildStatus>();

		public void Init(UnionScene union_scene)
		{
			m_unionScene = union_scene;
			OfferListUpdate();
		}

		/// <summary>
		/// 一覧を取り直す
		/// </summary>
		public void OfferListUpdate()
		{
			// The flags are cleared because a reload destroys the panels they refer to.
			m_isNextTrophyRoom = false;
			m_isNextUnionMember = false;
			m_selectOfferPanel = null;
			UnionMessenger.Instance.GetGuildUserProposals(PROPOSAL_TYPE_SCOUT);
			m_state = State.GET_WAIT;
		}

		/// <summary>
		/// 勧誘を断るか確認し、断る
		/// </summary>
		public void OfferCancelDialog(int guild_id, string guild_name)
		{
			DialogManager.mInstance.CallAppliDialogBase(
				string.Format(TextDataManager.Change(TextDataManager.MSG_GUILD_D_DFFERCANCEL), guild_name),
				BaseDialog.ButtonType.YesNo,
				(Dialog dialog, int result) => {
					if (result == (int)BaseDialog.Result.Yes)
					{
						UnionMessenger.Instance.DeclineGuildScoutProposals(guild_id);
						// No new list request is sent here. The rebuild uses whatever statuses the
						// messenger holds after the decline reply.
						m_state = State.DECLINE_WAIT;
					}
				},
				true);
		}

		void Update()
		{
			UnionMessenger messenger = UnionMessenger.Instance;
			switch (m_state)
			{
				case State.GET_WAIT:
				case State.DECLINE_WAIT:
					if (!messenger.IsConnect())
					{
						makeList(messenger.mGuildStatuses);
						m_state = State.IDLE;
					}
					break;
				case State.IDLE:
					if (m_selectOfferPanel != null && (m_isNextTrophyRoom || m_isNextUnionMember))
					{
						// A panel missing from the list gives index -1 and no guild. The flags are
						// still cleared, so nothing opens.
						int index = m_panelList.IndexOf(m_selectOfferPanel);
						Guild guild = (index >= 0) ? m_guildStatusList[index].guild : null;
						// Copied before both flags are reset. If both were set, the trophy room
						// wins.
						bool is_trophy_room = m_isNextTrophyRoom;
						m_isNextTrophyRoom = false;
						m_isNextUnionMember = false;
						m_selectOfferPanel = null;
						if (guild != null)
						{
							if (is_trophy_room)
							{
								m_unionScene.GoToUnionTrophyRoom(guild.guild_id);
							}
							else
							{
								// The inviting guild is handed to the messenger before the member
								// screen is asked for.
								messenger.SetScoutGuildData(guild);
								m_unionScene.GoToUnionMember(guild);
							}
						}
					}
					break;
			}
		}

		// 勧誘のパネルを作り直す
		private void makeList(List<GuildStatus> list)
		{
			foreach (UnionFreeOfferPanel panel in m_panelList)
			{
				Destroy(panel.gameObject);
			}
			m_panelList.Clear();
			m_guildStatusList.Clear();

			// A null list leaves no panels, so the empty text shows. For example, three statuses
			// give three panels and hide it.
			if (list != null)
			{
				foreach (GuildStatus status in list)
				{
					GameObject obj = Instantiate(e_OfferPanelPrefab) as GameObject;
					obj.transform.SetParent(e_ListParent, false);
					obj.SetActive(true);
					UnionFreeOfferPanel panel = obj.GetComponent<UnionFreeOfferPanel>();
					panel.Init(this, status);
					m_panelList.Add(panel);
					m_guildStatusList.Add(status);
				}
			}
			if (e_EmptyText != null)
			{
				e_EmptyText.gameObject.SetActive(m_panelList.Count == 0);
			}
		}
	}
}
