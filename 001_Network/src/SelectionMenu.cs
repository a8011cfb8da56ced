using UnityEngine;

/// <summary>
/// A choice menu on screen (選択肢). One at a time: StartButton closes an open one before it
/// leaves the formation screen.
/// </summary>
public class SelectionMenu : MonoBehaviour
{
	private static SelectionMenu s_instance = null;

	void Awake()
	{
		s_instance = this;
	}

	void OnDestroy()
	{
		if (s_instance == this)
		{
			s_instance = null;
		}
	}

	public static bool IsExist()
	{
		return s_instance != null;
	}

	/// <summary>
	/// Closes the open menu.
	/// </summary>
	public static void Exit()
	{
		if (s_instance != null)
		{
			Destroy(s_instance.gameObject);
			s_instance = null;
		}
	}
}
