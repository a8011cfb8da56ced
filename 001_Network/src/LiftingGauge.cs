/*
 * Drives a trick gauge through the states Grow, Fill and Burst. Each state uses the GameObject,
 * Animator and AnimationControler at its enum index. Init must run before Update, because Update
 * reads the UIPress that Init fetches. In Grow, added points play TrickGaugeUp up to the fill
 * ratio. A finished animation moves the gauge to Fill. A press there triggers Pressed, which leads
 * to Burst, and when Burst finishes the gauge returns to an empty Grow.
 */
using UnityEngine;
using UnityEngine.UI;

public class LiftingGauge : MonoBehaviour {

	public enum GaugeState{
		Grow,
		Fill,
		Burst,

		Max
	}

	public GameObject[] eGauge = new GameObject[3];
	public Animator[] eAnimator = new Animator[3];
	public AnimationControler[] eAnimatorCtr= new AnimationControler[3];

	public GameObject eGaugeBody;
	public GameObject eBorder;

	/// <summary>
	/// Its int value indexes eGauge, eAnimator and eAnimatorCtr.
	/// </summary>
	private GaugeState m_state;

	private int m_gauge_val;
	private Button m_gaugeButton;

	private bool m_isTrickMode;

	/// <summary>
	/// m_gauge_val divided by mGuageMax. It is not capped, so it can go above 1.
	/// </summary>
	private float m_gauge_normalize_val;

	private UIPress m_uiPress;

	private int m_fillButtonNormalHash;

	public void Init(bool isMaxStart){
		// A max start goes straight to Fill without playing the Grow animation.
		if(isMaxStart){
			m_gauge_normalize_val = 1;
			m_gauge_val = LiftingDefineManager.mInstance.mGuageMax;
			m_state = GaugeState.Fill;
		}else{
			m_gauge_normalize_val = 0;
			m_gauge_val = 0;
			m_state = GaugeState.Grow;
		}

		m_isTrickMode = false;

		// Hides every animator object and clears every finish flag. Only the current state's gauge
		// object is then activated.
		for(int i = 0; i < eAnimator.Length; i++){
			Animator anim = eAnimator[i];
			AnimationControler ctrl = eAnimatorCtr[i];
			if(ctrl != null){
				ctrl.m_IsFinish = false;
			}
			if(anim != null){
				anim.gameObject.SetActive(false);
			}
		}

		// The press button and UIPress both come from the Fill gauge object at index 1.
		m_gaugeButton = eGauge[1].GetComponent<Button>();
		m_gaugeButton.enabled = true;
		m_uiPress = eGauge[1].GetComponent<UIPress>();
		m_uiPress.enabled = true;

		int currentState = (int)m_state;
		eGauge[currentState].SetActive(true);	
		
		switch(m_state){
		case GaugeState.Grow:
			eAnimator[currentState].Play("TrickGaugeUp");
			// Playing at speed 0 freezes TrickGaugeUp at its start until AddGaugePoint resumes it.
			eAnimator[currentState].speed = 0;
			eAnimatorCtr[currentState].m_IsFinish = false;

			eGaugeBody.SetActive(false);
			eBorder.SetActive(false);
			break;

		case GaugeState.Fill:	
			break;

		case GaugeState.Burst:
			break;

		default:
			break;
		}
	}
	void Start(){
		// Compared in the Fill state to tell whether the animator is still in its Normal state.
		m_fillButtonNormalHash = Animator.StringToHash("Base Layer.Normal");
	}
	void Update(){
		//ゲージボディ無限大！！よろしくないよ・・・
		if(m_gauge_val > 0 ){
			eGaugeBody.SetActive(true);
			eBorder.SetActive(true);
		}else {
			eGaugeBody.SetActive(false);
			eBorder.SetActive(false);
		}

		//押されたら自動的に決定を実行するぞ
		if(m_uiPress.IsPress){
			OnClickTrickStart();
		}

		//-----------------------------------------------
		//ゲージの遷移状態を行う
		//-----------------------------------------------
		int prevState = (int)m_state;
		int currentState = (int)m_state;

		// Transitions happen only once the current controller reports its animation finished.
		if(eAnimatorCtr[currentState] != null && eAnimatorCtr[currentState].m_IsFinish){
			switch(m_state){
			case GaugeState.Grow:
				m_state = GaugeState.Fill;
				currentState = (int)m_state;

				eGauge[prevState].SetActive(false);
				eGauge[currentState].SetActive(true);

				eAnimator[currentState].Play("Normal");
				eAnimatorCtr[currentState].m_IsFinish = false;
				break;

			case GaugeState.Burst:
				m_state = GaugeState.Grow;
				// Burst ends the trick, empties the gauge and restarts the Grow animation.
				m_gauge_val = 0;
				m_isTrickMode = false;
				m_gauge_normalize_val = 0;

				currentState = (int)m_state;

				eGauge[prevState].SetActive(false);
				eGauge[currentState].SetActive(true);

				eAnimator[currentState].Play("TrickGaugeUp");
				eAnimatorCtr[currentState].m_IsFinish = false;
				break;

			case GaugeState.Fill:
				Animator anim = eAnimator[currentState];
				AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo (0);
				// A Fill animation that finishes while still in Normal, meaning it was not
				// pressed, keeps the gauge in Fill.
				if(info.fullPathHash == m_fillButtonNormalHash){
					break;
				}
				m_state = GaugeState.Burst;
				currentState = (int)m_state;
				
				eGauge[prevState].SetActive(false);
				eGauge[currentState].SetActive(true);
				
				eAnimator[currentState].Play("TrickGaugeDown");
				eAnimatorCtr[currentState].m_IsFinish = false;
				break;

			default:
				break;
			}
		}else if((int)m_state == (int)GaugeState.Grow){
			if(eAnimator[currentState] != null){
				Animator anim = eAnimator[0];
				AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo (0);

				if(m_gauge_normalize_val < info.normalizedTime){
					eAnimator[currentState].speed = 0;
				}
			}
		}
	}

