using System.IO;
using UnityEngine;

/// <summary>
/// Folders of the files the game keeps on the device. Paths end with a separator so that a file
/// name can be appended directly.
/// </summary>
public static class PathUtil
{
	// ログファイルを置くフォルダ名
	private const string LOG_DIRECTORY_NAME = "Log";

	/// <summary>
	/// Folder of the save file and the downloaded asset bundles (the engine's persistent data
	/// folder).
	/// </summary>
	public static string GetSaveDirectoryPath()
	{
		return Application.persistentDataPath + Path.DirectorySeparatorChar;
	}

	/// <summary>
	/// Folder of the log file, under the save folder. It may not exist yet.
	/// </summary>
	public static string GetLogDirectory()
	{
		return GetSaveDirectoryPath() + LOG_DIRECTORY_NAME + Path.DirectorySeparatorChar;
	}

	/// <summary>
	/// Deletes the file of that name in the save folder; a missing file is not an error.
	/// </summary>
	public static void Delete(string file_name)
	{
		string path = GetSaveDirectoryPath() + file_name;
		if (File.Exists(path))
		{
			File.Delete(path);
		}
	}
}
