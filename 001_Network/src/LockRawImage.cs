/*
 * Lock colouring limited to the RawImage components on this object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ロック表示するRawImage
/// </summary>
public class LockRawImage : LockBase
{
	protected override Graphic[] GetLockGraphics()
	{
		return GetComponents<RawImage>();
	}
}
