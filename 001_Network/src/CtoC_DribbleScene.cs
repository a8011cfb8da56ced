/*
 * On Awake, registers itself with SceneChanger under CTOC_DRIBBLE, then calls ActivateScene(false,
 * false).
 */
using UnityEngine;

public class CtoC_DribbleScene : SceneBaseForCut {
	public void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.CTOC_DRIBBLE, this);
		ActivateScene(false, false);
	}
}
