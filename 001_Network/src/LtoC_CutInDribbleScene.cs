using UnityEngine;

public class LtoC_CutInDribbleScene : SceneBaseForCut {
	public void Awake()
	{
		// Registers under LTOC_CUTINDRIBBLE, then starts hidden until the cut scene is played.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.LTOC_CUTINDRIBBLE, this);
		ActivateScene(false, false);
	}
}
