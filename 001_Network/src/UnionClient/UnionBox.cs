/*
 * Runs the union box screen through one state field. Init asks UnionMessenger for the contents and
 * enters GET_WAIT, and Update polls until the reply is in, then rebuilds the panels. Taking an
 * entry out goes ClickReceive, Yes, RECEIVE_WAIT; putting an item in goes OnClickSend, stacks
 * reply, select dialog, Yes, SEND_WAIT. Both end in doneDialog, which reads the box again on
 * success. Actions start only from IDLE, so taps during a request are ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Network;

namespace UnionClient
{
	/// <summary>
	/// ユニオンボックス．
	/// Lists what the members put into the union box (GetGuildBoxItems), one UnionBoxPanel each; a
	/// panel's entry, confirmed, is taken out into the player's club (ReceiveGuildBoxItem). The send
	/// button puts one of the player's items that the union box takes into it (SendGuildBoxes).
	/// </summary>
	public class UnionBox : MonoBehaviour
	{
		/// <summary>
		/// ITEM_WAIT is left by callbackItemStacks rather than by Update; NONE and IDLE do nothing
		/// per frame.
		/// </summary>
		private enum State
		{
			NONE,
			GET_WAIT,		// 中身の取得待ち
			IDLE,
			RECEIVE_WAIT,	// 受け取りの送信待ち
			ITEM_WAIT,		// 所持アイテムの取得待ち
			SEND_WAIT,		// 送る送信待ち
		}

		public Text			e_TextTitle;
		public Text			e_TextItemNum;
		public Text			e_SendButtonText;
		public GameObject	e_BoxPanelPrefab;
		public Transform	e_ListParent;
		public Text			e_EmptyText;

		private UnionScene				m_unionScene = null;
		private State					m_state = State.NONE;
		private List<UnionBoxPanel>		m_panelList = new List<UnionBoxPanel>();
		/// <summary>
		/// Set when a request is sent and put into the done dialog's text; one field is enough
		/// because only one request runs at a time.
		/// </summary>
		private string					m_name = string.Empty;		// 受け取る／送るものの名前

		/// <summary>
		/// ボックスの中身の名前：アイテム名、選手名
		/// </summary>
		public static string GetName(GuildBox guild_box)
		{
			// Any target type other than the item constant is read as a footballer id; an id
			// missing from its table gives an empty name.
			if (guild_box.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue)
			{
				ItemData item = ItemDataManager.Get(guild_box.target_value);
				return (item != null) ? item.name : string.Empty;
			}
			PcFootballerData footballer = PcFootballerDataManager.Get(guild_box.target_value);
			return (footballer != null) ? footballer.name : string.Empty;
		}

		public void Init(UnionScene union_scene)
		{
			m_unionScene = union_scene;

			if (e_TextTitle != null)
			{
				e_TextTitle.text = TextDataManager.Change("MSG_GUILD_T_GUILDBOX_TITLE");
			}
			if (e_SendButtonText != null)
			{
				e_SendButtonText.text = TextDataManager.Change("MSG_GUILD_B_GUILDBOXSEND");
			}
			getItems();
		}

		/// <summary>
		/// Once IsConnect is false, the reply fields on the shared messenger (mItems, mStatusCode
		/// and the rest) are read for the state in progress.
		/// </summary>
		void Update()
		{
			UnionMessenger messenger = UnionMessenger.Instance;
			switch (m_state)
			{
				case State.GET_WAIT:
					if (!messenger.IsConnect())
					{
						makeList(messenger.mItems);
						if (e_TextItemNum != null)
						{
							// The count shown is the messenger's total, which need not equal the
							// number of panels made.
							e_TextItemNum.text = messenger.mBoxItemTotalCount.ToString();
						}
						m_state = State.IDLE;
					}
					break;
				case State.RECEIVE_WAIT:
					if (!messenger.IsConnect())
					{
						// On failure nothing is merged; doneDialog then returns to IDLE without
						// reading the box again.
						if (messenger.mStatusCode == StatusCode.Success)
						{
							// What was taken out joins the club: its footballers and decks as the
							// reply has them.
							if (messenger.mOwnedFootballers != null)
							{
								GameStateManager.mOwnedFootballerData.UpdateData(messenger.mOwnedFootballers);
							}
							if (messenger.mUserTeams != null)
							{
								GameStateManager.UpdateTeamData(messenger.mUserTeams);
							}
						}
						doneDialog("MSG_GUILD_D_GUILDBOXRECEIVE2");
					}
					break;
				case State.SEND_WAIT:
					if (!messenger.IsConnect())
					{
						doneDialog("MSG_GUILD_D_GUILDBOXSEND2");
					}
					break;
			}
		}

		/// <summary>
		/// パネルから：ボックスの中身を受け取る
		/// </summary>
		public void ClickReceive(GuildBox guild_box)
		{
			if (m_state != State.IDLE)
				return;

			Sound.PlayDecideSE();

			string name = GetName(guild_box);
			// The state is checked again in the callback, since it may have left IDLE while the
			// dialog was open.
			DialogManager.mInstance.CallAppliDialogBase(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDBOXRECEIVE1"), name), BaseDialog.ButtonType.YesNo, (Dialog dialog, int result) => {
				if (result == (int)BaseDialog.Result.Yes && m_state == State.IDLE)
				{
					m_name = name;
					UnionMessenger.Instance.ReceiveGuildBoxItem(guild_box.id);
					m_state = State.RECEIVE_WAIT;
				}
			});
		}

		/// <summary>
		/// 「ボックスに送る」：所持アイテムのうちユニオンボックスに送れるものから選ぶ
		/// </summary>
		public void OnClickSend()
		{
			if (m_state != State.IDLE)
				return;

			Sound.PlayDecideSE();

			new MessageGetUserItemStacks(callbackItemStacks).Send();
			m_state = State.ITEM_WAIT;
		}

		//--------------------------------------------------------------

		private bool callbackItemStacks(Core.NetworkMessage message)
		{
			// Back to IDLE before the success check, so a failed reply still frees the buttons;
			// false is returned for the failure.
			m_state = State.IDLE;
			if (!message.IsSuccess)
			{
				return false;
			}
			List<SelectWindowDialog.DataParam> list = new List<SelectWindowDialog.DataParam>();
			foreach (ItemStack stack in ((MessageGetUserItemStacks)message).mItems)
			{
				ItemData item = ItemDataManager.Get(stack.item_id);
				// Only stacks whose item is in the table, has can_send_guild_box 1 and a count
				// above 0 are offered; a stack with cnt 0 is left out.
				if (item != null && item.can_send_guild_box == 1 && stack.cnt > 0)
				{
					SelectWindowDialog.DataParam param = new SelectWindowDialog.DataParam();
					param.id = stack.item_id;
					param.name = item.name;
					param.text = stack.cnt.ToString();
					list.Add(param);
				}
			}
			DialogManager.mInstance.CallSelectDialog(list.ToArray(), 0, SelectWindowDialog.TitleType.Nationality, SelectWindowDialog.ButtonType.OkClose, callbackSelectItem, false, TextDataManager.Change("MSG_GUILD_B_GUILDBOXSEND"));
			return true;
		}

		private void callbackSelectItem(Dialog dialog, int result)
		{
			// The toggle id is read before the result is checked; on Close, or an id missing from
			// the item table, nothing is sent.
			int item_id = ((SelectWindowDialog)dialog).GetToggleId();
			ItemData item = ItemDataManager.Get(item_id);
			if (result != (int)SelectWindowDialog.Result.OK || item == null)
			{
				return;
			}
			DialogManager.mInstance.CallAppliDialogBase(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDBOXSEND1"), item.name), BaseDialog.ButtonType.YesNo, (Dialog dialog2, int result2) => {
				if (result2 == (int)BaseDialog.Result.Yes && m_state == State.IDLE)
				{
					m_name = item.name;
					// One unit of the chosen item is sent, typed with TARGET_TYPE_ITEM.
					UnionMessenger.Instance.SendGuildBoxes(GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue, item_id, 1);
					m_state = State.SEND_WAIT;
				}
			});
		}

		// 受け取った／送った：success is told, then the box is read again; a failure has had its
		// error dialog.
		private void doneDialog(string message_id)
		{
			if (UnionMessenger.Instance.mStatusCode != StatusCode.Success)
			{
				m_state = State.IDLE;
				return;
			}
			DialogManager.mInstance.CallAppliDialogBase(string.Format(TextDataManager.Change(message_id), m_name), BaseDialog.ButtonType.Ok, (Dialog dialog, int result) => { });
			// getItems moves the state to GET_WAIT, so the screen stays locked until the fresh
			// contents arrive.
			getItems();
		}

		private void getItems()
		{
			UnionMessenger.Instance.GetGuildBoxItems(null, UnionMessenger.GUILD_BOX_FILTER_TYPE.ALL, 0);
			m_state = State.GET_WAIT;
		}

		// ボックスの中身のパネルを作り直す
		private void makeList(List<GuildBox> list)
		{
			// Old panels are destroyed first so the list mirrors only the latest reply; a null
			// list leaves it empty.
			foreach (UnionBoxPanel panel in m_panelList)
			{
				Destroy(panel.gameObject);
			}
			m_panelList.Clear();

			if (list != null)
			{
				foreach (GuildBox guild_box in list)
				{
					GameObject obj = Instantiate(e_BoxPanelPrefab) as GameObject;
					obj.transform.SetParent(e_ListParent, false);
					obj.SetActive(true);
					UnionBoxPanel panel = obj.GetComponent<UnionBoxPanel>();
					panel.Init(this, guild_box);
					m_panelList.Add(panel);
				}
			}
			if (e_EmptyText != null)
			{
				e_EmptyText.text = TextDataManager.Change("MSG_COMMON_T_NOSEARCH");
				e_EmptyText.gameObject.SetActive(m_panelList.Count == 0);
			}
		}
	}
}
