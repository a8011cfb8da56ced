/*
 * Once FadeIn is called, Update drives the black image's alpha from 1 down to 0 over fadeTime
 * seconds, then disables the image.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// カットシーンの黒画面。FadeIn で黒から透明に戻す。
/// </summary>
public class ScreenFadeInOut : MonoBehaviour
{
	public Image eScreen;			///< 黒画面
	public float fadeTime = 0.5f;	///< フェードにかかる時間

	private bool m_isFadeIn = false;
	private float m_elapsedTime = 0f;

	/// <summary>
	/// 黒画面から透明にしていく
	/// </summary>
	public void FadeIn()
	{
		m_isFadeIn = true;
		m_elapsedTime = 0f;
		if (eScreen != null)
		{
			eScreen.enabled = true;
		}
	}

	void Update()
	{
		if (m_isFadeIn == false || eScreen == null)
		{
			return;
		}

		m_elapsedTime += Time.deltaTime;
		// The fade is linear: with fadeTime 0.5, alpha is 0.5 after 0.25 s. A fadeTime of zero or
		// less ends the fade on the first frame.
		float alpha = (fadeTime > 0f) ? 1f - Mathf.Clamp01(m_elapsedTime / fadeTime) : 0f;
		Color color = eScreen.color;
		color.a = alpha;
		eScreen.color = color;

		if (alpha <= 0f)
		{
			m_isFadeIn = false;
			eScreen.enabled = false;
		}
	}
}
