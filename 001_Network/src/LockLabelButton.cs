using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ロックできるラベル付きボタン．The label texts under the button are coloured with it.
/// </summary>
public class LockLabelButton : LockBase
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

	protected override Graphic[] GetLockGraphics()
	{
		return GetComponentsInChildren<Graphic>(true);
	}
}
