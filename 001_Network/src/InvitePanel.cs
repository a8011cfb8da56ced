/*
 * Shows one other user's club as a row with teacher or disciple buttons. SetParam stores the user,
 * counts and timestamp, then calls updateParam to fill the widgets. The buttons open confirm
 * dialogs that send network messages with CallbackMessage as their callback. That callback copies
 * results into InviteManager and chains the next dialog or refresh. In the disciple layout, Update
 * checks once a second whether the re-study time has passed, so the cheer button can come back.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class InvitePanel : MonoBehaviour {
	public Text e_ClubName;
	public Text e_ShortClubName;
	public GameObject e_EmblemObj;
	public GameObject e_NationalityObj;
	public Text e_LoginText;
	public Text e_LoginTimeText;
	public Text e_LevelText;
	public Text e_DiscipleText;
	public Text e_DiscipleNumText;
	public GameObject e_DivisionObj;
	public GameObject e_DiscipleButton;
	public Text e_DiscipleButtonText;
	public GameObject e_DiscipleCancelButton;
	public Text e_DiscipleCancelButtonText;
	public GameObject e_CheerButton;
	public Text e_CheerButtonText;
	public GameObject e_LimitTimeObject;
	public RemainingTime e_LimitTimeText;

	/// <summary>
	/// True while the countdown to m_reStudiedTime is shown; updateTime does nothing while it is
	/// false.
	/// </summary>
	private bool m_isTime;
	/// <summary>
	/// Seconds left before the next time check; WAIT_TIME refills it, so the check runs about once
	/// per second.
	/// </summary>
	private float m_waitTime;
	private readonly float WAIT_TIME = 1.0f;

	private OtherUser m_otherUser;
	private int m_discipleNum;
	/// <summary>
	/// Timestamp string passed to GameStateManager.IsWithinTheTime; null skips every time check.
	/// </summary>
	private string m_reStudiedTime;
	public enum PanelType {
		TEACHER,
		DISCIPLE,
	}
	private PanelType m_panelType;
	private TeacherSearch m_teacherSearch;
	private DiscipleWanted m_discipleWanted;

	/// <summary>
	/// Fills the fixed labels with localized text; each one is optional and skipped when not
	/// assigned.
	/// </summary>
	void Awake() {
		if (e_LoginText != null) {
			e_LoginText.text = TextDataManager.Change("MSG_CLUBINFO_T_FINALPLAY");
		}
		if (e_DiscipleText != null) {
			e_DiscipleText.text = TextDataManager.Change("MSG_FOLLOWINFO_T_INFO4");
		}
		if (e_DiscipleButtonText != null) {
			e_DiscipleButtonText.text = TextDataManager.Change("MSG_COMMON_B_APPRENTICESHIP");
		}
		if (e_DiscipleCancelButtonText != null) {
			e_DiscipleCancelButtonText.text = TextDataManager.Change("MSG_FOLLOWERLIST_B_UNFOLLOWER");
		}
		if (e_CheerButtonText != null) {
			e_CheerButtonText.text = TextDataManager.Change("MSG_FOLLOWERLIST_B_SUPPORT");
		}
	}

	void Update() {
		updateTime();
	}

	/// <summary>
	/// Uses unscaled time, so the countdown keeps running when Time.timeScale is changed. For
	/// example, at 0.016 s per frame the check runs on about every 63rd frame.
	/// </summary>
	void updateTime() {
		if (!m_isTime) {
			return;
		}

		m_waitTime -= Time.unscaledDeltaTime;
		if (m_waitTime > 0.0f) {
			return;
		}
		m_waitTime = WAIT_TIME;

		// When IsWithinTheTime reports false, m_isTime is cleared, so every later frame returns at
		// once. The cheer button is shown again and the remaining-time display is hidden.
		if (m_reStudiedTime != null) {
			TimeSpan totalTimeSpan = new TimeSpan(0);
			if (!GameStateManager.IsWithinTheTime(0, null, m_reStudiedTime, out totalTimeSpan)) {
				// 再雇用不可能時間になった
				m_isTime = false;
				// ボタンを戻す
				if (e_CheerButton != null) {
					e_CheerButton.SetActive(true);
				}
				// 不可能を表示していたら消す
				if (e_LimitTimeObject != null) {
					e_LimitTimeObject.SetActive(false);
				}
				return;
			}
		}
	}

	/// <summary>
	/// Runs only from SetParam; with no user set, every widget keeps its previous content.
	/// </summary>
	void updateParam() {
		if (m_otherUser == null) {
			return;
		}

		// クラブ名
		if (e_ClubName != null) {
			e_ClubName.text = m_otherUser.club_name;
		}
		// クラブ略名
		if (e_ShortClubName != null) {
			e_ShortClubName.text = m_otherUser.short_club_name;
		}
		// エンブレム
		if (e_EmblemObj != null) {
			GameCommonManager.SetEmblemItemImage(e_EmblemObj, m_otherUser.emblem_item_id);
		}
		// 国旗
		if (e_NationalityObj != null) {
			GameCommonManager.SetNationalityImage(e_NationalityObj, m_otherUser.nationality_id);
		}
		// 最後のログイン時間
		if (e_LoginTimeText != null) {
			// played_at is parsed with DateTime.Parse, which throws on text it cannot read, and is
			// then converted to local time before the date and time parts are formatted.
			DateTime date = LocalTimeZone.ConvertToLocalTime(DateTime.Parse(m_otherUser.played_at));
			string ymd = date.ToString(GameCommonManager.GetYMD(GameCommonManager.YMDType.NORMAL));
			string hms = date.ToString(GameCommonManager.GetHMS(false));
			e_LoginTimeText.text = StringUtility.Format(TextDataManager.Change("MSG_CLUBINFO_T_FINALPLAY_NUM"), ymd, hms);
		}
		// レベル
		if (e_LevelText != null) {
			e_LevelText.text = m_otherUser.level.ToString();
		}
		// 弟子数
		if (e_DiscipleNumText != null) {
			e_DiscipleNumText.text = m_discipleNum.ToString();
		}
		// リーグ
		if (e_DivisionObj != null) {
			// The division image is set even when it is then hidden by IsDisableDivision.
			GameCommonManager.SetDivisionImage(e_DivisionObj, m_otherUser.division_id);
			if (GameStateManager.IsDisableDivision) {
				e_DivisionObj.SetActive(false);
			} else {
				e_DivisionObj.SetActive(true);
			}
		}

		// The teacher layout changes no buttons. The disciple layout first resets the cancel and
		// cheer buttons to shown and the limit display to hidden, then overrides that if a
		// countdown applies.
		switch (m_panelType) {
		case PanelType.TEACHER:
			break;
		case PanelType.DISCIPLE:
			if (e_DiscipleCancelButton != null) {
				e_DiscipleCancelButton.SetActive(true);
			}
			if (e_CheerButton != null) {
				e_CheerButton.SetActive(true);
			}
			if (e_LimitTimeObject != null) {
				e_LimitTimeObject.SetActive(false);
			}
			if (m_reStudiedTime != null) {
				TimeSpan totalTimeSpan = new TimeSpan(0);
				if (GameStateManager.IsWithinTheTime(0, null, m_reStudiedTime, out totalTimeSpan)) {
					// 再雇用不可能
					if (!m_reStudiedTime.Equals("0000-00-00 00:00:00")) {
						m_isTime = true;
						// 残り時間表示文字種類の指定
						e_LimitTimeText.SetType(RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.NONE);
						// 時間の設定
						e_LimitTimeText.SetTime(0, m_reStudiedTime);
					}
				}
			}
			// ボタンの表示(不可能時間の時は非表示)
			if (e_CheerButton != null) {
				// The cheer button and the limit display are always in opposite states: while the
				// countdown runs, only the remaining time shows.
				e_CheerButton.SetActive(!m_isTime);
			}
			// 不可能時間の時は残り時間を表示
			if (e_LimitTimeObject != null) {
				e_LimitTimeObject.SetActive(m_isTime);
			}
			break;
		}
	}

	/// <summary>
	/// Every optional argument can be left out. teacher_search and disciple_wanted decide which
	/// screen CallbackMessage refreshes after new teacher and disciple data arrive; when both are
	/// given, teacher_search wins.
	/// </summary>
	public void SetParam(OtherUser other_user, int student_count, string re_studied_time, PanelType panel_type = PanelType.TEACHER, TeacherSearch teacher_search = null, DiscipleWanted disciple_wanted = null) {
		m_otherUser = other_user;
		m_discipleNum = student_count;
		m_reStudiedTime = re_studied_time;
		m_panelType = panel_type;
		m_teacherSearch = teacher_search;
		m_discipleWanted = disciple_wanted;

		updateParam();
	}

	// OnClickイベント
	public void OnButtonClickPanel() {
		Sound.PlayDecideSE();

		// クラブ情報画面表示
		ClubInformation.CreateInstance();
		// CreateInstance is followed by IsInstance, so the club info screen is used only if it
		// actually exists.
		if (ClubInformation.IsInstance) {
			ClubInformation.Instance.SetActive(true);
			ClubInformation.Instance.SetOtherClubInfo(m_otherUser);
		}
	}

	// 弟子入り
	public void OnButtonClickDisciple() {
		Sound.PlayDecideSE();
		procDiscipleDialog();
	}

	// 破門
	public void OnButtonClickDiscipleCancel() {
		Sound.PlayDecideSE();
		procDiscipleCancelDialog();
	}

	// 振興
	public void OnButtonClickCheer() {
		Sound.PlayDecideSE();
		// Cheering is sent at once with no confirm dialog, unlike the disciple and cancel buttons.
		Network.MessageCheering cheering = new Network.MessageCheering(CallbackMessage, m_otherUser.user_id);
		cheering.Send();
	}

	// コールバック
	bool CallbackMessage(Core.NetworkMessage message) {
		bool retVal = false;

		InviteManager stateManager = InviteManager.Instance;

		switch (message.Api) {
		// 弟子入り申請
		case Common.ApiType.ProposeDisciples:
			{
				Network.MessageProposeDisciples proposeDisciples = (Network.MessageProposeDisciples)message;
				if (proposeDisciples.IsSuccess) {
					// The award items are stored before the completion dialog opens. Its OK then
					// requests fresh teacher and disciple data.
					stateManager.mAwardItems = proposeDisciples.mAwardItems;
					// 完了ダイアログ表示
					procDiscipleAfterDialog();
					retVal = true;
				} else {
					// A full student list gets its own dialog and still counts as handled.
					if (proposeDisciples.Status == Network.StatusCode.MAX_STUDENTS) {
						procDiscipleOverDialog();
						retVal = true;
					}
				}
			}
			break;
		// 振興
		case Common.ApiType.Cheering:
			{
				Network.MessageCheering cheering = (Network.MessageCheering)message;
				if (cheering.IsSuccess) {
					// The results are stored before procCheerDialog runs, because its OK callback
					// reads mCheerAwardResults to decide whether to show a second award dialog.
					stateManager.mStudentUsers = cheering.mStudentUsers;
					stateManager.mCheerAwardResults = cheering.mAwardResults;
					// 完了ダイアログ表示
					procCheerDialog();
					retVal = true;
				}
			}
			break;
		// 破門
		case Common.ApiType.CancelDisciples:
			{
				Network.MessageCancelDisciples cancelDisciples = (Network.MessageCancelDisciples)message;
				if (cancelDisciples.IsSuccess) {
					procDiscipleCancelAfterDialog();
					retVal = true;
				}
			}
			break;
		// 情報更新
		case Common.ApiType.GetTeacherDisciples:
			{
				Network.MessageGetTeacherDisciples teacherDisciples = (Network.MessageGetTeacherDisciples)message;
				if (teacherDisciples.IsSuccess) {
					// Every field of the shared state is replaced from the reply, and then only
					// one screen is refreshed: TeacherSearch if given, else DiscipleWanted.
					stateManager.mReStudiedTime = teacherDisciples.mReStudiedTime;
					stateManager.mTeacherUser = teacherDisciples.mTeacherUser;
					stateManager.mStudentCount = teacherDisciples.mStudentCount;
					stateManager.mCheeringHistory = teacherDisciples.mCheeringHistory;
					stateManager.mStudentUsers = teacherDisciples.mStudentUsers;
					stateManager.mStudentGraduateCount = teacherDisciples.mStudentGraduateCount;
					stateManager.mStudentTotalCount = teacherDisciples.mStudentTotalCount;
					stateManager.mSpreadTime = teacherDisciples.mSpreadTime;
					if (m_teacherSearch != null) {
						m_teacherSearch.ChangeWindow();
					} else if (m_discipleWanted != null) {
						m_discipleWanted.ListUpdate(true);
					}
					retVal = true;
				}
			}
			break;
		}

		return retVal;
	}

	void procDiscipleDialog() {
		string message = StringUtility.Format(TextDataManager.Change("MSG_PUPILS_D_CHECK"), m_otherUser.club_name);
		DialogManager.mInstance.CallAppliDialogBase(message, BaseDialog.ButtonType.YesNoClose, delegate(Dialog dialog, int result) {
			// Only result 1 sends the request; any other button closes the dialog with no effect.
			if (result == 1) {
				Network.MessageProposeDisciples proposeDisciples = new Network.MessageProposeDisciples(CallbackMessage, m_otherUser.user_id);
				proposeDisciples.Send();
			}
		});
	}

	void procDiscipleAfterDialog() {
		string message = StringUtility.Format(TextDataManager.Change("MSG_FOLLOWSEARCH_D_FOLLOWING"), m_otherUser.club_name);
		DialogManager.mInstance.CallAppliDialogBase(message, BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result) {
			// 教え子情報を取得してから画面遷移する
			Network.MessageGetTeacherDisciples teacherDisciples = new Network.MessageGetTeacherDisciples(CallbackMessage, 1, SceneDefine.m_MasterCheckList[16]);
			teacherDisciples.Send();
		});
	}

	void procDiscipleOverDialog() {
		string message = StringUtility.Format(TextDataManager.Change("MSG_FOLLOWSEARCH_D_OVER"), m_otherUser.club_name);
		// An information dialog only; its OK does nothing.
		DialogManager.mInstance.CallAppliDialogBase(message, BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result) {
		});
	}

	/// <summary>
	/// Appends one line per cheer award entry directly after the header text, with no separator
	/// between the two.
	/// </summary>
	void procCheerDialog() {
		string message = StringUtility.Format(TextDataManager.Change("MSG_YELL_D_COMPLETE_GIVE"), m_otherUser.club_name);
		string AwardMsg = string.Empty;
		TeacherAwardData data = TeacherAwardDataManager.GetCheerAward();
		if (data != null) {
			if (data.m_TeacherAwardItemList != null) {
				// The three target types are told apart by constants read from
				// GameConstantDataManager. An item gives its name and count. A PC footballer gives
				// its specialty name when a specialty id above 0 resolves, and otherwise its plain
				// name. A max footballer is first resolved to its pc_footballer_id and then
				// treated the same way.
				for (int i = 0; i < data.m_TeacherAwardItemList.Count; i++) {
					int targetType = data.m_TeacherAwardItemList[i].target_type;
					int targetValue = data.m_TeacherAwardItemList[i].target_value;
					int cnt = data.m_TeacherAwardItemList[i].cnt;

					if (targetType == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue) {
						ItemData itemData = DataBase.ManagerBase<ItemDataManager, ItemData>.Get(targetValue);
						if (itemData != null) {
							AwardMsg += StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_ITEMNAME_NUM"), itemData.name, cnt);
						}
					} else if (targetType == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue) {
						CommonFootballerData footballerData = DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.Get(targetValue);
						if (footballerData != null) {
							if (footballerData.other_pc_footballers_specialty_id > 0) {
								PcFootballerSpecialtiesData pcFootballerSpecialty = DataBase.ManagerBase<PcFootballerSpecialtiesDataManager, PcFootballerSpecialtiesData>.Get(footballerData.other_pc_footballers_specialty_id);
								if (pcFootballerSpecialty != null) {
									AwardMsg += StringUtility.Format(TextDataManager.Change("MSG_ACHIEVEMENT_D_GETPLAYER"), pcFootballerSpecialty.name, footballerData.name, footballerData.playing_year);
								}
							} else {
								AwardMsg += StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_PLAYERNAME"), footballerData.name, footballerData.playing_year);
							}
						}
					} else if (targetType == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue) {
						MaxFootballerData maxFootballerData = MaxFootballerDataManager.Get(targetValue);
						if (maxFootballerData != null) {
							CommonFootballerData footballerData = DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.Get(maxFootballerData.pc_footballer_id);
							if (footballerData != null) {
								if (footballerData.other_pc_footballers_specialty_id > 0) {
									PcFootballerSpecialtiesData pcFootballerSpecialty = DataBase.ManagerBase<PcFootballerSpecialtiesDataManager, PcFootballerSpecialtiesData>.Get(footballerData.other_pc_footballers_specialty_id);
									if (pcFootballerSpecialty != null) {
										AwardMsg += StringUtility.Format(TextDataManager.Change("MSG_ACHIEVEMENT_D_GETPLAYER"), pcFootballerSpecialty.name, footballerData.name, footballerData.playing_year);
									}
								} else {
									AwardMsg += StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_PLAYERNAME"), footballerData.name, footballerData.playing_year);
								}
							}
						}
					}
					// A newline follows every entry except the last, even when the entry added no
					// text. For example, three entries with an unknown middle one give "A\n\nC".
					if (i != (data.m_TeacherAwardItemList.Count - 1)) {
						AwardMsg += "\n";
					}
				}
			}
		}
		DialogManager.mInstance.CallAppliDialogBase(message + AwardMsg, BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result) {
			// The second dialog opens only when the cheering reply carried award results.
			if (InviteManager.Instance.mCheerAwardResults != null) {
				procCheerAwardDialog();
			}
		});
	}

	/// <summary>
	/// Formats mCheerAwardResults with the same rules and line joining as procCheerDialog.
	/// </summary>
	void procCheerAwardDialog() {
		string message = StringUtility.Format(TextDataManager.Change("MSG_YELL_D_COMPLETE_GET"));
		string AwardMsg = string.Empty;
		InviteManager stateManager = InviteManager.Instance;
		if (stateManager.mCheerAwardResults != null) {
			for (int i = 0; i < stateManager.mCheerAwardResults.Count; i++) {
				int targetType = stateManager.mCheerAwardResults[i].target_type;
				int targetValue = stateManager.mCheerAwardResults[i].target_value;
				int cnt = stateManager.mCheerAwardResults[i].cnt;

				if (targetType == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue) {
					ItemData itemData = DataBase.ManagerBase<ItemDataManager, ItemData>.Get(targetValue);
					if (itemData != null) {
						AwardMsg += StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_ITEMNAME_NUM"), itemData.name, cnt);
					}
				} else if (targetType == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue) {
					CommonFootballerData footballerData = DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.Get(targetValue);
					if (footballerData != null) {
						if (footballerData.other_pc_footballers_specialty_id > 0) {
							PcFootballerSpecialtiesData pcFootballerSpecialty = DataBase.ManagerBase<PcFootballerSpecialtiesDataManager, PcFootballerSpecialtiesData>.Get(footballerData.other_pc_footballers_specialty_id);
							if (pcFootballerSpecialty != null) {
								AwardMsg += StringUtility.Format(TextDataManager.Change("MSG_ACHIEVEMENT_D_GETPLAYER"), pcFootballerSpecialty.name, footballerData.name, footballerData.playing_year);
							}
						} else {
							AwardMsg += StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_PLAYERNAME"), footballerData.name, footballerData.playing_year);
						}
					}
				} else if (targetType == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue) {
					MaxFootballerData maxFootballerData = MaxFootballerDataManager.Get(targetValue);
					if (maxFootballerData != null) {
						CommonFootballerData footballerData = DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.Get(maxFootballerData.pc_footballer_id);
						if (footballerData != null) {
							if (footballerData.other_pc_footballers_specialty_id > 0) {
								PcFootballerSpecialtiesData pcFootballerSpecialty = DataBase.ManagerBase<PcFootballerSpecialtiesDataManager, PcFootballerSpecialtiesData>.Get(footballerData.other_pc_footballers_specialty_id);
								if (pcFootballerSpecialty != null) {
									AwardMsg += StringUtility.Format(TextDataManager.Change("MSG_ACHIEVEMENT_D_GETPLAYER"), pcFootballerSpecialty.name, footballerData.name, footballerData.playing_year);
								}
							} else {
								AwardMsg += StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_PLAYERNAME"), footballerData.name, footballerData.playing_year);
							}
						}
					}
				}
				if (i != (stateManager.mCheerAwardResults.Count - 1)) {
					AwardMsg += "\n";
				}
			}
		}
		DialogManager.mInstance.CallAppliDialogBase(message + AwardMsg, BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result) {
			// 一覧更新
			if (m_discipleWanted != null) {
				m_discipleWanted.ListUpdate(false);
			}
		});
	}

	/// <summary>
	/// Confirms before sending the cancel request; only result 1 sends it.
	/// </summary>
	void procDiscipleCancelDialog() {
		string message = StringUtility.Format(TextDataManager.Change("MSG_FOLLOWERLIST_D_UNFOLLOWER"), m_otherUser.club_name);
		DialogManager.mInstance.CallAppliDialogBase(message, BaseDialog.ButtonType.YesNoClose, delegate(Dialog dialog, int result) {
			if (result == 1) {
				Network.MessageCancelDisciples cancelDisciples = new Network.MessageCancelDisciples(CallbackMessage, m_otherUser.user_id);
				cancelDisciples.Send();
			}
		});
	}

	/// <summary>
	/// After OK, only a DiscipleWanted list is refreshed; a TeacherSearch parent gets no update
	/// here.
	/// </summary>
	void procDiscipleCancelAfterDialog() {
		string message = StringUtility.Format(TextDataManager.Change("MSG_FOLLOWINFO_D_EXCOMMUNICATION"));
		DialogManager.mInstance.CallAppliDialogBase(message, BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result) {
			// 一覧更新
			if (m_discipleWanted != null) {
				m_discipleWanted.ListUpdate(true);
			}
		});
	}
}
