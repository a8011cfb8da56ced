using UnityEngine;

public class CtoC_PostPlayScene : SceneBaseForCut {
	public void Awake()
	{
		// Registers under CTOC_POSTPLAY, then starts hidden until the cut scene is played.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.CTOC_POSTPLAY, this);
		ActivateScene(false, false);
	}
}
