/*
 * Registers itself with SceneChanger as FOUL, then calls ActivateScene(false, false).
 */
using UnityEngine;

public class FoulScene : SceneBaseForCut
{
	public void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.FOUL, this);
		ActivateScene(false, false);
	}
}
