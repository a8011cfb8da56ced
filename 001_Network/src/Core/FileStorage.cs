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

		/// <summary>
		/// Folder of the files: SavePath, or the engine's persistent data folder while it is unset.
		/// </summary>
		private static string GetPath(string name)
		{
			return Path.Combine(string.IsNullOrEmpty(SavePath) ? Application.persistentDataPath : SavePath, name);
		}

		/// <summary>
		/// Lets callback write the content of the file name and writes it. Nothing is written when
		/// callback returns false (Error).
		/// </summary>
		public static Result Save(string name, StreamCallback callback)
		{
			try
			{
				using (MemoryStream stream = new MemoryStream())
				{
					if (!callback(stream))
					{
						return Result.Error;
					}
					string path = GetPath(name);
					Directory.CreateDirectory(Path.GetDirectoryName(path));
					File.WriteAllBytes(path, stream.ToArray());
				}
				return Result.Success;
			}
			catch (System.Exception)
			{
				return Result.Error;
			}
		}

		/// <summary>
		/// Hands the content of the file name to callback. NotFound when there is no such file,
		/// Error when reading fails or callback returns false.
		/// </summary>
		public static Result Load(string name, StreamCallback callback)
		{
			try
			{
				string path = GetPath(name);
				if (!File.Exists(path))
				{
					return Result.NotFound;
				}
				using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(path), false))
				{
					return callback(stream) ? Result.Success : Result.Error;
				}
			}
			catch (System.Exception)
			{
				return Result.Error;
			}
		}
	}
}
