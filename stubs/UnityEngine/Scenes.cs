// Stand-in of the engine (UnityEngine.SceneManagement): scenes by build index. There are no scene files:
// loading a scene creates one root object, named after the scene, carrying the root script that the host
// registered for that index (EngineHost.RegisterScene).
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal int m_buildIndex;

		public int buildIndex { get { return m_buildIndex; } }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			return new Scene { m_buildIndex = EngineHost.ActiveSceneIndex };
		}

		// Progress reaches 0.9 after a frame and stays there while allowSceneActivation is false;
		// once allowed, the scene's root is created (its Awake runs) and isDone turns true.
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
		{
			if (!EngineHost.s_scenes.ContainsKey(sceneBuildIndex))
			{
				Debug.LogError("Scene with build index: " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			SceneLoad load = new SceneLoad(sceneBuildIndex, mode);
			load.Track();
			return load;
		}

		// The old synchronous unload: the scene's root objects are destroyed.
		public static bool UnloadScene(int sceneBuildIndex)
		{
			EngineHost.DestroyScene(scene => scene == sceneBuildIndex);
			EngineHost.RaiseSceneLoaded(sceneBuildIndex, false);
			return true;
		}

		sealed class SceneLoad : AsyncOperation
		{
			readonly int m_index;
			readonly LoadSceneMode m_mode;
			int m_frames;

			internal SceneLoad(int index, LoadSceneMode mode)
			{
				m_index = index;
				m_mode = mode;
			}

			internal override void Advance()
			{
				if (m_frames++ == 0) { m_progress = 0.9f; return; }
				if (!allowSceneActivation) { return; }
				if (m_mode == LoadSceneMode.Single)
				{
					EngineHost.DestroyScene(scene => scene != EngineHost.DontDestroyScene);
					EngineHost.ActiveSceneIndex = m_index;
					Time.LevelLoaded();
				}
				var entry = EngineHost.s_scenes[m_index];
				m_progress = 1f;
				m_isDone = true;
				EngineHost.CreateRoot(entry.Key, entry.Value, m_index);
				EngineHost.RaiseSceneLoaded(m_index, true);
			}
		}
	}
}
