/*
 * Shows the player's disciple list and the current teacher award, and runs a state machine that
 * shares an invitation message on Facebook, Twitter or LINE and then reports the share to the
 * server. Start fills the localized labels, starts the telop and calls setParam, which rebuilds
 * the scroll list and the award display from InviteManager data. Each share button sets m_snsType
 * and puts m_status in LINK. Update then moves m_status through the link, login, post and send
 * steps; dialog callbacks and callbackMessage also write m_status. Server replies are stored in
 * InviteManager before the screen is redrawn, and DONE resets both fields so another share can
 * start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DiscipleWanted : MonoBehaviour
{
	/// <summary>
	/// Network chosen for a share. FACEBOOK, TWITTER and LINE are 0, 1 and 2, the same order as the
	/// indices of the per-network label arrays. NUM bounds the valid values in snsStart, and
	/// INVALID means no share is running.
	/// </summary>
	public enum SnsType
	{
		FACEBOOK = 0,
		TWITTER = 1,
		LINE = 2,
		NUM = 3,
		INVALID = -1
	}

	/// <summary>
	/// Steps of the share flow driven by Update. Some waiting states are left only from outside
	/// Update: POST_SNS_MESSAGE_DIALOG_WAIT by the confirm dialog callback, CALLBACK_WAIT when
	/// callbackMessage handles a successful spread result, and LINK_FAILED for LINE by the
	/// uninstall dialog callback.
	/// </summary>
	public enum Status
	{
		NONE = 0,
		LINK = 1,
		LINK_WAIT = 2,
		LINK_FAILED = 3,
		LOGIN = 4,
		LOGIN_WAIT = 5,
		LOGIN_FAILED = 6,
		POST_SNS_MESSAGE_DIALOG = 7,
		POST_SNS_MESSAGE_DIALOG_WAIT = 8,
		POST_SNS_MESSAGE_DIALOG_CANCEL = 9,
		POST_SNS_MESSAGE = 10,
		POST_SNS_MESSAGE_WAIT = 11,
		POST_SNS_MESSAGE_FAILED = 12,
		SEND_MESSAGE = 13,
		CALLBACK_WAIT = 14,
		CALLBACK_END = 15,
		DONE = 16,
		ALL = 17,
		INVALID = -1
	}

	public CampaignTelopScroll e_CampaignTelopScroll;

	public Text e_TitleText;

	public Text e_DiscipleSubTitleText;

	public Text e_AwardTitleText;

	public GameObject e_AwardConditionObj;

	public Text e_AwardConditionText;

	public GameObject e_ItemBase;

	public GameObject e_ItemImage;

	public Text e_AwardItemNumText;

	public GameObject e_PlayerBase;

	public RawImage e_PlayerImage;

	public GameObject e_AwardButtonObj;

	public Text e_AwardButtonText;

	public Text e_NotAwardText;

	/// <summary>
	/// The three per-network arrays below are indexed 0 Facebook, 1 Twitter, 2 LINE, both in Start
	/// and in updateLimitTimeText.
	/// </summary>
	public Text[] e_NextText = new Text[3];

	public RemainingTime[] e_NextTimeText = new RemainingTime[3];

	public Text[] e_GetAwardText = new Text[3];

	public Text e_DiscipleListText;

	public Text e_CurrentDiscipleText;

	public Text e_CurrentDiscipleNum;

	public Text e_GraduatedDiscipleText;

	public Text e_GraduatedDiscipleNum;

	public Text e_TotalDiscipleText;

	public Text e_TotalDiscipleNum;

	public Text e_NotDiscipleText;

	public GameObject e_PageBase;

	public GameObject e_PageLeft;

	public GameObject e_PageRight;

	public Text e_MoleculeNum;

	public Text e_DenominatorNum;

	public Text e_SlashText;

	public ScrollRect e_ScrollRect;

	public RectTransform e_ScrollRectTransform;

	public RectTransform e_ContentRectTransform;

	public string e_PanelPrefab;

	public GameObject e_ScrollBar;

	public GridLayoutGroup e_Layout;

	/// <summary>
	/// Campaign type keys given to the telop scroll in campaignInit.
	/// </summary>
	public static readonly string[] mCampaignTypeTbl = new string[2] { "CAMPAIGN_TYPE_TEACHER_AWARD_UP", "CAMPAIGN_TYPE_TEACHER_TELOP" };

	/// <summary>
	/// Network of the share in progress. While it is not INVALID, snsIsWorking is true and the
	/// share buttons do nothing.
	/// </summary>
	private SnsType m_snsType = SnsType.INVALID;

	/// <summary>
	/// Seconds left before updateLimitTimeText refreshes the countdown labels again. It counts down
	/// by unscaled frame time and is reset to WAIT_TIME after each refresh.
	/// </summary>
	private float m_waitTime;

	private readonly float WAIT_TIME = 1f;

	private Status m_status;

	/// <summary>
	/// Localized invitation text picked by the share button. It is shown in the Twitter confirm
	/// dialog and sent as the post body.
	/// </summary>
	private string m_postMessage = string.Empty;

	/// <summary>
	/// Temporary avatar used only as the source for the award player's picture. SetFaceImage
	/// destroys it once rendering is done, and the next CreateAvatarImage also replaces it.
	/// </summary>
	private PlayerAvatar.AvatarController m_avatar;

	/// <summary>
	/// Set by ListUpdate and consumed once by setParam, which then scrolls the list back to the
	/// top.
	/// </summary>
	private bool m_isReset;

	/// <summary>
	/// Count of Update frames, not seconds, that LOGIN_WAIT keeps waiting after Facebook reports
	/// that login has finished.
	/// </summary>
	private int m_facebookLoginWaitTimerDefault = 60;

	private int m_facebookLoginWaitTimer;

	/// <summary>
	/// Panels currently in the scroll content, in the order they were added. AddObject and
	/// DeleteObject keep this list and the content height in step.
	/// </summary>
	private List<GameObject> m_objectList = new List<GameObject>();

	private void Awake()
	{
	}

	private void campaignInit()
	{
		e_CampaignTelopScroll.AllClear();
		e_CampaignTelopScroll.AddType(mCampaignTypeTbl);
		e_CampaignTelopScroll.AddString(TextDataManager.Change("MSG_FOLLOWERSCOUT_T_ANNOUNCE"));
		e_CampaignTelopScroll.startTelop(0);
	}

	/// <summary>
	/// Every label reference is null-checked, so a label left unassigned in the scene is skipped.
	/// The campaign telop and the list are then built from InviteManager's cached data.
	/// </summary>
	private void Start()
	{
		Sound.Play(Sound.BGM.ID_001, true);
		m_snsType = SnsType.INVALID;
		m_status = Status.NONE;
		if (e_TitleText != null)
		{
			e_TitleText.text = TextDataManager.Change("MSG_FOLLOWERSCOUT_T_TITLE");
		}
		if (e_DiscipleSubTitleText != null)
		{
			e_DiscipleSubTitleText.text = TextDataManager.Change("MSG_FOLLOWERSCOUT_T_SUBTITLE_SCOUT");
		}
		if (e_AwardTitleText != null)
		{
			e_AwardTitleText.text = TextDataManager.Change("MSG_FOLLOWERSCOUT_T_SUBTITLE_AWARD");
		}
		if (e_AwardButtonText != null)
		{
			e_AwardButtonText.text = TextDataManager.Change("MSG_FOLLOWINFO_B_AWARDSLIST");
		}
		if (e_NotAwardText != null)
		{
			e_NotAwardText.text = TextDataManager.Change("MSG_FOLLOWER_T_COMPLETE");
		}
		if (e_DiscipleListText != null)
		{
			e_DiscipleListText.text = TextDataManager.Change("MSG_FOLLOWERSCOUT_T_SUBTITLE_LIST");
		}
		if (e_CurrentDiscipleText != null)
		{
			e_CurrentDiscipleText.text = TextDataManager.Change("MSG_FOLLOWERLIST_T_FOLLOWER1");
		}
		if (e_GraduatedDiscipleText != null)
		{
			e_GraduatedDiscipleText.text = TextDataManager.Change("MSG_FOLLOWERLIST_T_TOTALEFOLLOWER1");
		}
		if (e_TotalDiscipleText != null)
		{
			e_TotalDiscipleText.text = TextDataManager.Change("MSG_FOLLOWERLIST_T_ALLFOLLOWER1");
		}
		if (e_NotDiscipleText != null)
		{
			e_NotDiscipleText.text = TextDataManager.Change("MSG_FOLLOWERLIST_T_TEXT1");
		}
		if (e_GetAwardText[0] != null)
		{
			e_GetAwardText[0].text = TextDataManager.Change("MSG_FOLLOWERSCOUT_T_REWARDGET_FACEBOOK");
		}
		if (e_GetAwardText[1] != null)
		{
			e_GetAwardText[1].text = TextDataManager.Change("MSG_FOLLOWERSCOUT_T_REWARDGET_TWITTER");
		}
		if (e_GetAwardText[2] != null)
		{
			e_GetAwardText[2].text = TextDataManager.Change("MSG_FOLLOWERSCOUT_T_REWARDGET_LINE");
		}
		if (e_NextText[0] != null)
		{
			e_NextText[0].text = TextDataManager.Change("MSG_FOLLOWERSCOUT_T_TIMELEFT_FACEBOOK");
		}
		if (e_NextText[1] != null)
		{
			e_NextText[1].text = TextDataManager.Change("MSG_FOLLOWERSCOUT_T_TIMELEFT_TWITTER");
		}
		if (e_NextText[2] != null)
		{
			e_NextText[2].text = TextDataManager.Change("MSG_FOLLOWERSCOUT_T_TIMELEFT_LINE");
		}
		if (e_PageBase != null)
		{
			e_PageBase.SetActive(false);
		}
		campaignInit();
		setParam();
	}

	private void Update()
	{
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		// Each case makes at most one transition per frame. States with no case fall to default
		// and wait for a dialog or network callback to move them on.
		switch (m_status)
		{
		default:
			break;
		case Status.NONE:
			break;
		case Status.LINK:
			Sound.PlayDecideSE();
			// When Facebook is already logged in, the link and login steps are skipped and the
			// flow goes straight to posting after the app link is requested.
			if (m_snsType == SnsType.FACEBOOK && SocialNetwork.Instance.FacebookIsLoggedIn())
			{
				FacebookManager.Instance.FBMGetAppLink();
				m_status = Status.POST_SNS_MESSAGE;
				break;
			}
			snsLink();
			m_status = Status.LINK_WAIT;
			break;
		case Status.LINK_WAIT:
			// For all three networks snsIsLinkEnd is true, so this resolves on the frame after
			// snsLink. Link fails only for LINE when the app is not installed, and the LINE case
			// shows the uninstall dialog.
			if (snsIsLinkEnd())
			{
				if (snsIsLinkSucceeded())
				{
					m_status = Status.LOGIN;
				}
				else
				{
					if (m_snsType == SnsType.LINE)
					{
						procLineUnInstallDialog();
					}
					m_status = Status.LINK_FAILED;
				}
			}
			break;
		case Status.LINK_FAILED:
			// A LINE failure stays here until the OK callback of procLineUnInstallDialog sets
			// DONE.
			if (m_snsType != SnsType.LINE)
			{
				m_status = Status.DONE;
			}
			break;
		case Status.LOGIN:
			snsLogin();
			m_status = Status.LOGIN_WAIT;
			break;
		case Status.LOGIN_WAIT:
			if (!snsIsLoginEnd())
			{
				break;
			}
			// Example: snsLogin sets the timer to 60. Once login has finished, the pre-decrement
			// gives 59, 58, … and breaks each frame. On the 60th such frame the timer reaches 0
			// and success is checked.
			if (m_snsType == SnsType.FACEBOOK && --m_facebookLoginWaitTimer > 0)
			{
				break;
			}
			if (snsIsLoginSucceeded())
			{
				// Twitter goes through a confirmation dialog before posting. Facebook and LINE
				// post immediately.
				if (m_snsType == SnsType.TWITTER)
				{
					m_status = Status.POST_SNS_MESSAGE_DIALOG;
				}
				else
				{
					m_status = Status.POST_SNS_MESSAGE;
				}
			}
			else
			{
				// procLoginSucceededDialog shows the login-failed text. The flow reaches DONE on
				// the next frame without waiting for that dialog, whose callback also sets DONE.
				procLoginSucceededDialog();
				m_status = Status.LOGIN_FAILED;
			}
			break;
		case Status.LOGIN_FAILED:
			m_status = Status.DONE;
			break;
		case Status.POST_SNS_MESSAGE_DIALOG:
			// The dialog callback moves the flow from the _WAIT state to POST_SNS_MESSAGE on Yes,
			// and to the cancel state otherwise.
			procPostMessageDialog();
			m_status = Status.POST_SNS_MESSAGE_DIALOG_WAIT;
			break;
		case Status.POST_SNS_MESSAGE_DIALOG_CANCEL:
			m_status = Status.DONE;
			break;
		// snsPostMessage may set POST_SNS_MESSAGE_FAILED itself when the Facebook URL is missing;
		// the flow then ends as failed instead of waiting for a post that was never made.
		case Status.POST_SNS_MESSAGE:
			snsPostMessage();
			if (m_status == Status.POST_SNS_MESSAGE)
			{
				m_status = Status.POST_SNS_MESSAGE_WAIT;
			}
			break;
		case Status.POST_SNS_MESSAGE_WAIT:
			// For LINE the post ends and succeeds at once, so LINE always reaches SEND_MESSAGE.
			if (snsIsPostMessageEnd())
			{
				if (snsIsPostMessageSucceeded())
				{
					m_status = Status.SEND_MESSAGE;
				}
				else
				{
					m_status = Status.POST_SNS_MESSAGE_FAILED;
				}
			}
			break;
		case Status.POST_SNS_MESSAGE_FAILED:
			m_status = Status.DONE;
			break;
		case Status.SEND_MESSAGE:
			// The spread result is sent to the server. CALLBACK_WAIT then holds until
			// callbackMessage sets CALLBACK_END.
			snsSendMessage();
			m_status = Status.CALLBACK_WAIT;
			break;
		case Status.CALLBACK_END:
			m_status = Status.DONE;
			break;
		case Status.DONE:
			// snsDone returns to NONE and INVALID, which enables the share buttons again.
			snsDone();
			break;
		}
		// Called on every active frame in any state, but it does real work only once per
		// WAIT_TIME.
		updateLimitTimeText();
	}

	/// <summary>
	/// For each network, the countdown is shown and the "get award" label hidden only when a
	/// release time exists, GameStateManager.IsWithinTheTime accepts it, and it is not the zero
	/// timestamp. Otherwise the countdown is hidden and the award label is shown.
	/// </summary>
	private void updateLimitTimeText()
	{
		InviteManager instance = InviteManager.Instance;
		m_waitTime -= Time.unscaledDeltaTime;
		// Example: setParam sets m_waitTime to 0, so the first call drops below zero, refreshes
		// and resets it to 1. The frames in the following second only subtract.
		if (!(m_waitTime > 0f))
		{
			m_waitTime = WAIT_TIME;
			// With no spread-time data, the timer is still reset but the labels keep whatever
			// state they had.
			if (instance.mSpreadTime == null)
			{
				return;
			}
			// active starts false for each network, so a missing release time hides that network's
			// countdown.
			bool active = false;
			if (instance.mSpreadTime.facebook_spread_release_time != null)
			{
				TimeSpan outTimeSpan = new TimeSpan(0L);
				if (GameStateManager.IsWithinTheTime(0, null, instance.mSpreadTime.facebook_spread_release_time, out outTimeSpan) && !instance.mSpreadTime.facebook_spread_release_time.Equals("0000-00-00 00:00:00"))
				{
					active = true;
					e_NextTimeText[0].SetType(RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.NONE);
					e_NextTimeText[0].SetTime(0, instance.mSpreadTime.facebook_spread_release_time, true);
				}
			}
			e_NextText[0].gameObject.SetActive(active);
			e_NextTimeText[0].gameObject.SetActive(active);
			e_GetAwardText[0].gameObject.SetActive(!active);
			active = false;
			if (instance.mSpreadTime.twitter_spread_release_time != null)
			{
				TimeSpan outTimeSpan2 = new TimeSpan(0L);
				if (GameStateManager.IsWithinTheTime(0, null, instance.mSpreadTime.twitter_spread_release_time, out outTimeSpan2) && !instance.mSpreadTime.twitter_spread_release_time.Equals("0000-00-00 00:00:00"))
				{
					active = true;
					e_NextTimeText[1].SetType(RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.NONE);
					e_NextTimeText[1].SetTime(0, instance.mSpreadTime.twitter_spread_release_time, true);
				}
			}
			e_NextText[1].gameObject.SetActive(active);
			e_NextTimeText[1].gameObject.SetActive(active);
			e_GetAwardText[1].gameObject.SetActive(!active);
			active = false;
			if (instance.mSpreadTime.line_spread_release_time != null)
			{
				TimeSpan outTimeSpan3 = new TimeSpan(0L);
				if (GameStateManager.IsWithinTheTime(0, null, instance.mSpreadTime.line_spread_release_time, out outTimeSpan3) && !instance.mSpreadTime.line_spread_release_time.Equals("0000-00-00 00:00:00"))
				{
					active = true;
					e_NextTimeText[2].SetType(RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.NONE);
					e_NextTimeText[2].SetTime(0, instance.mSpreadTime.line_spread_release_time, true);
				}
			}
			e_NextText[2].gameObject.SetActive(active);
			e_NextTimeText[2].gameObject.SetActive(active);
			e_GetAwardText[2].gameObject.SetActive(!active);
		}
	}

	public void OnButtonClickHelp()
	{
		HelpDefine.HelpID help_id = HelpDefine.HelpID.help_120;
		StartCoroutine(HelpWindowManager.mInstance.Open(help_id));
	}

	public void OnButtonClickFacebook()
	{
		if (!snsIsWorking())
		{
			m_postMessage = TextDataManager.Change("MSG_INVITATION_FACEBOOK_CY");
			snsStart(SnsType.FACEBOOK);
		}
	}

	public void OnButtonClickTwitter()
	{
		if (!snsIsWorking())
		{
			m_postMessage = TextDataManager.Change("MSG_INVITATION_TWITTER_CY");
			snsStart(SnsType.TWITTER);
		}
	}

	public void OnButtonClickLine()
	{
		if (!snsIsWorking())
		{
			m_postMessage = TextDataManager.Change("MSG_INVITATION_LINE_CY");
			snsStart(SnsType.LINE);
		}
	}

	public void OnButtonClickReward()
	{
		Sound.PlayDecideSE();
		// The web view opens only when this constant exists and an award-info URL record is found
		// for the user's division and region group. Otherwise the click only plays the sound.
		if (GameConstantDataManager.Get("URL_WEBVIEW_TYPE_SPREAD_FACEBOOK_GRAPH") != null)
		{
			WebViewUrlData urlFromUrlType = WebViewUrlDataManager.GetUrlFromUrlType(GameStateManager.mUserData.mValue.division_id, GameStateManager.mUserRegionGroup, GameConstantDataManager.Get("URL_WEBVIEW_TYPE_TEACHER_AWARD").intValue, true);
			if (urlFromUrlType != null)
			{
				string uRL = urlFromUrlType.GetURL(null);
				DialogManager.mInstance.CallWebViewDialog(WebViewDialog.ButtonType.Close, TextDataManager.Change("MSG_WEBCOMMON_T_TITLE_AWARDINFO"), string.Empty, uRL, false, delegate
				{
				}, false);
			}
		}
	}

	/// <summary>
	/// Rebuilds the whole screen from InviteManager's cached data: it clears the panels, adds one
	/// panel per student user, sets the scroll bar and scroll position, and fills the counts and
	/// the next award. It runs from Start, from ListUpdate(false), and after a successful
	/// GetTeacherDisciples reply.
	/// </summary>
	private void setParam()
	{
		Reset();
		InviteManager instance = InviteManager.Instance;
		if (instance.mStudentUsers != null)
		{
			for (int i = 0; i < instance.mStudentUsers.Count; i++)
			{
				GameObject gameObject = null;
				gameObject = AddObjectPrefab(e_PanelPrefab);
				if (gameObject != null)
				{
					InvitePanel component = gameObject.GetComponent<InvitePanel>();
					if (component != null)
					{
						component.SetParam(instance.mStudentUsers[i].other_user, 0, instance.mStudentUsers[i].cheer_release_time, InvitePanel.PanelType.DISCIPLE, null, this);
					}
				}
			}
		}
		if (e_ScrollBar != null)
		{
			RectTransform scrollRectTransform = e_ScrollRectTransform;
			RectTransform contentRectTransform = e_ContentRectTransform;
			// The scroll bar is shown only when the content, grown by AddObject, is taller than
			// the visible scroll area.
			if (scrollRectTransform != null && contentRectTransform != null)
			{
				if (scrollRectTransform.sizeDelta.y < contentRectTransform.sizeDelta.y)
				{
					e_ScrollBar.SetActive(true);
				}
				else
				{
					e_ScrollBar.SetActive(false);
				}
			}
		}
		if (m_isReset)
		{
			m_isReset = false;
			if (e_ScrollRect != null)
			{
				e_ScrollRect.verticalNormalizedPosition = 1f;
			}
		}
		// If mStudentUsers is null, the empty-list label keeps its previous state.
		if (e_NotDiscipleText != null && instance.mStudentUsers != null)
		{
			if (instance.mStudentUsers.Count <= 0)
			{
				e_NotDiscipleText.gameObject.SetActive(true);
			}
			else
			{
				e_NotDiscipleText.gameObject.SetActive(false);
			}
		}
		if (e_CurrentDiscipleNum != null)
		{
			if (instance.mStudentUsers != null)
			{
				// A null student list is shown as a count of 0.
				e_CurrentDiscipleNum.text = string.Format(TextDataManager.Change("MSG_FOLLOWERLIST_T_FOLLOWER2"), instance.mStudentUsers.Count);
			}
			else
			{
				e_CurrentDiscipleNum.text = string.Format(TextDataManager.Change("MSG_FOLLOWERLIST_T_FOLLOWER2"), 0);
			}
		}
		if (e_GraduatedDiscipleNum != null)
		{
			e_GraduatedDiscipleNum.text = string.Format(TextDataManager.Change("MSG_FOLLOWERLIST_T_TOTALEFOLLOWER2"), instance.mStudentGraduateCount);
		}
		if (e_TotalDiscipleNum != null)
		{
			e_TotalDiscipleNum.text = string.Format(TextDataManager.Change("MSG_FOLLOWERLIST_T_TOTALEFOLLOWER2"), instance.mStudentTotalCount);
		}
		// The award table is loaded on first use if it holds no records.
		if (DataBase.ManagerBase<TeacherAwardDataManager, TeacherAwardData>.Count == 0L)
		{
			DataBase.ManagerBase<TeacherAwardDataManager, TeacherAwardData>.Instance.Load(-1);
		}
		// The award shown depends on the total disciple count. When none is found, the else branch
		// hides the condition and reward and shows e_NotAwardText.
		TeacherAwardData teacherAward = TeacherAwardDataManager.GetTeacherAward(instance.mStudentTotalCount);
		if (teacherAward != null)
		{
			if (e_AwardConditionText != null)
			{
				e_AwardConditionText.text = string.Format(TextDataManager.Change("MSG_FOLLOWERSCOUT_T_AWARD_CONDITIONS"), teacherAward.award_value);
			}
			if (e_ItemBase != null)
			{
				e_ItemBase.SetActive(false);
			}
			if (e_PlayerBase != null)
			{
				e_PlayerBase.SetActive(false);
			}
			if (e_NotAwardText != null)
			{
				e_NotAwardText.gameObject.SetActive(false);
			}
			// Only the first entry of the award's item list is displayed. num stays 0 unless that
			// entry resolves to a known item or footballer.
			int num = 0;
			if (teacherAward.m_TeacherAwardItemList != null && teacherAward.m_TeacherAwardItemList.Count > 0)
			{
				int target_type = teacherAward.m_TeacherAwardItemList[0].target_type;
				int target_value = teacherAward.m_TeacherAwardItemList[0].target_value;
				if (target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue)
				{
					// The item id goes through substitution before both the lookup and the image,
					// so the picture matches the substituted item.
					int id = SubstituteItemDataManager.Substitute(target_value, true);
					ItemData itemData = DataBase.ManagerBase<ItemDataManager, ItemData>.Get(id);
					if (itemData != null)
					{
						num = teacherAward.m_TeacherAwardItemList[0].cnt;
						if (e_ItemBase != null)
						{
							e_ItemBase.SetActive(true);
						}
						if (e_ItemImage != null)
						{
							GameCommonManager.SetItemImage(e_ItemImage, id);
						}
					}
				}
				else if (target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue)
				{
					CommonFootballerData commonFootballerData = DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.Get(target_value);
					if (commonFootballerData != null)
					{
						num = teacherAward.m_TeacherAwardItemList[0].cnt;
						if (e_PlayerBase != null)
						{
							e_PlayerBase.SetActive(true);
						}
						// The picture is produced asynchronously; SetFaceImage fills e_PlayerImage
						// when the render finishes.
						StartCoroutine(CreateAvatarImage(target_value));
					}
				}
				else if (target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue)
				{
					// A max-footballer reward is displayed through its underlying
					// pc_footballer_id.
					MaxFootballerData maxFootballerData = MaxFootballerDataManager.Get(target_value);
					if (maxFootballerData != null)
					{
						CommonFootballerData commonFootballerData2 = DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.Get(maxFootballerData.pc_footballer_id);
						if (commonFootballerData2 != null)
						{
							num = teacherAward.m_TeacherAwardItemList[0].cnt;
							if (e_PlayerBase != null)
							{
								e_PlayerBase.SetActive(true);
							}
							StartCoroutine(CreateAvatarImage(maxFootballerData.pc_footballer_id));
						}
					}
				}
			}
			if (e_AwardButtonObj != null)
			{
				e_AwardButtonObj.SetActive(true);
			}
			if (e_AwardItemNumText != null)
			{
				e_AwardItemNumText.text = string.Format(TextDataManager.Change("MSG_COMMON_T_ITEMNUM"), num);
			}
		}
		else
		{
			if (e_AwardConditionObj != null)
			{
				e_AwardConditionObj.SetActive(false);
			}
			if (e_ItemBase != null)
			{
				e_ItemBase.SetActive(false);
			}
			if (e_PlayerBase != null)
			{
				e_PlayerBase.SetActive(false);
			}
			if (e_AwardButtonObj != null)
			{
				e_AwardButtonObj.SetActive(true);
			}
			if (e_NotAwardText != null)
			{
				e_NotAwardText.gameObject.SetActive(true);
			}
		}
		// Zeroing the timer makes the following call refresh the countdown labels immediately, not
		// up to a second later.
		m_waitTime = 0f;
		updateLimitTimeText();
	}

	public GameObject AddObjectPrefab(string prefab_name)
	{
		// The prefab is loaded from Resources by name on each call, and the instance is added to
		// the scroll content at once.
		UnityEngine.Object original = Resources.Load(prefab_name);
		GameObject gameObject = UnityEngine.Object.Instantiate(original) as GameObject;
		AddObject(gameObject);
		return gameObject;
	}

	/// <summary>
	/// Grows the content height by one grid cell plus spacing for each panel, so each panel adds
	/// one row of height. Parenting with worldPositionStays false keeps the prefab's local layout
	/// values.
	/// </summary>
	public void AddObject(GameObject obj)
	{
		RectTransform contentRectTransform = e_ContentRectTransform;
		float y = contentRectTransform.sizeDelta.y;
		obj.transform.SetParent(e_ScrollRect.content.transform, false);
		m_objectList.Add(obj);
		y += e_Layout.cellSize.y;
		y += e_Layout.spacing.y;
		contentRectTransform.sizeDelta = new Vector2(contentRectTransform.sizeDelta.x, y);
	}

	/// <summary>
	/// Reverses AddObject's height change, then detaches and destroys the panel.
	/// </summary>
	public void DeleteObject(GameObject obj)
	{
		RectTransform contentRectTransform = e_ContentRectTransform;
		float y = contentRectTransform.sizeDelta.y;
		m_objectList.Remove(obj);
		y -= e_Layout.cellSize.y;
		y -= e_Layout.spacing.y;
		contentRectTransform.sizeDelta = new Vector2(contentRectTransform.sizeDelta.x, y);
		obj.transform.SetParent(null);
		UnityEngine.Object.Destroy(obj);
	}

	public void Reset()
	{
		// DeleteObject removes each panel from the list, so the loop deletes index 0 Count times.
		// The content height is then set to just the vertical padding. Example: padding 10 and 10,
		// cell 100, spacing 5 and three panels gives 20 + 3 × 105 = 335 after setParam.
		if (m_objectList != null)
		{
			for (int num = m_objectList.Count - 1; num >= 0; num--)
			{
				DeleteObject(m_objectList[0]);
			}
			m_objectList.Clear();
			// Uses Unity's object truthiness, so the height reset is skipped when the content
			// object is missing or destroyed.
			if ((bool)e_ScrollRect.content)
			{
				RectTransform contentRectTransform = e_ContentRectTransform;
				int num2 = e_Layout.padding.top + e_Layout.padding.bottom;
				contentRectTransform.sizeDelta = new Vector2(contentRectTransform.sizeDelta.x, num2);
			}
		}
	}

	/// <summary>
	/// true fetches fresh disciple data, and setParam then runs inside callbackMessage; false
	/// redraws from cached data. m_isReset is stored first so that this later setParam scrolls back
	/// to the top.
	/// </summary>
	public void ListUpdate(bool is_reset)
	{
		m_isReset = is_reset;
		if (is_reset)
		{
			new Network.MessageGetTeacherDisciples(callbackMessage, 1, SceneDefine.m_MasterCheckList[16]).Send();
		}
		else
		{
			setParam();
		}
	}

	/// <summary>
	/// The id is substituted, and footballer 1 is used when no record is found. The uniform number
	/// depends on position: FW 9, MF 7, DF 5, GK 1. Any earlier avatar is destroyed first. The new
	/// one is hidden and moved 1000 units down, then a 256-size shop-icon render is requested with
	/// SetFaceImage as the callback. The coroutine yields once after the request; the render
	/// finishes later.
	/// </summary>
	private IEnumerator CreateAvatarImage(int _player_id)
	{
		int player_id = SubstituteFootballerDataManager.Substitute(_player_id, true);
		CommonFootballerData data = DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.Get(player_id);
		if (data == null)
		{
			data = DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.Get(1);
		}
		PlayerAvatar.AvatarInfomation avatarInfo = new PlayerAvatar.AvatarInfomation();
		avatarInfo.SetInfomation(data.GetPersonAvatarInfomation());
		UniformAvatarInfomation uniformInfo = new UniformAvatarInfomation();
		avatarInfo.SetInfomation(uniformInfo, data.position_id);
		switch (data.position_id)
		{
		case Player.category.FW:
			avatarInfo.uniformNumber = 9;
			break;
		case Player.category.MF:
			avatarInfo.uniformNumber = 7;
			break;
		case Player.category.DF:
			avatarInfo.uniformNumber = 5;
			break;
		case Player.category.GK:
			avatarInfo.uniformNumber = 1;
			break;
		}
		if (m_avatar != null)
		{
			UnityEngine.Object.Destroy(m_avatar.gameObject);
			m_avatar = null;
		}
		m_avatar = PlayerAvatar.AvatarController.Create(avatarInfo, true, false);
		m_avatar.transform.SetParent(base.transform, false);
		m_avatar.PlayAnimation(PlayerAvatar.AnimationId.F_Halfspeed, PlayMode.StopSameLayer);
		m_avatar.name = data.name;
		m_avatar.SetVisible(false);
		Transform component = m_avatar.GetComponent<Transform>();
		component.localPosition = new Vector3(0f, -1000f, 0f);
		RenderPlayer.RenderSetting renderSetting = new RenderPlayer.RenderSetting();
		renderSetting.mMotion = "StatusStandB";
		renderSetting.mMotionNormalizedTime = 0.5f;
		renderSetting.mCameraType = RenderPlayer.CameraType.SHOP_ICON;
		renderSetting.mSize = RenderPlayer.ResolutionSize.SIZE_256;
		RenderPlayer.mInstance.RenderRequest(m_avatar, renderSetting, SetFaceImage, false, RenderPlayer.Priority.LAST);
		yield return true;
	}

	/// <summary>
	/// Before assigning the new texture, the previous one is unloaded through
	/// Resources.UnloadAsset. The temporary avatar is cleaned and destroyed here, since it is
	/// needed only for the render.
	/// </summary>
	private void SetFaceImage(Texture2D _texture)
	{
		if (e_PlayerImage != null)
		{
			e_PlayerImage.gameObject.SetActive(true);
			if (e_PlayerImage.texture != null)
			{
				Resources.UnloadAsset(e_PlayerImage.texture);
			}
			e_PlayerImage.texture = _texture;
		}
		if (m_avatar != null)
		{
			m_avatar.CleanAvatar(PlayerAvatar.AvatarController.AccessFlag.Normal);
			UnityEngine.Object.Destroy(m_avatar.gameObject);
			m_avatar = null;
		}
	}

	/// <summary>
	/// The reply is handled by callbackMessage under TeacherDiscipleSpreadResult.
	/// </summary>
	private void teacherDiscipleSpreadResult(int spread_type)
	{
		new Network.MessageTeacherDiscipleSpreadResult(callbackMessage, spread_type).Send();
	}

	/// <summary>
	/// Builds the prize dialog text: a heading, then one entry per award result joined by newlines
	/// with none at the end. An entry whose type or data is not found adds nothing, but its
	/// separator still appears. For example, item, unknown, item gives "A\n\nB". mAwardResults is
	/// cleared before the dialog, so the results are shown only once.
	/// </summary>
	private void procSpreadDialog()
	{
		InviteManager instance = InviteManager.Instance;
		string text = string.Format(TextDataManager.Change("MSG_FOLLOWERSCOUT_D_GETPRIZE"));
		string text2 = string.Empty;
		if (instance.mAwardResults != null)
		{
			for (int i = 0; i < instance.mAwardResults.Count; i++)
			{
				int target_type = instance.mAwardResults[i].target_type;
				int target_value = instance.mAwardResults[i].target_value;
				int cnt = instance.mAwardResults[i].cnt;
				if (target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue)
				{
					ItemData itemData = DataBase.ManagerBase<ItemDataManager, ItemData>.Get(target_value);
					if (itemData != null)
					{
						text2 += string.Format(TextDataManager.Change("MSG_COMMON_T_ITEMNAME_NUM"), itemData.name, cnt);
					}
				}
				else if (target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue)
				{
					CommonFootballerData commonFootballerData = DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.Get(target_value);
					if (commonFootballerData != null)
					{
						// Footballers with a specialty id above 0 use the specialty wording. If
						// that specialty record is missing, the entry adds nothing.
						if (commonFootballerData.other_pc_footballers_specialty_id > 0)
						{
							PcFootballerSpecialtiesData pcFootballerSpecialtiesData = DataBase.ManagerBase<PcFootballerSpecialtiesDataManager, PcFootballerSpecialtiesData>.Get(commonFootballerData.other_pc_footballers_specialty_id);
							if (pcFootballerSpecialtiesData != null)
							{
								text2 += string.Format(TextDataManager.Change("MSG_ACHIEVEMENT_D_GETPLAYER"), pcFootballerSpecialtiesData.name, commonFootballerData.name, commonFootballerData.playing_year);
							}
						}
						else
						{
							text2 += string.Format(TextDataManager.Change("MSG_COMMON_T_PLAYERNAME"), commonFootballerData.name, commonFootballerData.playing_year);
						}
					}
				}
				else if (target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue)
				{
					MaxFootballerData maxFootballerData = MaxFootballerDataManager.Get(target_value);
					if (maxFootballerData != null)
					{
						CommonFootballerData commonFootballerData2 = DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.Get(maxFootballerData.pc_footballer_id);
						if (commonFootballerData2 != null)
						{
							if (commonFootballerData2.other_pc_footballers_specialty_id > 0)
							{
								PcFootballerSpecialtiesData pcFootballerSpecialtiesData2 = DataBase.ManagerBase<PcFootballerSpecialtiesDataManager, PcFootballerSpecialtiesData>.Get(commonFootballerData2.other_pc_footballers_specialty_id);
								if (pcFootballerSpecialtiesData2 != null)
								{
									text2 += string.Format(TextDataManager.Change("MSG_ACHIEVEMENT_D_GETPLAYER"), pcFootballerSpecialtiesData2.name, commonFootballerData2.name, commonFootballerData2.playing_year);
								}
							}
							else
							{
								text2 += string.Format(TextDataManager.Change("MSG_COMMON_T_PLAYERNAME"), commonFootballerData2.name, commonFootballerData2.playing_year);
							}
						}
					}
				}
				if (i != instance.mAwardResults.Count - 1)
				{
					text2 += "\n";
				}
			}
		}
		instance.mAwardResults = null;
		DialogManager.mInstance.CallAppliDialogBase(text + text2, BaseDialog.ButtonType.Ok, delegate
		{
		}, true, null, false);
	}

	private void procPostMessageDialog()
	{
		string text = string.Format(TextDataManager.Change("MSG_SNS_D_INVITATION_SNS_CHECK"), m_postMessage);
		DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.YesNoClose, delegate(Dialog dialog, int result)
		{
			// Only result 1 posts. Any other result, including close, cancels the share.
			if (result == 1)
			{
				m_status = Status.POST_SNS_MESSAGE;
			}
			else
			{
				m_status = Status.POST_SNS_MESSAGE_DIALOG_CANCEL;
			}
		}, true, null, false);
	}

	private void procSpreadNotAwardDialog()
	{
		string text = string.Format(TextDataManager.Change("MSG_FOLLOWERSCOUT_D_NOPRIZE"));
		DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, delegate
		{
		}, true, null, false);
	}

	private void procLoginSucceededDialog()
	{
		string text = string.Format(TextDataManager.Change("MSG_SNS_D_LOGINFAILED"));
		DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, delegate
		{
			m_status = Status.DONE;
		}, true, null, false);
	}

	private void procLineUnInstallDialog()
	{
		string text = string.Format(TextDataManager.Change("MSG_SNS_LINE_UNINSTALL"));
		DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, delegate
		{
			m_status = Status.DONE;
		}, true, null, false);
	}

	/// <summary>
	/// Handles the two server replies and returns true only for a successful one. A failed reply
	/// leaves InviteManager and m_status unchanged.
	/// </summary>
	private bool callbackMessage(Core.NetworkMessage message)
	{
		bool result = false;
		InviteManager instance = InviteManager.Instance;
		switch (message.Api)
		{
		case Common.ApiType.GetTeacherDisciples:
		{
			Network.MessageGetTeacherDisciples messageGetTeacherDisciples = (Network.MessageGetTeacherDisciples)message;
			if (messageGetTeacherDisciples.IsSuccess)
			{
				// Every disciple field is copied into InviteManager before setParam, which reads
				// them from there.
				instance.mReStudiedTime = messageGetTeacherDisciples.mReStudiedTime;
				instance.mTeacherUser = messageGetTeacherDisciples.mTeacherUser;
				instance.mStudentCount = messageGetTeacherDisciples.mStudentCount;
				instance.mCheeringHistory = messageGetTeacherDisciples.mCheeringHistory;
				instance.mStudentUsers = messageGetTeacherDisciples.mStudentUsers;
				instance.mStudentGraduateCount = messageGetTeacherDisciples.mStudentGraduateCount;
				instance.mStudentTotalCount = messageGetTeacherDisciples.mStudentTotalCount;
				instance.mSpreadTime = messageGetTeacherDisciples.mSpreadTime;
				setParam();
				result = true;
			}
			break;
		}
		case Common.ApiType.TeacherDiscipleSpreadResult:
		{
			Network.MessageTeacherDiscipleSpreadResult messageTeacherDiscipleSpreadResult = (Network.MessageTeacherDiscipleSpreadResult)message;
			if (messageTeacherDiscipleSpreadResult.IsSuccess)
			{
				instance.mSpreadTime = messageTeacherDiscipleSpreadResult.mSpreadTime;
				instance.mAwardResults = messageTeacherDiscipleSpreadResult.mAwardItems;
				// A null or empty award list shows the no-prize dialog instead of the prize list.
				bool flag = true;
				if (instance.mAwardResults == null)
				{
					flag = false;
				}
				else if (instance.mAwardResults.Count <= 0)
				{
					flag = false;
				}
				if (flag)
				{
					procSpreadDialog();
				}
				else
				{
					procSpreadNotAwardDialog();
				}
				// Ends CALLBACK_WAIT. Update goes on to DONE without waiting for either dialog.
				m_status = Status.CALLBACK_END;
				result = true;
			}
			break;
		}
		}
		return result;
	}

	private void snsStart(SnsType sns)
	{
		// Only values 0 to 2 start a share. INVALID and NUM are ignored without a message.
		if (sns != SnsType.INVALID && sns < SnsType.NUM)
		{
			m_snsType = sns;
			m_status = Status.LINK;
		}
	}

	/// <summary>
	/// Only Twitter needs setup here. Facebook and LINE do nothing in the link step.
	/// </summary>
	private void snsLink()
	{
		switch (m_snsType)
		{
		case SnsType.TWITTER:
			SocialNetwork.Instance.TwitterInitialize();
			break;
		}
	}

	private bool snsIsLinkEnd()
	{
		switch (m_snsType)
		{
		case SnsType.FACEBOOK:
		case SnsType.LINE:
		case SnsType.TWITTER:
			return true;
		default:
			return false;
		}
	}

	private bool snsIsLinkSucceeded()
	{
		switch (m_snsType)
		{
		case SnsType.FACEBOOK:
		case SnsType.TWITTER:
			return true;
		case SnsType.LINE:
			return SocialNetwork.Instance.LineIsInstalled();
		default:
			return false;
		}
	}

	private void snsLogin()
	{
		// Facebook always starts a login and reloads the frame timer. Twitter shows its login
		// dialog only when not already logged in. LINE has no login step.
		switch (m_snsType)
		{
		case SnsType.FACEBOOK:
			SocialNetwork.Instance.FacebookLogin();
			m_facebookLoginWaitTimer = m_facebookLoginWaitTimerDefault;
			break;
		case SnsType.TWITTER:
			if (!SocialNetwork.Instance.TwitterIsLoggedIn())
			{
				SocialNetwork.Instance.TwitterShowLoginDialog();
			}
			break;
		}
	}

	private bool snsIsLoginEnd()
	{
		switch (m_snsType)
		{
		case SnsType.FACEBOOK:
			return SocialNetwork.Instance.FacebookIsLoginFinish();
		case SnsType.LINE:
			return true;
		case SnsType.TWITTER:
			return SocialNetwork.Instance.TwitterIsLoginFinish;
		default:
			return false;
		}
	}

	/// <summary>
	/// A Facebook login that the user canceled counts as failed even when the SDK reports success.
	/// LINE always succeeds.
	/// </summary>
	private bool snsIsLoginSucceeded()
	{
		switch (m_snsType)
		{
		case SnsType.FACEBOOK:
			return SocialNetwork.Instance.FacebookIsLoginSucceeded() && !SocialNetwork.Instance.FacebookIsLoginCanceled();
		case SnsType.LINE:
			return true;
		case SnsType.TWITTER:
			return SocialNetwork.Instance.TwitterIsLoginSucceeded;
		default:
			return false;
		}
	}

	private void snsPostMessage()
	{
		// Facebook posts the message together with the spread URL from the web view table. LINE
		// and Twitter post only the message text.
		switch (m_snsType)
		{
		case SnsType.FACEBOOK:
		{
			int intValue = GameConstantDataManager.Get("URL_WEBVIEW_TYPE_SPREAD_FACEBOOK_GRAPH").intValue;
			WebViewUrlData urlFromUrlType = WebViewUrlDataManager.GetUrlFromUrlType(GameStateManager.mUserData.mValue.division_id, GameStateManager.mUserRegionGroup, intValue, true);
			if (urlFromUrlType != null && urlFromUrlType.url != null)
			{
				SocialNetwork.Instance.FacebookPostMessage(m_postMessage, urlFromUrlType.url);
			}
			else
			{
				m_status = Status.POST_SNS_MESSAGE_FAILED;
			}
			break;
		}
		case SnsType.LINE:
			SocialNetwork.Instance.LinePostMessage(m_postMessage);
			break;
		case SnsType.TWITTER:
			SocialNetwork.Instance.TwitterPostMessage(m_postMessage);
			break;
		}
	}

	private bool snsIsPostMessageEnd()
	{
		switch (m_snsType)
		{
		case SnsType.FACEBOOK:
			return SocialNetwork.Instance.FacebookIsPostFinish();
		case SnsType.LINE:
			return true;
		case SnsType.TWITTER:
			return SocialNetwork.Instance.TwitterIsPostFinish;
		default:
			return false;
		}
	}

	private bool snsIsPostMessageSucceeded()
	{
		switch (m_snsType)
		{
		case SnsType.FACEBOOK:
			return SocialNetwork.Instance.FacebookIsPostSucceeded();
		case SnsType.LINE:
			return true;
		case SnsType.TWITTER:
			return SocialNetwork.Instance.TwitterIsPostSucceeded;
		default:
			return false;
		}
	}

	/// <summary>
	/// Maps the network to the server's spread-type constant. The reply goes to callbackMessage.
	/// </summary>
	private void snsSendMessage()
	{
		switch (m_snsType)
		{
		case SnsType.FACEBOOK:
			teacherDiscipleSpreadResult(GameConstantDataManager.Get("SPREAD_TYPE_FACEBOOK").intValue);
			break;
		case SnsType.LINE:
			teacherDiscipleSpreadResult(GameConstantDataManager.Get("SPREAD_TYPE_LINE").intValue);
			break;
		case SnsType.TWITTER:
			teacherDiscipleSpreadResult(GameConstantDataManager.Get("SPREAD_TYPE_TWITTER").intValue);
			break;
		}
	}

	/// <summary>
	/// Clears the share so the buttons work again. It runs every time the flow reaches DONE.
	/// </summary>
	private void snsDone()
	{
		m_snsType = SnsType.INVALID;
		m_status = Status.NONE;
	}

	private bool snsIsWorking()
	{
		return m_snsType != SnsType.INVALID;
	}
}
