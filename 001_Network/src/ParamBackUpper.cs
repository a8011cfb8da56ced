/*
 * Restores an attached Image's original sprite and color every time the object is disabled. These
 * are captured on the first OnEnable only, so later changes during a showing are undone.
 */
using UnityEngine;
using UnityEngine.UI;

//Image（アタッチ先）を元に戻す
public class ParamBackUpper : MonoBehaviour
{
	public Color m_ImageColor;
	public Image m_Image;
	public Sprite m_Sprite;

	bool m_isInit = false;

	public ParamBackUpper()
	{
	}

	void Awake()
	{
	}

	void OnEnable ()
	{
		if (m_isInit == false) {
			m_Image = GetComponent<Image> ();
			if (null != m_Image) {
				m_ImageColor = m_Image.color;
				if (null != m_Image.sprite) {
					m_Sprite = m_Image.sprite;
				}
			}

			m_isInit = true;
		}
	}

	void OnDisable ()
	{
		if (m_isInit == false) return;

		if (null != m_Image) {
			if (null != m_Sprite) {
				m_Image.sprite = m_Sprite;
			}
			m_Image.color = m_ImageColor;
		}
	}
}
