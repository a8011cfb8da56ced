using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// カットシーンの成功率ゲージ。攻撃側のチームのものだけが表示され、CutScene がステップごとに加算した値を表示する。
/// </summary>
public class SuccessRateController : MonoBehaviour
{
	public Text eNumber;		///< 成功率の数値
	public Image eGauge;		///< 成功率のゲージ (0～100)

	/// <summary>
	/// ゲージを表示する
	/// </summary>
	public void Activate()
	{
		gameObject.SetActive(true);
		UpdateTheNumber(0);
	}

	/// <summary>
	/// 成功率を更新する
	/// </summary>
	public void UpdateTheNumber(int rate)
	{
		if (eNumber != null)
		{
			eNumber.text = rate.ToString();
		}
		if (eGauge != null)
		{
			eGauge.fillAmount = Mathf.Clamp01(rate / 100f);
		}
	}
}
