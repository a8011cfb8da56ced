/*
 * Keeps this object on the ball each frame, and lifts the body effect once the ball's local height
 * is 0.23 or below.
 */
using UnityEngine;

public class BallEffectController : MonoBehaviour {
    // ボール落下によるエフェクトの表示位置調整に関するコンポーネント
    private static float MIN_BALL_POSY;

    public Transform m_Ball;
    public Transform e_BodyEffect;
    public bool m_IsOffenceSkill;

	// Update is called once per frame
	void Update () {
		if(m_Ball){
			float ball_posy = m_Ball.localPosition.y;
			
			transform.position = m_Ball.position;
			
			// プレイヤー周りのエフェクトの位置調整


            
                if(e_BodyEffect)
                {
                    if(ball_posy>0.23f)
                    {
                        e_BodyEffect.transform.localPosition=Vector3.zero;
                    }
                    else
                    {
                        // The offset plus the ball's local height always stays at 0.23; for
                        // example, a ball at local y 0.1 gives an offset of 0.13.
                        e_BodyEffect.transform.localPosition=new Vector3(0.0f,0.23f-ball_posy,0.0f);
                    }
                }
			
		}
	}
}
