/*
 * After an optional e_WaitTime delay, attaches the ball to the entering object's left-hand bone at
 * a fixed local offset. It also destroys any scene object named BallShadow. The ball is destroyed
 * together with this component.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// キャッチボールを表示させる為のトリガー
/// </summary>
public class CatchBallTrigger : MonoBehaviour
{
	/// <summary>
	/// キャッチボールする為のボールオブジェクト
	/// </summary>
	public GameObject e_BallObject;

	/// <summary>
	/// 捕球遅延時間
	/// </summary>
	public float e_WaitTime = 0.0f;
	
	/// <summary>
	/// 衝突判定に利用されるBoxColliderのTriggerに入ったときの動作、手のジョイントにキャッチボール用のボールを付け足す
	/// </summary>
	/// <param name="target">Target.</param>
	private IEnumerator OnTriggerEnter(Collider target)
	{
		if (0.0f < e_WaitTime){
			yield return new WaitForSeconds(e_WaitTime);
		}
		
		// If that bone path is absent, Find returns null and the ball is detached to the scene
		// root.
		e_BallObject.transform.parent = target.gameObject.transform.Find ("PlayerAvatar/root/Upperbody/chest/L_shoulder/L_uparm/L_forearm/L_hand");
		e_BallObject.transform.localPosition = new Vector3(-0.053f, -0.19f, -0.019f);
		
		GameObject ballShadow = GameObject.Find ("BallShadow");
		if (ballShadow != null)
		{
			Destroy(ballShadow);
		}
		yield return 0;
	}
	
	
	
	void OnDestroy() {
	Destroy(e_BallObject);
	}
}
