/*
 * Registers itself with SceneChanger as FOULNEARPENALTYAREA, then calls ActivateScene(false,
 * false).
 */
using UnityEngine;

public class FoulNearPenaltyAreaScene : SceneBaseForCut
{
	public void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.FOULNEARPENALTYAREA, this);
		ActivateScene(false, false);
	}
}
