/*
 * Fills one top-menu panel's title, info text and badge; the count is shown as text, and the badge
 * object is visible only when the count is above zero.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnionClient
{
	public class UnionFreeTopPanel : MonoBehaviour
	{
		public Text e_TextTitle;
		public GameObject e_ObjBadge;
		public Text e_TextBadge;
		public Text eTextInfo;

		public void Init(string title, string info, int badge_count = 0)
		{
			// A null title or info leaves the existing text in place.
			if (e_TextTitle != null && title != null)
			{
				e_TextTitle.text = title;
			}

			if (eTextInfo != null && info != null)
			{
				eTextInfo.text = info;
			}

			if (e_TextBadge != null)
			{
				e_TextBadge.text = badge_count.ToString();
			}

			if (e_ObjBadge != null)
			{
				e_ObjBadge.SetActive(badge_count > 0);
			}
		}
	}
}
