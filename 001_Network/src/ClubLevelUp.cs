using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// クラブレベルアップの演出．
/// Shows the new club level while the animation plays; when it ends (its end event, or after
/// eShowTime) the callback gets the instance, which the caller destroys.
/// </summary>
public class ClubLevelUp : MonoBehaviour
{
	public delegate void Callback(ClubLevelUp instance);

	public Text		eLevelText;
	public float	eShowTime = 3.0f;

	private Callback	m_callback = null;
	private float		m_time = 0.0f;
	private bool		m_isEnd = false;

	void Start()
	{
		eLevelText.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_LEVELNUM"), GameStateManager.mUserData.mValue.level);
		Sound.Play(Sound.JINGLE.ID_004);
	}

	public void SetCallback(Callback callback)
	{
		m_callback = callback;
	}

	void Update()
	{
		m_time += Time.deltaTime;
		if (m_time >= eShowTime)
		{
			OnAnimationEnd();
		}
	}

	/// <summary>
	/// 演出の終わり（アニメーションイベント）
	/// </summary>
	public void OnAnimationEnd()
	{
		if (m_isEnd)
		{
			return;
		}
		m_isEnd = true;
		if (m_callback != null)
		{
			m_callback(this);
		}
	}
}
