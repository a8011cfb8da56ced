/*
 * Shows the time left until an end time as hour, minute and second text, refreshed every frame
 * from a RemainingTime object. It turns the digits and both colons to the warning color once the
 * three-minute warning applies. SetRemainingTime sets that object's display type and end time.
 * Nothing changes while m_RemainingTime is unassigned.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ItemRemainingTime : MonoBehaviour
{
	// エディタ参照用
	public Text e_HourNumber;
	public Text e_MinuteNumber;
	public Text e_SecondNumber;
	public Image[] e_Colon = new Image[2];

	public RemainingTime m_RemainingTime;

	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(m_RemainingTime != null)
		{
			TimeSpan ts = m_RemainingTime.GetRemainingTime();
			// Negative parts are clamped to zero, so a time that has already passed shows 0:00:00
			// instead of negative digits.
			int day = (ts.Days < 0) ? 0: ts.Days;
			int hour = (ts.Hours < 0) ? 0: ts.Hours;
			int minute = (ts.Minutes < 0) ? 0: ts.Minutes;
			int second = (ts.Seconds < 0) ? 0: ts.Seconds;

            // Days are folded into the hour text, so 1 day 2 hours shows "26". Hours are not
            // zero-padded, but minutes and seconds are.
            e_HourNumber.text = string.Empty + (hour + day * 24);
			e_MinuteNumber.text = ((minute<10)? "0" : string.Empty) + minute;
            e_SecondNumber.text = ((second<10)? "0" : string.Empty) + second;

			// Once the hour text has the warning color, the check is skipped, so recoloring
			// happens at most once and is never undone here.
			if(e_HourNumber.color != m_RemainingTime.WARNING_TEXT_COLOR)
			{
				if(m_RemainingTime.IsWarning(RemainingTime.WarningType.MINUTE_3))
				{
					Color warningTextColor = m_RemainingTime.WARNING_TEXT_COLOR;
					e_HourNumber.color = warningTextColor;
					e_MinuteNumber.color = warningTextColor;
					e_SecondNumber.color = warningTextColor;
					e_Colon[0].color = warningTextColor;
					e_Colon[1].color = warningTextColor;
				}
			}
		}
	}

	// 終了時間セット
	public void SetRemainingTime(int _time_zone_type, string _end_time)
	{
		if(m_RemainingTime != null)
		{
			m_RemainingTime.SetType(RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.MINUTE_3);
			m_RemainingTime.SetTime(_time_zone_type, _end_time, false);
		}
	}
}
