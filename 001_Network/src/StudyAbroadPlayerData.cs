/*
 * Drives one study abroad slot card. The card has a slot status (Lock, NoSelect, Selected or
 * Result), and ChangeDispType toggles titles, texts, buttons and the countdown to match it.
 * SlotSetup locks the slot when the user level is below that slot's level from
 * GameConstantDataManager. PlayerDataInit assigns a player with an end time, and Update counts
 * down the remaining seconds, switching to Result at zero. Clicks only set flags under the global
 * exclusive-button lock; the owner polls GetSettingButton and GetResultButton, which return the
 * flags and clear them.
 */
using UnityEngine;
using UnityEngine.UI;

public class StudyAbroadPlayerData : TrainingPlayerDetail
{
	private enum Status
	{
		NoSelect = 0x00,
		Selected,
		Result,
		Lock
	};
	/// <summary>
	/// Remaining seconds; a value above 0 keeps the countdown branch in Update running.
	/// </summary>
	public float e_AbroadTimeSec;
	//TEXT
	public Text e_CourseText;
	public Text e_ReturnText;
	public Text e_AvailableText;
	public Text e_SettingButtonText;
	public Text e_ResultButtonText;
	//SLOT
	public int e_SlotNo = -1;
	//OBJECT
	public LockButton e_SettingButton;
	public GameObject e_ReturnButton;
	public GameObject e_TimeCounter;
	public GameObject e_TitleBlue;
	public GameObject e_TitleBlack;
	public GameObject e_PlayerDisable;
	
	private Status e_Status;
	private System.DateTime e_EndTime;
	private StudyAbroadScene.AbroadType m_abroadType = StudyAbroadScene.AbroadType.INVALID;
	
	private bool m_is_setting = false;
	private bool m_is_result = false;
	
	public StudyAbroadScene.AbroadType AbroadType
	{
		get { return m_abroadType; }
	}

	/// <summary>
	/// Indexed by slot number 0 to 2; any other slot number gives an unlock level of 0 in
	/// GetUnlockLevel.
	/// </summary>
	private static readonly string[] m_unlockLevelKey  = new string[]
    {
		"ABROAD_RELEASE_LEVEL_SLOT_1",	//留学機能が開放される最小レベル
		"ABROAD_RELEASE_LEVEL_SLOT_2",
		"ABROAD_RELEASE_LEVEL_SLOT_3",		
    };
	
	public override void Awake ()
	{
		base.Awake();
		
		string str = string.Empty;
		if(e_SettingButtonText != null)
		{
			str = "MSG_STUDYABROAD_B_SETTING";
			str = TextDataManager.Change(str);
			e_SettingButtonText.text = str;
		}
		if(e_ResultButtonText != null)
		{
			str = "MSG_STUDYABROAD_B_RESULT";
			str = TextDataManager.Change(str);
			e_ResultButtonText.text = str;
		}
		if(e_ReturnText != null)
		{
			str = "MSG_STUDYABROAD_T_COMEBACK";
			str = TextDataManager.Change(str);
			e_ReturnText.text = str;
		}
		if(e_AvailableText != null)
		{
			str = "MSG_STUDYABROAD_T_BEABLE";
			str = TextDataManager.Change(str);
			e_AvailableText.text = str;
		}
	}
	
	public override void OnEnable()
	{
		base.OnEnable();
		
		m_is_setting = false;
		m_is_result = false;	
		// Each enable clears the click flags and sets the base render fields to the standing
		// motion and the ABROAD camera.
		m_renderMotion = "StatusStandB";
		m_renderCameraType = RenderPlayer.CameraType.ABROAD;
	}
	
	public override void SetDisable()
	{
		base.SetDisable();
		
		m_is_setting = false;
		m_is_result = false;
	}
	
	//クリック処理
	public void ClickSettingButton() {
		// If the global exclusive lock cannot be taken, the click is dropped; otherwise the flag
		// stays set until it is polled.
		if(!ButtonExclusiveControl.GetInstance().Lock(ButtonExclusiveControl.Layer.Global))
		{
			return;
		}
		
		m_is_setting = true;
		Sound.PlayDecideSE();
	}

	public void ClickResultButton() {
		if(!ButtonExclusiveControl.GetInstance().Lock(ButtonExclusiveControl.Layer.Global))
		{
			return;
		}
		
		m_is_result = true;
		Sound.PlayDecideSE();
	}
	
