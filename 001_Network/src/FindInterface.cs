using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Extension that runs an action on every component of a given handler type in all ancestors,
/// nearest first.
/// </summary>
public static class FindInterface
{
	/// <summary>
	/// Dos the parent event system handler.
	/// </summary>
	/// <param name="self">Self.</param>
	/// <param name="action">Action.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static void DoParentEventSystemHandler<T>(this Transform self,
	                                        Action<T> action) where T : IEventSystemHandler
	{
		if (action == null)
		{
			return;
		}
		// Starts at the parent, so components on self are never visited.
		for (var parent = self.transform.parent;
		     parent != null;
		     parent = parent.parent)
		{


			// Every matching component on each level is called, not just the first.
			foreach (var c in parent.GetComponents<Component>())
			{
				if (c is T) {
					action ((T)(IEventSystemHandler)c);
				}
			}
		}
	}
}