	public void SetGaugeButtonEnable(bool enable){
		m_gaugeButton.enabled = enable;
		m_uiPress.enabled = enable;
	}

	/// <summary>
	/// Points count only in Grow. The animation then resumes at speed 1 so Update can stop it at
	/// the new ratio.
	/// </summary>
	public void AddGaugePoint(int point){
		if((int)m_state == (int)GaugeState.Grow){
			m_gauge_val += point;
			// The float cast avoids integer division, so 30 of 120 gives 0.25, not 0.
			m_gauge_normalize_val = (float)m_gauge_val / LiftingDefineManager.mInstance.mGuageMax;
			int currentState = (int)m_state;
			if(eAnimator[currentState] != null && eAnimatorCtr[currentState] != null){
				eAnimator[currentState].speed = 1.0f;//ゲージ回復->増減でanimationが進んでる(15framemaxじゃないと・・・)
				eAnimatorCtr[currentState].m_IsFinish = false;
			}
		}
	}

	public bool IsTrickMode(){
		return m_isTrickMode;
	}

	/// <summary>
	/// Accepted only in Fill and only once, until Burst resets trick mode.
	/// </summary>
	public void OnClickTrickStart(){
		if(m_state == GaugeState.Fill && !m_isTrickMode){
			m_isTrickMode = true;
			int currentState = (int)m_state;
			eAnimator[currentState].SetTrigger("Pressed");
			eAnimatorCtr[currentState].m_IsFinish = false;
		}
	}

	public int GetGaugeProgress(){
		// Truncates to a whole percent capped at 100, so a ratio of 0.456 gives 45.
		int rate = (int)(m_gauge_normalize_val * 100);
		if(rate > 100) rate = 100;
		return rate;
	}
}
