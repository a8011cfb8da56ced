using System.IO;
using UnityEngine;
using MsgPack;

namespace Core
{
	public class FileStorage
	{
		public delegate bool StreamCallback (Stream stream);
		   
		public enum Result
		{
			Success,
			NotFound,
			Error
		}
		/// <summary>
		/// No initializer, so it starts null.
		/// </summary>
		public static string SavePath;
		
		private static int s_value1 = 0, s_value2 = 0, s_value3 = 0, s_value4 = 0;
		private static float s_floatValue = 0;
	}
}
