/*
 * Registers itself with SceneChanger as BONUS_SLIDING on Awake, then calls ActivateScene(false,
 * false).
 */
using UnityEngine;

public class BonusSlidingScene : SceneBase {
	public void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.BONUS_SLIDING, this);
		ActivateScene(false, false);
	}
}
