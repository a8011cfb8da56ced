using UnityEngine;

public class Performance_VictoryPoseScene : SceneBaseForCut {
	public void Awake()
	{
		// Registers under PERFORMANCE_VICTORY_POSE, then starts hidden until the cut scene is played.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.PERFORMANCE_VICTORY_POSE, this);
		ActivateScene(false, false);
	}
}
