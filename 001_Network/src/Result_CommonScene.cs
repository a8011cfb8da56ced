using System.Collections.Generic;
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
	// training has compared with it by now, and the training result window shows the experience
	// the footballers gained (the others', and the drawn position's when it was a hit).
	protected override void init()
	{
		EntireTraining training = EntireTraining.GetInstance();
		foreach (OwnedFootballerData footballer in training.mUser_footballers.Values)
		{
			GameStateManager.OverwriteOwnedFootballerData(footballer);
		}
		List<TrainingResultCommonWindow.PanelParam> panels = new List<TrainingResultCommonWindow.PanelParam>();
		panels.Add(new TrainingResultCommonWindow.PanelParam(TextDataManager.Change("MSG_TEAMTRAINING_T_PLAYERSEXP"),
			StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_PLAYERSEXP_NUM"), training.mOtherExp), TrainingResultCommonWindow.PanelInfoType.NORMAL, false));
		if (training.IsAtariResult())
		{
			panels.Add(new TrainingResultCommonWindow.PanelParam(TextDataManager.Change("MSG_COMMON_T_GETEXP"),
				StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_GETEXP_NUM"), training.mUpExp), TrainingResultCommonWindow.PanelInfoType.NORMAL, false));
		}
		DialogManager.mInstance.CallTrainingResultDialog(TextDataManager.Change("MSG_COMMON_T_TRAININGGEFFECT"), null, panels, null);
	}
}
