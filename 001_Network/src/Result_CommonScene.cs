using UnityEngine;

public class Result_CommonScene : SceneBase {
	public void Awake()
	{
		// Registers before ActivateScene so the scene changer can find this scene while it starts
		// hidden.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.RESULT_COMMON, this);
		ActivateScene(false, false);
	}
}
