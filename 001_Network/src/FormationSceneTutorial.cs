using System.Collections.Generic;
using FormationMenu;

/// <summary>
/// Step state of the formation screen's tutorials. FormationEditMenu owns the screen work (masks,
/// focus frames, button clones) and reads and writes the four sequences held here; this class
/// decides which tutorial applies, which assistant messages each message step shows, and what step
/// follows a finished one.
/// <para>Three tutorials exist and at most one is started per visit: the first formation guide
/// (edit screen, once after the compulsory tutorial), the first-entry guide (entry screen, once),
/// and the forced tutorial around the compulsory career matches (pre-match and half time).</para>
/// </summary>
public class FormationSceneTutorial
{
	/// <summary>Forced tutorial step; END when no forced tutorial runs.</summary>
	public ForceTutorialSeq			m_force_tutorial_seq		= ForceTutorialSeq.END;
	/// <summary>Sub-step of the substitution (drag) step, advanced by DragPanel.</summary>
	public ChangeTutorialSeq		m_change_tutorial_seq		= ChangeTutorialSeq.INIT;
	/// <summary>First formation guide step; END when it does not run.</summary>
	public FirstTutorialSeq			m_first_tutorial_seq		= FirstTutorialSeq.END;
	/// <summary>First-entry guide step; END when it does not run.</summary>
	public FirstEntryTutorialSeq	m_first_entry_tutorial_seq	= FirstEntryTutorialSeq.END;

	/// <summary>State of the message shown for the current message step.</summary>
	private TutorialSeq				m_msg_seq					= TutorialSeq.END;
	private List<string>			m_msg_list					= new List<string>();
	private bool					m_is_checked				= false;
	private int						m_force_stage				= -1;

	// Local first flags (SaveDataManager first flags) and server tutorial flags used here.
	private const string FLAG_FIRST_ENTRY		= "formation_entry_guide_end";
	private const string FLAG_FORCE_PREFIX		= "formation_force_guide_end_";
	private const string FLAG_FORMATION_END		= "TUTORIAL_STATUS_FORMATION_END";

	// The message text ids are not in the sources; these ids follow the assistant message naming.
	private static readonly string[][] FIRST_MSG = new string[][]
	{
		new string[]{ "MSG_TUTORIAL_S_FORMATION_01" },
		new string[]{ "MSG_TUTORIAL_S_FORMATION_02" },
		new string[]{ "MSG_TUTORIAL_S_FORMATION_03" },
		new string[]{ "MSG_TUTORIAL_S_FORMATION_04" },
		new string[]{ "MSG_TUTORIAL_S_FORMATION_05" },
		new string[]{ "MSG_TUTORIAL_S_FORMATION_06" },
		new string[]{ "MSG_TUTORIAL_S_FORMATION_07" },
	};
	private static readonly string[] FIRST_ENTRY_MSG = new string[]{ "MSG_TUTORIAL_S_FORMATION_ENTRY_01" };

	/// <summary>
	/// First call: picks the tutorial for this screen type and sets its starting step, returning
	/// false when none applies. Later calls (after the screen moves a sequence to a new step):
	/// prepares that step's message and return whether any tutorial is still running.
	/// </summary>
	public bool TutorialCheck(Type _type)
	{
		if (!m_is_checked)
		{
			m_is_checked = true;
			DecideTutorial(_type);
		}
		PrepareMessage();
		return IsRunning();
	}

