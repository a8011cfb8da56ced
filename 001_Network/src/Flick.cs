using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// フリック・スワイプ入力．
/// Follows one touch (or the mouse) in screen pixels. A stroke starts where the touch goes down;
/// its results (touched, flicked, swiped) stay set until the caller takes them with Init; the move
/// (IsDelta, GetDeltaPosition) is that of the current frame. The trail
/// of the stroke is kept in mLocus unless it is locked.
/// </summary>
public class Flick : MonoBehaviour
{
	// フリックと見なす移動量（ピクセル）
	public float				eFlickDistance = 10.0f;
	// スワイプと見なす移動量（ピクセル）
	public float				eSwipeDistance = 50.0f;

	/// <summary>
	/// 軌跡（ストロークの位置）
	/// </summary>
	public List<Vector3>		mLocus = new List<Vector3>();

	private bool		m_isTouching = false;	// 押下中
	private bool		m_isTouched = false;	// 押下された
	private bool		m_isFlicking = false;	// 押下したまま移動中
	private bool		m_isFlicked = false;	// 移動して離された
	private bool		m_isSwiped = false;		// スワイプして離された
	private bool		m_isDelta = false;		// このフレームに移動した
	private bool		m_isLocusLock = false;

	private Vector3		m_startPosition;		// ストロークの開始位置
	private Vector3		m_nowPosition;
	private Vector3		m_endPosition;			// 離した位置
	private Vector3		m_deltaPosition;		// このフレームの移動

	void Update()
	{
		// The move is counted per frame.
		m_isDelta = false;
		m_deltaPosition = Vector3.zero;

		bool is_press = false;
		Vector3 position = m_nowPosition;
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			is_press = (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled);
			position = touch.position;
		}
		else
		{
			is_press = Input.GetMouseButton(0);
			position = Input.mousePosition;
		}
		position.z = 0.0f;

		if (is_press && !m_isTouching)
		{
			// 押下開始
			m_isTouching = true;
			m_isTouched = true;
			m_startPosition = position;
			m_nowPosition = position;
			m_deltaPosition = Vector3.zero;
			if (!m_isLocusLock)
			{
				mLocus.Clear();
				mLocus.Add(position);
			}
		}
		else if (is_press)
		{
			// 移動
			if (position != m_nowPosition)
			{
				m_deltaPosition = position - m_nowPosition;
				m_isDelta = true;
				if (!m_isLocusLock)
				{
					mLocus.Add(position);
				}
			}
			m_nowPosition = position;
			if (Vector3.Distance(m_startPosition, m_nowPosition) >= eFlickDistance)
			{
				m_isFlicking = true;
			}
		}
		else if (m_isTouching)
		{
			// 離した
			m_isTouching = false;
			m_endPosition = m_nowPosition;
			float distance = Vector3.Distance(m_startPosition, m_endPosition);
			if (m_isFlicking || distance >= eFlickDistance)
			{
				m_isFlicked = true;
			}
			if (distance >= eSwipeDistance)
			{
				m_isSwiped = true;
			}
			m_isFlicking = false;
		}
	}

	/// <summary>
	/// Clears the results. The default also forgets a touch in progress, which then has to be
	/// released before a new stroke starts; Init(false) keeps it, starting a new stroke where the
	/// touch is now.
	/// </summary>
	public void Init(bool is_reset_touch = true)
	{
		m_isTouched = false;
		m_isFlicked = false;
		m_isSwiped = false;
		m_isDelta = false;
		m_isFlicking = false;
		m_deltaPosition = Vector3.zero;
		m_startPosition = m_nowPosition;
		m_endPosition = m_nowPosition;
		if (is_reset_touch)
		{
			// A touch held from an earlier frame counts as already pressed, so it starts nothing until
			// released; one that goes down in this frame is still a new stroke's start.
			m_isTouching = (Input.touchCount > 0 && Input.GetTouch(0).phase != TouchPhase.Began) || (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0));
			if (!m_isLocusLock)
			{
				mLocus.Clear();
			}
		}
	}

	/// <summary>
	/// 軌跡の記録を止める
	/// </summary>
	public void LocusLock()
	{
		m_isLocusLock = true;
	}

	/// <summary>
	/// 軌跡の記録を再開する
	/// </summary>
	public void LocusLockFree()
	{
		m_isLocusLock = false;
	}

	public bool IsTouching()
	{
		return m_isTouching;
	}

	public bool IsTouched()
	{
		return m_isTouched;
	}

	public bool IsFlicking()
	{
		return m_isFlicking;
	}

	public bool IsFlicked()
	{
		return m_isFlicked;
	}

	public bool IsSwiped()
	{
		return m_isSwiped;
	}

	public bool IsDelta()
	{
		return m_isDelta;
	}

	/// <summary>
	/// ストロークの向きと長さ（開始位置から、離した位置または現在位置まで）
	/// </summary>
	public Vector2 GetFlickPosition()
	{
		Vector3 end = m_isFlicked ? m_endPosition : m_nowPosition;
		return end - m_startPosition;
	}

	public Vector2 GetFlickStartPosition()
	{
		return m_startPosition;
	}

	/// <summary>
	/// ストロークの角度（真上から、0～180度）
	/// </summary>
	public float GetFlickAngle()
	{
		return Vector2.Angle(Vector2.up, GetFlickPosition());
	}

	/// <summary>
	/// スワイプの向きと長さ
	/// </summary>
	public Vector3 GetSwipePosition()
	{
		return m_endPosition - m_startPosition;
	}

	/// <summary>
	/// スワイプの角度（真上から、0～180度）
	/// </summary>
	public float GetSwipeAngle()
	{
		return Vector2.Angle(Vector2.up, GetSwipePosition());
	}

	/// <summary>
	/// このフレームの移動
	/// </summary>
	public Vector2 GetDeltaPosition()
	{
		return m_deltaPosition;
	}

	public float GetDeltaDistance()
	{
		return m_deltaPosition.magnitude;
	}

	/// <summary>
	/// 入力面（画面）のサイズ
	/// </summary>
	public Vector3 GetCanvasSize()
	{
		return new Vector3(Screen.width, Screen.height, 0.0f);
	}

	/// <summary>
	/// ストロークが円の中で始まったか
	/// </summary>
	public bool IsPickupCircle(Vector3 center, float radius)
	{
		Vector2 offset = new Vector2(m_startPosition.x - center.x, m_startPosition.y - center.y);
		return offset.magnitude <= radius;
	}

	/// <summary>
	/// ストロークが矩形の中で始まったか
	/// </summary>
	public bool IsPickupBox(Rect rect)
	{
		return rect.Contains(new Vector2(m_startPosition.x, m_startPosition.y));
	}
}
