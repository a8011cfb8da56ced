/*
 * Draws an experience bar as a fraction from 0 to 1 and sets its label to the shared Exp text
 * entry.
 */
using UnityEngine;
using UnityEngine.UI;
using MiniGame;
using P = PlayerParameter;

public class ExGauge : MonoBehaviour {

	public Text eParcent;
	public Gauge eGauge;

	/// <param name="_point">現在の経験値</param>
	/// <param name="_max">必要経験値</param>
	public void SetPoint(int _point, int _max){
		// Example: 30 of 120 gives 0.25; 150 of 120 is clamped to 1.
		float parcent = Mathf.Clamp((float)_point/(float)_max,0.0f, 1.0f);

		if (eParcent != null) {
			eParcent.text = P.textData[(int)P.StatusParameter.Exp];
		}
		if (eGauge != null) {
			eGauge.SetVal(parcent);
		}
	}
}
