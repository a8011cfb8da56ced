using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ロック表示の基底．
/// mLocked stops the control from being used and draws its graphics in eLockedColor; unlocking
/// gives them back the colour they had before.
/// </summary>
public class LockBase : MonoBehaviour
{
	// ロック中の色（乗算）
	public Color				eLockedColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	private bool				m_locked = false;
	private Graphic[]			m_graphics = null;
	private Color[]				m_colors = null;

	public bool mLocked
	{
		get
		{
			return m_locked;
		}
		set
		{
			m_locked = value;
			UpdateLock();
		}
	}

	/// <summary>
	/// Applies the lock to the control; the base colours the graphics.
	/// </summary>
	protected virtual void UpdateLock()
	{
		if (m_graphics == null)
		{
			m_graphics = GetLockGraphics();
			m_colors = new Color[m_graphics.Length];
			for (int i = 0; i < m_graphics.Length; i++)
			{
				m_colors[i] = m_graphics[i].color;
			}
		}
		for (int i = 0; i < m_graphics.Length; i++)
		{
			m_graphics[i].color = m_locked ? m_colors[i] * eLockedColor : m_colors[i];
		}
	}

	/// <summary>
	/// The graphics the lock colours: those on this object.
	/// </summary>
	protected virtual Graphic[] GetLockGraphics()
	{
		return GetComponents<Graphic>();
	}
}
