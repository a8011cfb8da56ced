using System.Collections.Generic;
using UnityEngine;

namespace Scout
{
	/// <summary>
	/// Scout (gacha) part of the compulsory tutorial. Two scouts are forced: the first five-player
	/// scout (until TUTORIAL_STATUS_PLAY_GACHA_1) and, after the achievement award, the premium
	/// retry scout (until TUTORIAL_STATUS_PLAY_GACHA_2), whose result the player may redraw until
	/// accepting it. Afterwards the player is sent on to the career mode or to training.
	/// <para>The flags are read from the saved tutorial events each time, so the answers follow the
	/// server-synchronised progress; the per-visit state (a scout just played, messages shown)
	/// lives in this component.</para>
	/// </summary>
	public class ScoutTutorial : MonoBehaviour
	{
		// Message text ids are not in the sources; these follow the assistant message naming.
		private static readonly string[] MSG_FIRST_SCOUT		= { "MSG_TUTORIAL_S_SCOUT_01" };
		private static readonly string[] MSG_FIRST_DETAIL		= { "MSG_TUTORIAL_S_SCOUT_02" };
		private static readonly string[] MSG_FIRST_RESULT		= { "MSG_TUTORIAL_S_SCOUT_03" };
		private static readonly string[] MSG_PREMIUM_SCOUT		= { "MSG_TUTORIAL_S_SCOUT_11" };
		private static readonly string[] MSG_PREMIUM_DETAIL		= { "MSG_TUTORIAL_S_SCOUT_12" };
		private static readonly string[] MSG_RETRY				= { "MSG_TUTORIAL_S_SCOUT_13" };
		private static readonly string[] MSG_PREMIUM_RESULT		= { "MSG_TUTORIAL_S_SCOUT_14" };

		private bool m_isFirstScoutPlay		= false;	// 1st tutorial scout was drawn in this visit
		private bool m_isSecondScoutPlay	= false;	// premium (retry) scout was drawn in this visit
		private bool m_isRetryFinish		= false;	// the retry scout's result was accepted
		private bool m_isSending			= false;	// tutorial flags are being saved
		private bool m_isMessage			= false;	// an assistant dialog is open
		private HashSet<ScoutScene.State> m_shownStates = new HashSet<ScoutScene.State>();

		private static bool GetFlag(string name)
		{
			return SaveDataManager.Data.m_TutorialEventData.GetEventFlag(name);
		}

		private static bool IsCompulsory()
		{
			return !GetFlag("TUTORIAL_STATUS_COMPULSORY_END");
		}

		// ---- state queries -------------------------------------------------------------

		/// <summary>The first tutorial scout is still to be drawn.</summary>
		public bool IsTutorialPlayGacha()
		{
			return IsCompulsory() && GetFlag("TUTORIAL_STATUS_SIGN_UP") && !GetFlag("TUTORIAL_STATUS_PLAY_GACHA_1");
		}

		/// <summary>The premium scout (second tutorial scout) is to be explained and drawn.</summary>
		public bool IsTutorialPremiumGachaDescription()
		{
			return IsCompulsory() && GetFlag("TUTORIAL_STATUS_RECEIVE_ACHIEVEMENT_AWARD") && !GetFlag("TUTORIAL_STATUS_PLAY_GACHA_2");
		}

		/// <summary>In the first tutorial scout: before it or just after drawing it.</summary>
		public bool IsFirstScout()
		{
			return IsTutorialPlayGacha() || m_isFirstScoutPlay;
		}

		/// <summary>In the premium tutorial scout: before it or just after drawing it.</summary>
		public bool IsSecondScout()
		{
			return IsTutorialPremiumGachaDescription() || m_isSecondScoutPlay;
		}

		/// <summary>The premium scout was drawn and its result is waiting to be accepted.</summary>
		public bool IsTutorialRetryGacha()
		{
			return m_isSecondScoutPlay && !m_isRetryFinish;
		}

		/// <summary>The premium (retry) scout is being explained or run; swiping is blocked.</summary>
		public bool IsTutorialRetryGachaDescription()
		{
			return IsTutorialPremiumGachaDescription() || IsTutorialRetryGacha();
		}

		/// <summary>No scout tutorial step is active.</summary>
		public bool IsTutorialEnd()
		{
			return !IsFirstScout() && !IsSecondScout();
		}

		/// <summary>First scout done; the player is to go on to the career mode.</summary>
		public bool IsTutorialEndPlayGachaAndGoToCareerMode()
		{
			return IsCompulsory() && GetFlag("TUTORIAL_STATUS_PLAY_GACHA_1") && !GetFlag("TUTORIAL_STATUS_SAVE_USER_TEAM_1");
		}

		/// <summary>Premium scout done; the player is to go on to training (use a coach).</summary>
		public bool IsTutorialEndPremiumGachaAndGoToTraining()
		{
			return IsCompulsory() && GetFlag("TUTORIAL_STATUS_PLAY_GACHA_2") && !GetFlag("TUTORIAL_STATUS_USE_COACH");
		}

		/// <summary>True while the tutorial flags are being saved to the server.</summary>
		public bool IsSendUserSaveData()
		{
			return m_isSending;
		}

		// ---- progress --------------------------------------------------------------------

		/// <summary>Called when the first tutorial scout was drawn successfully.</summary>
		public void FirstScoutPlay()
		{
			m_isFirstScoutPlay = true;
			SaveFlag("TUTORIAL_STATUS_PLAY_GACHA_1");
		}

