// Stand-in of Prime31's Utils: logObject writes an object (lists and dictionaries as JSON) to the log.
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(MiniJSON.Json.Serialize(obj));
		}
	}
}
