using UnityEngine;

namespace Utility
{
	/// <summary>
	/// The game's own extension methods on Transform (not engine API).
	/// </summary>
	public static class TransformExtensions
	{
		/// <summary>
		/// Finds the transform with the given name among this one and all its descendants, depth
		/// first in child order. Returns null when none has that name.
		/// </summary>
		public static Transform FindDeep(this Transform self, string name)
		{
			if (self.name == name)
			{
				return self;
			}
			for (int i = 0; i < self.childCount; i++)
			{
				Transform found = self.GetChild(i).FindDeep(name);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}
}
