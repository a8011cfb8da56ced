using UnityEngine;

public class Performance_HeadSlidingScene : SceneBaseForCut {
	public void Awake()
	{
		// Registers under PERFORMANCE_HEAD_SLIDING, then starts hidden until the cut scene is played.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.PERFORMANCE_HEAD_SLIDING, this);
		ActivateScene(false, false);
	}
}
