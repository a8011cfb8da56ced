/*
 * Drives the result screen that follows one gacha draw, reading the outcome from the scene's
 * Messanger and switching between a footballer layout and an item layout. generate() rebuilds the
 * screen: it clears old state, looks up the schedule and step, renders a footballer portrait
 * through RenderPlayer, and picks which buttons and notices to show for the retry, step-up and
 * plain cases. OnEnable and Refresh call generate(), BadgeUpdate re-evaluates only the notices,
 * and SetActive(false) tears everything down through clear(). The Click handlers do nothing unless
 * the scene reports it is in the result state.
 */
namespace Scout
{
	using Global;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// ScoutResult
	/// </summary>
	public class ScoutResult : ScoutBase
	{
		/// <summary>
		/// Source of the Messanger, the current gacha index and the result-state check that gates
		/// every click handler, so it must be assigned before the component is enabled.
		/// </summary>
		public ScoutScene eScoutScene;
		public ScoutTutorial eScoutTutorial;
		public ScoutResultStatus eScoutResultStatus;
		public ScoutResultInfo eScoutResultPlayerInfo;
		public ScoutResultItem eScoutResultItem;
		public ScoutResultInfo eScoutResultItemInfo;
		public ScoutResultBox eScoutResultBox;
		public ScoutResultAddition eScoutResultAddition;
		public ScoutResultEleven eScoutResultEleven;
		
		/// <summary>
		/// Both canvases are switched on in OnEnable and are never switched off by this class.
		/// </summary>
		public Canvas eLayer4;
		public Canvas eLayer5;

		/// <summary>
		/// Filled by setTexture once the render finishes; Update keeps it hidden while it has no
		/// texture, so a blank frame never shows.
		/// </summary>
		public RawImage eImageFootballer;
		public Text eTitleText;
		public GameObject ePlayerGet; 
		public ResultButton eResultButtonPlayer;
		public GameObject eItemGet;
		public ResultButton eResultButtonItem;

		public GameObject eNoticeLimit;
		public GameObject eNoticeRetry;
		public RemainingTime eRemainingTime;
		public Text eTextRetry;

		public GameObject eMaskObject;

		private GachaSchedulesData m_schedule;
		private GachaStepsData m_step;
		/// <summary>
		/// Footballer won in the latest draw, or null for item results; clear() empties its data
		/// references before dropping it.
		/// </summary>
		private OwnedFootballerData m_resultPlayer;
		/// <summary>
		/// Avatar built on demand for the profile window; it is separate from m_avatar and is
		/// destroyed when the window closes.
		/// </summary>
		private PlayerAvatar.AvatarController m_resultAvatar;

		/// <summary>
		/// Temporary avatar used only to render the portrait texture; setTexture or clear destroys
		/// it.
		/// </summary>
		private PlayerAvatar.AvatarController m_avatar;

		/// <summary>
		/// Points at either eResultButtonPlayer or eResultButtonItem, and all later button updates
		/// in generate go through it.
		/// </summary>
		private ResultButton m_resultButton;

		private ProfileWindow.Type m_profileType = ProfileWindow.Type.SCOUT_RESULT;

		/// <summary>
		/// One inspector-filled set of controls; the player layout and the item layout each own a
		/// separate instance, and any member may be left null because every access is null-checked.
		/// </summary>
		[System.Serializable]
		public class ResultButton
		{
			public RawImage buttonScout;
			public GameObject badgeNumScout;
			public Text textNumScout;
			public Button buttonOK;
			public Text textButtonOK;
			public Button buttonRelease;
			public Text textButtonRelease;
			public RawImage buttonRetry;
			public Button buttonBox;
			public Button buttonList;
			public Text textButtonList;
			public Button buttonQuit;
			public Text textButtonQuit;
		}

