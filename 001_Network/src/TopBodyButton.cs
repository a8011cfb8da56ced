/*
 * Forwards five button clicks to the matching handlers on the shared TopScene.Instance, keeping no
 * state of its own.
 */
using UnityEngine;

public class TopBodyButton : MonoBehaviour 
{
	//------------------------------------------------------------
	public void OnButtonClickNews()
	{
		// Reads TopScene.Instance at click time rather than caching it, so each handler relies on
		// that instance being set when the click arrives.
		TopScene.Instance.OnButtonClickNews();
	}
	
	//------------------------------------------------------------
	public void OnButtonClickEvent()
	{
		TopScene.Instance.OnButtonClickEvent();
	}
	
	//------------------------------------------------------------
	public void OnButtonClickBox()
	{
		TopScene.Instance.OnButtonClickBox();
	}

	//------------------------------------------------------------
	public void OnButtonClickAchievement()
	{
		TopScene.Instance.OnButtonClickAchievement();
	}

	//------------------------------------------------------------
	public void OnButtonClickWeb()
	{
		TopScene.Instance.OnButtonClickWeb();
	}
}
