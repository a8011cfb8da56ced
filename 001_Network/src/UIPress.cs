using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// UIの押下状態．IsPress is true while the pointer is held down on this object and the component
/// is enabled.
/// </summary>
public class UIPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
	private bool m_isPress = false;

	public bool IsPress
	{
		get
		{
			return enabled && m_isPress;
		}
	}

	void OnDisable()
	{
		m_isPress = false;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		m_isPress = true;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		m_isPress = false;
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		m_isPress = false;
	}
}
