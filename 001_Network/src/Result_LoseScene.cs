using UnityEngine;

public class Result_LoseScene : SceneBaseForCut {
	public void Awake()
	{
		// Registers under RESULT_LOSE, then starts hidden until the cut scene is played.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.RESULT_LOSE, this);
		ActivateScene(false, false);
	}
}
