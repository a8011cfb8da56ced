using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 長押しボタン．
/// Held down for eLongPressTime, onLongPress fires and then repeats every eRepeatTime until the
/// press ends; eCallEventFirstPress also fires it when the press starts.
/// </summary>
public class LongPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
	// 長押しと見なすまでの時間
	public float		eLongPressTime = 0.5f;
	// 長押し中の繰り返し間隔
	public float		eRepeatTime = 0.1f;
	// 押した時にもイベントを発火する
	public bool			eCallEventFirstPress = false;

	public UnityEvent	onLongPress = new UnityEvent();

	private bool		m_isPress = false;
	private float		m_time = 0.0f;

	void Update()
	{
		if (!m_isPress)
		{
			return;
		}
		m_time += Time.deltaTime;
		if (m_time >= eLongPressTime)
		{
			onLongPress.Invoke();
			// The next call comes eRepeatTime later.
			m_time = eLongPressTime - eRepeatTime;
		}
	}

	void OnDisable()
	{
		m_isPress = false;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		m_isPress = true;
		m_time = 0.0f;
		if (eCallEventFirstPress)
		{
			onLongPress.Invoke();
		}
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
