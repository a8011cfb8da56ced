using UnityEngine;

public class Performance_KneeSlidingScene : SceneBaseForCut {
	public void Awake()
	{
		// Registers under PERFORMANCE_KNEE_SLIDING, then starts hidden until the cut scene is played.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.PERFORMANCE_KNEE_SLIDING, this);
		ActivateScene(false, false);
	}
}
