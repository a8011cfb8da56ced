/*
 * Shows the cost, time, rate and exp values of a study abroad plan in a training-style exp window.
 * SetParam stores the values and ResetParam clears them, and both then call SetDispParam to render
 * all fields. A player ID of 0 is the empty state: the four texts show one placeholder message and
 * the blink objects are hidden. Otherwise each field is shown either as its plain Text or as a
 * blinking copy tinted red or yellow.
 */
using UnityEngine;
using UnityEngine.UI;

public class StudyAbroadExpWindow : TrainingExpWindow
{
	//Text
	public Text e_CostText;
	public Text e_TimeText;
	public Text e_RateText;
	public Text e_RateLabelText;
	public Text e_ExpLabelText;
	//Blink
	public GameObject e_CostBlinkObject;
	public GameObject e_TimeBlinkObject;
	public GameObject e_RateBlinkObject;
	//BlinkText
	public Text e_CostBlinkText;
	public Text e_TimeBlinkText;
	public Text e_RateBlinkText;
	
	private long m_PlayerId;
	private bool m_IsLackCost;
	private int m_Cost;
	private int m_TimeMin;
	private int m_Rate;
	private bool m_IsSpecialCost;
	private bool m_IsSpecialTime;
	private bool m_IsSpecialRate;
	
	public override void Awake()
	{
		base.Awake();
		
		string str = string.Empty;
		if(e_RateLabelText != null)
		{
			str = "MSG_STUDYABROAD_T_RATE";
			str = TextDataManager.Change(str);
			e_RateLabelText.text = str;
		}
		if(e_ExpLabelText != null)
		{
			str = "MSG_COMMON_T_GETEXP";
			str = TextDataManager.Change(str);
			e_ExpLabelText.text = str;
		}
		
	}
	
	public void ResetParam()
	{
		// ResetParam leaves m_IsLackCost and the m_IsSpecial flags unchanged; with a player ID of
		// 0, only the placeholder branch runs, and it ignores them.
		SetExpWindowValue(0,0);
		m_PlayerId = 0;
		m_Cost = -1;
		m_TimeMin = 0;
		m_Rate = 0;
		
		SetDispParam();
	}
	
	public void SetParam(long playerid, int expval, int cost, int time, int rate, bool isLackCost, bool isSpecialCost, bool isSpecialTime, bool isSpecialRate)
	{
		SetExpWindowValue(playerid, expval);
		
		m_PlayerId = playerid;
		m_IsLackCost = isLackCost;
		m_Cost = cost;
		m_TimeMin = time;
		m_Rate = rate;
		m_IsSpecialCost = isSpecialCost;
		m_IsSpecialTime = isSpecialTime;
		m_IsSpecialRate = isSpecialRate;
		
		SetDispParam();
	}
	
	//値を表に反映する処理
	private void SetDispParam() {
		// This branch uses the cost, time, rate and exp texts and all three blink objects without
		// null checks, so they must be assigned.
		if(m_PlayerId == 0)
		{
			string str = TextDataManager.Change("MSG_COMMON_T_GAMEPOINT4");

			e_CostText.text = str;
			e_TimeText.text = str;
			e_RateText.text = str;
			e_ExpText.text = str;
			e_CostText					.gameObject.SetActive(true);
			e_TimeText					.gameObject.SetActive(true);
			e_RateText					.gameObject.SetActive(true);
			e_CostBlinkObject			.SetActive(false);
			e_TimeBlinkObject			.SetActive(false);
			e_RateBlinkObject			.SetActive(false);
			return;
		}
		
		//コスト
		//必要数量が足りないなら赤色で表示
		if(e_CostText != null)
		{
			string str = StringUtility.Format(TextDataManager.Change("MSG_STUDYABROAD_T_USETICKET_NUM"), m_Cost);
			// When isLackCost is true the cost blinks red, and that takes priority over the
			// special yellow.
			if(m_IsLackCost)
			{
				e_CostBlinkObject.SetActive(true);
				e_CostText.gameObject.SetActive(false);
				e_CostBlinkText.text = str;
				e_CostBlinkText.color = GameCommonManager.TRAINING_TEXT_COLOR_RED;
			}
			else if(m_IsSpecialCost)
			{
				// In the yellow special-cost case, the plain cost text's active state is left as
				// it was.
				e_CostBlinkObject.SetActive(true);
				e_CostBlinkText.text = str;
				e_CostBlinkText.color = GameCommonManager.TRAINING_TEXT_COLOR_YELLOW;
			}
			else
			{
				e_CostBlinkObject.SetActive(false);
				e_CostText.gameObject.SetActive(true);
				e_CostText.text = str;
			}
		}
		
		//時間
		if(e_TimeText != null)
		{
			string strtime = string.Empty;
			// A time of 0 or less gives an empty time string. For example, m_TimeMin 90 becomes a
			// TimeSpan of 1h30m formatted by RemainingTime in ALWAYS mode.
			if(m_TimeMin > 0)
			{
				System.TimeSpan time = System.TimeSpan.FromMinutes(m_TimeMin);
				strtime = RemainingTime.GetString(RemainingTime.RemainingType.ALWAYS, time, null, null, null);
			}
			string str = StringUtility.Format(TextDataManager.Change("MSG_STUDYABROAD_T_TIMELIMIT_NUM"), strtime);
			// Time and rate have only the yellow special case; only cost can turn red.
			if(m_IsSpecialTime)
			{
				e_TimeBlinkObject.SetActive(true);
				e_TimeText.gameObject.SetActive(false);
				e_TimeBlinkText.text = str;
				e_TimeBlinkText.color = GameCommonManager.TRAINING_TEXT_COLOR_YELLOW;
			}
			else
			{
				e_TimeBlinkObject.SetActive(false);
				e_TimeText.gameObject.SetActive(true);
				e_TimeText.text = str;
			}
		}
		
		//レート
		if(e_RateText != null)
		{
			string str = StringUtility.Format(TextDataManager.Change("MSG_STUDYABROAD_T_RATENUM"), m_Rate);
			if(m_IsSpecialRate)
			{
				e_RateBlinkObject.SetActive(true);
				e_RateText.gameObject.SetActive(false);
				e_RateBlinkText.text = str;
				e_RateBlinkText.color = GameCommonManager.TRAINING_TEXT_COLOR_YELLOW;
			}
			else
			{
				e_RateBlinkObject.SetActive(false);
				e_RateText.gameObject.SetActive(true);
				e_RateText.text = str;
			}
		}
		
	}

}
