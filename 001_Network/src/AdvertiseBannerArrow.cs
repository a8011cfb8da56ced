/*
 * Shows or hides the GameObject this component sits on by toggling its active state.
 */
using UnityEngine;

public class AdvertiseBannerArrow : MonoBehaviour {

	public void SetVisible(bool is_visible)
	{
		gameObject.SetActive(is_visible);
	}
}