	/// <summary>
	/// Moves the running tutorial on from a finished message step (or from INIT). Returns false
	/// when that tutorial has ended.
	/// </summary>
	public bool StepUpTutorial()
	{
		if (m_first_tutorial_seq != FirstTutorialSeq.END)
		{
			switch (m_first_tutorial_seq)
			{
			case FirstTutorialSeq.INIT:					m_first_tutorial_seq = FirstTutorialSeq.FORMATION_MSG_1; break;
			case FirstTutorialSeq.FORMATION_MSG_1:		m_first_tutorial_seq = FirstTutorialSeq.SHOW_DECK_CHANGE; break;
			case FirstTutorialSeq.FORMATION_MSG_2:		m_first_tutorial_seq = FirstTutorialSeq.SHOW_DECK_NAME; break;
			case FirstTutorialSeq.FORMATION_MSG_3:		m_first_tutorial_seq = FirstTutorialSeq.SHOW_DECK_ICON; break;
			case FirstTutorialSeq.FORMATION_MSG_4:		m_first_tutorial_seq = FirstTutorialSeq.SHOW_REGULATION_BTN; break;
			case FirstTutorialSeq.FORMATION_MSG_5:		m_first_tutorial_seq = FirstTutorialSeq.SHOW_RESERVE_BTN; break;
			case FirstTutorialSeq.FORMATION_MSG_6:		m_first_tutorial_seq = FirstTutorialSeq.SHOW_RESERVE_PANEL; break;
			default:
				m_first_tutorial_seq = FirstTutorialSeq.END;
				SaveDataManager.Data.m_TutorialEventData.SetEventFlag(FLAG_FORMATION_END);
				SaveDataManager.Data.m_TutorialEventData.SendUserSaveData(null);
				break;
			}
			PrepareMessage();
			return m_first_tutorial_seq != FirstTutorialSeq.END;
		}
		if (m_force_tutorial_seq != ForceTutorialSeq.END)
		{
			switch (m_force_tutorial_seq)
			{
			case ForceTutorialSeq.FIRST_MATCH_START_MSG:		m_force_tutorial_seq = ForceTutorialSeq.FIRST_MATCH_SHOW_GOAL_KEEPER; break;
			case ForceTutorialSeq.FIRST_MATCH_START_MSG_2:		m_force_tutorial_seq = ForceTutorialSeq.FIRST_MATCH_DRAG_START; break;
			case ForceTutorialSeq.FIRST_MATCH_READY_MSG:		m_force_tutorial_seq = ForceTutorialSeq.FIRST_MATCH_SHOW_START_BTN; break;
			case ForceTutorialSeq.FIRST_MATCH_HALF_MSG:			m_force_tutorial_seq = ForceTutorialSeq.FIRST_MATCH_HALF_SHOW_START_BTN; break;
			case ForceTutorialSeq.SECOND_MATCH_START_MSG:		m_force_tutorial_seq = ForceTutorialSeq.SECOND_MATCH_SHOW_START_BTN; break;
			case ForceTutorialSeq.SECOND_MATCH_HALF_MSG:		m_force_tutorial_seq = ForceTutorialSeq.SECOND_MATCH_SHOW_FIELD; break;
			case ForceTutorialSeq.SECOND_MATCH_HALF_MSG_2:		m_force_tutorial_seq = ForceTutorialSeq.SECOND_MATCH_HALF_SHOW_START_BTN; break;
			default:
				m_force_tutorial_seq = ForceTutorialSeq.END;
				break;
			}
			PrepareMessage();
			return m_force_tutorial_seq != ForceTutorialSeq.END;
		}
		if (m_first_entry_tutorial_seq != FirstEntryTutorialSeq.END)
		{
			if (m_first_entry_tutorial_seq == FirstEntryTutorialSeq.INIT)
			{
				m_first_entry_tutorial_seq = FirstEntryTutorialSeq.START;
			}
			else
			{
				m_first_entry_tutorial_seq = FirstEntryTutorialSeq.END;
				SaveDataManager.Data.m_TutorialEventData.SetFirstFlag(FLAG_FIRST_ENTRY);
			}
			PrepareMessage();
			return m_first_entry_tutorial_seq != FirstEntryTutorialSeq.END;
		}
		return false;
	}

	/// <summary>
	/// Records that the current forced stage was done, so entering the formation screen again in
	/// the same stage does not repeat it.
	/// </summary>
	public void SaveForceTutorialFlag()
	{
		if (m_force_stage < 0)
		{
			return;
		}
		SaveDataManager.Data.m_TutorialEventData.SetFirstFlag(FLAG_FORCE_PREFIX + m_force_stage);
	}

