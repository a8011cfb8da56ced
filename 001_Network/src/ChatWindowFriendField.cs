using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// チャットのフレンド一覧（ページ送り）．
/// Each page shows as many friends as there are slots; indexes given to and taken from the
/// field are slots of the current page. A slot shows the club, a mark for new messages and a
/// light while it is the open room.
/// </summary>
public class ChatWindowFriendField : MonoBehaviour
{
	public Text[]		e_NameText;		// スロットのクラブ名
	public GameObject[]	e_Slot;			// スロット
	public GameObject[]	e_Aura;			// 選択中
	public GameObject[]	e_Arrival;		// 新着
	public Text			e_PageText;

	private List<OtherUser>	m_friends = new List<OtherUser>();
	private int				m_page = 0;
	private int				m_selectUserId = -1;
	private HashSet<int>	m_arrivalUserIds = new HashSet<int>();

	public void Initialize(List<OtherUser> friends)
	{
		m_friends = friends;
		m_page = 0;
		m_selectUserId = -1;
		m_arrivalUserIds.Clear();
		updateDisp();
	}

	/// <summary>
	/// 新着を読み直す（チャットサーバーへのつなぎ直し後）
	/// </summary>
	public void KonnectInit()
	{
		updateDisp();
	}

	public int GetFriendPerPage()
	{
		return Mathf.Max(e_Slot.Length, 1);
	}

	/// <summary>
	/// 一覧の friend_no 番目があるページへ
	/// </summary>
	public void PageJump(int friend_no)
	{
		m_page = friend_no / GetFriendPerPage();
		updateDisp();
	}

	public void OnButtonClickNextPage()
	{
		if ((m_page + 1) * GetFriendPerPage() < m_friends.Count)
		{
			m_page++;
			updateDisp();
		}
	}

	public void OnButtonClickPrevPage()
	{
		if (m_page > 0)
		{
			m_page--;
			updateDisp();
		}
	}

	/// <summary>
	/// 表示中のページのスロットの相手
	/// </summary>
	public OtherUser GetFriend(int slot)
	{
		int index = m_page * GetFriendPerPage() + slot;
		if (slot < 0 || index >= m_friends.Count)
		{
			return null;
		}
		return m_friends[index];
	}

	public void SetAura(int slot)
	{
		OtherUser friend = GetFriend(slot);
		m_selectUserId = (friend != null) ? friend.user_id : -1;
		updateDisp();
	}

	/// <summary>
	/// 選択中の光を消す（is_keep_select なら選択は覚えておく）
	/// </summary>
	public void ResetAura(bool is_keep_select)
	{
		if (!is_keep_select)
		{
			m_selectUserId = -1;
		}
		foreach (GameObject aura in e_Aura)
		{
			aura.SetActive(false);
		}
	}

	/// <summary>
	/// 新着の印を消す（-1 なら全員）
	/// </summary>
	public void ClearAraival(int user_id)
	{
		if (user_id == -1)
		{
			m_arrivalUserIds.Clear();
		}
		else
		{
			m_arrivalUserIds.Remove(user_id);
		}
		updateDisp();
	}

	/// <summary>
	/// 最後に話した順（chat_konnect_unixtime の新しい順）に並べる
	/// </summary>
	public void FriendListSort()
	{
		m_friends.Sort((a, b) => b.chat_konnect_unixtime.CompareTo(a.chat_konnect_unixtime));
		updateDisp();
	}

	private void updateDisp()
	{
		for (int slot = 0; slot < e_Slot.Length; slot++)
		{
			OtherUser friend = GetFriend(slot);
			e_Slot[slot].SetActive(friend != null);
			if (friend == null)
			{
				continue;
			}
			e_NameText[slot].text = friend.club_name;
			e_Aura[slot].SetActive(friend.user_id == m_selectUserId);
			e_Arrival[slot].SetActive(m_arrivalUserIds.Contains(friend.user_id));
		}
		if (e_PageText != null)
		{
			int page_max = Mathf.Max((m_friends.Count + GetFriendPerPage() - 1) / GetFriendPerPage(), 1);
			e_PageText.text = string.Format("{0}/{1}", m_page + 1, page_max);
		}
	}
}
