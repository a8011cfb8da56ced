using UnityEngine;

public class LtoC_CrossBackPassScene : SceneBaseForCut {
	public void Awake()
	{
		// Registers under LTOC_CROSS_BACKPASS, then starts hidden until the cut scene is played.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.LTOC_CROSS_BACKPASS, this);
		ActivateScene(false, false);
	}
}
