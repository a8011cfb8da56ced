/*
 * On Awake, registers itself with SceneChanger as the short-range free kick scene, then calls
 * ActivateScene with both flags false.
 */
using UnityEngine;

public class ShortRange_FreeKickScene : SceneBaseForCut
{
	public void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.SHORTRANGE_FREEKICK, this);
		ActivateScene(false, false);
	}
}
