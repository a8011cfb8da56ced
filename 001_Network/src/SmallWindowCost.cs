/*
 * Small popup showing how long until all, and until one, of the training or match cost recovers.
 * OpenView sets the labels and the type, then calls UpdateString, which activates the object.
 * While the popup is active, Update refreshes the two RemainingTime displays every frame and
 * counts the five-second timer down. It closes on timeout or on a new touch outside the touch
 * area.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmallWindowCost : MonoBehaviour 
{

	// ==============
	public Text eAllRecover;				//すべて回復
	public Text eOneRecover;				//1つ回復

	public RemainingTime eAllRecoverRemainTime;
	public RemainingTime eOneRecoverRemainTime;
	/// <summary>
	/// Order matters: OpenView casts its int argument, so 0 is training and 1 is match.
	/// </summary>
	private enum CostType
	{
		TRAINING,		//特訓コスト
		GAME,			//試合コスト
	};
	private CostType m_type;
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
			
			UpdateString();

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
	private void UpdateString()
	{
		// Both stay zero when user data is missing.
		int recoverSec_ = 0;
		int oneRecoverSec_ = 0;

		switch(m_type )
		{
			
		case CostType.TRAINING:
			if (GameStateManager.mUserData.mValue != null) {				
				recoverSec_ = GameStateManager.mUserData.mValue.seconds_to_recover_training_point;
				// GetOneHealSec takes 0 for training and 1 for match, the same order as the enum.
				oneRecoverSec_ = GameStateManager.GetOneHealSec(0);
			}
			break;
		case CostType.GAME:
			if (GameStateManager.mUserData.mValue != null) {
				recoverSec_ = GameStateManager.mUserData.mValue.seconds_to_recover_match_point;
				oneRecoverSec_ = GameStateManager.GetOneHealSec(1);
			}
			break;
		}

		eAllRecoverRemainTime.SetTypeAndColor (Color.black, RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.NONE);
		eAllRecoverRemainTime.SetTimeSpan(recoverSec_,false);
		
		eOneRecoverRemainTime.SetTypeAndColor (Color.black, RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.NONE);
		eOneRecoverRemainTime.SetTimeSpan(oneRecoverSec_,false);
		
		// This is what makes OpenView show the popup; in Update it runs before the timer check, so
		// a timeout still hides it.
		gameObject.SetActive(true);
	}
	
	
	//==============
	public void OpenView(int type)
	{
		if(!gameObject.activeInHierarchy)
		{
			
			eAllRecover.text = TextDataManager.Change( "MSG_REGENE_T_001");
			eOneRecover.text = TextDataManager.Change( "MSG_REGENE_T_002");
			
			m_type = (CostType)type;
			m_timer = CLOSE_TIME_NUM;
			UpdateString();
			
		}else
		{
			// Reopening while visible only extends the timer; the type stays unchanged.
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
