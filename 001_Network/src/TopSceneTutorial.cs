/*
 * Drives the secretary-guided tutorial on the top scene from the tutorial event flags in save
 * data. TutorialCheck asks GetTutorialMessage for a start index and count into the message key
 * table, copies that slice into m_tutorialMsgList and arms the INIT step. The caller then polls
 * TutorialProc, which from INIT calls TutorialMessage to open one paged secretary dialog. That
 * dialog's close callback may set further flags, save them to the server and move the sequence to
 * END, which the next TutorialProc call turns into m_isTutorial = false. m_onlyTapCursol carries a
 * "no message, only the footer tap cursor" state across these calls.
 */
using System.Collections.Generic;
using A;
using Network;

public class TopSceneTutorial
{
	/// <summary>
	/// Steps of TutorialProc; MSG_WAIT has no case there, so the sequence stays in it until a
	/// dialog callback in TutorialMessage sets END.
	/// </summary>
	private enum TutorialSeq
	{
		NONE,
		INIT,
		MSG_SET,
		MSG_WAIT,
		END
	}

	private bool m_isTutorial = true;

	private TutorialSeq m_tutorialSeq = TutorialSeq.INIT;

	private List<string> m_tutorialMsgList = new List<string>();

	/// <summary>
	/// Number of keys resolved by the last TutorialMessage call; reset to 0 by TutorialCheck and by
	/// the INIT step.
	/// </summary>
	private int m_tutorial_msg_cnt;

	/// <summary>
	/// Start index chosen by GetTutorialMessage; when it is 0 the first message is formatted with
	/// the assistant's name.
	/// </summary>
	private int m_tutorial_msg_top;

	/// <summary>
	/// Set when the tutorial should show only the footer tap cursor with no secretary text; within
	/// this class it is only ever set to true, so clearing it goes through SetOnlyTapCursol.
	/// </summary>
	private bool m_onlyTapCursol;

	/// <summary>
	/// Selects which of the two award-window messages openTutorialAwardWindow shows next; it must
	/// be 0 before the first call of a chain.
	/// </summary>
	private int m_textIndex;

	/// <summary>
	/// Message keys addressed by (top, cnt) pairs from GetTutorialMessage; 18 entries, indices 0 to
	/// 17.
	/// </summary>
	private static readonly string[] m_tutorialSecretaryMessage = new string[18]
	{
		"MSG_TUTORIAL_S_SECRETARY00000",
		"MSG_TUTORIAL_S_SECRETARY00010",
		"MSG_TUTORIAL_S_RESTART01",
		"MSG_TUTORIAL_S_RESTART02",
		"MSG_TUTORIAL_S_RESTART03",
		"MSG_TUTORIAL_S_RESTART04",
		"MSG_TUTORIAL_S_RESTART05",
		"MSG_TUTORIAL_S_RESTART06",
		"MSG_TUTORIAL_S_SECRETARY10000",
		"MSG_TUTORIAL_S_SECRETARY10010",
		"MSG_TUTORIAL_S_RESTART07",
		"MSG_TUTORIAL_S_RESTART08",
		"MSG_TUTORIAL_S_RESTART09",
		"MSG_TUTORIAL_S_RESTART10",
		"MSG_TUTORIAL_S_SECRETARY30020",
		"MSG_TUTORIAL_S_SECRETARY30030",
		"MSG_TUTORIAL_S_SECRETARY10100",
		"MSG_TUTORIAL_S_SECRETARY40040"
	};

