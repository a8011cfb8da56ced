using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ロックできるトグル．A locked toggle cannot be chosen and is shown off.
/// </summary>
public class LockToggle : LockBase
{
	protected override void UpdateLock()
	{
		base.UpdateLock();
		Toggle toggle = GetComponent<Toggle>();
		if (toggle != null)
		{
			toggle.interactable = !mLocked;
		}
	}

	protected override Graphic[] GetLockGraphics()
	{
		return GetComponentsInChildren<Graphic>(true);
	}

	/// <summary>
	/// Applies the current lock again (after the toggle group changed the toggle): a locked toggle
	/// is turned off.
	/// </summary>
	public void Reset()
	{
		Toggle toggle = GetComponent<Toggle>();
		if (toggle != null && mLocked)
		{
			toggle.isOn = false;
		}
		UpdateLock();
	}
}
