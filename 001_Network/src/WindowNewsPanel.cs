/*
 * Fills one row of the news list from a UserNotice and forwards taps on it to the owning
 * NewsDialog. SetParam picks a title key by notice type and fills its {0} and {1} placeholders
 * with club, guild, footballer or cup names depending on the type. It also toggles the unread
 * marker and writes the display time in local time. OnButtonClick does nothing until SetDialog has
 * been called, and it sends the notice stored by the last SetParam.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WindowNewsPanel : MonoBehaviour
{
	/// <summary>
	/// Cast from UserNotice.cup_type in SetParam; INVALID and any value without a case leave the
	/// cup name empty.
	/// </summary>
	private enum CupType
	{
		INVALID,
		CUP_SCHEDULES,
		REGULATION_CUP_SCHEDULES,
		CHALLENGE_CUP_SCHEDULE,
		NONE,
		BEGINNER_CUP_SCHEDULES
	}

	private NewsDialog mNewsDialog;

	/// <summary>
	/// Public flag hidden from the Inspector; it is not read or written within this class.
	/// </summary>
	[HideInInspector]
	public bool mIsUse;

	private UserNotice mUserNotice;

	public Text eTextClub;

	public Text eTextTime;

	public GameObject eNewObject;

	private RectTransform mRectTransform;

	/// <summary>
	/// Title keys indexed directly by notice_type, so the type must lie within 0 to 23; the cup
	/// result type overrides the chosen key below.
	/// </summary>
	private List<string> mStringTable = new List<string>
	{
		string.Empty,
		"MSG_NEWS_T_NEWSTITLE_01_02",
		"MSG_NEWS_T_NEWSTITLE_02_02",
		"MSG_NEWS_T_NEWSTITLE_03_02",
		"MSG_NEWS_T_NEWSTITLE_04_02",
		"MSG_NEWS_T_NEWSTITLE_26",
		"MSG_NEWS_T_NEWSTITLE_27",
		"MSG_NEWS_T_NEWSTITLE_11_02",
		"MSG_NEWS_T_NEWSTITLE_08_03",
		"MSG_NEWS_T_NEWSTITLE_12_02",
		"MSG_NEWS_T_NEWSTITLE_13_02",
		"MSG_NEWS_T_NEWSTITLE_14_02",
		"MSG_NEWS_T_NEWSTITLE_15_02",
		"MSG_NEWS_T_NEWSTITLE_16_02",
		"MSG_NEWS_T_NEWSTITLE_07_03",
		"MSG_NEWS_T_NEWSTITLE_07_03",
		"MSG_NEWS_T_NEWSTITLE_22",
		"MSG_NEWS_T_NEWSTITLE_23",
		"MSG_NEWS_T_NEWSTITLE_24",
		"MSG_NEWS_T_NEWSTITLE_19",
		"MSG_NEWS_T_NEWSTITLE_20",
		"MSG_NEWS_T_NEWSTITLE_21",
		"MSG_NEWS_T_NEWSTITLE_28",
		"MSG_NEWS_T_NEWSTITLE_29"
	};

	/// <summary>
	/// Caches the RectTransform that GetPosY reads; until this runs GetPosY returns 0.
	/// </summary>
	private void Start()
	{
		if (mRectTransform == null)
		{
			mRectTransform = GetComponent<RectTransform>();
		}
	}

	private void Update()
	{
	}

	/// <summary>
	/// A null notice is ignored and the previous one kept. Both placeholders default to empty, so a
	/// title whose names are missing still formats.
	/// </summary>
	public void SetParam(UserNotice userNotice)
	{
		if (userNotice == null)
		{
			return;
		}
		if (mUserNotice == null)
		{
			mUserNotice = new UserNotice();
		}
		mUserNotice = userNotice;
		string text = string.Empty;
		if (eTextClub != null)
		{
			text = mStringTable[userNotice.notice_type];
			string text2 = string.Empty;
			string text3 = string.Empty;
			// Friend, trade and disciple notices name only the other club, taken from
			// target_club_name as {0}.
			if (userNotice.notice_type == GameConstantDataManager.Get("NOTICE_TYPE_FRIEND_PROPOSE").intValue || userNotice.notice_type == GameConstantDataManager.Get("NOTICE_TYPE_FRIEND_ACCEPT").intValue || userNotice.notice_type == GameConstantDataManager.Get("NOTICE_TYPE_TRADE_PROPOSE").intValue || userNotice.notice_type == GameConstantDataManager.Get("NOTICE_TYPE_TRADE_REPLY").intValue || userNotice.notice_type == GameConstantDataManager.Get("NOTICE_TYPE_DISCIPLES_PROPOSE").intValue || userNotice.notice_type == GameConstantDataManager.Get("NOTICE_TYPE_DISCIPLES_CANCEL").intValue || userNotice.notice_type == GameConstantDataManager.Get("NOTICE_TYPE_DISCIPLES_LEVELUP").intValue || userNotice.notice_type == GameConstantDataManager.Get("NOTICE_TYPE_DISCIPLES_GRADUATE").intValue || userNotice.notice_type == GameConstantDataManager.Get("NOTICE_TYPE_DISCIPLES_CHEERING").intValue)
			{
				if (userNotice.target_club_name != null)
				{
					text2 = userNotice.target_club_name;
				}
			}
			else if (userNotice.notice_type == GameConstantDataManager.Get("NOTICE_TYPE_GUILD_JOIN").intValue)
			{
				// Guild join, like guild cancel below, puts the club name in {0} and the guild
				// name in {1}.
				if (userNotice.target_club_name != null)
				{
					text2 = userNotice.target_club_name;
				}
				if (userNotice.target_guild_name != null)
				{
					text3 = userNotice.target_guild_name;
				}
			}
			else if (userNotice.notice_type == GameConstantDataManager.Get("NOTICE_TYPE_GUILD_CANCEL").intValue)
			{
				if (userNotice.target_club_name != null)
				{
					text2 = userNotice.target_club_name;
				}
				if (userNotice.target_guild_name != null)
				{
					text3 = userNotice.target_guild_name;
				}
			}
			else if (userNotice.notice_type == GameConstantDataManager.Get("NOTICE_TYPE_GUILD_DISSOLUTION").intValue)
			{
				// Dissolution has no club, so the guild name fills {0}.
				if (userNotice.target_guild_name != null)
				{
					text2 = userNotice.target_guild_name;
				}
			}
			else if (userNotice.notice_type == GameConstantDataManager.Get("NOTICE_TYPE_ABROAD").intValue)
			{
				// A footballer is named only when target_type matches the PC or MAX footballer
				// constant; target_value is then read with .Value, so it must be set.
				if ((userNotice.target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue && userNotice.target_type.HasValue) || (userNotice.target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue && userNotice.target_type.HasValue))
				{
					PcFootballerData pcFootballerData = DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.Get(userNotice.target_value.Value);
					if (pcFootballerData != null)
					{
						text2 = pcFootballerData.name;
					}
				}
			}
			else if (userNotice.notice_type == GameConstantDataManager.Get("NOTICE_TYPE_CUP_RESULT").intValue)
			{
				// Cup results start from the one-name title and switch to the _04 key only when a
				// phase record is found, which also supplies the phase name as {1}.
				text = "MSG_NEWS_T_NEWSTITLE_07_03";
				text2 = string.Empty;
				// Only cup_schedule_value is tested; cup_type, and for the schedule kinds with
				// phases cup_phase_value, are read with .Value and so must be set alongside it.
				if (userNotice.cup_schedule_value.HasValue)
				{
					switch ((CupType)(int)userNotice.cup_type.Value)
					{
					case CupType.CUP_SCHEDULES:
					{
						CupScheduleData cupScheduleData = DataBase.ManagerBase<CupScheduleDataManager, CupScheduleData>.Get(userNotice.cup_schedule_value.Value);
						if (cupScheduleData != null)
						{
							text2 = cupScheduleData.name;
						}
						CupPhaseData cupPhaseData = DataBase.ManagerBase<CupPhaseDataManager, CupPhaseData>.Get(userNotice.cup_phase_value.Value);
						if (cupPhaseData != null)
						{
							text3 = cupPhaseData.name;
							text = "MSG_NEWS_T_NEWSTITLE_07_04";
						}
						break;
					}
					case CupType.REGULATION_CUP_SCHEDULES:
					{
						RegulationCupScheduleData regulationCupScheduleData = DataBase.ManagerBase<RegulationCupScheduleDataManager, RegulationCupScheduleData>.Get(userNotice.cup_schedule_value.Value);
						if (regulationCupScheduleData != null)
						{
							text2 = regulationCupScheduleData.name;
						}
						RegulationCupPhaseData regulationCupPhaseData = DataBase.ManagerBase<RegulationCupPhaseDataManager, RegulationCupPhaseData>.Get(userNotice.cup_phase_value.Value);
						if (regulationCupPhaseData != null)
						{
							text3 = regulationCupPhaseData.name;
							text = "MSG_NEWS_T_NEWSTITLE_07_04";
						}
						break;
					}
					case CupType.CHALLENGE_CUP_SCHEDULE:
					{
						ChallengeCupScheduleData challengeCupScheduleData = DataBase.ManagerBase<ChallengeCupScheduleDataManager, ChallengeCupScheduleData>.Get(userNotice.cup_schedule_value.Value);
						if (challengeCupScheduleData != null)
						{
							text2 = challengeCupScheduleData.name;
						}
						break;
					}
					// CupType.NONE uses the generic cup menu title as the name instead of a
					// schedule lookup.
					case CupType.NONE:
						text2 = TextDataManager.Change("MSG_CUPMENU_T_TITLE");
						break;
					case CupType.BEGINNER_CUP_SCHEDULES:
					{
						BeginnerCupScheduleData beginnerCupScheduleData = DataBase.ManagerBase<BeginnerCupScheduleDataManager, BeginnerCupScheduleData>.Get(userNotice.cup_schedule_value.Value);
						if (beginnerCupScheduleData != null)
						{
							text2 = beginnerCupScheduleData.name;
						}
						BeginnerCupPhaseData beginnerCupPhaseData = DataBase.ManagerBase<BeginnerCupPhaseDataManager, BeginnerCupPhaseData>.Get(userNotice.cup_phase_value.Value);
						if (beginnerCupPhaseData != null)
						{
							text3 = beginnerCupPhaseData.name;
							text = "MSG_NEWS_T_NEWSTITLE_07_04";
						}
						break;
					}
					}
				}
			}
			else if (userNotice.notice_type == GameConstantDataManager.Get("NOTICE_TYPE_GUILD_CUP_RESULT").intValue)
			{
				// Guild cup results read cup_schedule_value with .Value, so it must be present for
				// this type.
				GuildCupSchedulesData guildCupSchedulesData = DataBase.ManagerBase<GuildCupSchedulesDataManager, GuildCupSchedulesData>.Get(userNotice.cup_schedule_value.Value);
				if (guildCupSchedulesData != null)
				{
					text2 = guildCupSchedulesData.name;
				}
			}
			else if (userNotice.notice_type == GameConstantDataManager.Get("NOTICE_TYPE_RECEIVE_SCOUT").intValue || userNotice.notice_type == GameConstantDataManager.Get("NOTICE_TYPE_GUILD_ACCEPT_JOIN").intValue)
			{
				if (userNotice.target_guild_name != null)
				{
					text2 = userNotice.target_guild_name;
				}
			}
			else if (userNotice.notice_type == GameConstantDataManager.Get("NOTICE_TYPE_GUILD_FORCED_WITHDRAW").intValue && userNotice.target_guild_name != null)
			{
				text2 = userNotice.target_guild_name;
			}
			// The key is resolved to localized text first, then the names are inserted; for a type
			// matched above, both stay empty.
			text = TextDataManager.Change(text);
			text = string.Format(text, text2, text3);
			eTextClub.text = text;
		}
		if (eNewObject != null)
		{
			// A read_flag of 0 means unread and shows the new marker; any other value hides it.
			if (userNotice.read_flag == 0)
			{
				eNewObject.SetActive(true);
			}
			else
			{
				eNewObject.SetActive(false);
			}
		}
		if (eTextTime != null)
		{
			// display_date is parsed with DateTime.Parse, converted to local time and split into a
			// date string and a time string. Each is wrapped in its own localized template before
			// the two are joined by a space.
			DateTime dateTime = LocalTimeZone.ConvertToLocalTime(DateTime.Parse(userNotice.display_date));
			string text4 = dateTime.ToString(GameCommonManager.GetYMD(GameCommonManager.YMDType.NORMAL));
			string text5 = dateTime.ToString(GameCommonManager.GetHMS(false));
			text4 = string.Format(TextDataManager.Change("MSG_NEWS_T_006"), text4);
			text5 = string.Format(TextDataManager.Change("MSG_NEWS_T_006_TIME"), text5, string.Empty);
			eTextTime.text = text4 + " " + text5;
		}
	}

	public UserNotice GetParam()
	{
		return mUserNotice;
	}

	/// <summary>
	/// Returns 0 when no RectTransform has been cached, the same value as a row anchored at y 0.
	/// </summary>
	public float GetPosY()
	{
		if (mRectTransform != null)
		{
			return mRectTransform.anchoredPosition.y;
		}
		return 0f;
	}

	public void SetDialog(NewsDialog dialog)
	{
		mNewsDialog = dialog;
	}

	/// <summary>
	/// Hands the stored notice to the dialog to save; nothing happens before SetDialog is called.
	/// </summary>
	public void OnButtonClick()
	{
		if (mNewsDialog != null)
		{
			mNewsDialog.SendSaveUserNotices(mUserNotice);
		}
	}
}
