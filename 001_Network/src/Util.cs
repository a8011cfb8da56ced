using UnityEngine;

/// <summary>
/// Small helpers shared by screens and data classes.
/// </summary>
public static class Util
{
	/// <summary>
	/// The object's component of type T, or null when the object itself is missing or has none.
	/// </summary>
	public static T GetComponentSafe<T>(GameObject obj) where T : Component
	{
		if (obj == null)
		{
			return null;
		}
		return obj.GetComponent<T>();
	}

	/// <summary>
	/// The object as JSON text, through the same field mapping (JsonHelper) that builds the
	/// request bodies. Used by the data classes' ToString.
	/// </summary>
	public static string CreateJsonString(object obj)
	{
		return MiniJSON.Json.Serialize(JsonHelper.ToJson(obj));
	}

	public static class GameObjectUtil
	{
		/// <summary>
		/// Puts child under parent, keeping the child's local position, rotation and scale.
		/// </summary>
		public static void AttachChild(GameObject parent, GameObject child)
		{
			child.transform.SetParent(parent.transform, false);
		}
	}
}
