/*
 * Loads a fixed set of 18 scenes one at a time through SceneChanger, behind a lazily created
 * shared instance. Request only raises a flag, and Start runs the preload only when that flag is
 * set. ScenePreLoad waits until each scene reports loaded before it starts the next one. When it
 * finishes, it sets the end flag and clears the request.
 */
using UnityEngine;
using System.Collections;

public class ScenePreLoader
{
	public static ScenePreLoader Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new ScenePreLoader();
			}
			return s_instance;
		}
	}
	public static bool IsInstance
	{
		get
		{
			return s_instance != null;
		}
	}
	private static ScenePreLoader s_instance = null;

	private bool m_isRequest = false;
	/// <summary>
	/// Starts true, so IsEnd reports finished before any preload has run.
	/// </summary>
	private bool m_isEnd = true;


	public void Request()
	{
		if (!m_isRequest)
		{
			m_isRequest = true;
		}
	}

	public IEnumerator Start()
	{
		if (m_isRequest)
		{
			yield return ScenePreLoader.Instance.ScenePreLoad();
		}

		yield break;


	}
	public bool IsRequest()
	{
		return m_isRequest;
	}
	public bool IsEnd()
	{
		return m_isEnd;
	}


	/// <summary>
	/// INVALID loads every scene in the list. Any other value loads only that scene: SCOUT skips
	/// the other 17, and a scene not in the list loads nothing.
	/// </summary>
	public IEnumerator ScenePreLoad(SceneChanger.SceneName _preload_scenes = SceneChanger.SceneName.INVALID)
	{
		m_isEnd = false;
		SceneChanger.SceneName[] _preload_scens_list =
		{
			SceneChanger.SceneName.CUP,
			SceneChanger.SceneName.UNION_CUP_TOP_MENU,
			SceneChanger.SceneName.FRIENDLY_MATCH,
			SceneChanger.SceneName.DAILY_TRAINING,
			SceneChanger.SceneName.COACHING,
			SceneChanger.SceneName.STUDY_ABROAD,
			SceneChanger.SceneName.FORMATION,
			SceneChanger.SceneName.STOCKYARD,
			SceneChanger.SceneName.PLAYER_LIST,
			SceneChanger.SceneName.SCOUT,
			SceneChanger.SceneName.ITEM_SHOP,
			SceneChanger.SceneName.MEDAL_TRADE,
			SceneChanger.SceneName.UNION,
			SceneChanger.SceneName.FRIEND,
			SceneChanger.SceneName.INVITE,
			SceneChanger.SceneName.TRADE,
			SceneChanger.SceneName.OTHERS,
            SceneChanger.SceneName.MATCH,
		};
		foreach (SceneChanger.SceneName preloadscene in _preload_scens_list)
		{
			if (_preload_scenes != SceneChanger.SceneName.INVALID && preloadscene != _preload_scenes)
			{
				continue;
			}
			SceneChanger.Instance.SceneLoad(preloadscene);

			// Yields one frame at a time, so the next scene never starts loading before this one
			// is loaded.
			while (!SceneChanger.Instance.IsLoaded(preloadscene))
			{
				yield return null;
			}
		}
		m_isEnd = true;
		m_isRequest = false;
		yield break;
	}





};
