using UnityEngine;

public class R_CornerKickScene : SceneBaseForCut {
	public void Awake()
	{
		// Registers under R_CORNERKICK, then starts hidden until the cut scene is played.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.R_CORNERKICK, this);
		ActivateScene(false, false);
	}
}
