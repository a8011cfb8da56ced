using UnityEngine;

/// <summary>
/// The game's own extension methods on GameObject (not engine API).
/// </summary>
public static class GameObjectExtensions
{
	/// <summary>
	/// Returns the object's component of type T, adding one first when it has none.
	/// </summary>
	public static T AddOrGetComponent<T>(this GameObject self) where T : Component
	{
		T component = self.GetComponent<T>();
		if (component == null)
		{
			component = self.AddComponent<T>();
		}
		return component;
	}

	/// <summary>
	/// Puts the object and every object below it on the given layer, so that a model made of
	/// several parts is drawn by the same cameras as its new parent.
	/// </summary>
	public static void SetLayer(this GameObject self, int layer)
	{
		self.layer = layer;
		Transform transform = self.transform;
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetLayer(layer);
		}
	}
}
