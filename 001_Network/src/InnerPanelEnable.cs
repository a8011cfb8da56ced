/*
 * Re-syncs the target panel's effect animations with the shared timing whenever this object is
 * enabled.
 */
using UnityEngine;

public class InnerPanelEnable : MonoBehaviour
{
	public PlayerPanel eTarget;
	void OnEnable()
	{
		eTarget.SwitchEnable();
	}
	void OnStart()
	{
		eTarget.SwitchEnable();
	}
}
