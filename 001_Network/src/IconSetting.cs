/*
 * Swaps an Image's sprite to an entry picked by index from a fixed sprite list.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconSetting : MonoBehaviour {
	public Image eIcon;
	public Sprite[] eSpriteList;
	/// <summary>
	/// Cached in Awake, so changes to the list after that are not seen.
	/// </summary>
	private int m_length = 0;

	void Awake(){
		if (eSpriteList != null) {
			m_length = eSpriteList.Length;
		}
	}

	public bool SetIcon(int _id){
		// An out-of-range id leaves the current sprite as it is and returns false.
		if (_id < 0 || _id >= m_length) {
			return false;
		}

		eIcon.sprite = eSpriteList [_id];
		return true;
	}
}
