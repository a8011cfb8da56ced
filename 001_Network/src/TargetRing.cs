/*
 * Update does nothing until StartTargetRing sets the target and the run flag; EndTargetRing clears
 * both and hides the ring, and a destroyed target also stops it.
 */
using UnityEngine;

/// <summary>
/// ターゲットを追って縮んでいくリング。time 秒で縮みきる。
/// </summary>
public class TargetRing : MonoBehaviour
{
	private GameObject m_target;
	private Camera m_camera;
	private float m_time;
	private float m_elapsed;
	private bool m_isRun;

	public void StartTargetRing(GameObject target, float time, Camera target_camera)
	{
		m_target = target;
		m_camera = target_camera;
		m_time = time;
		m_elapsed = 0f;
		m_isRun = true;
		gameObject.SetActive(true);
		transform.localScale = Vector3.one;
	}

	public void EndTargetRing()
	{
		m_isRun = false;
		m_target = null;
		gameObject.SetActive(false);
	}

	void Update()
	{
		if (!m_isRun || m_target == null)
		{
			return;
		}
		m_elapsed += Time.deltaTime;
		// With a time of 2 and 1 second elapsed, the scale is 0.5; a time of zero or less gives 0
		// at once.
		float scale = (m_time > 0f) ? Mathf.Clamp01(1f - m_elapsed / m_time) : 0f;
		transform.localScale = new Vector3(scale, scale, 1f);
		// Without a camera, the target's world position is used unchanged.
		transform.position = (m_camera != null) ? m_camera.WorldToScreenPoint(m_target.transform.position) : m_target.transform.position;
	}
}
