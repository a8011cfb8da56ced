/// <summary>
/// Check for cheat tools made before actions that reward the player (the top menu, starting a
/// study abroad). When a tool is found the app-disabled notice is shown and the app ends after it.
/// </summary>
public class CheatToolCheck
{
	private static CheatToolCheck s_instance = null;

	// 検出済みでダイアログを出している間 true（二重に出さない）
	private bool m_isDetected = false;

	public static CheatToolCheck mInstance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new CheatToolCheck();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// Runs the check. Returns true when a cheat tool was found: the caller then stops and waits,
	/// and the notice ends the app.
	/// </summary>
	public bool UpdateCheat()
	{
		if (m_isDetected)
		{
			return true;
		}
		if (!ApplicationChecker.IsCheatDetected())
		{
			return false;
		}
		m_isDetected = true;
		DialogManager.mInstance.CallAppliDialogError(TextDataManager.Change("MSG_CHEAT_D_APPDISABLE"), BaseDialog.ButtonType.Ok,
			(Dialog dialog, int result) =>
			{
				UnityEngine.Application.Quit();
			}, Network.StatusCode.SUCCESS);
		return true;
	}
}
