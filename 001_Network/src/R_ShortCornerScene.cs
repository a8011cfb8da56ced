using UnityEngine;

public class R_ShortCornerScene : SceneBaseForCut {
	public void Awake()
	{
		// Registers under R_SHORTCORNER, then starts hidden until the cut scene is played.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.R_SHORTCORNER, this);
		ActivateScene(false, false);
	}
}
