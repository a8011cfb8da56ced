using UnityEngine;

public class CtoC_ThroughScene : SceneBaseForCut {
	public void Awake()
	{
		// Registers under CTOC_THROUGH, then starts hidden until the cut scene is played.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.CTOC_THROUGH, this);
		ActivateScene(false, false);
	}
}
