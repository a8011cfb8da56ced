/*
 * Lock colouring limited to the Image components on this object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ロック表示する画像
/// </summary>
public class LockImage : LockBase
{
	protected override Graphic[] GetLockGraphics()
	{
		return GetComponents<Image>();
	}
}
