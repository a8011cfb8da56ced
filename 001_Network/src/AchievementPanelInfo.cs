/*
 * Fills one row panel of an achievement list from master data and the player's records, then turns
 * its widgets on or off to match the achievement's status. SetParams stores the id, both records
 * and the list type, and shows the reward section that matches each award item. It then calls
 * SetStatus, which hides every status widget and shows again only those for the current status.
 * checkRemainTimeDisp must run before setRemainTimeDisp because it writes m_clockEndTime, the end
 * point the countdown measures to. A click is passed on as the achievement id to the callback
 * given to SetButtonEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Data;
using DataBase;

public class AchievementPanelInfo : MonoBehaviour
{
	/// <summary>
	/// Values match the integer achievement_status of the player's record; SetStatus treats a
	/// missing record, or any number outside ARRIVAL..ACHIEVE, as ARRIVAL.
	/// </summary>
	public enum STATUS
	{
		ARRIVAL = 0,
		NORMAL,
		WAIT,
		ACHIEVE,
	}

	/// <summary>
	/// Row index this panel currently shows; the owning list compares it so that a pooled panel
	/// already showing the wanted row is not bound again.
	/// </summary>
	public int e_ListNo;
	public int e_AchievementId;
	public Text e_AchievementName;
	public Text e_AchievementLv;

	public Text e_NicknameTitle;
	public Text e_NicknameName;

	public GameObject e_PlayerData;
	public Text e_PlayerName;
	public Text e_PlayerLv;
	public RawImage ePosition;
	public RawImage eSpeciality;
	public RawImage eRareIcon;
	public RawImage eNationalityFlag;
	public GameObject e_PlayerImage;

	public GameObject e_ItemBase;
	public Text e_AwardName;
	public RawImage e_ItemImage;

	public GameObject e_ReceiveButton;

	public GameObject e_LimitClock;
	public Text e_ClockText;
	public RemainingTime e_RemainingTime;

	public GameObject e_ProgressGauge;
	public Image e_ProgressBar;
	public Text e_ProgressNum;

	public GameObject e_AlreadyMark;
	public Text e_AlreadyTime;

	public GameObject e_BadgeBox;

	public GameObject e_CheckMark;

	public Text e_ReceiveButtonText;
	public Text e_ReceivedText;

	private AchievementsData			m_AchievementData = null;
	private GetAchievement				m_GetAchievement = null;
	private AchievementStatus			m_AchievementStatus = null;

	private RectTransform				m_RectTransform = null;

	private bool						m_clockDisp;
	/// <summary>
	/// Countdown target written by checkRemainTimeDisp and read by setRemainTimeDisp, so it only
	/// holds a current value after the former has run for this binding.
	/// </summary>
	private DateTime					m_clockEndTime;

	private AchievementDialog.ListType	m_listType;

	//--------------------------------------------------

	public delegate void buttonEvent(int _id);

	private buttonEvent m_button_event = null;

	//--------------------------------------------------
	void Awake()
	{
		// Button and label texts are set once when the component wakes; each key goes through
		// TextDataManager.Change and the returned text is shown.
		string txt = string.Empty;
		if (e_ReceiveButtonText != null) {//一括受取りボタンのテキスト変更 
			txt = "MSG_ACHIEVEMENT_B_GET";
			txt = TextDataManager.Change(txt);
			e_ReceiveButtonText.text = txt;
		}
		if (e_ReceivedText != null) {//受取り済みテキスト変更 
			txt = "MSG_ACHIEVEMENT_T_ALREADYGOT";
			txt = TextDataManager.Change(txt);
			e_ReceivedText.text = txt;
		}
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void SetPos( float x, float y )
	{
		// The RectTransform is looked up on first use and cached, so repeated positioning by the
		// scrolling list costs one lookup per panel.
		if (m_RectTransform == null) {
			m_RectTransform = gameObject.GetComponent<RectTransform>();
		}
		m_RectTransform.localPosition = new Vector2( x, y );
	}

	/// <summary>
	/// Binds the panel to an achievement; a pooled panel is rebound many times, so every reward
	/// section is hidden first and only the matching ones are shown again.
	/// </summary>
	public void SetParams(int _id, GetAchievement _gdata, AchievementStatus _sdata, AchievementDialog.ListType list_type)
	{
		e_AchievementId = _id;

		m_AchievementData = AchievementsDataManager.Get(_id);

		m_GetAchievement = _gdata;

		m_AchievementStatus = _sdata;

		m_listType = list_type;

		if (e_AchievementName != null) {
			string txt = string.Empty;

			txt = m_AchievementData.name;
			e_AchievementName.text = txt;
		}

		if (e_NicknameTitle != null) {
			e_NicknameTitle.gameObject.SetActive(false);
		}
		if (e_NicknameName != null) {
			e_NicknameName.gameObject.SetActive(false);
		}
		if (e_PlayerData != null) {
			e_PlayerData.SetActive(false);
		}
		if (e_ItemBase != null) {
			e_ItemBase.SetActive(false);
		}

		// Each award item turns on the section for its target type; if two items share a type, the
		// later one overwrites the earlier one's text and image. FORMATIONS and other types show
		// nothing.
		foreach (AwardItem item in m_AchievementData.m_AwardItemList) {

			TARGET_TYPE type = (TARGET_TYPE)item.target_type;
			switch (type) {

			case TARGET_TYPE.NICKNAMES:
				if (e_NicknameTitle != null) {
					bool isDisp = false;

					int nickname = item.target_value;

					NickNameData nickdata = NickNameDataManager.Get(nickname);
					// The title row stays hidden when the nickname id has no master entry.
					if (nickdata != null) {
						isDisp = true;
					} else {
						isDisp = false;
					}

					if (isDisp) {
						string g_title = "MSG_COMMON_T_TITLE";
						g_title = TextDataManager.Change(g_title);

						string g_partition = "MSG_COMMON_T_PARTITION4INDEX";
						g_partition = TextDataManager.Change(g_partition);

						e_NicknameTitle.text = g_title + g_partition + nickdata.text;
					}

					e_NicknameTitle.gameObject.SetActive(isDisp);

				}
				break;

			case TARGET_TYPE.FOOTBALLER: 
				case TARGET_TYPE.STATUS_FOOTBALLER:
				if (e_PlayerData != null) {

					int pcid = 0;
					// For FOOTBALLER the award count is shown as the level; for STATUS_FOOTBALLER
					// both the footballer id and the level come from the max-footballer table,
					// which is loaded first when it is still empty. If that lookup fails, pcid
					// stays 0.
					int level = item.cnt;

					if (item.target_type == (int)TARGET_TYPE.FOOTBALLER) {
						pcid = SubstituteFootballerDataManager.Substitute( item.target_value );
					} else if (item.target_type == (int)TARGET_TYPE.STATUS_FOOTBALLER) {
						if (MaxFootballerDataManager.Count == 0) {
							MaxFootballerDataManager.Instance.Load(-1);
						}

						MaxFootballerData data = MaxFootballerDataManager.Get(item.target_value);
						if (data != null) {
							pcid = SubstituteFootballerDataManager.Substitute(data.pc_footballer_id);
							level = data.level;
						}
					}

					CommonFootballerData cfdata = PcFootballerDataManager.Get(pcid);
					if (cfdata != null) {
						SetPositionType((int)cfdata.position_id);

						SetRareStar(cfdata.rarity_id);

						SetNationality(cfdata.nationality_id);

						SetSpeciality(cfdata.other_pc_footballers_specialty_id);

						string playername = "MSG_COMMON_T_PLAYERNAME";
						playername = TextDataManager.Change(playername);
						e_PlayerName.text = string.Format(playername, cfdata.name, cfdata.playing_year);

						string str_lv = "MSG_ACHIEVEMENT_T_LVEL";
						str_lv = TextDataManager.Change(str_lv);

						string bot_lv = "MSG_ACHIEVEMENT_T_LVELNUM";
						bot_lv = TextDataManager.Change(bot_lv);

						// The two level texts are joined first and then formatted once, with the
						// level as the only argument.
						str_lv += bot_lv;
						e_PlayerLv.text = string.Format(str_lv, level);

						e_PlayerData.SetActive(true);

						AwardItem aw = GameCommonManager.GetSubsutituteAwardItem(item);
						AwardImage.ITEM_PARAM param = new AwardImage.ITEM_PARAM(aw);
						SetAwardImage(e_PlayerImage, param, RenderPlayer.CameraType.ICON, "StatusStandA");
					}
				}
				
				break;


			case TARGET_TYPE.ITEM:
				if (e_ItemBase != null) {

					// The item id is swapped through SubstituteItemDataManager before the lookup,
					// and the name and icon both come from the swapped id.
					item.target_value = SubstituteItemDataManager.Substitute( item.target_value);

					ItemData idata = ItemDataManager.Get(item.target_value);
					if (idata != null) {
						string itemname = "MSG_ACHIEVEMENT_T_ITEMNAME";
						itemname = TextDataManager.Change(itemname);
						itemname = string.Format(itemname, idata.name);

						string itemnum = "MSG_ACHIEVEMENT_T_ITEMNUM";
						itemnum = TextDataManager.Change(itemnum);
						itemnum = string.Format(itemnum, item.cnt);

						if (e_AwardName != null) {
							e_AwardName.text = itemname + itemnum;
						}

						if (e_ItemImage != null) {
							getItemTexture(e_ItemImage.gameObject, idata.id);
						}

						e_ItemBase.SetActive(true);
					}
				}

				break;

			case TARGET_TYPE.FORMATIONS:
				break;

			}

		}

		// SetStatus reads only the stored fields, so it can be called again later without
		// rebinding the reward sections.
		SetStatus();
	}

	void SetPositionType(int position)
	{
		if (ePosition != null) {
			GameCommonManager.SetPositionImage(ePosition.gameObject, (Player.category)position);
		}
	}

	void SetRareStar( int rare )
	{
		if (eRareIcon != null) {
			GameCommonManager.SetRareStarImage(eRareIcon.gameObject, rare);
		}
	}

	void SetNationality( int nationality )
	{
		if (eNationalityFlag != null) {
			GameCommonManager.SetNationalityImage(eNationalityFlag.gameObject, nationality);
		}
	}

	void SetSpeciality( int speciality )
	{
		if (eSpeciality != null) {
			GameCommonManager.SetRarityShortImage(eSpeciality.gameObject, speciality);
		}
	}

	public void SetStatus()
	{

		// Every status widget starts hidden, so a reused panel carries nothing over from its
		// previous status.
		if (e_ReceiveButton != null) {
			e_ReceiveButton.SetActive(false);
		}

		if (e_LimitClock != null) {
			e_LimitClock.SetActive(false);
		}

		if (e_ProgressGauge != null) {
			e_ProgressGauge.SetActive(false);
		}

		if (e_AlreadyMark != null) {
			e_AlreadyMark.SetActive(false);
		}

		if (e_BadgeBox != null) {
			e_BadgeBox.SetActive(false);
		}

		if (e_CheckMark != null) {
			e_CheckMark.SetActive(false);
		}

		STATUS status = STATUS.ARRIVAL;

		if (m_GetAchievement != null) {
			if (m_GetAchievement.achievement_status >= (int)STATUS.ARRIVAL && m_GetAchievement.achievement_status <= (int)STATUS.ACHIEVE) {
				status = (STATUS)m_GetAchievement.achievement_status;
			}
		}

		switch (status)
		{

		case STATUS.ARRIVAL:	//受取り可能
		case STATUS.NORMAL:		//通常

			if (e_LimitClock != null) {

				m_clockDisp = false;

				// The countdown appears only inside the active period and when checkRemainTimeDisp
				// both approves and sets the end time.
				if(	GameStateManager.IsWithinTheTime(m_AchievementData.time_zone_type, m_AchievementData.start_at, m_AchievementData.end_at)
					&& checkRemainTimeDisp() ) {

					setRemainTimeDisp();
					m_clockDisp = true;

				}

				e_LimitClock.SetActive( m_clockDisp );
			}

			if (e_ProgressGauge != null) {

				int desired = m_AchievementData.desired_value;

				int progress = 0;
				if (m_AchievementStatus != null) {
					progress = m_AchievementStatus.value;
				}

				// Fill is progress over target: 3 of 10 gives 0.3. A target of 0 leaves the bar
				// empty instead of dividing by zero.
				float per = 0.0f;
				if (desired != 0) {
					per = (float)progress / (float)desired;
				}

				if (e_ProgressBar != null) {
					e_ProgressBar.fillAmount = per;
				}

				if (e_ProgressNum != null) {

					string txt = "MSG_ACHIEVEMENT_T_BIGPROGRESS";
					txt = TextDataManager.Change(txt);

					txt = string.Format(txt, progress, desired);

					e_ProgressNum.text = txt;
				}

				e_ProgressGauge.SetActive(true);
			}


			break;

		case STATUS.WAIT:	//未受取り

			if (e_ReceiveButton != null) {
				e_ReceiveButton.SetActive(true);
			}

			if (e_BadgeBox != null) {
				e_BadgeBox.SetActive(true);
			}

			break;

		case STATUS.ACHIEVE://受取った

			// In the All list a received achievement only gets a check mark; other lists show the
			// received time instead.
			if (m_listType == AchievementDialog.ListType.All) {
				if (e_CheckMark != null) {
					e_CheckMark.SetActive(true);
				}
			} else {
				if (e_AlreadyMark != null && e_AlreadyTime != null) {

					string strtime = m_GetAchievement.last_updated;
					DateTime getdata = new DateTime();
					bool isParse = false;
					// If last_updated is null or does not parse, the received mark stays hidden.
					if (strtime != null && DateTime.TryParse(strtime, out getdata)) {
						isParse = true;
					}

					if (isParse) {
						// The parsed time is converted by LocalTimeZone and formatted with the
						// pattern from GetYMDHMS before it is put into the message.
						DateTime parseJSTTime = LocalTimeZone.ConvertToLocalTime(getdata);

						string strfmt = GameCommonManager.GetYMDHMS();
						string localtime = string.Format(parseJSTTime.ToString(strfmt));

						string str01 = "MSG_ACHIEVEMENT_T_GETDAY";
						str01 = TextDataManager.Change(str01);

						str01 = string.Format(str01, localtime);

						e_AlreadyTime.text = str01;

						e_AlreadyMark.SetActive(true);
					}
				}
			}

			break;
		}
	}

	/// <summary>
	/// Decides whether the countdown is shown and, as a side effect, sets m_clockEndTime. It
	/// returns false before a parsed start, and also whenever the end is missing or does not parse,
	/// because only the end branch can return true.
	/// </summary>
	bool checkRemainTimeDisp()
	{
		DateTime nowTime = GameStateManager.GetTimeZoneTypeTime( m_AchievementData.time_zone_type );

		DateTime stDate = new DateTime();
		bool isStParse = false;
		if (m_AchievementData.start_at != null && DateTime.TryParse(m_AchievementData.start_at, out stDate)) {
			isStParse = true;
		}
		DateTime enDate = new DateTime();
		bool isEnParse = false;
		if (m_AchievementData.end_at != null && DateTime.TryParse(m_AchievementData.end_at, out enDate)) {
			isEnParse = true;
		}

		//期間内かチェック
		if (isStParse) {
			TimeSpan timeSpan = nowTime - stDate;
			if (timeSpan.TotalSeconds < 0d) {
				//開始前の場合表示しない
				return false;
			}
		}

		//残り期間が１日切ってるか
		if (isEnParse) {

			if (m_AchievementData.achievement_type == (int)GameDefine.ACHIEVEMENT_TYPE.LOGIN) {
				//ログインはLOGIN_HOURが日の境目
				int time_zone = (int)GameStateManager.TimeZoneType.NATIONAL; //ログイン時はTIME_FROM_TODAYを使用する
				// For login achievements the end is the next LOGIN_HOUR boundary in the NATIONAL
				// zone. With a boundary hour of 4, a server time of 10:00 gives tomorrow at 04:00,
				// and 03:00 gives today at 04:00.
				int hour = GameStateManager.LOGIN_HOUR;
				DateTime serverTime = GameStateManager.GetTimeZoneTypeTime(time_zone);
				m_clockEndTime = new DateTime( serverTime.Year, serverTime.Month, serverTime.Day, hour, 0, 0 );
				if (serverTime.Hour >= hour) {
					m_clockEndTime = m_clockEndTime.AddDays(1);
				}

				//エンドが取得時間を過ぎている場合はエンドを使用する
				DateTime changeEndTime = GameStateManager.GetTimeZoneTypeTime(time_zone, enDate);
				// The record's end, converted to the same zone, is used instead when it comes
				// before that boundary.
				if (changeEndTime < m_clockEndTime) {
					m_clockEndTime = changeEndTime;
				}

			} else {

				m_clockEndTime = enDate;
			}

			//一日を切っているか
			if (GameStateManager.IsLimitedTimeOffer(enDate)) {
				return true;
			}
		}

		return false;
	}

	void setRemainTimeDisp()
	{
		TimeSpan result = new TimeSpan();

		// The current time is taken in the same zone that checkRemainTimeDisp used (NATIONAL for
		// login achievements), so the difference lines up with m_clockEndTime.
		int TimeZone = m_AchievementData.time_zone_type;

		if (m_AchievementData.achievement_type == (int)GameDefine.ACHIEVEMENT_TYPE.LOGIN) {
			TimeZone = (int)GameStateManager.TimeZoneType.NATIONAL; //ログイン時はTIME_FROM_TODAYを使用する
		}

		DateTime serverTime = GameStateManager.GetTimeZoneTypeTime( TimeZone );

		result = m_clockEndTime - serverTime;

		// The component is enabled here because SetStatus only toggles its parent clock object; it
		// then receives the remaining span to count down.
		e_RemainingTime.enabled = true;

		e_RemainingTime.SetType (RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.HOUR_1);
		e_RemainingTime.SetTimer (result);
	}

	/// <summary>
	/// Virtual so a subclass can change the click; the base passes the bound achievement id to the
	/// registered callback, or does nothing if none was set.
	/// </summary>
	public virtual void OnClickButton()
	{
		if (m_button_event != null) {
			m_button_event(e_AchievementId);
		}
	}

	public void SetButtonEvent( buttonEvent eventMethod )
	{
		m_button_event = eventMethod;
	}

	void SetAwardImage(GameObject obj, AwardImage.ITEM_PARAM param, RenderPlayer.CameraType type = RenderPlayer.CameraType.DEFAULT, string motion = "StandB")
	{
		// Old children under the image object are destroyed before the new render is requested;
		// the object must carry an AwardImage component.
		foreach (Transform n in obj.transform) { GameObject.Destroy(n.gameObject); }
		AwardImage image = obj.GetComponent<AwardImage>();
		image.SetCameraType(type);
		image.SetRenderMotion (motion);
		image.SetParam (param);
	}

	void getItemTexture(GameObject obj, int itemid)
	{
		Texture tex = null;
		ItemData itemdata = ItemDataManager.Get (itemid);
		if (itemdata != null) {
			tex = itemdata.LoadIcon();
		}

		RawImage rawimage = obj.GetComponent<RawImage>();
		if (rawimage != null) {
			// The RawImage is hidden when the item has no icon, so a reused panel never keeps a
			// previous item's texture visible.
			rawimage.enabled = (tex != null);
			if (tex != null) {

				int anisolevel = 0;
				if (rawimage.texture != null) {
					anisolevel = rawimage.texture.anisoLevel;
				}

				rawimage.texture = tex;

				//異方性フィルタリング値が新規テクスチャに反映されないため。
				rawimage.texture.anisoLevel = anisolevel;
			}
		}
	}
}
