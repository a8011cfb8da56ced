using System;
using System.IO;

namespace DataBase
{
	/// <summary>
	/// Reads and writes the master data files and the save file (SaveDataManager), optionally
	/// encrypted with MasterSaveDataEncoder.
	/// dir must end with a separator, because the file name is appended to it as it is. The
	/// callbacks get a seekable memory stream holding the whole (decrypted) file, and their result
	/// is the call's result.
	/// </summary>
	public static class AssetDataManager
	{
		/// <summary>
		/// Lets callback write the content, then writes it to dir + file_name, creating dir when
		/// missing. Nothing is written when callback returns false or throws; the result is then
		/// false.
		/// </summary>
		public static bool WriteFile(string dir, string file_name, bool encrypt, Func<Stream, bool> callback)
		{
			try
			{
				byte[] bytes;
				using (MemoryStream stream = new MemoryStream())
				{
					if (!callback(stream))
					{
						return false;
					}
					bytes = stream.ToArray();
				}

				if (encrypt)
				{
					bytes = MasterSaveDataEncoder.encode(bytes);
				}

				if (!Directory.Exists(dir))
				{
					Directory.CreateDirectory(dir);
				}
				File.WriteAllBytes(dir + file_name, bytes);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads a file that this client saved (a table or the save file). Same as ReadFileDirect.
		/// </summary>
		public static bool ReadFile(string dir, string file_name, bool decrypt, Func<Stream, bool> callback)
		{
			return ReadFileDirect(dir, file_name, decrypt, callback);
		}

		/// <summary>
		/// Reads dir + file_name, decrypts it when asked, and hands the content to callback. A
		/// missing file, data that does not decrypt, or a callback that throws gives false.
		/// </summary>
		public static bool ReadFileDirect(string dir, string file_name, bool decrypt, Func<Stream, bool> callback)
		{
			try
			{
				string path = dir + file_name;
				if (!File.Exists(path))
				{
					return false;
				}

				byte[] bytes = File.ReadAllBytes(path);
				if (decrypt)
				{
					bytes = MasterSaveDataEncoder.decode(bytes);
					if (bytes == null)
					{
						return false;
					}
				}

				using (MemoryStream stream = new MemoryStream(bytes, false))
				{
					return callback(stream);
				}
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
