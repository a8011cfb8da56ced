// Stand-in of iTweenPath (iTween Visual Path Editor): a named list of points, registered while enabled, read with GetPath.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Paths are found by name in any case while their object is enabled.
/// </summary>
public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>() { Vector3.zero, Vector3.zero };
	public int nodeCount;

	private static Dictionary<string, iTweenPath> s_paths = new Dictionary<string, iTweenPath>();

	void OnEnable()
	{
		if (!s_paths.ContainsKey(pathName.ToLowerInvariant()))
		{
			s_paths.Add(pathName.ToLowerInvariant(), this);
		}
	}

	void OnDisable()
	{
		s_paths.Remove(pathName.ToLowerInvariant());
	}

	/// <summary>
	/// A copy of the named path's points, or null (with a log line) when no such path is enabled.
	/// </summary>
	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath path;
		if (s_paths.TryGetValue(requestedName.ToLowerInvariant(), out path))
		{
			return path.nodes.ToArray();
		}
		Debug.Log("No path with that name (" + requestedName + ") exists");
		return null;
	}
}
