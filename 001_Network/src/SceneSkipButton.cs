using UnityEngine;

/// <summary>
/// 演出のスキップボタン．pushed stays set from the press until the button shows again in the
/// next direction, so effects still running can see that the scene was skipped.
/// </summary>
public class SceneSkipButton : MonoBehaviour
{
	public static bool pushed = false;

	void OnEnable()
	{
		pushed = false;
	}

	/// <summary>
	/// スキップ
	/// </summary>
	public void OnButtonClick()
	{
		if (pushed)
		{
			return;
		}
		Sound.PlayDecideSE();
		pushed = true;
	}
}
