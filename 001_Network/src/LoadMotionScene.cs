using UnityEngine;
using System.Collections;
using PlayerAvatar;

/// <summary>
/// Loads the motion data as soon as the object wakes, before any Start runs.
/// </summary>
public class LoadMotionScene : MonoBehaviour {

	public void Awake()
	{
		AvatarController.LoadMotion2();
	}
	
	public void OnDestroy()
	{
	}
	
	// Use this for initialization
	public void Start()
	{
	
	}
	
	// Update is called once per frame
	public void Update()
	{
	
	}

	/// <summary>
	/// Coroutine form of the same load, for callers that yield on it.
	/// </summary>
	public static IEnumerator PlayTheScene()
	{
		AvatarController.LoadMotion2();
		yield return true;
	}
}
