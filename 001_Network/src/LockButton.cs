/*
 * Colours the button's own graphics as LockBase does, and makes the button non-interactable while
 * locked.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ロックできるボタン
/// </summary>
public class LockButton : LockBase
{
	protected override void UpdateLock()
	{
		base.UpdateLock();
		Button button = GetComponent<Button>();
		if (button != null)
		{
			button.interactable = !mLocked;
		}
	}
}
