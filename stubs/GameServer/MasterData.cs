// Stand-in of the game's server: the master data it serves, built from plain CSV files through the
// client's own file format. It is not the real server.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;

namespace LocalServer
{
	/// <summary>
	/// The master tables: one entry per manager of DataBase.DataDefine.AllManager (the client needs
	/// every table). A table's rows come from master/&lt;table&gt;.csv; a table without a file is
	/// served with its header only, made from the row class's columns. Each table becomes a file
	/// "&lt;table&gt;_o0_r0_&lt;all|language code&gt;.enc" (a msgpack string of the CSV text, at
	/// least 256 bytes, encrypted with MasterSaveDataEncoder); all files go flat into one zip pack.
	/// A table's version is a hash of its text, so it stays the same between sessions until the CSV
	/// changes.
	/// </summary>
	internal sealed class MasterData
	{
		/// <summary>Smallest plain file the client reads as holding data.</summary>
		private const int MIN_FILE_SIZE = 256;

		/// <summary>
		/// The tables a new user's region and nationality choice reads before any pack is
		/// downloaded. The title asks for their versions and, when one differs from the copy it
		/// holds, sets them up from files in its storage folder that nothing has downloaded at that
		/// step; it expects the copies the app ships (and restores after clearing its tables) to
		/// be current. The host ships this server's own files, so they are: until a pack is handed
		/// out they carry the version the client gives a bundled table (SHIPPED_VERSION). From the
		/// pack on they carry their own, so the device sets up and keeps the pack's copies as it
		/// does the other tables' (a table it holds no file of makes every later boot download
		/// the pack again).
		/// </summary>
		private static readonly string[] SHIPPED_TABLES = { "regions", "nationalities" };

		/// <summary>
		/// The table whose rows the version and pack replies carry ("web_view_urls"): the client
		/// keeps them in its save data and no version of the table (SaveData.AfterSetup drops it),
		/// so the table has none (0), which its check of versions then finds unchanged.
		/// </summary>
		private const string REPLY_TABLE = "web_view_urls";

		/// <summary>The first bytes of an asset bundle file.</summary>
		private const string BUNDLE_SIGNATURE = "UnityFS";

		/// <summary>
		/// The tables that only the app ships (no server table, not in AllManager): their managers
		/// read them from the bundled files alone (LocalSetup), so they are written with those files
		/// and are in no pack.
		/// </summary>
		private static readonly Type[] BUNDLED_ONLY_TABLES = { typeof(ScoutEffectDataManager) };

		/// <summary>The version of a table set up from the app's bundle (ManagerBase.LOCAL_MASTER_VERASION).</summary>
		private const int SHIPPED_VERSION = 0;

		private readonly List<Dictionary<string, object>> m_versions = new List<Dictionary<string, object>>();
		private readonly Dictionary<string, List<Dictionary<string, string>>> m_rows = new Dictionary<string, List<Dictionary<string, string>>>();
		private readonly string m_packName;
		private readonly Dictionary<string, byte[]> m_files;
		private readonly Dictionary<string, byte[]> m_bundledOnlyFiles;
		private readonly byte[] m_pack;

		/// <summary>URL of the one pack (the zip's name is the last part of it).</summary>
		public string PackUrl { get; private set; }

		/// <summary>Set once the pack has been handed out: the shipped tables report their own version.</summary>
		public bool PackServed { get; set; }

		public MasterData(string folder, string packRootUrl)
		{
			Dictionary<string, string> files = new Dictionary<string, string>();
			List<string> languageCodes = null;
			List<string> languageTables = new List<string>();
			uint packHash = 2166136261;

			foreach (Type managerType in DataBase.DataDefine.AllManager)
			{
				// The manager's constructor names its table and says whether it has a file per
				// language.
				object manager = Activator.CreateInstance(managerType, true);
				string table = (string)managerType.GetProperty("DatabaseName").GetValue(manager);
				bool perLanguage = (bool)managerType.GetProperty("IsDefineLanguage").GetValue(manager);

				string path = Path.Combine(folder, table + ".csv");
				string csv = File.Exists(path) ? File.ReadAllText(path) : Header(RowType(managerType));
				csv = Pad(csv);
				m_rows[table] = Rows(csv);
				int version = table == REPLY_TABLE ? 0 : Version(csv);
				packHash = Hash(packHash, table + version);

				files[table + "_o0_r0_all"] = csv;
				if (perLanguage)
				{
					languageTables.Add(table);
				}
				if (table == "languages")
				{
					languageCodes = new List<string>();
					foreach (Dictionary<string, string> row in m_rows[table])
					{
						languageCodes.Add(row["language_code"]);
					}
				}
				m_versions.Add(new Dictionary<string, object> { { "data_name", table }, { "version", version } });
			}

			// Language tables also go under each language code: the table may be named before the
			// languages table is set up, or after.
			foreach (string table in languageTables)
			{
				foreach (string code in languageCodes ?? new List<string>())
				{
					files[table + "_o0_r0_" + code] = files[table + "_o0_r0_all"];
				}
			}

			m_packName = "master_" + (packHash & 0x7fffffff) + ".zip";
			PackUrl = packRootUrl + m_packName;
			m_files = Encode(files);
			m_pack = Zip(m_files);

			Dictionary<string, string> bundledOnly = new Dictionary<string, string>();
			foreach (Type managerType in BUNDLED_ONLY_TABLES)
			{
				object manager = Activator.CreateInstance(managerType, true);
				string table = (string)managerType.GetProperty("DatabaseName").GetValue(manager);
				string path = Path.Combine(folder, table + ".csv");
				bundledOnly[table + "_o0_r0_all"] = Pad(File.Exists(path) ? File.ReadAllText(path) : Header(RowType(managerType)));
			}
			m_bundledOnlyFiles = Encode(bundledOnly);
		}

