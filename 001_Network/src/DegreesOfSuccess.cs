/*
 * Shows a success count in a label and tweens the shown value from the old number to the new one
 * over 0.45 seconds.
 */
using UnityEngine;
using A;


public class DegreesOfSuccess : MonoBehaviour {

	public UnityEngine.UI.Text label;
	public int number;



	public void UpdateTheNumber(int numberTo) {
		iTween.ValueTo(gameObject, iTween.Hash("from", number, "to", numberTo, "time", 0.45f, "onupdate", "ShowValueChanging", "onupdatetarget", gameObject));
		// number jumps to the target at once, so a second call during a tween starts from the new
		// target, not from the value on screen.
		number = numberTo;
	}
	

	public void ShowValueChanging(float newValue) {
		label.text = string.Format(TextDataManager.Change("MSG_MATCH_NOW_T_SUCCESS_01"), ((int)newValue).ToString()); 
	}
}
