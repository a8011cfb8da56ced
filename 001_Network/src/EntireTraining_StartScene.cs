/*
 * Registers this scene object with SceneChanger under ENTIRE_TRAINING_START on Awake, then calls
 * ActivateScene(false, false).
 */
using UnityEngine;

public class EntireTraining_StartScene : SceneBase {
	public void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.ENTIRE_TRAINING_START, this);
		ActivateScene(false, false);
	}
}
