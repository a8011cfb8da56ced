using UnityEngine;

public class LtoC_CutInShotScene : SceneBaseForCut {
	public void Awake()
	{
		// Registers under LTOC_CUTINSHOT, then starts hidden until the cut scene is played.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.LTOC_CUTINSHOT, this);
		ActivateScene(false, false);
	}
}