		/// <summary>Called when the premium tutorial scout was drawn successfully.</summary>
		public void SecondScoutPlay()
		{
			m_isSecondScoutPlay = true;
			m_isRetryFinish = false;
			SaveFlag("TUTORIAL_STATUS_PLAY_GACHA_2");
		}

		/// <summary>
		/// The player accepted the retry scout's result: the premium scout step ends and the scene
		/// sends the result now (the send takes the draw).
		/// </summary>
		public void TutorialStartPremiumGachaFinish()
		{
			m_isRetryFinish = true;
			EndTutorialParts();
			ScoutScene scene = FindObjectOfType<ScoutScene>();
			if (scene != null)
			{
				scene.GoToSend();
			}
		}

		private void SaveFlag(string flag)
		{
			SaveDataManager.Data.m_TutorialEventData.SetEventFlag(flag);
			m_isSending = true;
			SaveDataManager.Data.m_TutorialEventData.SendUserSaveData(delegate(Core.NetworkMessage message)
			{
				m_isSending = false;
			});
		}

		// ---- screen --------------------------------------------------------------------

		/// <summary>Removes the tutorial mask and button copies (screen change or scene exit).</summary>
		public void ScreenOff()
		{
			EndTutorialParts();
			m_shownStates.Clear();
			// The tutorial layer is kept last so its copies draw above a newly created screen.
			transform.SetAsLastSibling();
		}

		private void EndTutorialParts()
		{
			if (TutorialManager.IsExistInstance)
			{
				TutorialManager.mInstance.EndButton();
				TutorialManager.mInstance.EndMask();
			}
		}

		/// <summary>
		/// Locks the header, footer and back button while a scout of the tutorial is still to be
		/// drawn or taken on the given screen (once it is, the footer leads on).
		/// </summary>
		public void TutorialLock(ScoutScene.State state)
		{
			if (!IsTutorialPlayGacha() && !IsTutorialRetryGachaDescription())
			{
				return;
			}
			MenuCommon menu = MenuCommon.Instance;
			if (menu == null)
			{
				return;
			}
			menu.SetBackButtonEnable(false, false);
			menu.SetHeaderButtonDisable(true);
			menu.DisableFooterMenu();
		}

		/// <summary>
		/// Per-screen tutorial step: shows the assistant's message for the screen once per visit and
		/// then points at the button the player has to press.
		/// </summary>
		public void TutorialProc(ScoutScene.State state)
		{
			if (m_isMessage || m_shownStates.Contains(state))
			{
				return;
			}
			string[] msg = null;
			System.Action after = null;
			switch (state)
			{
			case ScoutScene.State.TOP:
				if (IsTutorialPlayGacha())
				{
					msg = MSG_FIRST_SCOUT;
					after = delegate { PointTopButton(ScoutScene.TutorialFiveGachaScheduleId); };
				}
				else if (IsTutorialPremiumGachaDescription())
				{
					msg = MSG_PREMIUM_SCOUT;
					after = delegate { PointTopButton(ScoutScene.TutorialRetryGachaScheduleId); };
				}
				break;
			case ScoutScene.State.DETAIL:
				if (IsTutorialPlayGacha())
				{
					msg = MSG_FIRST_DETAIL;
					after = PointDetailButton;
				}
				else if (IsTutorialPremiumGachaDescription())
				{
					msg = MSG_PREMIUM_DETAIL;
					after = PointDetailButton;
				}
				break;
			case ScoutScene.State.RETRY:
				if (IsTutorialRetryGacha())
				{
					msg = MSG_RETRY;
				}
				break;
			case ScoutScene.State.RESULT:
				if (IsTutorialEndPlayGachaAndGoToCareerMode())
				{
					msg = MSG_FIRST_RESULT;
				}
				else if (IsTutorialEndPremiumGachaAndGoToTraining())
				{
					msg = MSG_PREMIUM_RESULT;
				}
				break;
			}
			if (msg == null)
			{
				return;
			}
			m_shownStates.Add(state);
			m_isMessage = true;
			DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change("MSG_TOP_S_ADVICE"),
				GameCommonManager.SecretaryMessageConcat(msg), delegate(Dialog dialog, int result)
				{
					m_isMessage = false;
					if (after != null)
					{
						after();
					}
				}, false);
		}

		private void PointTopButton(int gacha_schedule_id)
		{
			ScoutTop top = FindObjectOfType<ScoutTop>();
			if (top != null)
			{
				top.SetButton(gacha_schedule_id);
			}
		}

		private void PointDetailButton()
		{
			ScoutDetail detail = FindObjectOfType<ScoutDetail>();
			if (detail != null)
			{
				detail.LockTutorial();
			}
		}

		/// <summary>
		/// Puts a tappable copy of obj above the tutorial mask (through TutorialManager) and, when a
		/// layer is given, moves the copy onto that canvas so it draws with the screen's UI.
		/// </summary>
		public GameObject SetButton(GameObject obj, Canvas layer, bool is_mask)
		{
			if (obj == null)
			{
				return null;
			}
			GameObject copy = TutorialManager.GetInstance().SetButton(obj, is_mask);
			if (copy != null && layer != null)
			{
				copy.transform.SetParent(layer.transform, true);
				copy.transform.SetAsLastSibling();
			}
			return copy;
		}
	}
}