		/// <summary>
		/// Kept inactive until generate sees a footballer result; item results leave it as Awake
		/// set it.
		/// </summary>
		private SNSPostTrigger mPostTrigger;
		/// <summary>
		/// Raises the awake event.
		/// </summary>
		private void Awake()
		{
			// The true argument also finds the trigger when its object starts inactive.
			mPostTrigger = GetComponentInChildren<SNSPostTrigger>(true);
			if (mPostTrigger != null)
			{
				mPostTrigger.IsActive = false;
			}
		}
		/// <summary>
		/// Raises the start event.
		/// </summary>
		private void Start()
		{
			// Hides the portrait until a rendered texture arrives.
			if (eImageFootballer != null)
			{
				eImageFootballer.enabled = false;
			}
		}
		/// <summary>
		/// Raises the update event.
		/// </summary>
		private void Update()
		{
			// Polling each frame ties visibility to the texture: setTexture only assigns it, and
			// clear() nulls it, so the image follows within one frame.
			if (eImageFootballer != null)
			{
				if (eImageFootballer.texture != null)
				{
					eImageFootballer.enabled = true;
				}
				else
				{
					eImageFootballer.enabled = false;
				}
			}
		}
		/// <summary>
		/// Raises the enable event.
		/// </summary>
		private void OnEnable()
		{
			if (eLayer4 != null)
			{
				eLayer4.gameObject.SetActive(true);
			}
			if (eLayer5 != null)
			{
				eLayer5.gameObject.SetActive(true);
			}
			// Runs before the textures load so the correct button set is chosen and sub-panels are
			// reset first.
			generate();

			// The same localized texture goes to both button sets, because the active set is not
			// known from here; if the load returns null the buttons keep whatever texture they
			// had.
			Texture texture = GachaSchedulesData.LoadLanguageTexture(GachaSchedulesData.LANGUAGE_BUTTON_AGAIN);
			if (texture != null)
			{
				if (eResultButtonPlayer != null && eResultButtonPlayer.buttonScout != null)
				{
					eResultButtonPlayer.buttonScout.texture = texture;
				}
				if (eResultButtonItem != null && eResultButtonItem.buttonScout != null)
				{
					eResultButtonItem.buttonScout.texture = texture;
				}
			}
			texture = null;

			texture = GachaSchedulesData.LoadLanguageTexture(GachaSchedulesData.LANGUAGE_BUTTON_RETRY);
			if (texture != null)
			{
				if (eResultButtonPlayer != null && eResultButtonPlayer.buttonRetry != null)
				{
					eResultButtonPlayer.buttonRetry.texture = texture;
				}
				if (eResultButtonItem != null && eResultButtonItem.buttonRetry != null)
				{
					eResultButtonItem.buttonRetry.texture = texture;
				}
			}
			texture = null;

			// The mask is hidden on every enable, so any earlier blocking state does not carry
			// over.
			if (eMaskObject != null)
			{
				eMaskObject.SetActive(false);
			}
		}

