/*
 * Fills in label texts for the field-player and goalkeeper stat panels, once at Start, using the
 * parameter and skill lists of eParent. SetView then shows one panel and hides the other.
 */
using UnityEngine;
using UnityEngine.UI;

using P = PlayerParameter;
using PDefine = PlayerParameterDefine;

public class LabelSet : MonoBehaviour {

	private Text[] eFieldPlayerText;
	private Text[] eGoalKeeperText;
	public StatusSet eParent;

	public GameObject eField;
	public GameObject eKeeper;

	public bool eIsOneByte = false;

	void Start(){
		// The text data must be loaded before the GetText calls below.
		PlayerInformationText.SetTextData();
		if (eParent != null) {
			int fn = eParent.mFiledList.Length;
			int kn = eParent.mKeeperList.Length;

			eFieldPlayerText = new Text[fn];
			eGoalKeeperText = new Text[kn];

			string key = "Content{0:D2}";

			Transform trans_field = eField.gameObject.transform;

			int pos_num = trans_field.childCount;

			// This array, sized by child count, replaces the one sized from the parameter list.
			eFieldPlayerText = new Text[pos_num];

			// Children are looked up by the names Content00, Content01 and so on, and a missing
			// name is skipped. The first fn children get parameter labels and the rest get skill
			// labels. When the skills run out, that child is hidden and the loop stops. Example:
			// with fn 5, 3 skills and 10 children, 0 to 4 are parameters, 5 to 7 are skills, 8 is
			// hidden and 9 is left as it is.
			for(int i =0;i < trans_field.childCount;i++){
				string this_key = string.Format(key, i);
				Transform transform = trans_field.Find(this_key);
				if(transform != null){
					eFieldPlayerText[i] = transform.gameObject.GetComponent<Text>();

					int id = 0;
					if(i < fn){
						id = (int)PDefine.GetLabelType(eParent.mFiledList[i]);
					}else{
						int no = i-fn;
						if(no < eParent.mSkillList.Length){
							id = (int)eParent.mSkillList[i-fn];
						}else{
							transform.gameObject.SetActive(false);
							break;
						}
					}
					eFieldPlayerText[i].text = PlayerInformationText.GetText(id, eIsOneByte);
				}
			}

			Transform trans_keeper = eKeeper.gameObject.transform;

			pos_num = trans_keeper.childCount;
			
			eGoalKeeperText = new Text[pos_num];

			// Same as the field loop, but kn is the length of the keeper parameter list.
			for(int i =0;i < trans_keeper.childCount;i++){
				string this_key = string.Format(key, i);
				Transform transform = trans_keeper.Find(this_key);
				if(transform != null){
					eGoalKeeperText[i] = transform.gameObject.GetComponent<Text>();

					int id = 0;
					if(i < kn){
						id = (int)PDefine.GetLabelType(eParent.mKeeperList[i]);
					}else{
						int no = i-kn;
						if(no < eParent.mSkillList.Length){
							id = (int)eParent.mSkillList[i-kn];
						}else{
							transform.gameObject.SetActive(false);
							break;
						}
					}
					eGoalKeeperText[i].text = PlayerInformationText.GetText(id, eIsOneByte);
				}
			}
		}
	}

	public void SetView(bool _keeper){
		eKeeper.SetActive(_keeper);
		eField.SetActive(!_keeper);
	}
}