	public override void SetNoPlayer()
	{
		//親
		base.SetNoPlayer();
		//子
		if(e_PlayerDisable != null)
		{
			e_PlayerDisable.SetActive(true);
		}
	}
	
	public override void SetPlayerParams(Player _player)
	{
		base.SetPlayerParams(_player);
		if(e_PlayerDisable != null)
		{
			e_PlayerDisable.SetActive(false);
		}
	}

	//スロット初期設定
	public void SlotSetup(int slotno) {
		e_SlotNo = slotno;
		GameObject go = this.transform.gameObject;
		go.SetActive(true);
		e_Status = Status.NoSelect;
		
		//解放レベルを取得し、レベルが足りないならロック
		int unlocklevel = GetUnlockLevel(e_SlotNo);
		UserData ud = GameStateManager.mUserData.mValue;
		// For example, with an unlock level of 10, user level 8 gives Lock and level 10 stays
		// NoSelect.
		if(ud.level < unlocklevel)
		{
			e_Status = Status.Lock;
		}
		
		ChangeDispType();
	}
	
	public bool IsPlayer()
	{
		// Any nonzero ID counts as a player; PlayerDataInit sets it from mNumberInTheClub.
		if(m_PlayerId == 0)		return false;
		return true;
	}
	
	public Player GetPlayerParams()
	{	return m_playerData;	}
	
	/// <summary>
	/// Read-and-clear: each click reports true exactly once.
	/// </summary>
	public bool GetSettingButton()
	{
		bool ret = m_is_setting;
		m_is_setting = false;
		return ret;
	}
	
	public bool GetResultButton()
	{
		bool ret = m_is_result;
		m_is_result = false;
		return ret;
	}
	
	//表示する内容を変更する
	private void ChangeDispType() {
		switch(e_Status)
		{
		case Status.Lock:
			// Lock and NoSelect both clear the player display through SetNoPlayer. Lock shows the
			// unlock-level message and keeps the setting button visible but locked.
			SetNoPlayer();
			e_TitleBlue					.SetActive(false);
			e_TitleBlack				.SetActive(true);
			int lv = GetUnlockLevel(e_SlotNo);		//不適正な値が譲渡された場合の対応は省略
			string str = "MSG_STUDYABROAD_T_OPENLEVEL";
			str = StringUtility.Format(TextDataManager.Change(str), lv);
			e_CourseText.text = str;
			e_CourseText				.gameObject.SetActive(true);
			e_ReturnText				.gameObject.SetActive(false);
			e_AvailableText				.gameObject.SetActive(false);
			e_SettingButton				.gameObject.SetActive(true);
			e_ReturnButton				.SetActive(false);
			e_TimeCounter				.SetActive(false);
			e_SettingButton.mLocked = true;
			break;
		case Status.NoSelect:
			SetNoPlayer();
			e_TitleBlue					.SetActive(true);
			e_TitleBlack				.SetActive(false);
			e_CourseText				.gameObject.SetActive(false);
			e_ReturnText				.gameObject.SetActive(false);
			e_AvailableText				.gameObject.SetActive(true);
			e_SettingButton				.gameObject.SetActive(true);
			e_ReturnButton				.SetActive(false);
			e_TimeCounter				.SetActive(false);
			e_SettingButton.mLocked = false;
			break;
		// Selected and Result redraw the stored m_playerData. Selected shows the course and the
		// countdown, and Result shows the return text and button.
		case Status.Selected:
			SetPlayerParams(m_playerData);
			e_TitleBlue					.SetActive(true);
			e_TitleBlack				.SetActive(false);
			e_CourseText				.gameObject.SetActive(true);
			e_ReturnText				.gameObject.SetActive(false);
			e_AvailableText				.gameObject.SetActive(false);
			e_SettingButton				.gameObject.SetActive(false);
			e_ReturnButton				.SetActive(false);
			e_TimeCounter				.SetActive(true);
			break;
		case Status.Result:
			SetPlayerParams(m_playerData);
			e_TitleBlue					.SetActive(true);
			e_TitleBlack				.SetActive(false);
			e_CourseText				.gameObject.SetActive(false);
			e_ReturnText				.gameObject.SetActive(true);
			e_AvailableText				.gameObject.SetActive(false);
			e_SettingButton				.gameObject.SetActive(false);
			e_ReturnButton				.SetActive(true);
			e_TimeCounter				.SetActive(false);
			break;
		}
	}
	
