using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 画面全体の入力ロック．While locked, the raycasters under this object take no touches; removing
/// the component unlocks them.
/// </summary>
public class LockCanvas : LockBase
{
	protected override void UpdateLock()
	{
		setRaycasters(!mLocked);
	}

	void OnDestroy()
	{
		setRaycasters(true);
	}

	private void setRaycasters(bool enable)
	{
		foreach (GraphicRaycaster raycaster in GetComponentsInChildren<GraphicRaycaster>(true))
		{
			raycaster.enabled = enable;
		}
	}
}
