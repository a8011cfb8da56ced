using UnityEngine;
using System;

/// <summary>
/// 選手詳細（プロフィール）ウィンドウ．
/// Shows one Player in the header, picture and status parts. Closing hands the player to the
/// caller's callback, which deletes the window. A window opened for a footballer id makes its own
/// player object and removes it with the window. For the club's own players its allocate button
/// opens the bonus point window (AllocateWindow).
/// </summary>
public class ProfileWindow : MonoBehaviour
{
	/// <summary>
	/// 呼び出し元の種類
	/// </summary>
	public enum Type
	{
		DEFAULT,		// 自チーム
		FRIEND,			// フレンド（助っ人）
		TRADE,			// トレード
		SELL,			// 売却
		RENTAL,			// レンタル
		AWARD,			// 報酬
		CLUBHOUSE,		// 部室
		MEDAL,			// メダル交換
		OPPOSING_TEAM,	// 対戦相手
		POINT_ERASER,	// ポイント消しゴム
		SCOUT_LIST,		// スカウト候補
		SCOUT_RESULT,	// スカウト結果
	}

	/// <summary>
	/// 表示の種類（各パーツが参照する）
	/// </summary>
	public enum DispType
	{
		Default,		// 自チームの選手
		Friend,			// 他人・所属前の選手
		ParameterMask,	// パラメータを伏せる（対戦相手）
		SellScene,		// 売却画面
	}

	private static readonly string	PREFAB = "Common/Profile/ProfileWindow";

	private static ProfileWindow	s_window = null;

	public ProfileHeader			eHeader;
	public ProfileImageViewer		eImage;
	public ProfileStatusViewer		eStatus;
	public GameObject				eAllocateButton;	// ボーナスポイント割り振りボタン（自チームの選手だけ）

	private Player					m_player = null;
	private GameObject				m_ownPlayerObject = null;	// このウィンドウが作った選手
	private Action<Player>			m_callback = null;
	private Type					m_type = Type.DEFAULT;
	private DispType				m_dispType = DispType.Default;
	private bool					m_isOwned = false;

	/// <summary>
	/// ウィンドウを作る（非表示）．呼び出し元が表示して Init する
	/// </summary>
	public static ProfileWindow InstantiateProfileWindow()
	{
		GameObject obj = Instantiate(Resources.Load(PREFAB)) as GameObject;
		obj.SetActive(false);
		s_window = obj.GetComponent<ProfileWindow>();
		return s_window;
	}

	/// <summary>
	/// 最後に作ったウィンドウを消す
	/// </summary>
	public static void DeleteProfileWindow()
	{
		DeleteProfileWindow(s_window);
	}

	public static void DeleteProfileWindow(ProfileWindow window)
	{
		if (window == null)
		{
			return;
		}
		if (window.m_ownPlayerObject != null)
		{
			Destroy(window.m_ownPlayerObject);
			window.m_ownPlayerObject = null;
		}
		BackButtonManager.Instance.DeleteList(window.gameObject);
		Destroy(window.gameObject);
		if (s_window == window)
		{
			s_window = null;
		}
	}

	/// <summary>
	/// 選手を表示する
	/// </summary>
	public void Init(Player _player, Action<Player> _callback, Type _type)
	{
		m_player = _player;
		m_callback = _callback;
		m_type = _type;
		m_dispType = GetDispType(_type);
		gameObject.SetActive(true);
		setPlayerParams();
		BackButtonManager.Instance.AddList(gameObject);
	}

	/// <summary>
	/// Shows the footballer target_value (a pc or max footballer, as target_type says) at the
	/// given level; _isOwned says whether the user has it.
	/// </summary>
	public void Init(int target_type, int target_value, int level, Action<Player> _callback, Type _type, bool _isOwned)
	{
		OwnedFootballerData data;
		if (target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue)
		{
			MaxFootballerData max = MaxFootballerDataManager.Get(target_value);
			data = new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, max.pc_footballer_id);
			data.SetupMaxFootballer(max);
		}
		else
		{
			data = new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, target_value);
			data.SetupMyTeam(Mathf.Max(level, OwnedFootballerData.LEVEL_1));
		}

		m_ownPlayerObject = new GameObject("ProfilePlayer");
		m_ownPlayerObject.SetActive(false);
		Player player = m_ownPlayerObject.AddComponent<Player>();
		player.SetParameter(data);
		m_isOwned = _isOwned;

		Init(player, _callback, _type);
	}

	/// <summary>
	/// 呼び出し元の種類 → 表示の種類
	/// </summary>
	public static DispType GetDispType(Type _type)
	{
		switch (_type)
		{
			case Type.OPPOSING_TEAM:
				return DispType.ParameterMask;
			case Type.SELL:
				return DispType.SellScene;
			case Type.FRIEND:
			case Type.TRADE:
			case Type.RENTAL:
			case Type.AWARD:
			case Type.MEDAL:
			case Type.SCOUT_LIST:
			case Type.SCOUT_RESULT:
				return DispType.Friend;
			default:
				return DispType.Default;
		}
	}

	void Update()
	{
		BackButtonManager.Instance.BackButtonProc(gameObject, OnButtonClickClose);
	}

	private void setPlayerParams()
	{
		PlayerParameter.GetPlayerParameters(m_player, m_dispType == DispType.ParameterMask);
		eHeader.SetPlayerParams(m_player, m_dispType);
		eImage.SetPlayerParams(m_player, m_dispType);
		eStatus.SetPlayerParams(m_player, m_dispType);
		eAllocateButton.SetActive(m_dispType == DispType.Default);
	}

	/// <summary>
	/// 割り振りボタン：ボーナスポイント割り振りウィンドウを開く．割り振った選手を表示し直す
	/// </summary>
	public void OnButtonClickAllocate()
	{
		Sound.PlayDecideSE();
		AllocateWindow window = AllocateWindow.InstantiateAllocateWindow();
		window.Init(m_player, delegate(Player _player)
		{
			if (_player != null)
			{
				m_player = _player;
				setPlayerParams();
			}
		});
	}

	/// <summary>
	/// 閉じるボタン：選手を返す
	/// </summary>
	public void OnButtonClickClose()
	{
		Sound.PlayCancelSE();
		if (m_callback != null)
		{
			Action<Player> callback = m_callback;
			m_callback = null;
			callback(m_player);
		}
		else
		{
			DeleteProfileWindow(this);
		}
	}
}
