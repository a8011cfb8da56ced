// The master tables the app ships under Resources (DataDefine.RESOURCE_NAME): the title reads some of them
// before the first login (languages, text resources, game constants, ...). The host writes them from the
// server stand-in's CSV files in the client's own table file format (a msgpack string of the CSV text,
// encrypted with MasterSaveDataEncoder), under EngineHost.ResourcesPath. Only tables with a CSV ship.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class BundledTables
{
	// Smallest plain file that the client reads as holding data (ManagerBase.localDataSetup).
	const int MIN_FILE_SIZE = 256;

	public static void Write(string csvFolder, string resourcesPath)
	{
		string folder = Path.Combine(resourcesPath, DataBase.DataDefine.RESOURCE_NAME);
		Directory.CreateDirectory(folder);
		List<string> languageCodes = new List<string>();
		string languages = Path.Combine(csvFolder, "languages.csv");
		if (File.Exists(languages))
		{
			string[,] cells = DataBase.CsvReader.Analyze(File.ReadAllText(languages));
			for (int column = 0; column < cells.GetLength(1); column++)
			{
				for (int row = 1; row < cells.GetLength(0) && cells[0, column] == "language_code"; row++)
				{
					if (!cells[row, 0].StartsWith("@", StringComparison.Ordinal)) { languageCodes.Add(cells[row, column]); }
				}
			}
		}
		foreach (Type managerType in DataBase.DataDefine.AllManager)
		{
			object manager = Activator.CreateInstance(managerType, true);
			string table = (string)managerType.GetProperty("DatabaseName").GetValue(manager);
			string csv = Path.Combine(csvFolder, table + ".csv");
			if (!File.Exists(csv))
			{
				continue;
			}
			byte[] file = Encode(File.ReadAllText(csv));
			File.WriteAllBytes(Path.Combine(folder, table + "_o0_r0_all.bytes"), file);
			if ((bool)managerType.GetProperty("IsDefineLanguage").GetValue(manager))
			{
				foreach (string code in languageCodes)
				{
					File.WriteAllBytes(Path.Combine(folder, table + "_o0_r0_" + code + ".bytes"), file);
				}
			}
		}
	}

	// The CSV text, ended by a line break and padded with comment rows ('@') to the size the client reads.
	static byte[] Encode(string csv)
	{
		StringBuilder text = new StringBuilder(csv.Replace("\r\n", "\n"));
		if (text.Length == 0 || text[text.Length - 1] != '\n')
		{
			text.Append('\n');
		}
		while (Encoding.UTF8.GetByteCount(text.ToString()) < MIN_FILE_SIZE)
		{
			text.Append("@\n");
		}
		using (MemoryStream stream = new MemoryStream())
		{
			new MsgPack.ObjectPacker().Pack(stream, text.ToString());
			return MasterSaveDataEncoder.encode(stream.ToArray());
		}
	}
}
