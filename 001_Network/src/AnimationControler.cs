/*
 * Tracks animation completion: OnAnimationStart clears m_IsFinish, OnAnimationFinish sets it.
 */
using UnityEngine;

public class AnimationControler : MonoBehaviour {

	public bool 	m_IsFinish;

	public void OnAnimationStart () {

		m_IsFinish = false;
	}

	public void OnAnimationFinish () {

		m_IsFinish = true;
	}

}
