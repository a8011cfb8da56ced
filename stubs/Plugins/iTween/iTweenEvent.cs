// Stand-in of iTweenEvent (iTween Visual Editor): a stored iTween call (type + Values) that plays after its delay, by itself at Start or through Play.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Play runs the iTween call named by type (e.g. iTween.MoveTo) on this object with Values; a
/// "path" value given as a name is looked up with iTweenPath.GetPath. Stop removes that tween.
/// </summary>
public class iTweenEvent : MonoBehaviour
{
	// Member order of the visual editor: scenes store these as numbers.
	public enum TweenType
	{
		AudioFrom,
		AudioTo,
		AudioUpdate,
		CameraFadeFrom,
		CameraFadeTo,
		ColorFrom,
		ColorTo,
		ColorUpdate,
		FadeFrom,
		FadeTo,
		FadeUpdate,
		LookFrom,
		LookTo,
		LookUpdate,
		MoveAdd,
		MoveBy,
		MoveFrom,
		MoveTo,
		MoveUpdate,
		PunchPosition,
		PunchRotation,
		PunchScale,
		RotateAdd,
		RotateBy,
		RotateFrom,
		RotateTo,
		RotateUpdate,
		ScaleAdd,
		ScaleBy,
		ScaleFrom,
		ScaleTo,
		ScaleUpdate,
		ShakePosition,
		ShakeRotation,
		ShakeScale,
		Stab
	}

	public string tweenName = "";
	public bool playAutomatically = true;
	public float delay = 0;
	public TweenType type = TweenType.MoveTo;

	private Dictionary<string, object> m_values = new Dictionary<string, object>();

	public Dictionary<string, object> Values
	{
		get { return m_values; }
		set { m_values = value; }
	}

	void Start()
	{
		if (playAutomatically)
		{
			Play();
		}
	}

	public void Play()
	{
		StartCoroutine(StartEvent());
	}

	public void Stop()
	{
		iTween.Stop(gameObject, type.ToString());
		StopAllCoroutines();
	}

	private IEnumerator StartEvent()
	{
		if (delay > 0)
		{
			yield return new WaitForSeconds(delay);
		}

		Hashtable args = new Hashtable();
		foreach (KeyValuePair<string, object> pair in m_values)
		{
			if (pair.Key == "path" && pair.Value is string)
			{
				args[pair.Key] = iTweenPath.GetPath((string)pair.Value);
			}
			else
			{
				args[pair.Key] = pair.Value;
			}
		}

		// The kinds of tween that the iTween stand-in has; any other type does nothing.
		switch (type)
		{
			case TweenType.MoveTo: iTween.MoveTo(gameObject, args); break;
			case TweenType.RotateTo: iTween.RotateTo(gameObject, args); break;
			case TweenType.RotateAdd: iTween.RotateAdd(gameObject, args); break;
			case TweenType.ScaleTo: iTween.ScaleTo(gameObject, args); break;
			case TweenType.ScaleBy: iTween.ScaleBy(gameObject, args); break;
			default: Debug.LogWarning("iTweenEvent: " + type + " is not available"); break;
		}
	}
}