	/// <summary>
	/// Runs the current step's message: opens the assistant dialog once and returns true until the
	/// player closes it. Returns false when the message is done or the step has none.
	/// </summary>
	public bool TutorialMsgProc()
	{
		switch (m_msg_seq)
		{
		case TutorialSeq.INIT:
		case TutorialSeq.START:
			m_msg_seq = TutorialSeq.MSG_SET;
			return true;
		case TutorialSeq.MSG_SET:
			m_msg_seq = TutorialSeq.MSG_WAIT;
			DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change("MSG_TOP_S_ADVICE"),
				GameCommonManager.SecretaryMessageConcat(m_msg_list.ToArray()), delegate(Dialog dialog, int result)
				{
					m_msg_seq = TutorialSeq.END;
				}, false);
			return true;
		case TutorialSeq.MSG_WAIT:
			return true;
		default:
			return false;
		}
	}

	/// <summary>The regulation button stays locked until the compulsory tutorial is over.</summary>
	public bool IsLockRegulationBtn()
	{
		return !SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPULSORY_END");
	}

	private bool IsRunning()
	{
		return m_first_tutorial_seq != FirstTutorialSeq.END
			|| m_force_tutorial_seq != ForceTutorialSeq.END
			|| m_first_entry_tutorial_seq != FirstEntryTutorialSeq.END;
	}

	/// <summary>Chooses the tutorial and its first step from the saved tutorial flags.</summary>
	private void DecideTutorial(Type _type)
	{
		var ev = SaveDataManager.Data.m_TutorialEventData;
		bool half = (_type == Type.Score);

		if (!ev.GetEventFlag("TUTORIAL_STATUS_COMPULSORY_END"))
		{
			if (_type != Type.Select && _type != Type.Score)
			{
				return;
			}
			// Stages: 1 = first career match, 2 = second, 3 = third; even half of each is +10.
			if (!ev.GetEventFlag("TUTORIAL_STATUS_PLAY_GACHA_1"))
			{
				return;
			}
			if (!ev.GetEventFlag("TUTORIAL_STATUS_MATCH_1_END"))
			{
				SetForceStage(half ? 11 : 1, half ? ForceTutorialSeq.FIRST_MATCH_HALF_INIT : ForceTutorialSeq.FIRST_MATCH_INIT);
			}
			else if (!ev.GetEventFlag("TUTORIAL_STATUS_MATCH_2_END"))
			{
				SetForceStage(half ? 12 : 2, half ? ForceTutorialSeq.SECOND_MATCH_HALF_MSG : ForceTutorialSeq.SECOND_MATCH_INIT);
			}
			else if (!ev.GetEventFlag("TUTORIAL_STATUS_MATCH_3_END"))
			{
				SetForceStage(half ? 13 : 3, half ? ForceTutorialSeq.THIRD_MATCH_HALF_INIT : ForceTutorialSeq.THIRD_MATCH_INIT);
			}
			return;
		}

		// Beginners' cup final during the post-compulsory tutorial.
		if ((_type == Type.Select || _type == Type.Score)
			&& ev.GetEventFlag("TUTORIAL_STATUS_EXCELLENCE_AREA_END")
			&& !ev.GetEventFlag("TUTORIAL_STATUS_BEGINNERS_CUP_PHASE_2_END")
			&& ev.GetEventFlag("TUTORIAL_STATUS_TUTORIAL_CUP_PHASE_1_END"))
		{
			SetForceStage(half ? 14 : 4, half ? ForceTutorialSeq.FINAL_MATCH_HALF : ForceTutorialSeq.FINAL_MATCH_APEAR_START_BTN);
			if (m_force_tutorial_seq != ForceTutorialSeq.END)
			{
				return;
			}
		}

		if (_type == Type.Edit && !ev.GetEventFlag(FLAG_FORMATION_END))
		{
			m_first_tutorial_seq = FirstTutorialSeq.INIT;
		}
		else if (_type == Type.Entry && !ev.GetFirstFlag(FLAG_FIRST_ENTRY))
		{
			m_first_entry_tutorial_seq = FirstEntryTutorialSeq.INIT;
		}
	}

	private void SetForceStage(int _stage, ForceTutorialSeq _start)
	{
		if (SaveDataManager.Data.m_TutorialEventData.GetFirstFlag(FLAG_FORCE_PREFIX + _stage))
		{
			return;
		}
		m_force_stage = _stage;
		m_force_tutorial_seq = _start;
		m_change_tutorial_seq = ChangeTutorialSeq.INIT;
	}

	/// <summary>Loads the messages of the current step; a step without messages gets none.</summary>
	private void PrepareMessage()
	{
		m_msg_list.Clear();
		if (m_first_tutorial_seq != FirstTutorialSeq.END)
		{
			int index = -1;
			switch (m_first_tutorial_seq)
			{
			case FirstTutorialSeq.FORMATION_MSG_1: index = 0; break;
			case FirstTutorialSeq.FORMATION_MSG_2: index = 1; break;
			case FirstTutorialSeq.FORMATION_MSG_3: index = 2; break;
			case FirstTutorialSeq.FORMATION_MSG_4: index = 3; break;
			case FirstTutorialSeq.FORMATION_MSG_5: index = 4; break;
			case FirstTutorialSeq.FORMATION_MSG_6: index = 5; break;
			case FirstTutorialSeq.FORMATION_MSG_7: index = 6; break;
			}
			if (index >= 0)
			{
				m_msg_list.AddRange(FIRST_MSG[index]);
			}
		}
		else if (m_force_tutorial_seq != ForceTutorialSeq.END)
		{
			string id = null;
			switch (m_force_tutorial_seq)
			{
			case ForceTutorialSeq.FIRST_MATCH_START_MSG:		id = "MSG_TUTORIAL_S_FORMATION_FORCE_01"; break;
			case ForceTutorialSeq.FIRST_MATCH_START_MSG_2:		id = "MSG_TUTORIAL_S_FORMATION_FORCE_02"; break;
			case ForceTutorialSeq.FIRST_MATCH_READY_MSG:		id = "MSG_TUTORIAL_S_FORMATION_FORCE_03"; break;
			case ForceTutorialSeq.FIRST_MATCH_HALF_MSG:			id = "MSG_TUTORIAL_S_FORMATION_FORCE_04"; break;
			case ForceTutorialSeq.SECOND_MATCH_START_MSG:		id = "MSG_TUTORIAL_S_FORMATION_FORCE_05"; break;
			case ForceTutorialSeq.SECOND_MATCH_HALF_MSG:		id = "MSG_TUTORIAL_S_FORMATION_FORCE_06"; break;
			case ForceTutorialSeq.SECOND_MATCH_HALF_MSG_2:		id = "MSG_TUTORIAL_S_FORMATION_FORCE_07"; break;
			}
			if (id != null)
			{
				m_msg_list.Add(id);
			}
		}
		else if (m_first_entry_tutorial_seq == FirstEntryTutorialSeq.START)
		{
			m_msg_list.AddRange(FIRST_ENTRY_MSG);
		}
		m_msg_seq = (m_msg_list.Count > 0) ? TutorialSeq.INIT : TutorialSeq.END;
	}
}
