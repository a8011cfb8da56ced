using UnityEngine;

public class CtoC_MiddleScene : SceneBaseForCut {
	public void Awake()
	{
		// Registers under CTOC_MIDDLE, then starts hidden until the cut scene is played.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.CTOC_MIDDLE, this);
		ActivateScene(false, false);
	}
}
