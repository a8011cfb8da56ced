/*
 * Destroys its object once the time since it started, or since the last Extend, reaches duration.
 */
using UnityEngine;

public class EffectEmitter : MonoBehaviour {
	
	public float duration;	// effect lifetime
	
	float t;
	
	void Update () {
		t += Time.deltaTime;
		
		if( t >= duration ){
			Destroy( gameObject );
		}
	}
	
	public void Extend( float new_duration ){
		t = 0f;
		duration = new_duration;
	}
}
