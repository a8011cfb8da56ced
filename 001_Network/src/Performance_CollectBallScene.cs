using UnityEngine;

public class Performance_CollectBallScene : SceneBaseForCut {
	public void Awake()
	{
		// Registers under PERFORMANCE_COLLECTBALL, then starts hidden until the cut scene is played.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.PERFORMANCE_COLLECTBALL, this);
		ActivateScene(false, false);
	}
}
