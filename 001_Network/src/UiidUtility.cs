using Core;
using MsgPack;

public class UiidUtility {

	private static readonly string UIID_SAVE_FILE = "uiid.sav";

	/// <summary>
	/// Returns the string stored in uiid.sav. When it is missing or empty, a newly generated GUID
	/// as text is saved and returned, so later calls return the same value.
	/// </summary>
	public static string Get() {
		string str = null;
		FileStorage.Load(UIID_SAVE_FILE, (stream) => {
			ObjectPacker packer = new ObjectPacker();
			str = (string)packer.Unpack(typeof(string), stream);
			return true;
		});
		if( string.IsNullOrEmpty(str) == true ){
			str = System.Guid.NewGuid().ToString();
			FileStorage.Save(UIID_SAVE_FILE, (stream) => {
				ObjectPacker packer = new ObjectPacker();
				packer.Pack(stream, str);
				return true;
			});
		}
		return str;
	}
		
	public static string GetCyUuid() {
		return Get();
	}

	public static void Reset() {
	}
}
