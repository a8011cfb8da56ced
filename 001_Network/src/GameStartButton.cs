/*
 * Runs the start-match action on the formation edit screen. Init binds the current TheGame and
 * builds a DeckRegulation for its match type. StartTheGame checks the day limit and the deck entry
 * rules, saves the deck choice and may ask to upload the edited team. GameStart then records
 * per-mode timestamps and calls TheGame.StartingGame, and StartGameAfter handles the server result
 * by ending the edit menu or showing error dialogs and tearing down match data.
 * GameStateManager.isSaveAtLaunch is set at the start of StartTheGame, and every aborted path
 * clears it and releases the start button lock with CancelLock.
 */
using FormationMenu;
using Network;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameStartButton : MonoBehaviour
{
	private TheGame game;
	private TeamManager teamManager;
	public FormationEditMenu eEditMenu;
	public StartButton eStartBtn;
	public DeckRegulation deckLimit;
	/// <summary>
	/// The regulation gets the schedule value or league id that matches the match type before
	/// Setup, so Setup sees the right cup. Other match types only set matchType. teamManager is
	/// assigned even when _game is null.
	/// </summary>
	public void Init(TheGame _game)
	{
		this.game = _game;
		if (this.game != null)
		{
			this.game.isStarting = false;
			this.deckLimit = new DeckRegulation();
			this.deckLimit.matchType = this.game.matchType;
			switch (this.game.matchType)
			{
			case TheGame.MatchType.RepresentationGame:
				this.deckLimit.cupScheduleValue = GameStateManager.mCurrentCupData.scheduleValue;
				this.deckLimit.cupType = GameStateManager.mCurrentCupData.cup_type;
				break;
			case TheGame.MatchType.RegulationRepresentationGame:
				this.deckLimit.regulationScheduleValue = GameStateManager.mCurrentCupData.scheduleValue;
				break;
			case TheGame.MatchType.CareerMatch:
			case TheGame.MatchType.CareerRaidMatch:
				this.deckLimit.careerLeagueID = CareerDataManager.Instance.GetLeagueId();
				break;
			}
			this.deckLimit.Setup(false);
			if (this.eEditMenu != null)
			{
				this.eEditMenu.SetCanvasLock(false);
			}
		}
		this.teamManager = TeamManager.mInstance;
	}
	public bool IsStartBtn()
	{
		return !(this.game == null) && true;
	}
	/// <summary>
	/// Returns true when the match must not start because its day has passed, after showing a
	/// dialog. A beginner cup counts as over once the current time is no longer before the phase
	/// end time, with phase 0 used when no target phase is set. On OK it fetches the available cups
	/// again and refreshes the scene. A guild match is blocked when GetGuildCupDay returns 0. Its
	/// dialog destroys the match data and returns to the scene recorded for the union cup top menu.
	/// </summary>
	private bool checkDayOver(TheGame.MatchType _type)
	{
		bool flag = false;
		if (_type == TheGame.MatchType.RepresentationGame)
		{
			CupData mCurrentCupData = GameStateManager.mCurrentCupData;
			if (mCurrentCupData.cup_type == CupType.BEGINNER)
			{
				int cup_id = mCurrentCupData.scheduleValue;
				int phase_id = 0;
				if (mCurrentCupData.mResult.target_phase_id != null)
				{
					phase_id = mCurrentCupData.mResult.target_phase_id.Value;
				}
				BeginnerCupPhaseData data = BeginnerCupPhaseDataManager.GetData(cup_id, phase_id);
				int time_zone_type = data.time_zone_type;
				string text;
				string text2;
				data.GetBeginnerCupStartEndTime(out text, out text2);
				if (!GameStateManager.IsBeforeTime(time_zone_type, text2))
				{
					flag = true;
					DialogManager mInstance = DialogManager.mInstance;
					mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_COMMON_D_NEXTDAYERROR"), BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result)
					{
						new MessageGetPossibilityCup(delegate(Core.NetworkMessage message)
						{
							MessageGetPossibilityCup messageGetPossibilityCup = message as MessageGetPossibilityCup;
							if (messageGetPossibilityCup != null && message.IsSuccess)
							{
								GameStateManager.SetCurrentCupData(messageGetPossibilityCup);
								this.eEditMenu.UpdateScene(true, SceneChanger.SceneName.INVALID);
								return true;
							}
							return false;
						}, null).Send();
					}, true, null, false);
				}
			}
		}
		else if (_type == TheGame.MatchType.GuildMatch)
		{
			UnionCupDataManager instance = UnionCupDataManager.GetInstance();
			int guildCupDay = instance.GetGuildCupDay();
			if (guildCupDay == 0)
			{
				DialogManager mInstance2 = DialogManager.mInstance;
				mInstance2.CallAppliDialogBase(TextDataManager.Change("MSG_ERROR_97"), BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result)
				{
					this.destroyMatchGameData();
					this.eEditMenu.UpdateScene(true, UnionCupDataManager.mUnionCupTopMenuFromScene);
				}, true, null, false);
				flag = true;
			}
		}
		return flag;
	}
	/// <summary>
	/// In the first half, a passed check always leads to saveTeam, which may upload the team before
	/// starting. The second half skips saving and clears the editing flag so the edited deck is not
	/// treated as pending. The second argument to CheckEntry is true only for the two
	/// representation match types. When CheckEntry returns false, the delegate passed to it is the
	/// path that clears the launch flag and unlocks the button.
	/// </summary>
	public void StartTheGame()
	{
		GameStateManager.isSaveAtLaunch = true;
		if (this.game)
		{
			if (this.checkDayOver(this.game.matchType))
			{
				GameStateManager.isSaveAtLaunch = false;
				this.eStartBtn.CancelLock();
				return;
			}
			bool flag = false;
			switch (this.game.matchType)
			{
			case TheGame.MatchType.RepresentationGame:
			case TheGame.MatchType.RegulationRepresentationGame:
				flag = true;
				break;
			}
			if (!this.deckLimit.CheckEntry(false, flag, false, delegate
			{
				this.CheckEntryCupLimit(this.game.matchType);
				GameStateManager.isSaveAtLaunch = false;
				this.eStartBtn.CancelLock();
			}))
			{
				return;
			}
			if (!this.game.is2ndHalf)
			{
				// Picks the save slot for the deck number. A representation game uses CHALLENGE or
				// CUP depending on the current cup, and other non-regulation matches use NONE,
				// which saves no cup slot.
				CupType type = CupType.NONE;
				if (this.game.matchType == TheGame.MatchType.RepresentationGame)
				{
					if (GameStateManager.mCurrentCupData.cup_type == CupType.CHALLENGE)
					{
						type = CupType.CHALLENGE;
					}
					else
					{
						type = CupType.CUP;
					}
				}
				else if (this.game.matchType == TheGame.MatchType.RegulationRepresentationGame)
				{
					type = CupType.REGULATION;
				}
				this.saveTeam(type);
				return;
			}
			TeamManager.mInstance.mEditTeam.m_IsEditing = false;
			this.GameStart();
		}
	}
	/// <summary>
	/// Returns false only when the deck breaks the rules of a cup the edited team is entered in. It
	/// returns true when the start button reports no entry cup info, for representation matches,
	/// which were already checked in StartTheGame, and for entry cup types other than 1 and 2. For
	/// those two types it builds a temporary DeckRegulation for the entered cup's schedule and
	/// checks the deck against it.
	/// </summary>
	private bool CheckEntryCupLimit(TheGame.MatchType _type)
	{
		int num = 0;
		if (null != this.eStartBtn && !this.eStartBtn.GetEntryCupInfo(ref num))
		{
			return true;
		}
		switch (_type)
		{
		case TheGame.MatchType.RepresentationGame:
		case TheGame.MatchType.RegulationRepresentationGame:
			return true;
		default:
		{
			EditTeamData mEditTeam = TeamManager.mInstance.mEditTeam;
			int mEntryCupType = mEditTeam.mEntryCupType;
			if (mEntryCupType == 1 || mEntryCupType == 2)
			{
				int value = mEditTeam.mEntryScheduleValue.Value;
				DeckRegulation preInfo = new DeckRegulation();
				switch ((CupType)mEntryCupType)
				{
				case CupType.CUP:
					preInfo.matchType = TheGame.MatchType.RepresentationGame;
					preInfo.cupScheduleValue = value;
					break;
				case CupType.REGULATION:
					preInfo.matchType = TheGame.MatchType.RegulationRepresentationGame;
					preInfo.regulationScheduleValue = value;
					break;
				default:
					return true;
				}
				preInfo.Setup(false);
				if (!preInfo.CheckEntry(false, true, true, null))
				{
					return false;
				}
			}
			return true;
		}
		}
	}
	/// <summary>
	/// Cup types first store the deck number in their own save slot. CUP and REGULATION also store
	/// the entry cup's target schedule value, or 0 when it has none. With an unsaved edit and no
	/// friend player set, a dialog asks about saving. Answer 1 re-checks the entry cup limit and
	/// then uploads the team, and the upload reply continues in callbackMessage. Any other answer
	/// discards the edit flag and starts with the deck as it is.
	/// </summary>
	private void saveTeam(CupType cup_type = CupType.NONE)
	{
		EditTeamData edit = TeamManager.mInstance.mEditTeam;
		int friend_footballer_num = TeamManager.mInstance.mPlayerTeam.GetSettingFriendPlayerNum();
		if (cup_type == CupType.CHALLENGE || cup_type == CupType.CUP || cup_type == CupType.REGULATION)
		{
			switch (cup_type)
			{
			case CupType.CUP:
				SaveDataManager.Data.m_Cup_main_deck_num = edit.m_CurrentTeamData.deck_num;
				break;
			case CupType.REGULATION:
				SaveDataManager.Data.m_Regulation_cup_main_deck_num = edit.m_CurrentTeamData.deck_num;
				break;
			case CupType.CHALLENGE:
				SaveDataManager.Data.m_Challenge_cup_main_deck_num = edit.m_CurrentTeamData.deck_num;
				break;
			}
			if (cup_type == CupType.CUP || cup_type == CupType.REGULATION)
			{
				CurrentCup entryCup = GameStateManager.mCurrentCupData.possibilityCupInfo.GetEntryCup((int)GameStateManager.mCurrentCupData.cup_type);
				int? num = entryCup.target_schedule_value;
				SaveDataManager.Data.m_Regist_deck_num_cup_schedule_id = ((num != null) ? num.Value : 0);
			}
			SaveDataManager.Save();
		}
		if (edit.m_IsEditing && friend_footballer_num == 0)
		{
			DialogManager mInstance = DialogManager.mInstance;
			mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_FORMATION_D_DECKCHECK_01"), BaseDialog.ButtonType.YesNoClose, delegate(Dialog dialog, int result)
			{
				if (result == 1)
				{
					if (!this.CheckEntryCupLimit(this.game.matchType))
					{
						GameStateManager.isSaveAtLaunch = false;
						this.eStartBtn.CancelLock();
						return;
					}
					this.teamManager.mPlayerTeam.UpdateTeamData();
					TeamData currentTeamData = edit.m_CurrentTeamData;
					if (friend_footballer_num <= 0)
					{
						new MessageSaveUserTeam(new Core.NetworkMessage.MessageCallback(this.callbackMessage), null, currentTeamData.deck_num, currentTeamData, (int)cup_type, null).Send();
					}
					else
					{
						this.GameStart();
					}
				}
				else
				{
					edit.m_IsEditing = false;
					this.GameStart();
				}
			}, true, null, false);
		}
		else
		{
			this.GameStart();
		}
	}
	/// <summary>
	/// Only first-half starts record data. Career stores the current time, a representation game
	/// stores the phase number of the saved entry schedule when both saved entry values are
	/// nonzero, and a guild match stores the current time. The result of StartingGame arrives in
	/// StartGameAfter.
	/// </summary>
	private void GameStart()
	{
		if (!this.game.is2ndHalf)
		{
			if (this.game.matchType == TheGame.MatchType.CareerMatch)
			{
				System.DateTime currentTime = GameStateManager.GetCurrentTime();
				SaveDataManager.Data.m_CareerLastPlayed = currentTime.ToString();
				SaveDataManager.Save();
			}
			else if (this.game.matchType == TheGame.MatchType.RepresentationGame || this.game.matchType == TheGame.MatchType.RegulationRepresentationGame)
			{
				if (SaveDataManager.Data.m_EntryCupType != 0 && SaveDataManager.Data.m_EntryTargetScheduleValue != 0)
				{
					switch ((CupType)SaveDataManager.Data.m_EntryCupType)
					{
					case CupType.CUP:
						SaveDataManager.Data.m_CupLastPhaseId = CupPhaseDataManager.GetPhaseNumber(SaveDataManager.Data.m_EntryTargetScheduleValue);
						SaveDataManager.Save();
						break;
					case CupType.REGULATION:
						SaveDataManager.Data.m_CupLastPhaseId = RegulationCupPhaseDataManager.GetPhaseNumber(SaveDataManager.Data.m_EntryTargetScheduleValue);
						SaveDataManager.Save();
						break;
					}
				}
			}
			else if (this.game.matchType == TheGame.MatchType.GuildMatch)
			{
				System.DateTime currentTime2 = GameStateManager.GetCurrentTime();
				SaveDataManager.Data.m_UnionLastPlayed = currentTime2.ToString();
				SaveDataManager.Save();
			}
		}
		this.game.StartingGame(new TheGame.StartGameCallback(this.StartGameAfter));
	}
	/// <summary>
	/// Success ends the edit menu in the GAMEEND state. A null message shows an empty dialog that
	/// changes scene. Lack of match points offers a match item instead of a dialog, loading the
	/// item stacks first when they are not cached. A regulation violation adds the violated rules
	/// for guild cup and career event preparation replies and stays on the scene. Several statuses
	/// destroy the match data and return false without any dialog. The rest set a message and a
	/// target scene for the OK handler.
	/// </summary>
	private bool StartGameAfter(bool _result, Core.NetworkMessage _message = null)
	{
		if (_result)
		{
			if (this.eEditMenu)
			{
				this.eEditMenu.ForceEnd(FormationMenu.Base.STATE.GAMEEND);
			}
		}
		else
		{
			string message = string.Empty;
			bool sceneChange = false;
			SceneChanger.SceneName next = SceneChanger.SceneName.INVALID;
			if (_message == null)
			{
				sceneChange = true;
			}
			else
			{
				if (_message.Status == StatusCode.NOT_ENOUGH_MATCH_POINT)
				{
					if (GameStateManager.mItemStack.mValue == null)
					{
						ItemManager.mInstance.GetItemStacks(ItemCategoryId.FOR_MATCH, delegate(bool success)
						{
							if (success)
							{
								ItemStack useItemCategory = ItemManager.mInstance.GetUseItemCategory(ItemCategoryId.FOR_MATCH);
								ItemData data = ItemDataManager.Get(useItemCategory.item_id);
								this.CallUseItemDialog(data);
							}
						});
					}
					else
					{
						ItemStack useItemCategory = ItemManager.mInstance.GetUseItemCategory(ItemCategoryId.FOR_MATCH);
						ItemData data = ItemDataManager.Get(useItemCategory.item_id);
						this.CallUseItemDialog(data);
					}
					this.eStartBtn.CancelLock();
					return true;
				}
				if (_message.Status == StatusCode.CUP_REGULATION_VIOLATION)
				{
					message = TextDataManager.Change("MSG_COMMON_D_REGULATION");
					List<RegulationCheck> list = null;
					if (_message.Api == Common.ApiType.GetPreparationGuildCup)
					{
						MessageGetPreparationGuildCup messageGetPreparationGuildCup = _message as MessageGetPreparationGuildCup;
						if (messageGetPreparationGuildCup != null)
						{
							list = messageGetPreparationGuildCup.regulation_check;
						}
					}
					else if (_message.Api == Common.ApiType.GetPreparationCareerEvent)
					{
						MessageGetPreparationCareerEvent messageGetPreparationCareerEvent = _message as MessageGetPreparationCareerEvent;
						if (messageGetPreparationCareerEvent != null)
						{
							list = messageGetPreparationCareerEvent.regulation_check;
						}
					}
					if (list != null)
					{
						message += DeckRegulation.GetViolationText(list, this.game);
					}
				}
				else
				{
					sceneChange = true;
					switch (_message.Status)
					{
					case StatusCode.INVALID_REQUEST_BODY:
						sceneChange = false;
						this.destroyMatchGameData();
						return false;
					case StatusCode.GUILD_CUP_DAY_NOT_MATCH:
					case StatusCode.TRANSACTION_NOT_FOUND:
					case StatusCode.TRANSACTION_ALREADY_COMMITTED:
					case StatusCode.INVALID_TRANSACTION_STATE:
					case StatusCode.CUP_SCHEDULE_NOT_FOUND:
					case StatusCode.CUP_NOT_OPEN:
					case StatusCode.CUP_USER_NOT_JOINED:
					case StatusCode.CAREER_RAID_EXPIRED:
					case StatusCode.CAREER_RAID_STAY_TIME_OVER:
					case StatusCode.USER_NOT_FOUND:
					case StatusCode.NOT_PHASE_OPEN:
					case StatusCode.CUP_GAMES_OVER:
						sceneChange = false;
						this.destroyMatchGameData();
						return false;
					case StatusCode.GUILD_NOT_BELONG:
						sceneChange = false;
						this.destroyMatchGameData();
						return false;
					case StatusCode.GUILD_CUP_NOT_JOIN:
						sceneChange = true;
						this.destroyMatchGameData();
						next = UnionCupDataManager.mUnionCupTopMenuFromScene;
						message = TextDataManager.Change("MSG_ERROR_130");
						break;
					case StatusCode.GUILD_CUP_NOT_OPEN:
						sceneChange = true;
						this.destroyMatchGameData();
						next = UnionCupDataManager.mUnionCupTopMenuFromScene;
						message = TextDataManager.Change("MSG_ERROR_97");
						break;
					case StatusCode.NOT_ENOUGH_GUILD_POINT:
						sceneChange = false;
						message = TextDataManager.Change("MSG_GUILDCUP_D_GUILDCUPUSERMAIN3");
						break;
					case StatusCode.GUILD_CUP_UPPER_LIMIT_TODAY_MATCH:
						sceneChange = false;
						message = TextDataManager.Change("MSG_CUPTOP_D_02");
						break;
					case StatusCode.CAREER_EVENT_AREA_EXPIRED:
						this.destroyMatchGameData();
						CareerDataManager.Instance.mIsLeagueClear = true;
						message = TextDataManager.Change("MSG_GAME_D_FINISHEVENT");
						break;
					default:
						this.destroyMatchGameData();
						return false;
					}
				}
			}
			// Closing the dialog refreshes or changes the scene with the chosen target and fades
			// in when a Fader exists. INVALID as the target is passed as is, for example for the
			// expired career event area.
			DialogManager mInstance = DialogManager.mInstance;
			mInstance.CallAppliDialogBase(message, BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result)
			{
				this.eEditMenu.UpdateScene(sceneChange, next);
			    if (Fader.IsInstance)
                {
                    Fader.Instance.FadeStart(Fader.Type.FADE_IN, 0.25f, false);
                }
			}, true, null, false);
		}
		return true;
	}
	/// <summary>
	/// Tears down the match: the built MatchData, the TheGame object with this.game cleared to
	/// null, the stored match data, the stadium and the opposing team.
	/// </summary>
	private void destroyMatchGameData()
	{
		bool flag = MatchData.IsBuild();
		if (flag)
		{
			MatchData.Destroy();
		}
		if (this.game != null)
		{
			UnityEngine.Object.Destroy(this.game.gameObject);
			this.game = null;
		}
		MatchData.DestroyMatchData();
		StadiumManager.DestroyStadium();
		TeamManager.mInstance.DestroyOpposingTeam();
	}
	/// <summary>
	/// Does nothing when no item data was found. Answer 1 uses one match-category item, and the
	/// result of that use is ignored.
	/// </summary>
	private void CallUseItemDialog(ItemData data)
	{
		if (data == null)
		{
			return;
		}
		string text = TextDataManager.Change("MSG_MATCH_BEFORE_D_USE_ITEM_CHECK1");
		text = StringUtility.Format(text, new object[]
		{
			data.name
		});
		DialogManager mInstance = DialogManager.mInstance;
		mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.YesNo, delegate(Dialog dialog, int result)
		{
			if (result == 1)
			{
				ItemManager.mInstance.ItemUseCategory(ItemCategoryId.FOR_MATCH, delegate(bool flg)
				{
				});
			}
		}, true, null, false);
	}
	/// <summary>
	/// Handles the reply to MessageSaveUserTeam. On success the server's teams replace local data
	/// and the edit team reloads, then a confirmation dialog starts the game on close. On failure
	/// the edit is reset, the launch flag is cleared, the button is unlocked and error handling is
	/// left to SaveTeamError. It returns false when there is no start button.
	/// </summary>
	private bool callbackMessage(Core.NetworkMessage message)
	{
		EditTeamData mEditTeam = TeamManager.mInstance.mEditTeam;
		if (message.IsSuccess)
		{
			MessageSaveUserTeam messageSaveUserTeam = message as MessageSaveUserTeam;
			GameStateManager.UpdateTeamData(messageSaveUserTeam.mUserTeams);
			mEditTeam.Reload();
			DialogManager mInstance = DialogManager.mInstance;
			mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_FORMATION_D_DECKCHECK_05"), BaseDialog.ButtonType.Ok, delegate(Dialog _dialog, int _result)
			{
				this.GameStart();
			}, true, null, false);
			return true;
		}
		mEditTeam.Reset();
		GameStateManager.isSaveAtLaunch = false;
		if (this.eStartBtn != null)
		{
			this.eStartBtn.CancelLock();
			return this.eStartBtn.SaveTeamError(message, null);
		}
		return false;
	}
}
