/*
 * Registers itself with SceneChanger as BONUS_SHOOT on Awake, then calls ActivateScene(false,
 * false).
 */
using UnityEngine;

public class BonusShootScene : SceneBase {
	public void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.BONUS_SHOOT, this);
		ActivateScene(false, false);
	}
}
