/*
 * Registers this scene with SceneChanger as L_FREEKICK, then deactivates it.
 */
using UnityEngine;

public class L_FreeKickScene : SceneBaseForCut {
	public void Awake() {
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.L_FREEKICK, this);
		ActivateScene(false, false);
	}
}
