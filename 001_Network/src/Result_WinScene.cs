using UnityEngine;

public class Result_WinScene : SceneBaseForCut {
	public void Awake()
	{
		// Registers under RESULT_WIN, then starts hidden until the cut scene is played.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.RESULT_WIN, this);
		ActivateScene(false, false);
	}
}
