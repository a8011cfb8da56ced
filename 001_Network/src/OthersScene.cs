using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// その他（オプション）シーン．
/// The settings that the save data keeps: BGM and SE on or off, and the local notifications on or
/// off with the hours they are received in (from the start hour to the end hour). The screen shows
/// them when it opens; each change is saved at once, so it holds at the next boot.
/// </summary>
public class OthersScene : SceneBaseInMenuCommon
{
	// BGM・SEのON/OFF
	public Toggle		eBgmToggle;
	public Toggle		eSeToggle;

	// ローカルプッシュ通知のON/OFF
	public Toggle		eNotificationToggle;

	// 通知を受け取る時間（開始・終了）
	public Text			eNotificationStartText;
	public Text			eNotificationEndText;

	void Awake()
	{
		// シーン管理者に登録
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.OTHERS, this);

		// シーンをOFF
		ActivateScene(false, false);
	}

	void Update()
	{
		//Androidの物理キーバックボタン対応
		BackButtonManager.Instance.BackButtonProc(gameObject);
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void init()
	{
		base.init();

		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER);

		// The toggles' callbacks see the saved values again, so showing them saves nothing.
		SaveData data = SaveDataManager.Data;
		eBgmToggle.isOn = data.m_EnableBgm;
		eSeToggle.isOn = data.m_SeEnable;
		eNotificationToggle.isOn = (data.m_LocalNotificationFlag != LocalNotificationManager.FLAG_OFF);
		updateNotificationTime();
	}

	/// <summary>
	/// BGMのON/OFF
	/// </summary>
	public void OnValueChangedBgm(bool is_on)
	{
		if (SaveDataManager.Data.m_EnableBgm == is_on)
		{
			return;
		}
		SaveDataManager.Data.m_EnableBgm = is_on;
		Sound.mEnableBgm = is_on;
		SaveDataManager.Save();
	}

	/// <summary>
	/// SEのON/OFF
	/// </summary>
	public void OnValueChangedSe(bool is_on)
	{
		if (SaveDataManager.Data.m_SeEnable == is_on)
		{
			return;
		}
		SaveDataManager.Data.m_SeEnable = is_on;
		Sound.mEnableSe = is_on;
		SaveDataManager.Save();
	}

	/// <summary>
	/// ローカルプッシュ通知のON/OFF
	/// </summary>
	public void OnValueChangedNotification(bool is_on)
	{
		// Only FLAG_OFF stops the notifications (registAll), so the first boot's flag counts as on.
		if ((SaveDataManager.Data.m_LocalNotificationFlag != LocalNotificationManager.FLAG_OFF) == is_on)
		{
			return;
		}
		SaveDataManager.Data.m_LocalNotificationFlag = is_on ? LocalNotificationManager.FLAG_ON : LocalNotificationManager.FLAG_OFF;
		SaveDataManager.Save();
	}

	/// <summary>
	/// 通知の開始時間を変える（add時間、0時から23時で一周）
	/// </summary>
	public void OnButtonClickNotificationStart(int add)
	{
		Sound.PlayDecideSE();
		SaveDataManager.Data.m_LocalNotificationStartHour = (SaveDataManager.Data.m_LocalNotificationStartHour + add + 24) % 24;
		SaveDataManager.Save();
		updateNotificationTime();
	}

	/// <summary>
	/// 通知の終了時間を変える（add時間、0時から23時で一周）
	/// </summary>
	public void OnButtonClickNotificationEnd(int add)
	{
		Sound.PlayDecideSE();
		SaveDataManager.Data.m_LocalNotificationEndHour = (SaveDataManager.Data.m_LocalNotificationEndHour + add + 24) % 24;
		SaveDataManager.Save();
		updateNotificationTime();
	}

	private void updateNotificationTime()
	{
		SaveData data = SaveDataManager.Data;
		eNotificationStartText.text = string.Format("{0:00}:{1:00}", data.m_LocalNotificationStartHour, data.m_LocalNotificationStartMinute);
		eNotificationEndText.text = string.Format("{0:00}:{1:00}", data.m_LocalNotificationEndHour, data.m_LocalNotificationEndMinute);
	}
}