	/// <summary>
	/// Rebuilds the message list for the current flags and returns false only when the tutorial is
	/// complete. Example: a fresh save with PLAY_GACHA_1 unset yields top 0, cnt 2, so keys 0 and 1
	/// are queued, m_isTutorial becomes true and the sequence restarts at INIT.
	/// </summary>
	public bool TutorialCheck()
	{
		bool eventFlag = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPLETE");
		if (eventFlag)
		{
			m_isTutorial = false;
			return false;
		}
		// Both start at 0, so a branch of GetTutorialMessage that returns without assigning them
		// leaves the list empty.
		int top = 0;
		int cnt = 0;
		m_tutorialMsgList.Clear();
		GetTutorialMessage(ref top, ref cnt);
		// The slice is copied only if it fits inside the table; a slice reaching past index 17
		// leaves the list empty.
		if (cnt > 0 && m_tutorialSecretaryMessage.Length >= top + cnt)
		{
			for (int i = 0; i < cnt; i++)
			{
				m_tutorialMsgList.Add(m_tutorialSecretaryMessage[top + i]);
			}
		}
		m_tutorial_msg_top = top;
		m_tutorial_msg_cnt = 0;
		if (m_tutorialMsgList.Count > 0)
		{
			m_isTutorial = true;
			m_tutorialSeq = TutorialSeq.INIT;
			MenuCommon.Instance.DispFooterTapCursor(false);
		}
		else
		{
			// With no messages the tutorial is off unless m_onlyTapCursol is set; then it stays on
			// at END, so the next TutorialProc shows the tap cursor and ends, with the header
			// gauge, back and emblem buttons locked.
			m_isTutorial = false;
			if (m_onlyTapCursol)
			{
				m_isTutorial = true;
				m_tutorialSeq = TutorialSeq.END;
				MenuCommon.Instance.SetHeaderGaugeEnable(false);
				MenuCommon.Instance.SetBackButtonEnable(false, false);
				MenuCommon.Instance.SetEmblemButtonEnable(false, false);
			}
			MenuCommon.Instance.DispFooterTapCursor(true);
		}
		return true;
	}

	/// <summary>
	/// Walks the tutorial flags in a fixed order and stops at the first unfinished step, writing
	/// that step's start index and count into top and cnt. Before COMPULSORY_END it covers the
	/// early steps; after it, only the later ones. Steps with nothing to show return with top and
	/// cnt untouched. One step also disables the footer menu and two set m_onlyTapCursol.
	/// </summary>
	public void GetTutorialMessage(ref int top, ref int cnt)
	{
		bool flag = true;
		bool eventFlag = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPULSORY_END");
		if (!eventFlag)
		{
			bool eventFlag2 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_PLAY_GACHA_1");
			if (!eventFlag2)
			{
				top = 0;
				cnt = 2;
				return;
			}
			bool eventFlag3 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_MATCH_1_END");
			if (!eventFlag3)
			{
				if (flag)
				{
					top = 2;
					cnt = 1;
				}
				return;
			}
			bool eventFlag4 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_MATCH_2_END");
			if (!eventFlag4)
			{
				if (flag)
				{
					top = 4;
					cnt = 1;
				}
				return;
			}
			bool eventFlag5 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_JUNIOR_AREA_BONUS_GET");
			if (!eventFlag5)
			{
				if (flag)
				{
					top = 6;
					cnt = 1;
				}
				return;
			}
			bool eventFlag6 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_RECEIVE_ACHIEVEMENT_AWARD");
			if (!eventFlag6)
			{
				if (flag)
				{
					top = 7;
					cnt = 1;
				}
				// Besides choosing the message, this step locks the footer menu until the
				// achievement award is received.
				MenuCommon.Instance.DisableFooterMenu();
				return;
			}
			bool eventFlag7 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_PLAY_GACHA_2");
			if (!eventFlag7)
			{
				if (flag)
				{
					top = 8;
					cnt = 2;
				}
				return;
			}
			bool eventFlag8 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_DAILY_TRAINING_DESCRIPTION");
			if (!eventFlag8)
			{
				// Index 12 is queued only while the footer menu is closed; an open footer menu
				// zeroes cnt so nothing is shown.
				top = 12;
				cnt = 1;
				if (MenuCommon.Instance.IsFooterMenuOpen())
				{
					cnt = 0;
				}
				return;
			}
			bool eventFlag9 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COACH_DESCRIPTION");
			if (!eventFlag9)
			{
				if (flag)
				{
					top = 5;
					cnt = 1;
				}
				if (MenuCommon.Instance.IsFooterMenuOpen())
				{
					cnt = 0;
				}
				return;
			}
			// Once the coach step is done, the tap-cursor-only state suppresses the remaining two
			// early messages.
			if (m_onlyTapCursol)
			{
				return;
			}
			bool eventFlag10 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ASSISTANT_OPEN");
			if (!eventFlag10)
			{
				if (flag)
				{
					top = 10;
					cnt = 1;
				}
				return;
			}
			if (flag)
			{
				top = 16;
				cnt = 1;
			}
			return;
		}
		// After compulsory end, nothing is shown until the senior area is finished.
		bool eventFlag11 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SENIOR_AREA_END");
		if (!eventFlag11)
		{
			return;
		}
		bool eventFlag12 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ENTIRE_TRAINING_DESCRIPTION");
		if (!eventFlag12)
		{
			if (flag)
			{
				top = 13;
				cnt = 1;
			}
			return;
		}
		// The entire-training description is done but GameStateManager does not yet report the
		// return to top, so only the tap cursor is shown.
		if (!GameStateManager.Instance.GetTutorialEntireTrainingEndAndGoneToTop())
		{
			m_onlyTapCursol = true;
			return;
		}
		bool eventFlag13 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_EXCELLENCE_AREA_END");
		if (!eventFlag13)
		{
			return;
		}
		bool eventFlag14 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_TUTORIAL_AWARD_RECEIVE");
		if (!eventFlag14)
		{
			if (flag)
			{
				top = 17;
				cnt = 1;
			}
			return;
		}
		bool eventFlag15 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_BEGINNERS_CUP_PHASE_2_END");
		bool eventFlag16 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPLETE");
		// Beginners cup phase 2 has ended but the tutorial is not complete: message 11 is queued
		// and the tap-cursor-only state is set as well, so the cursor remains after the message.
		if (!eventFlag16 && eventFlag15)
		{
			if (flag)
			{
				top = 11;
				cnt = 1;
				m_onlyTapCursol = true;
			}
			return;
		}
	}

