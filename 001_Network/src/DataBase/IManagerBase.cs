/*
 * Declares the contract for a data manager: a named, versioned store with a readiness flag that
 * can be set up from text or an encrypted file, then loaded, saved, decoded, cleared or deleted.
 * The async forms are enumerators that report success through a callback rather than a return
 * value.
 */
namespace DataBase
{
	public interface IManagerBase
	{
		string DatabaseName { get; }
		int MasterVersion { get; }
		bool IsReady { get; }

		void Save(string stroage_path = null);
		bool Load(int id = -1);
		System.Collections.IEnumerator SaveAsync(System.Action<bool> set_return_callback);
		bool LoadBinary();
		bool Decode(bool isNeed, int id = -1);
		bool SetupFromEnc(string storage_path, string file_name, int version);
		void Clear();
		void Reset();
		void LocalSetup();
		bool Setup(string text, int version);
		System.Collections.IEnumerator SetupAsync(string text, int version, System.Action<bool> set_return_callback);
		void DumpLog();
		void DeleteFile();
		bool FileExists();
		string GetBaseNamePlus(bool force_use_region = false);
		string GetBaseNamePlus(string base_name, bool force_use_region = false);
	}
}
