/*
 * Drives a status header bar. Awake creates an Android plugin object and sets up the network icon,
 * division label and time-zone label, then Update refreshes the clock, battery gauge, connection
 * icon and division once per second of unscaled time. Battery and signal levels come from calls on
 * the plugin object, reachability from Unity's Application class, and the division from
 * GameStateManager's user data. Network type, level and division are cached in fields, so the icon
 * texture and division text are rewritten only when a value has changed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HeaderStatus : MonoBehaviour
{
	/// <summary>
	/// Indexes into e_WifiTextureList: five carrier levels, then five Wi-Fi levels, matching the
	/// list's default length of ten.
	/// </summary>
	private enum AIR_WAVES_IMAGE_STATE
	{
		CARRIER_00,
		CARRIER_01,
		CARRIER_02,
		CARRIER_03,
		CARRIER_04,
		WIFI_00,
		WIFI_01,
		WIFI_02,
		WIFI_03,
		WIFI_04,
		NUM
	}

	private enum AIR_WAVES_TYPE
	{
		NONE,
		CARRIER,
		WIFI
	}

	public Text e_TimeText;

	public Text e_TimeAMPMText;

	public Text e_BatteryText;

	public Image e_UtcBase;

	public Text e_RegionText;

	public Text e_DivText;

	public GameObject eDivBase;

	public RawImage e_Wifi;

	/// <summary>
	/// Ordered as AIR_WAVES_IMAGE_STATE, so index 0 also serves as the no-connection image.
	/// </summary>
	public Texture[] e_WifiTextureList = new Texture[10];

	/// <summary>
	/// Battery gauge segments; segment i is shown when the level is at least i * 20.
	/// </summary>
	public GameObject[] eBatteryObj = new GameObject[5];

	private readonly float UPDATE_TIME = 1f;

	private static int BATTERY_PATTERN_NUM;

	private static string TIME_ZONE_NAME_UTC;

	private int airWaveLevel;

	private HeaderStatus.AIR_WAVES_TYPE airWaveType;

	/// <summary>
	/// Countdown in seconds to the next refresh; it starts at zero, so the first Update refreshes
	/// at once.
	/// </summary>
	private float m_subUpdateTime;

	/// <summary>
	/// Division last written to the label, compared on each tick to detect changes.
	/// </summary>
	private int m_CurrentDivision = 1;

	private AndroidJavaObject pluginObject;

	public HeaderStatus()
	{
	}

	private void Awake()
	{
		this.InitPlugin();
		this.InitBattery();
		this.InitNetworkLevel();
		this.InitDivision();
		this.UpdateRegion();
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (base.gameObject.activeSelf)
		{
			this.SubUpdate();
		}
	}

	private void SubUpdate()
	{
		// Unscaled time keeps the one-second cadence even when Time.timeScale is changed or set to
		// zero.
		this.m_subUpdateTime -= Time.unscaledDeltaTime;
		if (this.m_subUpdateTime > 0f)
		{
			return;
		}
		this.m_subUpdateTime = this.UPDATE_TIME;
		this.UpdateTime();
		this.UpdateBattery();
		this.UpdateNetWorkLevel();
		this.UpdateDivision();
	}

	private void UpdateTime()
	{
		DateTime now = DateTime.Now;
		bool flag = true;
		if (flag)
		{
			// 12-hour clock, with the AM/PM designator placed in its own text element.
			this.e_TimeText.text = StringUtility.Format(TextDataManager.Change("MSG_HEADER_T_005"), new object[]
			{
				now.ToString("h:mm")
			});
			this.e_TimeAMPMText.text = StringUtility.Format(TextDataManager.Change("MSG_HEADER_T_005_AMPM"), new object[]
			{
				now.ToString("tt")
			});
		}
		else
		{
			this.e_TimeText.text = StringUtility.Format(TextDataManager.Change("MSG_HEADER_T_005"), new object[]
			{
				now.ToString("HH:mm")
			});
			this.e_TimeAMPMText.text = string.Empty;
		}
	}

	private void InitPlugin()
	{
		if (this.pluginObject == null)
		{
			AndroidJavaObject unityActivity = NativeUtility.GetUnityActivity();
			// Created once and given the Unity activity; the battery and network polling both
			// query this object.
			this.pluginObject = new AndroidJavaObject("jp.co.miladex.pluginproject.PluginProject", new object[0]);
			this.pluginObject.Call("Init", new object[]
			{
				unityActivity
			});
		}
	}

	private void InitBattery()
	{
	}

	private void UpdateBattery()
	{
		int num = 0;
		if (this.pluginObject != null)
		{
			num = this.pluginObject.Call<int>("GetLevel", new object[0]);
		}
		this.e_BatteryText.text = StringUtility.Format(TextDataManager.Change("MSG_HEADER_T_006"), new object[]
		{
			num
		});
		// Example: a level of 45 shows segments 0, 1 and 2 (thresholds 0, 20, 40) and hides 3 and
		// 4; a level of 0 still shows segment 0. Segments with no object assigned are skipped.
		for (int i = 0; i < 5; i++)
		{
			bool flag = true;
			int num2 = i * 20;
			if (num2 <= num)
			{
				flag = true;
			}
			else
			{
				flag = false;
			}
			if (this.eBatteryObj[i])
			{
				this.eBatteryObj[i].SetActive(flag);
			}
		}
	}

	private void InitNetworkLevel()
	{
		this.e_Wifi.texture = this.e_WifiTextureList[0];
	}

	private void UpdateNetWorkLevel()
	{
		bool flag = false;
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			// Going offline counts as a change only if a connection type was showing before.
			if (this.airWaveType != HeaderStatus.AIR_WAVES_TYPE.NONE)
			{
				flag = true;
			}
			this.airWaveType = HeaderStatus.AIR_WAVES_TYPE.NONE;
			this.airWaveLevel = 0;
		}
		else
		{
			HeaderStatus.AIR_WAVES_TYPE airWaveType = HeaderStatus.AIR_WAVES_TYPE.NONE;
			if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
			{
				airWaveType = HeaderStatus.AIR_WAVES_TYPE.CARRIER;
			}
			else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
			{
				airWaveType = HeaderStatus.AIR_WAVES_TYPE.WIFI;
			}
			int num = 4;
			// The boolean argument tells the plugin whether to read carrier signal rather than the
			// Wi-Fi reading.
			num = this.pluginObject.Call<int>("GetNetworkLevel", new object[]
			{
				airWaveType == HeaderStatus.AIR_WAVES_TYPE.CARRIER
			});
			if (airWaveType != this.airWaveType)
			{
				flag = true;
				this.airWaveType = airWaveType;
			}
			if (num != this.airWaveLevel)
			{
				flag = true;
				this.airWaveLevel = num;
			}
		}
		if (flag)
		{
			HeaderStatus.AIR_WAVES_IMAGE_STATE aIR_WAVES_IMAGE_STATE = HeaderStatus.AIR_WAVES_IMAGE_STATE.CARRIER_00;
			switch (this.airWaveType)
			{
			case HeaderStatus.AIR_WAVES_TYPE.NONE:
				aIR_WAVES_IMAGE_STATE = HeaderStatus.AIR_WAVES_IMAGE_STATE.CARRIER_00;
				break;
			case HeaderStatus.AIR_WAVES_TYPE.CARRIER:
				// Carrier level n uses index n and Wi-Fi level n uses 5 + n, so Wi-Fi level 3
				// selects WIFI_03 at index 8.
				aIR_WAVES_IMAGE_STATE = (HeaderStatus.AIR_WAVES_IMAGE_STATE)this.airWaveLevel;
				break;
			case HeaderStatus.AIR_WAVES_TYPE.WIFI:
				aIR_WAVES_IMAGE_STATE = (HeaderStatus.AIR_WAVES_IMAGE_STATE)(5 + this.airWaveLevel);
				break;
			}
			// An empty texture slot leaves the previous icon in place.
			if (this.e_WifiTextureList[(int)aIR_WAVES_IMAGE_STATE] != null)
			{
				this.e_Wifi.texture = this.e_WifiTextureList[(int)aIR_WAVES_IMAGE_STATE];
			}
		}
	}

	private void InitDivision()
	{
		if (!GameStateManager.IsDisableDivision)
		{
			string text = string.Empty;
			UserData value = GameStateManager.mUserData.mValue;
			// Without user data, division 1 is used for both the cached value and the label.
			this.m_CurrentDivision = (value != null) ? value.division_id : 1;
			if (value != null)
			{
				text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_DIVISION"), new object[]
				{
					value.division_id
				});
			}
			else
			{
				text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_DIVISION"), new object[]
				{
					1
				});
			}
			if (this.eDivBase != null)
			{
				this.eDivBase.SetActive(true);
			}
			this.e_DivText.text = text;
		}
		else
		{
			if (this.eDivBase != null)
			{
				this.eDivBase.SetActive(false);
			}
			this.e_DivText.text = string.Empty;
		}
	}

	private void UpdateDivision()
	{
		// Refreshes only when user data exists and its division differs from the one last shown;
		// with no user data the current label stays.
		if (GameStateManager.mUserData.mValue != null && this.m_CurrentDivision != GameStateManager.mUserData.mValue.division_id)
		{
			this.InitDivision();
		}
	}

	private void UpdateRegion()
	{
		string timeZoneName = LocalTimeZone.GetTimeZoneName();
		// An empty name is treated as UTC. UTC gets black text over the UTC base image, and any
		// other zone gets white text with that image hidden.
		if (timeZoneName == "UTC" || timeZoneName.Length == 0)
		{
			timeZoneName = "UTC";
			this.e_RegionText.color = Color.black;
			if (this.e_UtcBase != null)
			{
				this.e_UtcBase.gameObject.SetActive(true);
			}
		}
		else
		{
			this.e_RegionText.color = Color.white;
			if (this.e_UtcBase != null)
			{
				this.e_UtcBase.gameObject.SetActive(false);
			}
		}
		this.e_RegionText.text = StringUtility.Format(TextDataManager.Change("MSG_HEADER_T_004"), new object[]
		{
			timeZoneName
		});
	}
}
