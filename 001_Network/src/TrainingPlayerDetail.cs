using UnityEngine;
using UnityEngine.UI;
using PlayerAvatar;

/// <summary>
/// 練習画面の選手詳細（選択中の選手）．
/// Shows the chosen player's name and rendered picture, or the empty state. The select and
/// profile buttons only raise flags, which the scene reads (and clears) with GetSelectButton and
/// GetProfileButton.
/// </summary>
public class TrainingPlayerDetail : MonoBehaviour
{
	// 選手名
	public Text			e_PlayerNameText;
	// 選手画像
	public RawImage		e_PlayerImage;
	// 選手がいない時の表示
	public GameObject	e_NoPlayerObject;

	// 表示中の選手（0 で未選択）
	protected Player	m_playerData = null;
	protected long		m_PlayerId = 0;

	// 選手画像の描画設定
	protected string					m_renderMotion = "StandB";
	protected RenderPlayer.CameraType	m_renderCameraType = RenderPlayer.CameraType.TRANING;

	private uint		m_requestHandle = 0;
	private bool		m_isSelect = false;
	private bool		m_isProfile = false;

	public virtual void Awake()
	{
		SetNoPlayer();
	}

	public virtual void OnEnable()
	{
		m_isSelect = false;
		m_isProfile = false;
	}

	void OnDisable()
	{
		removeRequest();
	}

	/// <summary>
	/// 選手なし表示
	/// </summary>
	public virtual void SetNoPlayer()
	{
		removeRequest();
		m_playerData = null;
		m_PlayerId = 0;
		if (e_PlayerNameText != null)
		{
			e_PlayerNameText.text = string.Empty;
		}
		if (e_PlayerImage != null)
		{
			e_PlayerImage.gameObject.SetActive(false);
		}
		if (e_NoPlayerObject != null)
		{
			e_NoPlayerObject.SetActive(true);
		}
	}

	/// <summary>
	/// 選手表示：名前と画像（描画を依頼する）
	/// </summary>
	public virtual void SetPlayerParams(Player _player)
	{
		m_playerData = _player;
		m_PlayerId = _player.mNumberInTheClub;
		if (e_PlayerNameText != null)
		{
			e_PlayerNameText.text = _player.mName;
		}
		if (e_NoPlayerObject != null)
		{
			e_NoPlayerObject.SetActive(false);
		}

		removeRequest();
		AvatarController avatar = _player.gameObject.GetComponent<AvatarController>();
		RenderPlayer.RenderSetting setting = new RenderPlayer.RenderSetting();
		setting.mMotion = m_renderMotion;
		setting.mCameraType = m_renderCameraType;
		setting.mSize = RenderPlayer.ResolutionSize.SIZE_256;
		m_requestHandle = RenderPlayer.mInstance.RenderRequest(avatar, setting, setPlayerImage, false, RenderPlayer.Priority.LAST);
	}

	/// <summary>
	/// ボタン操作の受付を止める
	/// </summary>
	public virtual void SetDisable()
	{
		m_isSelect = false;
		m_isProfile = false;
	}

	// 選択ボタン
	public void ClickSelectButton()
	{
		Sound.PlayDecideSE();
		m_isSelect = true;
	}

	// プロフィールボタン
	public void ClickProfileButton()
	{
		Sound.PlayDecideSE();
		m_isProfile = true;
	}

	/// <summary>
	/// Reading the flag clears it, so each press is handled once.
	/// </summary>
	public bool GetSelectButton()
	{
		bool ret = m_isSelect;
		m_isSelect = false;
		return ret;
	}

	public bool GetProfileButton()
	{
		bool ret = m_isProfile;
		m_isProfile = false;
		return ret;
	}

	private void setPlayerImage(Texture2D _texture)
	{
		m_requestHandle = 0;
		if (e_PlayerImage != null)
		{
			e_PlayerImage.texture = _texture;
			e_PlayerImage.gameObject.SetActive(true);
		}
	}

	private void removeRequest()
	{
		if (m_requestHandle != 0)
		{
			RenderPlayer.mInstance.RemoveRequest(m_requestHandle);
			m_requestHandle = 0;
		}
	}
}
