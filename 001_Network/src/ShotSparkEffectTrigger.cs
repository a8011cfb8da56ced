/*
 * Shows a hidden particle object a set time after something enters the trigger.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShotSparkEffectTrigger : MonoBehaviour {
	public	GameObject	eActivateObject;      // パーティクルを表示させるゲームオブジェクト
	public	float		eActivateDelayTime;   // パーティクル表示させるまでの待ち時間
	
	void Awake()
	{
		ParticleSystem[] psArray = eActivateObject.GetComponentsInChildren<ParticleSystem>();
		foreach ( ParticleSystem ps in psArray )
		{
			// With every child system's start delay zeroed, eActivateDelayTime is the only wait
			// before the particles appear.
			ps.startDelay = 0.0f;
		}
		
		eActivateObject.SetActive( false );
	}
	
	
	public IEnumerator  OnTriggerEnter( Collider target )
	{
		if( target != null )	//指定した箇所に移動させる、移動してくる予定の物が存在するか
		{
			// A delay of zero or less activates the object in the same frame as the entry.
			if( eActivateDelayTime > 0.0f )		//待ち時間が設定されていたら
				yield return new WaitForSeconds( eActivateDelayTime );
			
			if( eActivateObject != null )		//パーティクルを表示するオブジェクトが存在する場合
			{
				//表示する
				eActivateObject.SetActive( true );
			}
		}
	}
}