		/// <summary>
		/// Version entries {data_name, file_url, version} of the named tables (unknown names are
		/// left out), or of every table when names is null.
		/// </summary>
		public List<object> Versions(ICollection<string> names)
		{
			List<object> list = new List<object>();
			foreach (Dictionary<string, object> version in m_versions)
			{
				if (names == null || names.Contains((string)version["data_name"]))
				{
					list.Add(new Dictionary<string, object> {
						{ "data_name", version["data_name"] },
						{ "file_url", PackUrl },
						{ "version", !PackServed && Array.IndexOf(SHIPPED_TABLES, version["data_name"]) >= 0 ? SHIPPED_VERSION : version["version"] },
					});
				}
			}
			return list;
		}

		/// <summary>
		/// The version entries of the tables in held (table → the version the device holds) whose
		/// version differs from it, or null when none does: what a master check lists to update.
		/// </summary>
		public List<object> Changed(IDictionary<string, long> held)
		{
			List<object> changed = new List<object>();
			foreach (object entry in Versions(held.Keys))
			{
				Dictionary<string, object> version = (Dictionary<string, object>)entry;
				if (Convert.ToInt64(version["version"], CultureInfo.InvariantCulture) != held[(string)version["data_name"]])
				{
					changed.Add(version);
				}
			}
			return changed.Count > 0 ? changed : null;
		}

		/// <summary>
		/// The version of a table that the device holds, as this server knows it: the app's bundled
		/// copy (SHIPPED_VERSION, the client's version of a bundled table) until the pack is handed
		/// out, the pack's since.
		/// </summary>
		public long Held(string table)
		{
			foreach (Dictionary<string, object> version in m_versions)
			{
				if (PackServed && (string)version["data_name"] == table)
				{
					return Convert.ToInt64(version["version"], CultureInfo.InvariantCulture);
				}
			}
			return SHIPPED_VERSION;
		}

		/// <summary>The row of table whose column equals value, or null.</summary>
		public Dictionary<string, string> Row(string table, string column, string value)
		{
			return Row(table, column, value, column, value);
		}

		/// <summary>The row of table whose two columns equal the two values, or null.</summary>
		public Dictionary<string, string> Row(string table, string column, string value, string column2, string value2)
		{
			List<Dictionary<string, string>> rows;
			if (m_rows.TryGetValue(table, out rows))
			{
				foreach (Dictionary<string, string> row in rows)
				{
					string cell, cell2;
					if (row.TryGetValue(column, out cell) && cell == value && row.TryGetValue(column2, out cell2) && cell2 == value2)
					{
						return row;
					}
				}
			}
			return null;
		}

		/// <summary>The rows of table (none for an unknown table).</summary>
		public List<Dictionary<string, string>> TableRows(string table)
		{
			List<Dictionary<string, string>> rows;
			return m_rows.TryGetValue(table, out rows) ? rows : new List<Dictionary<string, string>>();
		}