		public override void SetActive(bool active)
		{
			// The four result panels follow active in both directions; the box, addition and
			// eleven panels are only forced off here and are opened elsewhere.
			base.SetActive(active);

			if (eScoutResultStatus != null)
			{
				eScoutResultStatus.SetActive(active);
			}
			if (eScoutResultPlayerInfo != null)
			{
				eScoutResultPlayerInfo.SetActive(active);
			}
			if (eScoutResultItem != null)
			{
				eScoutResultItem.SetActive(active);
			}
			if (eScoutResultItemInfo != null)
			{
				eScoutResultItemInfo.SetActive(active);
			}

			// 非表示になるタイミングでクリア
			if (!active)
			{
				// These panels are opened on demand by ClickBoxButton, ClickListButton or
				// generate, so they only need closing on hide.
				if (eScoutResultBox != null)
				{
					eScoutResultBox.SetActive(active);
				}
				if (eScoutResultAddition != null)
				{
					eScoutResultAddition.SetActive(active);
				}
				if (eScoutResultEleven != null)
				{
					eScoutResultEleven.SetActive(active);
				}

				clear();

				// Blanks labels and textures on both sets so nothing from this draw is visible
				// when the screen next opens; OnEnable and generate restore them.
				if (eResultButtonPlayer != null)
				{
					if (eResultButtonPlayer.buttonScout != null)
					{
						eResultButtonPlayer.buttonScout.texture = null;
					}
					if (eResultButtonPlayer.textNumScout != null)
					{
						eResultButtonPlayer.textNumScout.text = string.Empty;
					}
					if (eResultButtonPlayer.textButtonOK != null)
					{
						eResultButtonPlayer.textButtonOK.text = string.Empty;
					}
					if (eResultButtonPlayer.textButtonRelease != null)
					{
						eResultButtonPlayer.textButtonRelease.text = string.Empty;
					}
					if (eResultButtonPlayer.buttonRetry != null)
					{
						eResultButtonPlayer.buttonRetry.texture = null;
					}
					if (eResultButtonPlayer.textButtonList != null)
					{
						eResultButtonPlayer.textButtonList.text = string.Empty;
					}
					if (eResultButtonPlayer.textButtonQuit != null)
					{
						eResultButtonPlayer.textButtonQuit.text = string.Empty;
					}
				}
				if (eResultButtonItem != null)
				{
					if (eResultButtonItem.buttonScout != null)
					{
						eResultButtonItem.buttonScout.texture = null;
					}
					if (eResultButtonItem.textNumScout != null)
					{
						eResultButtonItem.textNumScout.text = string.Empty;
					}
					if (eResultButtonItem.textButtonOK != null)
					{
						eResultButtonItem.textButtonOK.text = string.Empty;
					}
					if (eResultButtonItem.textButtonRelease != null)
					{
						eResultButtonItem.textButtonRelease.text = string.Empty;
					}
					if (eResultButtonItem.buttonRetry != null)
					{
						eResultButtonItem.buttonRetry.texture = null;
					}
					if (eResultButtonItem.textButtonList != null)
					{
						eResultButtonItem.textButtonList.text = string.Empty;
					}
					if (eResultButtonItem.textButtonQuit != null)
					{
						eResultButtonItem.textButtonQuit.text = string.Empty;
					}
				}
			}
		}
		public void ClickScoutButton()
		{
			// Every handler returns silently outside the result state, which keeps taps during
			// transitions from acting.
			if (!eScoutScene.IsScoutResult())
			{
				return;
			}
			// The true argument is passed as-is to the scene; the decide sound plays only after
			// the draw has been requested.
			eScoutScene.GachaStart(true);
			Sound.PlayDecideSE();
		}
		public void ClickOkButton()
		{
			if (!eScoutScene.IsScoutResult())
			{
				return;
			}
			eScoutScene.ClickOkButton();
		}
		public void ClickReleaseButton()
		{
			if (!eScoutScene.IsScoutResult())
			{
				return;
			}
			eScoutScene.ClickReleaseButton();
		}
		public void ClickRetryButton()
		{
			if (!eScoutScene.IsScoutResult())
			{
				return;
			}
			eScoutScene.ClickRetryButton();
		}
		public void ClickQuitButton()
		{
			if (!eScoutScene.IsScoutResult())
			{
				return;
			}
			eScoutScene.ClickQuitButton();
		}
		public void ClickDataButton()
		{
			if (!eScoutScene.IsScoutResult())
			{
				return;
			}
			// The avatar is built the first time the button is pressed and then reused until the
			// profile window closes or clear() runs.
			if (m_resultPlayer != null && m_resultAvatar == null)
			{
				m_resultAvatar = m_resultPlayer.CreateAvatar(this.transform, null, true, 115);
			}
			if (m_resultAvatar != null)
			{
				Player playerData = m_resultAvatar.gameObject.GetComponent<Player>();
				if (playerData != null)
				{
					ProfileWindow profile_window = ProfileWindow.InstantiateProfileWindow();
					if (profile_window != null)
					{
						// The close callback deletes the window and destroys the avatar, so the
						// next press builds a new one.
						profile_window.Init(playerData, (_player) =>
						{ 
							ProfileWindow.DeleteProfileWindow(profile_window);
							clearProfileWindowResource();
						}, m_profileType);
					}
				}
			}
			// The sound also plays when no window could be opened, for example when there is no
			// footballer result.
			Sound.PlayDecideSE();
		}
		public void ClickBoxButton()
		{
			if (!eScoutScene.IsScoutResult())
			{
				return;
			}
			// The box panel stays open until generate or SetActive(false) hides it again.
			if (eScoutResultBox != null)
			{
				eScoutResultBox.SetActive(true);
			}
			Sound.PlayDecideSE();
		}
		public void ClickListButton()
		{
			if (!eScoutScene.IsScoutResult())
			{
				return;
			}
			if (eScoutResultEleven != null)
			{
				eScoutResultEleven.SetActive(true);
			}
			Sound.PlayDecideSE();
		}
		public void Refresh()
		{
			// Unlike OnEnable, Refresh also asks the four result panels to update after the screen
			// is rebuilt.
			generate();
			if (eScoutResultStatus != null)
			{
				eScoutResultStatus.Refresh();
			}
			if (eScoutResultPlayerInfo != null)
			{
				eScoutResultPlayerInfo.Refresh();
			}
			if (eScoutResultItem != null)
			{
				eScoutResultItem.Refresh();
			}
			if (eScoutResultItemInfo != null)
			{
				eScoutResultItemInfo.Refresh();
			}
		}
		private void generate()
		{
			// Set only in the retry branch, and later used to keep the release button hidden while
			// a retry is pending.
			bool isResult = false;

			// Discards the previous schedule, footballer, avatars and texts, so a failed lookup
			// below leaves an empty screen rather than stale data.
			clear();

			if (eScoutResultBox != null)
			{
				eScoutResultBox.SetActive(false);
			}
			if (eScoutResultAddition != null)
			{
				eScoutResultAddition.SetActive(false);
			}
			if (eScoutResultEleven != null)
			{
				eScoutResultEleven.SetActive(false);
			}

			// With no Messanger the schedule and step stay null and only the button block after
			// this section can run.
			Messanger messanger = eScoutScene.GetMessanger();
			if (messanger != null)
			{
				// Each index is range-checked before use: mOriginalGachaResultLastIndex selects
				// the latest result and mGachaId selects the user's gacha entry.
				if (messanger.mOriginalGachaResults != null &&
					messanger.mOriginalGachaResults.Count > messanger.mOriginalGachaResultLastIndex && messanger.mOriginalGachaResults[messanger.mOriginalGachaResultLastIndex] != null &&
					messanger.mUserGachas != null && messanger.mUserGachas.Count > eScoutScene.mGachaId && messanger.mUserGachas[eScoutScene.mGachaId] != null)
				{
					// The schedule and step are both looked up with the entry's gacha_schedule_id,
					// and the step also uses the entry's current step number.
					m_schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(messanger.mUserGachas[eScoutScene.mGachaId].gacha_schedule_id);
					m_step = GachaStepsDataManager.GetGachaStepsDataWithGroupId(messanger.mUserGachas[eScoutScene.mGachaId].gacha_schedule_id, messanger.mUserGachas[eScoutScene.mGachaId].step);

					// Footballer results kick off the asynchronous portrait render and switch to
					// the player layout.
					if (ScoutScene.IsCategoryFootballer(messanger.mOriginalGachaResults[messanger.mOriginalGachaResultLastIndex].target_type))
					{
						m_resultPlayer = ScoutScene.GetOwnedFootballerData(messanger.mOriginalGachaResults[messanger.mOriginalGachaResultLastIndex], eScoutScene.m_UsedMyTicket);
						if (m_resultPlayer != null)
						{
							createTexture(m_resultPlayer);
						}
						// Throws away a profile avatar left from the previous footballer, so
						// ClickDataButton rebuilds it for the new one.
						clearProfileWindowResource();

						ePlayerGet.SetActive(true);
						eItemGet.SetActive(false);
						m_resultButton = eResultButtonPlayer;

						// ここでSNS事前に上げときます。
						if (mPostTrigger != null)
						{
							mPostTrigger.IsActive = true;
						}
					}
					else if (messanger.mOriginalGachaResults[messanger.mOriginalGachaResultLastIndex].target_type == ScoutScene.TargetTypeItem)
					{
						// Item results skip the render, so eImageFootballer stays empty and
						// hidden.
						ePlayerGet.SetActive(false);
						eItemGet.SetActive(true);
						m_resultButton = eResultButtonItem;
					}
				}

				// Button states are only set when the schedule, step and button set are all known;
				// otherwise the buttons keep their previous activation.
				if (m_schedule != null && m_step != null && m_resultButton != null)
				{
					// The box button is shown only when ex_gacha_type is 1.
					if (m_schedule.ex_gacha_type == 1)
					{
						if(m_resultButton.buttonBox != null){
							m_resultButton.buttonBox.gameObject.SetActive(true);
						}
					}
					else
					{
						if(m_resultButton.buttonBox != null){
							m_resultButton.buttonBox.gameObject.SetActive(false);
						}
					}

					// Retry mode needs a pending transaction key and a retry count below the
					// schedule's limit; only OK and Retry are offered.
					if (messanger.mTransactionKey != null &&
						messanger.mRetryNum < m_schedule.retry_num)
					{
						isResult = true;
						if(m_resultButton.buttonScout != null)
						{
							m_resultButton.buttonScout.gameObject.SetActive(false);
						}
						if(m_resultButton.buttonOK != null)
						{
							m_resultButton.buttonOK.gameObject.SetActive(true);
						}
						if(m_resultButton.buttonRelease != null)
						{
							m_resultButton.buttonRelease.gameObject.SetActive(false);
						}
						if(m_resultButton.buttonRetry != null)
						{
							m_resultButton.buttonRetry.gameObject.SetActive(true);
						}
						if(m_resultButton.buttonQuit != null)
						{
							m_resultButton.buttonQuit.gameObject.SetActive(false);
						}

						eNoticeRetry.SetActive(true);
						// Shows the retries left, e.g. retry_num 3 and mRetryNum 1 give 2.
						eTextRetry.text = string.Format(TextDataManager.Change("MSG_GACHARESULT_T_CHECK30"), m_schedule.retry_num - messanger.mRetryNum);

						// The deadline notice appears only when an end time exists; otherwise
						// eNoticeLimit keeps its previous state.
						if (messanger.mRetryEndTime != null)
						{
							eNoticeLimit.SetActive(true);
							if (eRemainingTime != null)
							{
								eRemainingTime.SetType(RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.HOUR_1);
								eRemainingTime.SetTime(m_schedule.time_zone_type, messanger.mRetryEndTime, true);
								eRemainingTime.SetString(null, null, null, null);
							}
						}
					}
					else if (m_schedule.step_num > 1 &&
						messanger.mUserGachas != null && messanger.mUserGachas.Count > eScoutScene.mGachaId && messanger.mUserGachas[eScoutScene.mGachaId] != null && 1 < messanger.mUserGachas[eScoutScene.mGachaId].step &&
						messanger.mOriginalGachaResults != null && messanger.mOriginalGachaResults.Count > messanger.mOriginalGachaResultLastIndex && messanger.mOriginalGachaResults[messanger.mOriginalGachaResultLastIndex] != null)
					{
						// Step-up mode: the schedule has more than one step and the user's step is
						// above 1; the countdown uses the step's own end time.
						if(m_resultButton.buttonScout != null)
						{
							m_resultButton.buttonScout.gameObject.SetActive(true);
						}
						if(m_resultButton.buttonOK != null)
						{
							m_resultButton.buttonOK.gameObject.SetActive(false);
						}
						if(m_resultButton.buttonRelease != null)
						{
							m_resultButton.buttonRelease.gameObject.SetActive(true);
						}
						if(m_resultButton.buttonRetry != null)
						{
							m_resultButton.buttonRetry.gameObject.SetActive(false);
						}
						if(m_resultButton.buttonQuit != null)
						{
							m_resultButton.buttonQuit.gameObject.SetActive(true);
						}

						eNoticeRetry.SetActive(false);
						if (messanger.mUserGachas[eScoutScene.mGachaId].step_end_time != null)
						{
							eNoticeLimit.SetActive(true);
							if (eRemainingTime != null)
							{
								eRemainingTime.SetType(RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.HOUR_1);
								eRemainingTime.SetTime(m_schedule.time_zone_type, messanger.mUserGachas[eScoutScene.mGachaId].step_end_time, true);
								eRemainingTime.SetString(null, null, null, null);
							}
						}
					}
					else if (messanger.mOriginalGachaResults != null && messanger.mOriginalGachaResults.Count > messanger.mOriginalGachaResultLastIndex && messanger.mOriginalGachaResults[messanger.mOriginalGachaResultLastIndex] != null)
					{
						// Plain mode for any other valid result: draw again, release or quit, with
						// both notices hidden.
						if(m_resultButton.buttonScout != null)
						{
							m_resultButton.buttonScout.gameObject.SetActive(true);
						}
						if(m_resultButton.buttonOK != null)
						{
							m_resultButton.buttonOK.gameObject.SetActive(false);
						}
						if(m_resultButton.buttonRelease != null)
						{
							m_resultButton.buttonRelease.gameObject.SetActive(true);
						}
						if(m_resultButton.buttonRetry != null)
						{
							m_resultButton.buttonRetry.gameObject.SetActive(false);
						}
						if(m_resultButton.buttonQuit != null)
						{
							m_resultButton.buttonQuit.gameObject.SetActive(true);
						}

						eNoticeRetry.SetActive(false);
						eNoticeLimit.SetActive(false);
					}
				}
			}

			// Runs whenever a button set has ever been chosen, even when the lookups above failed.
			if (m_resultButton != null)
			{
				if (m_resultButton.buttonList != null)
				{
					m_resultButton.buttonList.gameObject.SetActive(false);
				}

				// The badge appears only for a positive count, e.g. 0 hides it and 2 shows it.
				int scoutNum = eScoutScene.GetCount(eScoutScene.mGachaId, true);
				if (m_resultButton.badgeNumScout != null)
				{
					m_resultButton.badgeNumScout.SetActive(0 < scoutNum);
				}
				if (m_resultButton.textNumScout != null)
				{
					m_resultButton.textNumScout.text = string.Format(TextDataManager.Change("MSG_GACHA_T_MAIN_15"), scoutNum.ToString());
				}

				// m_step is checked for null first; when the messanger is missing or
				// the schedule lookup failed, m_resultButton can still hold a value from an
				// earlier run, because clear() never resets it.
				bool isEleven = m_step != null && messanger != null && m_step.IsElevenGacha() && !ScoutScene.IsGachaResultAllItem(messanger.mOriginalGachaResults);

				// Release is hidden both for eleven draws and while a retry is pending, and the
				// eleven panel and list button follow isEleven.
				if (m_resultButton.buttonRelease != null)
				{
					m_resultButton.buttonRelease.gameObject.SetActive(!isEleven && !isResult);
				}
				if (eScoutResultEleven != null)
				{
					eScoutResultEleven.SetActive(isEleven);
				}
				if (m_resultButton.buttonList != null)
				{
					m_resultButton.buttonList.gameObject.SetActive(isEleven);
				}

				// Item results hide Release no matter which mode was chosen above.
				if (messanger != null &&
					messanger.mOriginalGachaResults != null && messanger.mOriginalGachaResults.Count > messanger.mOriginalGachaResultLastIndex && messanger.mOriginalGachaResults[messanger.mOriginalGachaResultLastIndex] != null &&
					messanger.mOriginalGachaResults[messanger.mOriginalGachaResultLastIndex].target_type == ScoutScene.TargetTypeItem &&
					m_resultButton.buttonRelease != null)
				{
					m_resultButton.buttonRelease.gameObject.SetActive(false);
				}

				// Labels are reloaded on every run because SetActive(false) blanks them.
				if (eTitleText != null)
				{
					eTitleText.text = TextDataManager.Change("MSG_GACHARESULT_T_CHECK_31");
				}
				if (m_resultButton.textButtonOK != null)
				{
					m_resultButton.textButtonOK.text = TextDataManager.Change("MSG_GACHARESULT_B_FIX");
				}
				if (m_resultButton.textButtonRelease != null)
				{
					m_resultButton.textButtonRelease.text = TextDataManager.Change("MSG_GACHARESULT_B_RELEASE");
				}
				if (m_resultButton.textButtonList != null)
				{
					m_resultButton.textButtonList.text = TextDataManager.Change("MSG_GACHA_LIST_03");
				}
				if (m_resultButton.textButtonQuit != null)
				{
					m_resultButton.textButtonQuit.text = TextDataManager.Change("MSG_GACHARESULT_B_RETURN");
				}
			}
			messanger = null;
		}
		public void BadgeUpdate()
		{
			// Updates only the two notices from the current Messanger and leaves buttons alone; it
			// depends on generate having set m_schedule and m_step and does nothing while either
			// is null.
			Messanger messanger = eScoutScene.GetMessanger();
			if (messanger != null &&
				m_schedule != null && m_step != null)
			{
				// The limit notice here is driven by mTimer instead of the end times used in
				// generate, and it is only switched on, never off, in these first two branches.
				if (messanger.mTransactionKey != null &&
					messanger.mRetryNum < m_schedule.retry_num)
				{
					eNoticeRetry.SetActive(true);
					eTextRetry.text = string.Format(TextDataManager.Change("MSG_GACHARESULT_T_CHECK30"), m_schedule.retry_num - messanger.mRetryNum);

					if (messanger.mTimer != null)
					{
						eNoticeLimit.SetActive(true);
					}
				}
				else if (m_schedule.step_num > 1 &&
					messanger.mUserGachas != null && messanger.mUserGachas.Count > eScoutScene.mGachaId && messanger.mUserGachas[eScoutScene.mGachaId] != null && 1 < messanger.mUserGachas[eScoutScene.mGachaId].step)
				{
					eNoticeRetry.SetActive(false);
					if (messanger.mTimer != null)
					{
						eNoticeLimit.SetActive(true);
					}
				}
				else
				{
					// In every other case both notices are hidden.
					eNoticeRetry.SetActive(false);
					eNoticeLimit.SetActive(false);
				}
			}
			messanger = null;
		}
		private void createTexture(OwnedFootballerData playerData)
		{
			// Builds a throwaway avatar dressed in the user's own uniform and asks RenderPlayer to
			// draw it into a texture; the result arrives later in setTexture.
			if (playerData == null)
			{
				return;
			}
			PlayerAvatar.AvatarInfomation info = new PlayerAvatar.AvatarInfomation();
			info.SetInfomation(playerData.commonData.GetPersonAvatarInfomation());
			UniformAvatarInfomation uniformInfo = new UniformAvatarInfomation();
			// FW, MF and DF use the field uniform with number 10, and GK uses the keeper uniform
			// with number 1; any other position leaves only the person data set.
			switch (playerData.commonData.position_id)
			{
				case Player.category.FW:
				case Player.category.MF:
				case Player.category.DF:
					uniformInfo.shirt_id = GameStateManager.mUserData.mValue.field_uniform_items.shirt_item_id;
					uniformInfo.pants_id = GameStateManager.mUserData.mValue.field_uniform_items.pants_item_id;
					uniformInfo.socks_id = GameStateManager.mUserData.mValue.field_uniform_items.socks_item_id;
					uniformInfo.shoes_id = GameStateManager.mUserData.mValue.field_uniform_items.shoes_item_id;
					uniformInfo.gloves_id = GameStateManager.mUserData.mValue.field_uniform_items.gloves_item_id;
					uniformInfo.player_type = PlayerAvatarType.FieldPlayer;
					info.SetInfomation(uniformInfo, GameStateManager.Instance.GetFeildPlayerBodyTexture(false));
					info.uniformNumber = 10;
					break;
				case Player.category.GK:
					uniformInfo.shirt_id = GameStateManager.mUserData.mValue.keeper_uniform_items.shirt_item_id;
					uniformInfo.pants_id = GameStateManager.mUserData.mValue.keeper_uniform_items.pants_item_id;
					uniformInfo.socks_id = GameStateManager.mUserData.mValue.keeper_uniform_items.socks_item_id;
					uniformInfo.shoes_id = GameStateManager.mUserData.mValue.keeper_uniform_items.shoes_item_id;
					uniformInfo.gloves_id = GameStateManager.mUserData.mValue.keeper_uniform_items.gloves_item_id;
					uniformInfo.player_type = PlayerAvatarType.GoalKeeper;
					info.SetInfomation(uniformInfo, GameStateManager.Instance.GetGoalKeeperBodyTexture(false));
					info.uniformNumber = 1;
					break;
			}
			// The avatar is parented to this object, set to play its half-speed animation, made
			// invisible and placed at local y -1000, since only the rendered texture is needed.
			m_avatar = PlayerAvatar.AvatarController.Create(info, true, false);
			m_avatar.transform.SetParent(this.transform, false);
			m_avatar.PlayAnimation(PlayerAvatar.AnimationId.F_Halfspeed);
			m_avatar.gameObject.name = playerData.commonData.name;
			m_avatar.SetVisible(false);
			Transform avatarT = m_avatar.GetComponent<Transform>();
			avatarT.localPosition = new Vector3(0.0f, -1000.0f, 0.0f);

			RenderPlayer.RenderSetting renderSetting = new RenderPlayer.RenderSetting();
			renderSetting.mMotion = "StatusStandA";
			renderSetting.mMotionNormalizedTime = 0.0f;
			renderSetting.mCameraType = RenderPlayer.CameraType.SCOUT_RESULT;
			renderSetting.mSize = RenderPlayer.ResolutionSize.SIZE_512;
			// The render runs with the StatusStandA motion at its first frame, at 512 size, with
			// LAST priority; setTexture gets the image.
			RenderPlayer.mInstance.RenderRequest(m_avatar, renderSetting, setTexture, false, RenderPlayer.Priority.LAST);
		}

