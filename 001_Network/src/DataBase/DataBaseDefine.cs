/*
 * Defines the client platform, the kit item ids per footballer and the display languages for the
 * data layer.
 */
namespace DataBase
{
	public enum ClientType
	{
		ALL = 0,
		IOS = 1,
		ANDROID = 2,
	}

	[JsonSerializable]
	public struct Footballers
	{
		public int pc_footballer_id;
		public int shirt_item_id;
		public int pants_item_id;
		public int socks_item_id;
		public int shoes_item_id;
		public int gloves_item_id;
	}

	[System.Serializable]
	public enum Language
	{
		INVALID = -1,
		JA = 1,
		EN = 2,
		ZH_HK = 3,
		ZH_TW = 4,
		TH = 5,
		TR = 6,
		PL = 7,
		FR = 8,
		AR = 9,
		RU = 10,
		DE = 11,
		ID = 12,
		MS = 13,
		VI = 14,
		IT = 15,
		ES = 16,
		PT = 17,
		ZH_CN = 18,
		/// <summary>
		/// Kind is one past the last language and Start equals JA, so valid codes run from 1 to 18;
		/// INVALID is -1.
		/// </summary>
		Kind = 19,
		Start = 1,
	}
}
