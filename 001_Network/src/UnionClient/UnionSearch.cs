/*
 * Drives the union search screen as a small state machine polled in Update. Init clears the list,
 * then either fetches the player's own join requests first (free search) or searches at once
 * (scout). Each network call is started on UnionMessenger, the state records what is awaited, and
 * Update acts once IsConnect turns false. Panels call back into ClickGuild, which acts only while
 * IDLE. makeList rebuilds every panel from the messenger's candidate list and request statuses.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Network;

namespace UnionClient
{
	/// <summary>
	/// ユニオン検索．
	/// Lists the unions that GetGuildCandidates finds, one UnionSearchPanel each. Without a union
	/// (FREE_SEARCH) a panel asks to join its union, or withdraws the request the player made; from
	/// the lobby (SCOUT) a panel shows its union's members.
	/// </summary>
	public class UnionSearch : MonoBehaviour
	{
		/// <summary>
		/// GetGuildUserProposals の種類：ユニオンへの加入申請
		/// </summary>
		private const int PROPOSAL_TYPE_JOIN = 0;

		/// <summary>
		/// Update leaves a waiting state only when the messenger reports it is no longer
		/// connecting; IDLE is the only state that accepts clicks.
		/// </summary>
		private enum State
		{
			NONE,
			REQUEST_WAIT,	// 加入申請一覧の受信待ち
			SEARCH_WAIT,	// 検索の結果待ち
			IDLE,
			JOIN_WAIT,		// 加入申請の送信待ち
			WITHDRAW_WAIT,	// 申請取下げの送信待ち
		}

		public Text					e_TextTitle;
		public CampaignTelopScroll	e_CampaignTelop;
		public GameObject			e_SearchPanelPrefab;
		public Transform			e_ListParent;
		public Text					e_EmptyText;

		private UnionScene							m_unionScene = null;
		private UnionMessenger.UnionSearchMode		m_mode;
		private State								m_state = State.NONE;
		private List<UnionSearchPanel>				m_panelList = new List<UnionSearchPanel>();
		/// <summary>
		/// Union name kept from the confirmed dialog, so the result message after JOIN_WAIT or
		/// WITHDRAW_WAIT can name it.
		/// </summary>
		private string								m_guildName = string.Empty;

		public void Init(UnionScene union_scene, UnionMessenger.UnionSearchMode mode)
		{
			m_unionScene = union_scene;
			m_mode = mode;

			if (e_TextTitle != null)
			{
				e_TextTitle.text = TextDataManager.Change(TextDataManager.MSG_GUILD_B_GUILDSEARCHTITLE);
			}
			if (e_CampaignTelop != null)
			{
				e_CampaignTelop.AllClear();
				e_CampaignTelop.AddType(UnionScene.m_CampaignKeyList);
				e_CampaignTelop.AddString(TextDataManager.Change(TextDataManager.MSG_GUILD_T_GUILDSEARCHINFO));
				e_CampaignTelop.startTelop(0);
			}

			// Passing null empties any old panels and keeps the empty-result text hidden until a
			// real result arrives.
			makeList(null);
			UnionMessenger.Instance.SearchInit();
			// Without a union the player's requests are read first: each panel shows whether its union was asked.
			if (m_mode == UnionMessenger.UnionSearchMode.FREE_SEARCH)
			{
				UnionMessenger.Instance.GetGuildUserProposals(PROPOSAL_TYPE_JOIN);
				m_state = State.REQUEST_WAIT;
			}
			else
			{
				search();
			}
		}

		// 検索する
		private void search()
		{
			// Asks for candidates for the current mode and the player's nationality id; Update
			// reads the result from mGuildJoinCandidates.
			UnionMessenger.Instance.GetGuildCandidates(null, 0, null, m_mode, GameStateManager.mUserData.mValue.nationality_id);
			m_state = State.SEARCH_WAIT;
		}

		void Update()
		{
			UnionMessenger messenger = UnionMessenger.Instance;
			switch (m_state)
			{
				case State.REQUEST_WAIT:
					// The request list is not checked for success here; the search is started in
					// either case.
					if (!messenger.IsConnect())
					{
						search();
					}
					break;
				case State.SEARCH_WAIT:
					if (!messenger.IsConnect())
					{
						makeList(messenger.mGuildJoinCandidates);
						m_state = State.IDLE;
					}
					break;
				case State.JOIN_WAIT:
				case State.WITHDRAW_WAIT:
					if (!messenger.IsConnect())
					{
						// Success lists the player's requests again, so each panel shows whether
						// its union was asked.
						if (messenger.mStatusCode == StatusCode.Success)
						{
							// JOIN_WAIT picks the join-done text and WITHDRAW_WAIT the
							// withdraw-done text; both are formatted with the stored union name.
							string message = (m_state == State.JOIN_WAIT) ? "MSG_GUILD_D_GUILDJOIN2" : "MSG_GUILD_D_GUILDJOIN4";
							DialogManager.mInstance.CallAppliDialogBase(string.Format(TextDataManager.Change(message), m_guildName), BaseDialog.ButtonType.Ok, (Dialog dialog, int result) => { });
							makeList(messenger.mGuildJoinCandidates);
						}
						// On failure no message is shown and the panels stay as they were, but the
						// screen still returns to IDLE so clicks work again.
						m_state = State.IDLE;
					}
					break;
			}
		}

		/// <summary>
		/// パネルのボタンから：ユニオンに加入申請する／申請を取下げる／メンバーを見る
		/// </summary>
		public void ClickGuild(Guild guild)
		{
			if (m_state != State.IDLE)
				return;

			Sound.PlayDecideSE();

			// In scout mode a click opens the member screen at once, with no dialog and no network
			// call.
			if (m_mode == UnionMessenger.UnionSearchMode.SCOUT)
			{
				UnionMessenger.Instance.SetScoutGuildData(guild);
				m_unionScene.GoToUnionMember(guild);
				return;
			}

			// Read at click time: a union the player already asked gets the withdraw confirmation,
			// and any other gets the join confirmation.
			bool is_request = isRequest(guild);
			DialogManager.mInstance.CallAppliDialogBase(
				string.Format(TextDataManager.Change(is_request ? "MSG_GUILD_D_GUILDJOIN3" : "MSG_GUILD_D_GUILDJOIN1"), guild.guild_name),
				BaseDialog.ButtonType.YesNo,
				(Dialog dialog, int result) => {
					// State is checked again because another click could have started a request
					// while this dialog was open; only Yes on an idle screen sends anything.
					if (result != (int)BaseDialog.Result.Yes || m_state != State.IDLE)
					{
						return;
					}
					m_guildName = guild.guild_name;
					if (is_request)
					{
						UnionMessenger.Instance.WithdrawGuildJoinProposals(guild.guild_id);
						m_state = State.WITHDRAW_WAIT;
					}
					else
					{
						UnionMessenger.Instance.ProposeGuildJoins(guild.guild_id, TextDataManager.Change(TextDataManager.MSG_GUILD_T_REGISTRATIONCOMMENT));
						m_state = State.JOIN_WAIT;
					}
				});
		}

		// このユニオンに加入申請しているか
		private bool isRequest(Guild guild)
		{
			List<GuildStatus> statuses = UnionMessenger.Instance.mGuildStatuses;
			// Matches by guild_id against the statuses last fetched; a null list, or an entry
			// without a guild, counts as not asked.
			return statuses != null && statuses.Exists(status => status.guild != null && status.guild.guild_id == guild.guild_id);
		}

		// ユニオンのパネルを作り直す
		private void makeList(List<Guild> list)
		{
			// Old panels are destroyed first, so the list never keeps buttons whose label no
			// longer matches the request state.
			foreach (UnionSearchPanel panel in m_panelList)
			{
				Destroy(panel.gameObject);
			}
			m_panelList.Clear();

			if (list != null)
			{
				foreach (Guild guild in list)
				{
					// Button label: member view in scout mode, otherwise cancel for an asked union
					// and join for the rest.
					string button_text = (m_mode == UnionMessenger.UnionSearchMode.SCOUT) ? "MSG_GUILD_B_INMEMBER"
						: isRequest(guild) ? TextDataManager.MSG_GUILD_B_REQUESTCANCEL : "MSG_GUILD_B_GUILDJOIN";
					GameObject obj = Instantiate(e_SearchPanelPrefab) as GameObject;
					obj.transform.SetParent(e_ListParent, false);
					obj.SetActive(true);
					UnionSearchPanel panel = obj.GetComponent<UnionSearchPanel>();
					panel.Init(this, guild, TextDataManager.Change(button_text));
					m_panelList.Add(panel);
				}
			}
			if (e_EmptyText != null)
			{
				e_EmptyText.text = TextDataManager.Change("MSG_COMMON_T_NOSEARCH");
				// Shown only for a real result with no unions; a null list, as passed from Init,
				// hides it.
				e_EmptyText.gameObject.SetActive(list != null && m_panelList.Count == 0);
			}
		}
	}
}