		/// <summary>
		/// Render callback: stores the texture for Update to reveal, activates this object and
		/// destroys the temporary avatar, which is no longer needed.
		/// </summary>
		void setTexture(Texture2D _texture)
		{
			if (eImageFootballer != null)
			{
				eImageFootballer.texture = _texture;
			}
			// Runs even if the screen was hidden before the render finished.
			gameObject.SetActive(true);

			if (m_avatar != null)
			{
				m_avatar.CleanAvatar(PlayerAvatar.AvatarController.AccessFlag.Normal);
				Destroy(m_avatar.gameObject);
				m_avatar = null;
			}
		}

		public bool IsOpenList()
		{
			// The list is open when the eleven panel is active itself, regardless of its parents.
			if (eScoutResultEleven != null)
			{
				return eScoutResultEleven.gameObject.activeSelf;
			}
			return false;
		}

		public void LockTutorialSecondScoutEnd()
		{
		}

		private void clear()
		{
			// Shared teardown for generate and SetActive(false); it resets state but leaves
			// m_resultButton and the button activations alone.
			if (eImageFootballer != null)
			{
				eImageFootballer.texture = null;
			}

			if (eTitleText != null)
			{
				eTitleText.text = string.Empty;
			}

			if (eTextRetry != null)
			{
				eTextRetry.text = string.Empty;
			}

			m_schedule = null;
			m_step = null;
			// The data fields are nulled on the object itself, so any other holder of the same
			// reference also sees them cleared.
			if (m_resultPlayer != null)
			{
				m_resultPlayer.pcData = null;
				m_resultPlayer.commonData = null;
				m_resultPlayer.dynamicData = null;
				m_resultPlayer.levelData = null;
				m_resultPlayer = null;
			}
			clearProfileWindowResource();

			// Destroys a render avatar whose callback has not arrived yet; setTexture then skips
			// the destroy because m_avatar is null.
			if (m_avatar != null)
			{
				m_avatar.CleanAvatar(PlayerAvatar.AvatarController.AccessFlag.Normal);
				Destroy(m_avatar.gameObject);
				m_avatar = null;
			}
		}
		private void clearProfileWindowResource()
		{
			// CleanAvatar runs before the object is destroyed, and the field is nulled so the next
			// ClickDataButton creates a new avatar.
			if (m_resultAvatar != null)
			{
				m_resultAvatar.CleanAvatar(PlayerAvatar.AvatarController.AccessFlag.Normal);
				Destroy(m_resultAvatar.gameObject);
				m_resultAvatar = null;
			}
		}
	}
}
