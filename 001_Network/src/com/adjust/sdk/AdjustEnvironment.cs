/*
 * Two environments with implicit values: Sandbox 0, Production 1.
 */
using UnityEngine;

namespace com.adjust.sdk
{
	public enum AdjustEnvironment
	{
		Sandbox,
		Production
	}
}