		/// <summary>A number of the game_constants table (its "value" column); 0 when missing.</summary>
		public long Constant(string name)
		{
			Dictionary<string, string> row = Row("game_constants", "name", name);
			long value;
			return row != null && long.TryParse(row["value"], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
		}

		/// <summary>
		/// Writes the table files into folder: the same files, in the same format, are the
		/// client's bundled tables (Resources "MasterData/&lt;file&gt;", read by
		/// ManagerBase.LocalSetup before the first download), with those of the tables that only the
		/// app ships.
		/// </summary>
		public void WriteFiles(string folder)
		{
			Directory.CreateDirectory(folder);
			foreach (Dictionary<string, byte[]> files in new[] { m_files, m_bundledOnlyFiles })
			{
				foreach (KeyValuePair<string, byte[]> file in files)
				{
					// Written under a name of its own, then renamed over the old file: another process
					// of the same build that reads it meanwhile sees a whole file.
					string path = Path.Combine(folder, file.Key);
					string own = path + "." + Environment.ProcessId;
					File.WriteAllBytes(own, file.Value);
					File.Move(own, path, true);
				}
			}
		}

		/// <summary>
		/// The asset bundle at path ("&lt;platform&gt;/&lt;language folder&gt;/&lt;resolution&gt;/
		/// &lt;file_name&gt;_&lt;appli_version&gt;.unity3d", the name AssetBundleData gives its
		/// download) when the assetbundles table has that row, or null. Its content is blank: the
		/// bundle file's signature only, which the client checks before it keeps a download (the
		/// engine stand-in answers each asset asked of a bundle with a blank placeholder).
		/// </summary>
		public byte[] GetAssetBundle(string path)
		{
			string name = Path.GetFileName(path);
			if (!name.EndsWith(AssetBundleLoader.EXTENSION_URL, StringComparison.Ordinal))
			{
				return null;
			}
			name = name.Substring(0, name.Length - AssetBundleLoader.EXTENSION_URL.Length);
			List<Dictionary<string, string>> rows;
			if (m_rows.TryGetValue("assetbundles", out rows))
			{
				foreach (Dictionary<string, string> row in rows)
				{
					if (row["file_name"] + "_" + row["appli_version"] == name)
					{
						return Encoding.ASCII.GetBytes(BUNDLE_SIGNATURE);
					}
				}
			}
			return null;
		}

		/// <summary>The pack of that file name, or null.</summary>
		public byte[] GetPack(string name)
		{
			return name == m_packName ? m_pack : null;
		}

		//------------------------------------------------------------------------------
		// private
		//------------------------------------------------------------------------------

		/// <summary>TData of ManagerBase&lt;TManager, TData&gt;.</summary>
		private static Type RowType(Type managerType)
		{
			for (Type t = managerType; t != null; t = t.BaseType)
			{
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(DataBase.ManagerBase<,>))
				{
					return t.GetGenericArguments()[1];
				}
			}
			throw new ArgumentException("not a table manager: " + managerType);
		}

		/// <summary>The header row of a table without rows: the row class's columns.</summary>
		private static string Header(Type rowType)
		{
			List<string> columns = new List<string>();
			foreach (FieldInfo field in SerializeHelper.GetFields(rowType))
			{
				if (!field.IsDefined(typeof(JsonNonSerializedAttribute), true))
				{
					columns.Add(field.Name);
				}
			}
			// The header's first cell may not be empty (the client would fail the whole table).
			return (columns.Count == 0 ? "id" : string.Join(",", columns)) + "\n";
		}

		/// <summary>
		/// Ends the text with a line break and adds comment rows ('@') until the packed file
		/// reaches the size the client reads as data.
		/// </summary>
		private static string Pad(string csv)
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
			return text.ToString();
		}

		/// <summary>The rows of a CSV text (header names → cells), read with the client's CSV reader.</summary>
		private static List<Dictionary<string, string>> Rows(string csv)
		{
			List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
			string[,] cells = DataBase.CsvReader.Analyze(csv);
			for (int row = 1; row < cells.GetLength(0); row++)
			{
				if (cells[row, 0].StartsWith("@", StringComparison.Ordinal))
				{
					continue;
				}
				Dictionary<string, string> values = new Dictionary<string, string>();
				for (int column = 0; column < cells.GetLength(1); column++)
				{
					if (!string.IsNullOrEmpty(cells[0, column]))
					{
						values[cells[0, column]] = cells[row, column] ?? string.Empty;
					}
				}
				rows.Add(values);
			}
			return rows;
		}

		private static int Version(string csv)
		{
			// 1 .. int.MaxValue: never 0, the version of a table that was never set up.
			return (int)(Hash(2166136261, csv) % int.MaxValue) + 1;
		}

		/// <summary>FNV-1a over the UTF-16 units: stable between runs, unlike string.GetHashCode.</summary>
		private static uint Hash(uint hash, string text)
		{
			foreach (char c in text)
			{
				hash = (hash ^ c) * 16777619;
			}
			return hash;
		}

		/// <summary>Each CSV text as one msgpack string, encrypted (the client's table file).</summary>
		private static Dictionary<string, byte[]> Encode(Dictionary<string, string> files)
		{
			Dictionary<string, byte[]> encoded = new Dictionary<string, byte[]>();
			foreach (KeyValuePair<string, string> file in files)
			{
				using (MemoryStream stream = new MemoryStream())
				{
					new MsgPack.ObjectPacker().Pack(stream, file.Value);
					encoded[file.Key + ".enc"] = MasterSaveDataEncoder.encode(stream.ToArray());
				}
			}
			return encoded;
		}

		/// <summary>The table files flat in a zip.</summary>
		private static byte[] Zip(Dictionary<string, byte[]> files)
		{
			using (MemoryStream zip = new MemoryStream())
			{
				using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
				{
					foreach (KeyValuePair<string, byte[]> file in files)
					{
						using (Stream entry = archive.CreateEntry(file.Key).Open())
						{
							entry.Write(file.Value, 0, file.Value.Length);
						}
					}
				}
				return zip.ToArray();
			}
		}
	}
}
