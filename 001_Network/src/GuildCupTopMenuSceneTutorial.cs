/// <summary>
/// Runs a one-time guide for the cup top menu. TutorialCheck reads a saved first-flag and arms the
/// sequence only if the flag is unset. TutorialProc, polled every frame, steps from INIT to MSG_SET
/// and opens one secretary dialog built from the nine message keys. It then waits until the dialog
/// callback sets END, and finally returns false so the caller can save the flag.
/// </summary>
public class GuildCupTopMenuSceneTutorial
{
	public enum TutorialSeq
	{
		INIT,
        MSG_SET,            // メッセージ登録
        MSG_WAIT,
		END,
	}

	public TutorialSeq m_tutorial_seq; // チュートリアルの順序
	private bool m_is_tutorial;

	private static readonly string[] tutorial_secretary_msg =
	{
		"MSG_TUTORIAL_S_SECRETARY87000",
		"MSG_TUTORIAL_S_SECRETARY87001",
		"MSG_TUTORIAL_S_SECRETARY87002",
		"MSG_TUTORIAL_S_SECRETARY87003",
		"MSG_TUTORIAL_S_SECRETARY87004",
		"MSG_TUTORIAL_S_SECRETARY87005",
		"MSG_TUTORIAL_S_SECRETARY87006",
		"MSG_TUTORIAL_S_SECRETARY87007",
		"MSG_TUTORIAL_S_SECRETARY87008",
	};

	private static readonly string TUTORIAL_FLAG = "guildcup_guide_end";

	public void SaveTutorialFlag()
	{
		SaveDataManager.Data.m_TutorialEventData.SetFirstFlag(TUTORIAL_FLAG);
	}

	public bool TutorialCheck()
	{
		bool r = SaveDataManager.Data.m_TutorialEventData.GetFirstFlag(TUTORIAL_FLAG);
		if (r == true)
		{
			// みたことがある
			m_is_tutorial = false;
			// An already-saved flag leaves m_is_tutorial false, so TutorialProc returns false on
			// its first call.
			return false;
		}
		m_is_tutorial = true;
		m_tutorial_seq = TutorialSeq.INIT;
		return true;
	}

	public bool TutorialProc()
	{
		if (m_is_tutorial == false)
		{
			return false;
		}

		switch (m_tutorial_seq)
		{
			case TutorialSeq.INIT:
				m_tutorial_seq = TutorialSeq.MSG_SET;
				break;

			case TutorialSeq.MSG_SET:
                DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change("MSG_TOP_S_ADVICE"), GameCommonManager.SecretaryMessageConcat(tutorial_secretary_msg),
                    new Dialog.Callback((dialog, result) => { m_tutorial_seq = TutorialSeq.END; }), false);
				// Moving to MSG_WAIT right after the call stops the dialog being opened again next
				// frame; only the dialog callback advances to END.
				m_tutorial_seq = TutorialSeq.MSG_WAIT;
                break;

            case TutorialSeq.MSG_WAIT:
                break;

			case TutorialSeq.END:
				m_is_tutorial = false;
				break;
		}

		return m_is_tutorial;
	}
}
