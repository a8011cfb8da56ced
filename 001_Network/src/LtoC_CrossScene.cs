/*
 * Registers this scene with SceneChanger as LTOC_CROSS, then deactivates it.
 */
using UnityEngine;

public class LtoC_CrossScene : SceneBaseForCut {
	public void Awake() {
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.LTOC_CROSS, this);
		ActivateScene(false, false);
	}
}
