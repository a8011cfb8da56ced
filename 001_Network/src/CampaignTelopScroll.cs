/*
 * Collects campaign messages and shows them one at a time as a sliding, scrolling telop. Messages
 * come from AddString or AddData, or from AddType, which filters the campaign schedule data.
 * startTelop picks an entry, sets its text and hides it. Each Update then runs a state machine:
 * INIT places and shows the text and plays "In". IN waits for the animation controller's finish
 * flag, WAIT holds, and MOVE slides the text left until it is off its end point. NEXT_SETTING
 * wraps to the next entry and calls startTelop again. Entries flagged as timed also show the time
 * left until mEndTime, refreshed about once per second.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CampaignTelopScroll : MonoBehaviour
{
	/// <summary>
	/// One telop entry; mIsTime decides whether a countdown to mEndTime is appended to mText when
	/// it is shown.
	/// </summary>
	public class CampaignData
	{
		public string mText;
		public DateTime mEndTime;
		public bool mIsTime;

		public CampaignData()
		{
			this.mText = string.Empty;
			this.mEndTime = new DateTime();
			this.mIsTime = false;
		}
	}

	private static float UPDATE_TIME;

	//スクロールの構造体
	public TelopManagerConstParam m_telopManagerConstParam = new TelopManagerConstParam();

	//変数宣言
	private TelopManagerConstParam.STATE m_telopState;

	//テキスト
	public Text e_TelopText;

	//背景
	public RectTransform e_BgRect;

	//アニメーター
	public Animator e_TelopAnim;

	//テロップアニメ
	public AnimationControler e_TelopAnimCtrl;

	//--各テロップ読み上げ時間
	private float mUpdateTime;

	//テロップの表示してく順番
	private int m_index;

	//各テロップ表示中の時間
	private float m_waitTime;

	//テロップの終点
	private float m_endPosX;

	public float TELOP_MARGIN_OFFSET_START = 10.0f;

	public float TELOP_SLIDE_IN_TIME = 0.3f;

	private List<CampaignData> mCampaignData = new List<CampaignData>();

	/// <summary>
	/// The start position is captured once, at the first INIT; until then m_default_pos is the zero
	/// vector, and AllClear moves the text there.
	/// </summary>
	private bool m_isDefault = false;
	private Vector2 m_default_pos;

	void Update()
	{
		if (this.gameObject.activeInHierarchy == false)
			return;
		UpdateCampaignTelop();
	}

	/// <summary>
	/// Adds an untimed entry, so no countdown is ever appended to it.
	/// </summary>
	public void AddString(string str)
	{
		CampaignData data = new CampaignData();
		data.mText = str;
		data.mEndTime = new DateTime();
		data.mIsTime = false;
		this.mCampaignData.Add(data);
	}

	public void AllClear()
	{
		this.m_telopState = TelopManagerConstParam.STATE.NONE;
		this.e_TelopText.rectTransform.anchoredPosition = this.m_default_pos;
		this.e_TelopText.text = String.Empty;
		this.mCampaignData.Clear();
	}

	public void AddData(CampaignData data)
	{
		this.mCampaignData.Add(data);
	}


	public void AddType(String[] type_list)
	{
		// Needs both data managers to exist, otherwise adds nothing. A schedule entry is added
		// when its division_id is 0 or equals the user's division, its time window is current, and
		// its campaign_type equals the value of any listed constant name. The break stops one
		// entry being added twice when two names resolve to the same value. A null list adds every
		// current entry.
		if (DataBase.ManagerBase<GameConstantDataManager, GameConstantData>.IsExistInstance
			&& DataBase.ManagerBase<CampaignSchedulesDataManager, CampaignSchedulesData>.IsExistInstance)
		{
			CampaignSchedulesData[] camp_data = CampaignSchedulesDataManager.AllDataToArray();
			if (camp_data != null)
			{
				foreach (CampaignSchedulesData data in camp_data)
				{
					if (data != null)
					{
						if (data.division_id == 0 || data.division_id == GameStateManager.mUserData.mValue.division_id)
						{
							if (GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at))
							{
								if (type_list != null)
								{
									foreach (String type in type_list)
									{
										// Each name is looked up again for every schedule entry.
										int c_type = GameConstantDataManager.Get(type).intValue;
										if (data.campaign_type == c_type)
										{
											this.AddString(data.text);
											break;
										}
									}
								}
								else
								{
									this.AddString(data.text);
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Same filter as the string version, but the list holds campaign_type values directly, with no
	/// constant lookup.
	/// </summary>
	public void AddType(int[] type_list)
	{
		if (DataBase.ManagerBase<GameConstantDataManager, GameConstantData>.IsExistInstance
			&& DataBase.ManagerBase<CampaignSchedulesDataManager, CampaignSchedulesData>.IsExistInstance)
		{
			CampaignSchedulesData[] camp_data = CampaignSchedulesDataManager.AllDataToArray();
			if (camp_data != null)
			{
				foreach (CampaignSchedulesData data in camp_data)
				{
					if (data != null)
					{
						if (data.division_id == 0 || data.division_id == GameStateManager.mUserData.mValue.division_id)
						{
							if (GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at))
							{
								if (type_list != null)
								{
									foreach (int type in type_list)
									{
										if (data.campaign_type == type)
										{
											this.AddString(data.text);
											break;
										}
									}
								}
								else
								{
									this.AddString(data.text);
								}
							}
						}
					}
				}
			}
		}
	}



	public int Count()
	{
		if (this.mCampaignData != null)
		{
			return this.mCampaignData.Count;
		}
		return 0;
	}

	public void startTelop(int index)
	{
		// An index at or past the end is ignored, and the state is left as it was.
		if (index >= this.mCampaignData.Count)
		{
			return;
		}
		m_telopState = TelopManagerConstParam.STATE.INIT;
		m_index = index;
		if (this.mCampaignData[m_index].mIsTime == false)
		{
			e_TelopText.text = String.Format(TextDataManager.Change("MSG_TEAMTRAINING_T_CAMPAIGN"), this.mCampaignData[index].mText);
		}
		else
		{
			e_TelopText.text = String.Format(TextDataManager.Change("MSG_TEAMTRAINING_T_CAMPAIGN"), this.mCampaignData[index].mText + AddTimeString());
		}
		// The text stays hidden until the next Update runs INIT, which positions it and shows it.
		e_TelopText.gameObject.SetActive(false);
	}

	private bool IsTimeEnd(int index)
	{
		bool ret = false;
		if (index < 0 || index >= this.mCampaignData.Count)
		{
			return ret;
		}
		if (this.mCampaignData[index].mIsTime == false)
		{
			return ret;
		}
		DateTime now = GameStateManager.GetCurrentTime();
		if ((this.mCampaignData[index].mEndTime - now).TotalSeconds < 0)
		{
			ret = true;
		}
		return ret;
	}

	//上部の経過時間を追加
	private String AddTimeString()
	{
		// Untimed entries get an empty string; timed ones get the time left until mEndTime,
		// clamped to zero once it has passed.
		String timertext = String.Empty;
		if (this.mCampaignData[m_index].mIsTime == false)
		{
			return timertext;
		}
		DateTime now = GameStateManager.GetCurrentTime();
		TimeSpan elapsed = this.mCampaignData[m_index].mEndTime - now;
		if (elapsed.TotalSeconds < 0)
		{
			elapsed = new TimeSpan(0);
		}
		string time = new DateTime(0).Add(elapsed).ToString(GameCommonManager.GetElapsedHMS());
		// For example, 1 day, 2 h, 3 min and 4 s left gives TotalHours 26 and the string
		// "26:03:04".
		if (elapsed.TotalDays >= 1)
		{
			// Spans of a day or more show the total hours, since the hour field would wrap at 24.
			time = String.Format("{0}:{1:00}:{2:00}", (int)elapsed.TotalHours, elapsed.Minutes, elapsed.Seconds);
		}
		timertext = String.Format(TextDataManager.Change("MSG_GAME_B_EVENTTIME"), time);
		return timertext;
	}

	private void UpdateTelop()
	{
		// Only timed entries need their text refreshed while on screen.
		if (this.mCampaignData[m_index].mIsTime == false)
		{
			return;
		}
		//経過時間はリアルタイムで反映
		mUpdateTime -= Time.unscaledDeltaTime;
		// mUpdateTime starts at 0, so the first call refreshes at once and later calls wait a
		// second; unscaled time keeps the countdown running when timeScale is changed.
		if (mUpdateTime > 0.0f)
		{
			return;
		}
		mUpdateTime = 1.0f;
		e_TelopText.text = String.Format(TextDataManager.Change("MSG_TEAMTRAINING_T_CAMPAIGN"), this.mCampaignData[m_index].mText) + AddTimeString();
	}

	private void UpdateCampaignTelop()
	{
		// Advances exactly one state step per frame; NONE, set by AllClear, leaves the telop idle.
		switch (m_telopState)
		{
			case TelopManagerConstParam.STATE.NONE:
				break;
			case TelopManagerConstParam.STATE.INIT:
			{
				m_telopState = TelopManagerConstParam.STATE.IN;
				//座標をセット
				if (!this.m_isDefault)
				{
					this.m_isDefault = true;
					// x is set to the background's width and the text's current y is kept.
					this.m_default_pos = new Vector2(e_BgRect.rect.width, e_TelopText.rectTransform.anchoredPosition.y);
				}
				e_TelopText.rectTransform.anchoredPosition = m_default_pos;		
				//オブジェクトアクティブ
				e_TelopText.gameObject.SetActive(true);
				//アニメーションの再生開始
				e_TelopAnim.enabled = true;
				e_TelopAnim.Play("In");
				// Cleared so that IN moves on only after m_IsFinish is set true again for this
				// playthrough.
				e_TelopAnimCtrl.m_IsFinish = false;
				break;
			}
			case TelopManagerConstParam.STATE.IN:
				UpdateTelop();
				if (e_TelopAnimCtrl.m_IsFinish)
				{
					e_TelopAnim.Play("Wait");
					m_waitTime = m_telopManagerConstParam.TELOP_WAIT_TIME;
					m_telopState = TelopManagerConstParam.STATE.WAIT;
					//移動先の最終地点
					m_endPosX = -(e_TelopText.rectTransform.sizeDelta.x + m_telopManagerConstParam.TELOP_MARGIN_OFFSET_END);
				}
				break;
			case TelopManagerConstParam.STATE.WAIT:
				UpdateTelop();
				//経過を知らせる速度
				m_waitTime -= m_telopManagerConstParam.TELOP_WAIT_TIME * Time.deltaTime;
				//待ち時間が0以下になったか
				if (m_waitTime < 0)
				{
					m_telopState = TelopManagerConstParam.STATE.MOVE;
					// The Animator is switched off before MOVE starts writing anchoredPosition
					// itself each frame.
					e_TelopAnim.enabled = false;
				}
				break;
			case TelopManagerConstParam.STATE.MOVE:
				UpdateTelop();
				//テロップを動かす
				e_TelopText.rectTransform.anchoredPosition -= Vector2.right * m_telopManagerConstParam.TELOP_MOVE_WIDTH * Time.deltaTime;
				//終点まできたか
				if (e_TelopText.rectTransform.anchoredPosition.x < m_endPosX)
				{
					m_telopState = TelopManagerConstParam.STATE.NEXT_SETTING;
					e_TelopText.rectTransform.anchoredPosition = m_default_pos;
				}
				break;
			case TelopManagerConstParam.STATE.NEXT_SETTING:
				// The index wraps around; with 3 entries, index 2 moves to 0, so the telop loops
				// until AllClear sets NONE.
				m_index = (m_index + 1) % mCampaignData.Count;
				startTelop(m_index);
				break;
		}
	}
}
