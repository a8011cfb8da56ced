/*
 * UI ring that follows a ball each frame between StartTouchRing and EndTouchRing. It projects the
 * ball's world position through the given camera into screen space. SetSize resizes the ring only
 * when it has a RectTransform.
 */
using UnityEngine;

namespace MiniGame
{
	/// <summary>
	/// ボールを追うタッチ範囲のリング
	/// </summary>
	public class TouchRing : MonoBehaviour
	{
		private GameObject m_ball;
		private Camera m_camera;
		private bool m_isRun;

		public void StartTouchRing(GameObject ball, Camera ball_camera)
		{
			m_ball = ball;
			m_camera = ball_camera;
			m_isRun = true;
		}

		public void EndTouchRing()
		{
			m_isRun = false;
			m_ball = null;
		}

		public void SetSize(Vector2 size)
		{
			RectTransform rect = transform as RectTransform;
			if (rect != null)
			{
				rect.sizeDelta = size;
			}
		}

		public void SetVisible(bool visible)
		{
			gameObject.SetActive(visible);
		}

		void Update()
		{
			if (!m_isRun || m_ball == null)
			{
				return;
			}
			// Without a camera, the ball's world position is used as it is.
			transform.position = (m_camera != null) ? m_camera.WorldToScreenPoint(m_ball.transform.position) : m_ball.transform.position;
		}
	}
}
