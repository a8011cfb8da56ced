using UnityEngine;

using UnityEngine.UI;

public class AdvertiseBannerPage : MonoBehaviour {

	// 明るい時
	public Sprite e_OnImage;

	// 暗い時
	public Sprite e_OffImage;

	/// <summary>
	/// Assigned in Start. Switch depends on Start having run first.
	/// </summary>
	private UnityEngine.UI.Image m_image;

	public void Awake()
	{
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
