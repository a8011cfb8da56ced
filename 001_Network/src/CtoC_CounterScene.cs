/*
 * On Awake, registers itself with SceneChanger under CTOC_COUNTER, then calls ActivateScene(false,
 * false).
 */
using UnityEngine;

public class CtoC_CounterScene : SceneBaseForCut {
	public void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.CTOC_COUNTER, this);
		ActivateScene(false, false);
	}
}
