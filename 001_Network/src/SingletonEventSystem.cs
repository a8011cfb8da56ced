/*
 * Keeps one instance: later copies destroy their own object, and the first is attached to
 * CommonObject.
 */
using UnityEngine;

public class SingletonEventSystem : MonoBehaviour {

	private static SingletonEventSystem m_instance = null;

	void Awake()
	{
		if(m_instance)
		{
			Destroy(this.gameObject);
			return;
		}

		m_instance = this;
		CommonObject.Instance.Attach(this.gameObject);

	}


}