	/// <summary>
	/// Returns true while the tutorial still needs processing. INIT opens the dialog and parks in
	/// MSG_WAIT; END shows the footer tap cursor and switches the tutorial off, so this returns
	/// false until TutorialCheck rearms it.
	/// </summary>
	public bool TutorialProc()
	{
		if (!m_isTutorial)
		{
			return false;
		}
		switch (m_tutorialSeq)
		{
		case TutorialSeq.INIT:
			m_tutorial_msg_cnt = 0;
			MenuCommon.Instance.DispFooterTapCursor(false);
			// With the counter just reset to 0, both tests amount to the list being non-empty.
			if (m_tutorialMsgList.Count > 0 || m_tutorialMsgList.Count > m_tutorial_msg_cnt)
			{
				TutorialMessage();
				m_tutorialSeq = TutorialSeq.MSG_WAIT;
			}
			else
			{
				m_tutorialSeq = TutorialSeq.END;
			}
			break;
		case TutorialSeq.END:
			MenuCommon.Instance.DispFooterTapCursor(true);
			m_isTutorial = false;
			break;
		}
		return m_isTutorial;
	}

	/// <summary>
	/// Resolves every queued key to assistant text, joins them as pages of one secretary dialog,
	/// and on close decides what the tutorial does next.
	/// </summary>
	public void TutorialMessage()
	{
		string text = string.Empty;
		string[] array = new string[m_tutorialMsgList.Count];
		for (int i = 0; i < m_tutorialMsgList.Count; i++)
		{
			array[i] = GameStateManager.GetAssistantMessage(m_tutorialMsgList[i]);
			// Only the very first tutorial message (top 0, entry 0) gets the assistant's name
			// inserted with string.Format, found through the user's assistant item; if either
			// lookup returns null the text is left unformatted.
			if (m_tutorial_msg_top == 0 && i == 0)
			{
				UserData value = GameStateManager.mUserData.mValue;
				int assistant_item_id = value.assistant_item_id;
				ItemData itemData = DataBase.ManagerBase<ItemDataManager, ItemData>.Get(assistant_item_id);
				MenuCommon.Instance.SetBackButtonEnable(false, false);
				if (itemData != null)
				{
					AssistantData fromItemId = AssistantDataManager.GetFromItemId(itemData.id);
					if (fromItemId != null)
					{
						array[i] = string.Format(array[i], fromItemId.name);
					}
				}
			}
			m_tutorial_msg_cnt++;
		}
		text = GameCommonManager.StringPageConcat(array);
		bool eventFlag = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COACH_DESCRIPTION");
		bool flag = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ASSISTANT_OPEN");
		// Evaluated once here and captured by the close callback, so flag changes made while the
		// dialog is open do not alter it.
		bool is_not_finished_teacher_tutorial = eventFlag && !flag;
		if (is_not_finished_teacher_tutorial)
		{
			MenuCommon.Instance.GetFooterMenuArrow(5).SetActive(true);
		}
		DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change("MSG_TOP_S_ADVICE"), text, delegate(Dialog dialog, int result)
		{
			// Re-read on close because the flags may have changed meanwhile; this reassigns the
			// captured local flag.
			flag = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ASSISTANT_OPEN");
			bool eventFlag6 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPULSORY_END");
			// Assistant opened but compulsory end not yet set: the close marks compulsory end,
			// saves, and unlocks the back, header and footer buttons.
			if (!eventFlag6 && flag)
			{
				MenuCommon.Instance.SetActiveTutorialSkipButton(false);
				SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_COMPULSORY_END");
				SaveDataManager.Data.m_TutorialEventData.SendUserSaveData(null);
				MenuCommon.Instance.SetBackButtonEnable(true, false);
				MenuCommon.Instance.UpdateLockInfo();
				MenuCommon.Instance.SetHeaderButtonDisable(false);
				MenuCommon.Instance.setFooterBtnDisable(false);
				TopScene.Instance.SetTopMenuButtonDisable();
				TopScene.Instance.e_SecretaryManager.InitMessage();
				TopScene.Instance.CheckTopMenuSecretary();
			}
			if (is_not_finished_teacher_tutorial)
			{
				MenuCommon.Instance.GetFooterMenuArrow(5).SetActive(false);
				// Result 2 sets ASSISTANT_OPEN and saves; on a successful save it unlocks the UI,
				// switches to the tap-cursor-only state if the footer menu is open, and reruns
				// TutorialCheck. Result 1 only locks the header controls when the tap cursor is
				// displayed. The sequence is set to END right after this dialog is opened.
				DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_TUTORIAL_D_RECIVE_TEACHER_DESCRIPTION"), BaseDialog.ButtonType.YesNo, delegate(Dialog _dialog, int _result)
				{
					if (_result == 1)
					{
						bool flag2 = MenuCommon.Instance.IsDispFooterTapCursor();
						if (flag2)
						{
							MenuCommon.Instance.SetHeaderGaugeEnable(false);
							MenuCommon.Instance.SetBackButtonEnable(false, false);
							MenuCommon.Instance.SetEmblemButtonEnable(false, false);
						}
					}
					else if (_result == 2)
					{
						SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_ASSISTANT_OPEN");
						SaveDataManager.Data.m_TutorialEventData.SendUserSaveData(delegate(Core.NetworkMessage _message)
						{
							if (_message.Status == StatusCode.SUCCESS)
							{
								MenuCommon.Instance.SetBackButtonEnable(true, false);
								MenuCommon.Instance.UpdateLockInfo();
								MenuCommon.Instance.SetHeaderButtonDisable(false);
								MenuCommon.Instance.setFooterBtnDisable(true);
								TopScene.Instance.SetTopMenuButtonDisable();
								bool flag3 = MenuCommon.Instance.IsFooterMenuOpen();
								if (flag3)
								{
									SetOnlyTapCursol(true);
								}
								TutorialCheck();
							}
						});
					}
				}, true, null, false);
				m_tutorialSeq = TutorialSeq.END;
				return;
			}
			bool eventFlag4 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_EXCELLENCE_AREA_END");
			bool eventFlag5 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_TUTORIAL_AWARD_RECEIVE");
			// Excellence area done but award not received: every tutorial-cup flag and the award
			// flag are set together and saved in one request; on success the returned awards open
			// the award windows and the UI is unlocked.
			if (!eventFlag5 && eventFlag4)
			{
				SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_TUTORIAL_CUP_START");
				SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_1_1_END");
				SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_1_2_END");
				SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_1_3_END");
				SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_1_4_END");
				SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_TUTORIAL_CUP_PHASE_1_END");
				SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_2_1_END");
				SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_2_2_END");
				SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_2_3_END");
				SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_2_4_END");
				SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_TUTORIAL_CUP_PHASE_2_END");
				SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_TUTORIAL_AWARD_RECEIVE");
				SaveDataManager.Data.m_TutorialEventData.SendUserSaveData(delegate(Core.NetworkMessage message)
				{
					if (message.Status == StatusCode.SUCCESS)
					{
						MessageSaveUser saveMessage = (MessageSaveUser)message;
						if (saveMessage.IsSuccess)
						{
							// Reset so the chain starts at the first message, the only one that
							// shows the awards.
							m_textIndex = 0;
							openTutorialAwardWindow(saveMessage.mGetAwards);
							MenuCommon.Instance.SetBackButtonEnable(true, false);
							MenuCommon.Instance.UpdateLockInfo();
							MenuCommon.Instance.SetHeaderButtonDisable(false);
							MenuCommon.Instance.setFooterBtnDisable(false);
							TopScene.Instance.SetTopMenuButtonDisable();
							TopScene.Instance.e_SecretaryManager.InitMessage();
							TopScene.Instance.CheckTopMenuSecretary();
							SaveDataManager.Data.m_TutorialEventData.ResetCallBack();
						}
					}
				});
			}
			// Header controls are locked when the footer tap cursor is displayed, or when the
			// junior-area bonus is taken but the achievement award is not, which also disables the
			// footer menu.
			bool flag4 = MenuCommon.Instance.IsDispFooterTapCursor();
			bool eventFlag2 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_JUNIOR_AREA_BONUS_GET");
			bool eventFlag3 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_RECEIVE_ACHIEVEMENT_AWARD");
			if (eventFlag2 && !eventFlag3)
			{
				MenuCommon.Instance.DisableFooterMenu();
				flag4 = true;
			}
			if (flag4)
			{
				MenuCommon.Instance.SetHeaderGaugeEnable(false);
				MenuCommon.Instance.SetBackButtonEnable(false, false);
				MenuCommon.Instance.SetEmblemButtonEnable(false, false);
			}
			m_tutorialSeq = TutorialSeq.END;
		}, false);
	}

	/// <summary>
	/// Shows the two award messages in turn: index 0 shows the awards; closing it raises
	/// m_textIndex to 1 and reopens without awards; closing that reaches 2 and the chain stops.
	/// </summary>
	private void openTutorialAwardWindow(List<AwardItem> awards = null)
	{
		string[] message_list = new string[2] { "MSG_TUTORIAL_S_SECRETARY40050", "MSG_TUTORIAL_S_SECRETARY40060" };
		DialogManager.mInstance.CallSecretaryWindowDialog(TextDataManager.Change("MSG_RESULT_T_TUTORIALBONUS"), GameStateManager.GetAssistantMessage(message_list[m_textIndex]), SecretaryWindow.ButtonType.OK, (m_textIndex == 0) ? awards : null, delegate
		{
			m_textIndex++;
			if (m_textIndex < message_list.Length)
			{
				openTutorialAwardWindow();
			}
		});
	}

	public void SetOnlyTapCursol(bool flag)
	{
		m_onlyTapCursol = flag;
	}

	public bool GetOnlyTapCursol()
	{
		return m_onlyTapCursol;
	}
}
