/*
 * Gives a MonoBehaviour a public click handler whose body does nothing.
 */
using UnityEngine;

public class ScreenMask : MonoBehaviour {
	public void OnButtonClick()
	{
	}
}
