/*
 * Registers itself with SceneChanger as CTOL_POSTPLAY, then calls ActivateScene(false, false).
 */
using UnityEngine;

public class CtoL_PostPlayScene : SceneBaseForCut
{
	public void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.CTOL_POSTPLAY, this);
		ActivateScene(false, false);
	}
}
