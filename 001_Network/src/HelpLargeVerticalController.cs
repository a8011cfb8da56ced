using UnityEngine;
using UnityEngine.UI;

public class HelpLargeVerticalController : HelpToggleButton {

	public GameObject	eToggleChildObj;
	public int			eBottomDefault;
	public LayoutElement 	eLayout;
	public int 			eToggleSize = 138;
	public static readonly int PADDING = 20;

	private void Start() {
		initArrow(eToggleChildObj.transform.childCount);
	}

	/// <summary>
	/// Open height is eToggleSize times the Toggle components under the child object, plus PADDING;
	/// e.g. 2 toggles gives 138*2+20=296.
	/// </summary>
	public void OnClick() {

		if (eToggle != null && eToggleChildObj != null && eLayout != null) {

			OnValueChanged();

			if (eToggle.isOn) {

				var childToggles = eToggleChildObj.GetComponentsInChildren<Toggle>();
				if (childToggles.Length > 0) {
					eLayout.preferredHeight = eToggleSize * childToggles.Length + PADDING;
				}
				else {
					eLayout.preferredHeight = eBottomDefault;
				}
			}
			else {
				eLayout.preferredHeight = eBottomDefault;
			}
		}
	}
}
