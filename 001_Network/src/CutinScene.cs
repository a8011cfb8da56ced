/*
 * Registers this scene with SceneChanger under CUTIN when it wakes, then calls ActivateScene with
 * both flags false.
 */
using UnityEngine;

public class CutinScene : SceneBase {
	public void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.CUTIN, this);
		ActivateScene(false, false);
	}
}
