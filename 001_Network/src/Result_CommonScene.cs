using UnityEngine;

public class Result_CommonScene : SceneBase {
	public void Awake()
	{
		// Registers before ActivateScene so the scene changer can find this scene while it starts
		// hidden.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.RESULT_COMMON, this);
		ActivateScene(false, false);
	}

	// The training's result: the club's copy of the footballers takes the reply's, which the
	// training has compared with it by now.
	protected override void init()
	{
		foreach (OwnedFootballerData footballer in EntireTraining.GetInstance().mUser_footballers.Values)
		{
			GameStateManager.OverwriteOwnedFootballerData(footballer);
		}
	}
}
