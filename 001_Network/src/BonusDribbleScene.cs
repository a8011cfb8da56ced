/*
 * Registers itself with SceneChanger as BONUS_DRIBBLE on Awake, then calls ActivateScene(false,
 * false).
 */
using UnityEngine;

public class BonusDribbleScene : SceneBase {
	public void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.BONUS_DRIBBLE, this);
		ActivateScene(false, false);
	}
}
