using UnityEngine;

public class Result_DrawScene : SceneBaseForCut {
	public void Awake()
	{
		// Registers under RESULT_DRAW, then starts hidden until the cut scene is played.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.RESULT_DRAW, this);
		ActivateScene(false, false);
	}
}
