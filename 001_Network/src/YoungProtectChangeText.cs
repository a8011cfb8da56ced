/*
 * Replaces an assigned Text's content with the localized string for eTextId in Start; with no
 * target or an empty id, the text stays as it is.
 */
using UnityEngine;
using UnityEngine.UI;


public class YoungProtectChangeText : MonoBehaviour
{
	public Text eChangeText;
	public string eTextId;

	// Use this for initialization
	void Start()
	{
		if (eChangeText == null)
		{
			string defaultTextString = string.Empty;
			Text defaultText = gameObject.GetComponent<Text>();
			if(defaultText != null)
			{
				defaultTextString = defaultText.text;
			}
			return;
		}

		if (string.IsNullOrEmpty(eTextId))
		{
			return;
		}

		string message = TextDataManager.Change(eTextId);
		eChangeText.text = message;
	}
}
