/*
 * Sets the name ADVERTISE03 before base Awake registers the scene with it.
 */
using UnityEngine;

public class AdvertiseScene03 : AdvertiseBase
{
	public override void Awake()
	{
		m_sceneName = SceneChanger.SceneName.ADVERTISE03;
		base.Awake();
	}
}
