using UnityEngine;

using UnityEngine.UI;

public class AdvertiseBannerPage : MonoBehaviour {

	// 明るい時
	public Sprite e_OnImage;

	// 暗い時
	public Sprite e_OffImage;

	/// <summary>
	/// Assigned in Awake, as the pages are switched in the frame their hidden banner shows, before their Start.
	/// </summary>
	private UnityEngine.UI.Image m_image;

	public void Awake()
	{
		m_image = GetComponent<UnityEngine.UI.Image>();
	}

	// Use this for initialization
	public void Start () {
		m_image = GetComponent<UnityEngine.UI.Image>();
	}

	// 点灯、消灯
	public void Switch( bool is_on )
	{
		if( is_on )
		{
			m_image.sprite = e_OnImage;
		}
		else
		{
			m_image.sprite = e_OffImage;
		}
	}
}
