/*
 * Shows a base number and an optional added bonus. A rise or fall arrow is found by child name in
 * Awake and switched on by SetNumber. SetReverseIcon sets the arrows' horizontal mirroring, which
 * applies the next time the icon is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParamNumber : MonoBehaviour {

	public enum Show {
		RISE,
		FALL,
		ALL,
	}

	private static string ARROW_BASE_OBJ = "Arrow";
	private static string ARROW_UP_OBJ = "ArrowUP";
	private static string ARROW_DOWN_OBJ = "ArrowDown";

	public Text eBasic;
	public Text eAdd;
	public GameObject ePlusIcon;
	/// <summary>
	/// The Text on ePlusIcon, coloured to match the added value.
	/// </summary>
	private Text m_iconText;

	private GameObject m_iconParent;
	private GameObject[] m_icon;

	/// <summary>
	/// Shared scale for both arrows, taken from the up arrow; its x sign is the mirroring.
	/// </summary>
	private Vector3 m_Scale = new Vector3(0, 0, 0);

	void Awake(){

		// Arrows are used only when Arrow holds both ArrowUP and ArrowDown; otherwise m_icon stays
		// null and setIcon hides the parent.
		Transform trans = this.transform.Find(ARROW_BASE_OBJ);
		if (trans) {
			
			m_iconParent = trans.gameObject;

			Transform trans_up = trans.Find(ARROW_UP_OBJ);
			Transform trans_down = trans.Find(ARROW_DOWN_OBJ);
			if (trans_up && trans_down) {
				m_icon = new GameObject[2];
				m_icon[0] = trans_up.gameObject;
				m_icon[0].SetActive(false);
				m_icon[1] = trans_down.gameObject;
				m_icon[1].SetActive(false);

				m_Scale = m_icon[0].transform.localScale;
			}
		}

		if(ePlusIcon != null){
			m_iconText = ePlusIcon.GetComponent<Text>();
		}
	}

	public void SetNumber(string _base, string _add, string _base_format, string _add_format, Show _show){
		eBasic.text = string.Format(_base_format, _base);

		setIcon(_show);

		// Null or empty _add hides the plus icon and clears the added text; otherwise both are
		// shown in light blue.
		if (string.IsNullOrEmpty(_add)) {
			ePlusIcon.SetActive(false);
			eAdd.text = string.Empty;
		} else {
			ePlusIcon.SetActive(true);
			eAdd.text = string.Format(_add_format, _add);

			Color color = COLOR.LIGHTBLUE;
			eAdd.color = color;
			if (m_iconText != null) {
				m_iconText.color = color;
			}
		}
	}

	private void setIcon(Show _show){
		//アイコン配置がなかったら処理を抜ける
		if (m_iconParent == null) {
			return;
		}

		//アイコンがないか、非表示設定だったらずべて非表示に
		if (m_icon == null || _show == Show.ALL) {
			m_iconParent.SetActive(false);
			return;
		}
		
		m_iconParent.SetActive(true);
		// Show.RISE (0) selects the up arrow at index 0 and FALL (1) the down arrow at index 1.
		// Both arrows get the current scale.
		for (int i = 0; i < 2; i++) {
			m_icon[i].transform.localScale = m_Scale;

			if (i == (int)_show) {
				m_icon[i].SetActive(true);
			} else {
				m_icon[i].SetActive(false);
			}
		}
	}

	public void SetReverseIcon(bool _flag){
		// Makes the x scale negative when _flag is true and positive when false. Repeat calls
		// leave it unchanged. Example: 1 becomes -1 after true, and stays -1 after a second true.
		if ((_flag && m_Scale.x > 0) || (!_flag && m_Scale.x < 0)) {
			m_Scale.x *= -1;
		}
	}
}
