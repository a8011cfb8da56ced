/*
 * Sets the name ADVERTISE01 before base Awake registers the scene with it.
 */
using UnityEngine;

public class AdvertiseScene01 : AdvertiseBase
{
	public override void Awake()
	{
		m_sceneName = SceneChanger.SceneName.ADVERTISE01;
		base.Awake();
	}
}
