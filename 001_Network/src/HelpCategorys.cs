/*
 * One node of the help menu tree holds a HelpMenuData and its child nodes. SetupToggleView must
 * run before SetupHelpToggleButton, because it creates mToggleObj; both methods recurse
 * depth-first. Leaf toggles join the shared toggle group, and a parent's children are placed under
 * its "Collapse" transform. OpenHelpCategorys and GetOpenObjList search the subtree for an id: the
 * first switches on the toggles along the path, and the second collects that path from target up
 * to this node.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class HelpCategorys {

	public HelpMenuData mCategory;
	public List<HelpCategorys> mChildren;
	public GameObject mToggleObj;

	public HelpCategorys(HelpMenuData category) {
		mCategory = category;
		mChildren = new List<HelpCategorys>();
	}

	public void SetupToggleView(GameObject vertical_obj) {

		// Children are re-sorted by seq here, so both creation and placement follow that order.
		mChildren = mChildren.OrderBy(data => data.mCategory.seq).ToList();

		if (mCategory.help_scale_type == HelpDefine.LARGE_CATEGORY) {

			// A large node chooses AccordionL_S when its first child after sorting is a small
			// category.
			if (mChildren.Count > 0 && mChildren[0].mCategory.help_scale_type == HelpDefine.SMALL_CATEGORY) {
				mToggleObj = Object.Instantiate(Resources.Load(HelpDefine.PREFAB_PATH + "AccordionL_S")) as GameObject;
			}
			else {
				mToggleObj = Object.Instantiate(Resources.Load(HelpDefine.PREFAB_PATH + "AccordionL")) as GameObject;
			}
		}
		else if (mCategory.help_scale_type == HelpDefine.MIDDLE_CATEGORY) {
			mToggleObj = Object.Instantiate(Resources.Load(HelpDefine.PREFAB_PATH + "AccordionM")) as GameObject;
		}
		else {
			mToggleObj = Object.Instantiate(Resources.Load(HelpDefine.PREFAB_PATH + "AccordionS")) as GameObject;
		}

		var toggle = mToggleObj.GetComponent<HelpToggleButton>();
		toggle.mHelpID = (HelpDefine.HelpID)mCategory.id;

		toggle.mVerticalObj = vertical_obj;

		foreach (var category in mChildren) {
			category.SetupToggleView(vertical_obj);
		}
	}

	public void SetupHelpToggleButton(Transform parent, ToggleGroup group, HelpToggleButton.UpdateTextView callback) {

		mToggleObj.transform.SetParent(parent, false);

		var toggle_button = mToggleObj.GetComponent<HelpToggleButton>();
		toggle_button.eText.text = string.Format(TextDataManager.Change("MSG_HELPCONTENTS_T_BIGBUTTON"), mCategory.text);
		toggle_button.callback = callback;

		// Only leaves join the group, so at most one leaf stays selected; parents hide
		// eActiveTexObj instead.
		if (mChildren.Count == 0) {
			toggle_button.eToggle.group = group;
		}
		else {
			mToggleObj.GetComponent<HelpToggleButton>().eActiveTexObj.SetActive(false);
			foreach (var category in mChildren) {
				category.SetupHelpToggleButton(mToggleObj.transform.Find("Collapse"), group, callback);
			}
		}
	}

	public GameObject OpenHelpCategorys(HelpDefine.HelpID help_id) {
		
		GameObject open_obj = null;
		if (mCategory.id == (int)help_id) {
			mToggleObj.GetComponent<HelpToggleButton>().eToggle.isOn = true;
			return mToggleObj;
		}
		else {
			foreach (var category in mChildren) {
				open_obj = category.OpenHelpCategorys(help_id);
				if (open_obj != null) {
					mToggleObj.GetComponent<HelpToggleButton>().eToggle.isOn = true;
					return open_obj;
				}
			}
		}
		
		return null;
	}

	/// <summary>
	/// Returns true when the id is in this subtree, adding entries from the target outward; a null
	/// list returns false.
	/// </summary>
	public bool GetOpenObjList(HelpDefine.HelpID help_id, ref List<GameObject> obj_list)
	{
		if(obj_list!=null)
		{
			if (mCategory.id == (int)help_id)
			{
				obj_list.Add (mToggleObj);
				return true;
			} else {
				foreach (var category in mChildren) {
					bool contains = category.GetOpenObjList (help_id, ref obj_list);
					if(contains)
					{
						obj_list.Add(mToggleObj);
						return true;
					}
				}
			}
		}
		return false;
	}
}