	public int GetUnlockLevel(int slotno) {
		int ret = 0;
		// An out-of-range slot gives 0, so the level check in SlotSetup never locks that slot.
		if(slotno >= 0 && slotno < m_unlockLevelKey.Length) {
			ret = GameConstantDataManager.Get(m_unlockLevelKey[slotno]).intValue;
		}
		return ret;
	}
	
	public void Update() {
		//時間カウントがあるならカウントを減らし、0で終了とする
		if(e_AbroadTimeSec > 0)
		{	//有効
			// The remaining time is recomputed each frame from e_EndTime and the game's UTC clock,
			// not accumulated; subtracting unscaledDeltaTime only lets it fall below zero. For
			// example, once CalcAbroadTime returns 0, the field becomes 0 minus about 0.016, and
			// the slot switches to Result.
			int timer = CalcAbroadTime();
			e_AbroadTimeSec = timer;
			e_AbroadTimeSec -= Time.unscaledDeltaTime;
			if(e_AbroadTimeSec < 0)
			{
				e_AbroadTimeSec = 0;
				e_Status = Status.Result;
				ChangeDispType();
			}
			SetAbroadTimeText();
		}
		else if(m_PlayerId != 0 && e_Status != Status.Result)
		{	//ステータスがResultでないなら入れ替える
			// Covers a player whose countdown is already 0 but who is not yet in Result, such as
			// right after the countdown branch clamps to 0.
			e_Status = Status.Result;
			ChangeDispType();
		}
	}
	
	public void PlayerDataReset()
	{
		// Clearing both the ID and the timer makes Update take neither branch, so the slot stays
		// in NoSelect.
		m_PlayerId = 0;
		e_AbroadTimeSec = 0;
		e_Status = Status.NoSelect;
		ChangeDispType();
	}
	
	//_player:セットする選手、endtime:選手の留学終了時間、abroadType：留学の種類、typestr：コース表示文字列
	public void PlayerDataInit(Player _player, System.DateTime endtime,StudyAbroadScene.AbroadType abroadType, string typestr = "")
	{
		m_playerData = _player;
		// mNumberInTheClub serves as the slot's player ID; a value of 0 or less is treated as no
		// player and shows NoSelect.
		m_PlayerId = m_playerData.mNumberInTheClub;
		m_abroadType = abroadType;
		bool isplayer = false;
		
		if(m_PlayerId > 0)
		{
			SetPlayerParams(m_playerData);
			isplayer = true;
		}
		
		if(isplayer)
		{
			e_CourseText.text = typestr;
			e_EndTime = endtime;
			int timer = CalcAbroadTime();
			e_AbroadTimeSec = timer;
			SetAbroadTimeText();
			e_Status = Status.Selected;
			// An end time already past goes straight to Result; for example, an end time one hour
			// ago makes CalcAbroadTime return 0.
			if(e_AbroadTimeSec == 0)
			{
				e_Status = Status.Result;
			}
			ChangeDispType();
		}
		else
		{
			e_Status = Status.NoSelect;
			ChangeDispType();
		}
	}
	
	private int CalcAbroadTime()
	{
		System.DateTime now = GameStateManager.GetTimeZoneTypeTime((int)GameStateManager.TimeZoneType.UTC);		//ゲーム内の現在時刻
		System.TimeSpan ts = e_EndTime - now;
		// The int cast drops fractional seconds and negative values are clamped to 0; for example,
		// 90.7 seconds left gives 90.
		int ret = (int)ts.TotalSeconds;
		if(ret < 0)
		{	ret = 0;	}					//マイナスなら0に戻す
		return ret;
	}
	
	private void SetAbroadTimeText()
	{
		// Expects e_TimeCounter to have a child named Text2 with a Text component, and looks it up
		// on every call.
		GameObject obj = e_TimeCounter.transform.Find("Text2").gameObject;
		Text timer = obj.GetComponent<Text>();
		string str = RemainingTime.GetString(RemainingTime.RemainingType.DETAIL_DAY_2, (int)e_AbroadTimeSec, null, null, null);
		timer.text = str;
	}
	
	//スロット状態を比較してロックされているか調べる
	public bool IsSlotStatusLock()
	{
		return e_Status == Status.Lock;
	}
}
