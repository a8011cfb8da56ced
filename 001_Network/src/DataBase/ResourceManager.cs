namespace DataBase
{
	/// <summary>
	/// Names and decryption of the master data that is bundled with the client or saved by it.
	/// </summary>
	public static class ResourceManager
	{
		/// <summary>
		/// The path of a table's file under a prefix (DataDefine.RESOURCE_NAME for a bundled
		/// resource, DataDefine.SAVE_NAME for a saved table): the prefix followed by the name, e.g.
		/// "MasterData/" and "items_o0_r0_all" give "MasterData/items_o0_r0_all".
		/// </summary>
		public static string MakeResourcePath(string prefix, string name)
		{
			return prefix + name;
		}

		/// <summary>
		/// Decrypts the bytes of a bundled table (MasterSaveDataEncoder); null when they are too
		/// short to be one.
		/// </summary>
		public static byte[] Decrypt(byte[] bytes)
		{
			return MasterSaveDataEncoder.decode(bytes);
		}
	}
}
