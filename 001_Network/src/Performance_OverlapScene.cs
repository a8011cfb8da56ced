using UnityEngine;

public class Performance_OverlapScene : SceneBaseForCut {
	public void Awake()
	{
		// Registers under PERFORMANCE_OVERLAP, then starts hidden until the cut scene is played.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.PERFORMANCE_OVERLAP, this);
		ActivateScene(false, false);
	}
}
