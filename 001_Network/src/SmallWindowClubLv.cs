/*
 * Small popup showing club level progress. OpenView fills the percentage, the remaining supporter
 * count and the gauge from the user data, then shows the window for five seconds. Update counts
 * that timer down and hides the window when it runs out, or when a new touch lands anywhere but
 * the touch area.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmallWindowClubLv : MonoBehaviour 
{
	// ==============
	public Text eTextPercent;
	public Text eTextLvUp;
	public Text eTextLvUpPoint;
	public Image eLvGageFront;
	public GameObject eTouchArea;
	public Camera e_Camera;
	//
	//==============
	private float m_timer;
	private void Start()
	{




	}
	private float CLOSE_TIME_NUM = 5f;
	void Update()
	{
		if(gameObject.activeInHierarchy)
		{
			m_timer -= Time.deltaTime;

			if( m_timer < 0 )
			{
				gameObject.SetActive(false);
			}

			bool isTouch = false;//クリック
			Vector3 pos = Vector3.zero;
			
			if( Input.touchCount > 0 )
			{
				if(Input.GetTouch (0).phase == TouchPhase.Began )
				{
					isTouch = true;
					Touch t = Input.GetTouch(0);
					pos = e_Camera.ScreenToWorldPoint(t.position);
				}
			}
			
			if (isTouch) {
				Collider2D col = Physics2D.OverlapPoint (pos);
				if (col) {
					GameObject go = col.transform.gameObject;
					// Matched by name, so any collider whose object shares eTouchArea's name keeps
					// the popup open.
					if( go.name == eTouchArea.name)
					{
					}else
					{
						//閉じる
						CloseView();
					}
				} else {
					//閉じる
					CloseView();
				}

			}
		}
	}
	//==============
	public void OpenView()
	{
		if(!gameObject.activeInHierarchy)
		{

			// 次の設定に必要なチーム数
			int required_cnt = 0;
			long diff = 0;
			int rate_ = 0;
			int lvInt_ = 0;
			if (GameStateManager.mUserData.mValue != null) {
				lvInt_ = GameStateManager.mUserData.mValue.level;
				required_cnt = ClubLevelDataManager.Get (lvInt_).supporter_cnt;
				diff = required_cnt - GameStateManager.mUserData.mValue.level_supporter_cnt;
				// The percent is truncated by integer division: 30 of 120 supporters gives 3000 /
				// 120 = 25, a fill of 0.25 and a diff of 90; 119 of 120 gives 99.
				rate_ = (GameStateManager.mUserData.mValue.level_supporter_cnt * 100 / required_cnt);
			}
			eTextPercent.text = string.Format (TextDataManager.Change ( "MSG_LEVELUP_T_001"), rate_);
			eTextLvUp.text = TextDataManager.Change( "MSG_LEVELUP_T_002");
			eTextLvUpPoint.text = string.Format (TextDataManager.Change ("MSG_LEVELUP_T_002_NUM"), diff);
			float rate2_ = (float)rate_ / 100.0f;
			eLvGageFront.fillAmount = rate2_;



			m_timer = CLOSE_TIME_NUM;
			gameObject.SetActive (true);
		}else
		{
			// Already open: only the timer is extended, and the texts keep their earlier values.
			m_timer = CLOSE_TIME_NUM;
		}
	}
	public void CloseView()
	{
		if(gameObject.activeInHierarchy)
		{
			gameObject.SetActive(false);
		}
		
	}
}
