/*
 * Sets the name ADVERTISE07 before base Awake registers the scene with it.
 */
using UnityEngine;

public class AdvertiseScene07 : AdvertiseBase
{
	public override void Awake()
	{
		m_sceneName = SceneChanger.SceneName.ADVERTISE07;
		base.Awake();
	}
}
