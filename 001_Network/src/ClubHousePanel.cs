/*
 * A club-house drop target that moves a dragged player out of the reserves into the club's stock
 * through a server request. Init only raises a flag, and the next OnEnable runs ChangePanel.
 * ChangePanel asks the server for the stock count, and InnerChangePanel uses it to turn the action
 * on or off and to set the arrow and lock icons. IconAction checks deck membership first, then
 * sends the stock request. On success it refreshes the owned-footballer and team data, animates
 * the panel and removes it from the ReserveManager. Rejections and failures report true to
 * CallAfterAction, and success reports false.
 */
using Network;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ClubHousePanel : IconPanel
{
	public ReserveManager eReserveManager;

	public Image e_LabelImage;

	public GameObject e_ArrowObj;

	/// <summary>
	/// Set by Init and cleared by the next OnEnable, so the stock-count refresh runs once each time
	/// the panel becomes active after Init.
	/// </summary>
	private bool m_isRequestInit;

	private LockImage m_lockImage;

	/// <summary>
	/// Looks up the LockImage on this GameObject once and reuses it. If none is found, it searches
	/// again on the next access.
	/// </summary>
	private LockImage m_LockImage
	{
		get
		{
			if (this.m_lockImage == null)
			{
				this.m_lockImage = base.gameObject.GetComponent<LockImage>();
			}
			return this.m_lockImage;
		}
	}

	protected override void OnDestroy()
	{
		this.eReserveManager = null;
		this.e_LabelImage = null;
		this.e_ArrowObj = null;
		this.m_isRequestInit = false;
		this.m_lockImage = null;
		base.OnDestroy();
	}

	private void OnEnable()
	{
		if (this.m_isRequestInit)
		{
			this.m_isRequestInit = false;
			this.ChangePanel();
		}
	}

	public override void Init()
	{
		this.m_isRequestInit = true;
	}

	public override void finalize()
	{
		// Unloads the label sprite's texture. The null checks skip the unload when no image or
		// sprite is assigned.
		if (this.e_LabelImage != null && this.e_LabelImage.sprite != null)
		{
			Resources.UnloadAsset(this.e_LabelImage.sprite.texture);
		}
	}

	public override void IconAction(PlayerPanelBase _panel, DragBase _drag = null)
	{
		// When the stock is full, InnerChangePanel has cleared the action. The drop is then
		// rejected with CallAfterAction(true), while an inactive panel returns without calling it
		// at all.
		if (!base.mActionEnable)
		{
			base.CallAfterAction(true);
		}
		else if (!base.gameObject.activeSelf)
		{
			return;
		}
		else
		{
			Player mPlayer = _panel.mPlayer;
			// IsCanMove shows its own dialog when it refuses, so this branch only reports the
			// rejection.
			if (!this.IsCanMove(mPlayer))
			{
				base.CallAfterAction(true);
			}
			else
			{
				MessageSendUserFootballerStocks messageSendUserFootballerStocks = new MessageSendUserFootballerStocks(delegate(Core.NetworkMessage message)
				{
					if (message.IsSuccess)
					{
						MessageSendUserFootballerStocks messageSendUserFootballerStocks2 = message as MessageSendUserFootballerStocks;
						// Keys the returned footballers by id before merging. Two entries with the
						// same id would make ToDictionary throw.
						Dictionary<long, OwnedFootballerData> dictionary = messageSendUserFootballerStocks2.mUserFootballers.ToDictionary((OwnedFootballerData ownedFootballerData) => ownedFootballerData.id);
						GameStateManager.mOwnedFootballerData.UpdateData(dictionary);
						TeamManager mInstance = TeamManager.mInstance;
						// Clears the edit team's reserve flag and drops its reserves from the
						// TeamManager before the server's team data is applied.
						mInstance.mEditTeam.SetReserve(false);
						mInstance.RemovePlayerReserves(mInstance.mEditTeam.mReserves);
						GameStateManager.UpdateTeamData(messageSendUserFootballerStocks2.mUserTeams);
						PlayerPanel playerPanel = _panel as PlayerPanel;
						DragPanel dragPanel = _drag as DragPanel;
						base.StartCoroutine(base.ObjAnim(playerPanel.gameObject, dragPanel.gameObject));
						// If no ReserveManager was assigned, it is found once by its scene path
						// and then cached in the field.
						if (this.eReserveManager == null)
						{
							GameObject gameObject = GameObject.Find("Formation/FormationMenu/Canvas/ReserveList(Clone)");
							this.eReserveManager = gameObject.GetComponent<ReserveManager>();
						}
						this.eReserveManager.DeletePlayer(_panel.gameObject);
						base.CallAfterAction(false);
						return true;
					}
					base.CallAfterAction(true);
					// The callback's result is whether ErrorMessage showed a dialog for this
					// status.
					return this.ErrorMessage(message.Status);
				}, (int)mPlayer.mNumberInTheClub);
				messageSendUserFootballerStocks.Send();
			}
		}
	}

	/// <summary>
	/// Only CANNOT_SEND_STOCK_ON_DECK produces text and a dialog, returning true. The other four
	/// listed codes, and any unlisted code, leave the text empty and return false.
	/// </summary>
	private bool ErrorMessage(StatusCode _code)
	{
		string text = string.Empty;
		switch (_code)
		{
		case StatusCode.TOO_MANY_USER_STOCKS:
		case StatusCode.CANNOT_SEND_STOCK_ON_TRADE:
		case StatusCode.CANNOT_SEND_STOCK_ON_ABROAD:
		case StatusCode.USER_FOOTBALLER_NOT_FOUND:
			break;
		case StatusCode.CANNOT_SEND_STOCK_ON_DECK:
			text = TextDataManager.Change("MSG_FORMATION_D_DECKCHECK_03");
			text = StringUtility.Format(text, new object[5]);
			break;
		}
		if (text.Length != 0)
		{
			DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, delegate(Dialog _dialog, int _result)
			{
			}, true, null, false);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Checks deck numbers 1 through MAX_DECK_NUM. Each deck that contains the player adds its name
	/// to the array and makes the result false. For example, a player in decks 2 and 4 fills slots
	/// 0 and 1 with those deck names, leaves the other slots empty, and the dialog shows those
	/// names.
	/// </summary>
	private bool IsCanMove(Player _player)
	{
		if (_player == null)
		{
			return false;
		}
		bool result = true;
		DialogManager mInstance = DialogManager.mInstance;
		long mNumberInTheClub = _player.mNumberInTheClub;
		int intValue = GameConstantDataManager.Get("MAX_DECK_NUM").intValue;
		string[] array = new string[intValue];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = string.Empty;
		}
		int num = 0;
		for (int j = 1; j <= intValue; j++)
		{
			TeamData teamData = GameStateManager.GetTeamData(j);
			if (teamData != null)
			{
				if (teamData.IsPlayerInTeam(mNumberInTheClub))
				{
					array[num] = teamData.deck_name;
					num++;
					result = false;
				}
			}
		}
		if (!result)
		{
			string format = "MSG_FORMATION_D_DECKCHECK_03";
			format = TextDataManager.Change(format);
			format = StringUtility.Format(format, new object[]
			{
				array[0],
				array[1],
				array[2],
				array[3],
				array[4]
			});
			mInstance.CallAppliDialogBase(format, BaseDialog.ButtonType.Ok, delegate(Dialog _dialog, int _result)
			{
			}, true, null, false);
		}
		return result;
	}

	protected override GameObject Clone(GameObject _obj)
	{
		// Builds a display copy of a PlayerPanel and removes the DragAndDrop component from that
		// copy. It returns null when the object has no PlayerPanel or when cloning fails.
		PlayerPanel component = _obj.GetComponent<PlayerPanel>();
		if (component == null)
		{
			return null;
		}
		PlayerPanelBase playerPanelBase = component.Clone();
		if (playerPanelBase == null)
		{
			return null;
		}
		DragAndDrop component2 = playerPanelBase.gameObject.GetComponent<DragAndDrop>();
		if (component2 != null)
		{
			UnityEngine.Object.Destroy(component2);
		}
		playerPanelBase.Disp(true);
		return playerPanelBase.gameObject;
	}

	protected override void ChangePanel()
	{
		// Only the total count from the reply is used. FILTER_RESULT_NOT_FOUND is handled like
		// success, so an empty result still updates the panel.
		MessageGetUserFootballerStocks messageGetUserFootballerStocks = new MessageGetUserFootballerStocks(delegate(Core.NetworkMessage message)
		{
			MessageGetUserFootballerStocks messageGetUserFootballerStocks2 = message as MessageGetUserFootballerStocks;
			if (messageGetUserFootballerStocks2 != null)
			{
				if (message.IsSuccess || message.Status == StatusCode.FILTER_RESULT_NOT_FOUND)
				{
					this.InnerChangePanel(messageGetUserFootballerStocks2.mTotalCount);
					return true;
				}
			}
			return false;
		}, new int?(1), null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, new int?(0));
		messageGetUserFootballerStocks.Send();
	}

	private void InnerChangePanel(int _total)
	{
		// Stock at or above MAX_FOOTBALLER_STOCK disables the action. For example, with a maximum
		// of 100, a total of 99 keeps it on and 100 turns it off.
		if (_total >= GameConstantDataManager.Get("MAX_FOOTBALLER_STOCK").intValue)
		{
			base.m_actionEnable = false;
		}
		else
		{
			base.m_actionEnable = true;
		}
		if (this.e_ArrowObj != null)
		{
			// The arrow and the lock always show opposite states. Both are updated only when
			// e_ArrowObj is assigned.
			bool flag = base.m_actionEnable && true;
			this.e_ArrowObj.SetActive(flag);
			this.m_LockImage.mLocked = !flag;
		}
	}
}
