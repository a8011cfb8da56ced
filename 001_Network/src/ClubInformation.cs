using UnityEngine;

/// <summary>
/// クラブ情報ウィンドウ．
/// One window at a time, made by CreateInstance and removed by Close; it shows the player's own
/// club (SetMyClubInfo) or another user's (SetOtherClubInfo) in its basic info panel. The own
/// club's emblem button opens the design window on the emblems the user holds; a friend's club has
/// the buttons that release the friendship and that give it presents.
/// </summary>
public class ClubInformation : MonoBehaviour
{
	private static readonly string	PREFAB = "Common/ClubInformation/ClubInformation";

	private static ClubInformation	s_instance;

	// 基本情報パネル
	public ClubBasicInfoPanel		e_BasicInfoPanel;

	// エンブレム選択ウィンドウ
	public ClubInfoClient.ClubInfoDesignSelectWindow	e_DesignSelectWindow;

	// 表示中のクラブ
	private OtherUser				m_user;
	private bool					m_isMyClub;

	public static ClubInformation Instance
	{
		get
		{
			return s_instance;
		}
	}

	public static bool IsInstance
	{
		get
		{
			return s_instance != null;
		}
	}

	/// <summary>
	/// Makes the window (hidden) unless one exists; the caller fills and shows it.
	/// </summary>
	public static void CreateInstance()
	{
		if (s_instance != null)
		{
			return;
		}
		GameObject obj = Instantiate(Resources.Load(PREFAB)) as GameObject;
		s_instance = obj.GetComponent<ClubInformation>();
		obj.SetActive(false);
	}

	/// <summary>
	/// Removes the window; scenes opened from it no longer return to it.
	/// </summary>
	public static void Close()
	{
		if (s_instance == null)
		{
			return;
		}
		BackButtonManager.Instance.DeleteList(s_instance.gameObject);
		Destroy(s_instance.gameObject);
		s_instance = null;
		GameStateManager.mIsClubInformation = false;
	}

	void OnDestroy()
	{
		if (s_instance == this)
		{
			s_instance = null;
		}
	}

	void Update()
	{
		BackButtonManager.Instance.BackButtonProc(gameObject, OnButtonClickClose);
	}

	public void SetActive(bool flag)
	{
		gameObject.SetActive(flag);
		if (flag)
		{
			BackButtonManager.Instance.AddList(gameObject);
		}
		else
		{
			BackButtonManager.Instance.DeleteList(gameObject);
		}
	}

	/// <summary>
	/// 自分のクラブ情報を表示
	/// </summary>
	public void SetMyClubInfo()
	{
		m_isMyClub = true;
		setClubInfo(GameStateManager.mUserData.mValue.GetConvertOtherUser());
	}

	/// <summary>
	/// 他のクラブの情報を表示
	/// </summary>
	public void SetOtherClubInfo(OtherUser user)
	{
		m_isMyClub = false;
		setClubInfo(user);
	}

	private void setClubInfo(OtherUser user)
	{
		m_user = user;

		ClubBasicInfoPanel panel = e_BasicInfoPanel;
		panel.SetClubName(user.club_name);
		panel.SetEmblem((int)user.emblem_item_id);
		panel.SetDivision(user.division_id);
		panel.SetChatName(user.short_club_name);
		ClubLevelData level = ClubLevelDataManager.Get(user.level);
		panel.SetClubLevel(user.level, user.level_supporter_cnt, level.supporter_cnt);
		panel.SetFriendNum(user.friend_count ?? level.friend_cnt_max, level.friend_cnt_max);
		panel.SetNationality((int)user.nationality_id);
		panel.SetHometown(user.hometown_id);
		panel.SetNickname((int)user.nickname_id);
		panel.SetGreeting((int)user.club_phrase_id);
		panel.SetHelper(user.helper_pc_footballer_id);
		panel.SetGuildName(user.guild_name, user.guild_id);
		panel.SetLastLogin(user.played_at);
		panel.SetTotalLogin(user.total_login_day);

		// Only the own club can change its emblem and helper.
		panel.SetEnableEmblemButton(m_isMyClub);
		panel.SetEnablePlayerButton(m_isMyClub, !m_isMyClub);
		// A friend's club can be released from the friends, and given presents.
		panel.SetVisibleFriendReleaseButton(!m_isMyClub && FriendList.OtherUserUtil.IsFriendship(user));
		panel.SetVisiblePresentButton(!m_isMyClub && FriendList.OtherUserUtil.IsFriendship(user));
	}

	/// <summary>
	/// フレンド解除ボタン（確認と結果のダイアログは FriendshipApplicationProcess）
	/// </summary>
	public void OnButtonClickFriendRelease()
	{
		Sound.PlayDecideSE();
		FriendshipApplicationProcess.StartCancel(m_user);
	}

	/// <summary>
	/// 贈り物ボタン：このクラブに贈るアイテムの一覧を開く
	/// </summary>
	public void OnButtonClickPresent()
	{
		Sound.PlayDecideSE();
		DialogManager.mInstance.CallPresentListDialog(m_user, null);
	}

	/// <summary>
	/// エンブレムボタン：所持しているエンブレムを取得して選択ウィンドウを開く
	/// </summary>
	public void OnButtonClickEmblem()
	{
		Sound.PlayDecideSE();
		new Network.MessageGetUserItemStacks(callbackMessageEmblem, (int)ItemCategoryId.EMBLEM).Send();
	}

	private bool callbackMessageEmblem(Core.NetworkMessage message)
	{
		Network.MessageGetUserItemStacks accessor = (Network.MessageGetUserItemStacks)message;
		if (!accessor.IsSuccess)
		{
			return false;
		}
		// The window saves the choice itself (OK sends SaveUser) and closes once it is saved.
		e_DesignSelectWindow.SetActive(true);
		e_DesignSelectWindow.Init(ClubInfoClient.ClubInfoDesignSelectWindow.Mode.EMBLEM, accessor.mItems);
		return true;
	}

	/// <summary>
	/// 閉じるボタン
	/// </summary>
	public void OnButtonClickClose()
	{
		Sound.PlayCancelSE();
		Close();
	}
}
