using UnityEngine;

public class CtoL_OneTwoScene : SceneBaseForCut {
	public void Awake()
	{
		// Registers under CTOL_ONETWO, then starts hidden until the cut scene is played.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.CTOL_ONETWO, this);
		ActivateScene(false, false);
	}
}
