/*
 * Fills a UI image by a rate.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ゲージ（0～1 の割合で塗る）
/// </summary>
public class Gauge : MonoBehaviour
{
	public Image	eFillImage;

	public void SetVal(float rate)
	{
		// Clamped, so 1.5 shows full and -0.2 shows empty.
		eFillImage.fillAmount = Mathf.Clamp01(rate);
	}
}
