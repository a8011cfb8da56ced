/*
 * Registers this scene with SceneChanger as L_INDIRECT_FREEKICK, then deactivates it.
 */
using UnityEngine;

public class L_IndirectFreeKickScene : SceneBaseForCut {
	public void Awake() {
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.L_INDIRECT_FREEKICK, this);
		ActivateScene(false, false);
	}
}
