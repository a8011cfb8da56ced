/// <summary>
/// Game constants (table game_constants), keyed by name: Get("MAX_GAME_POINT").intValue. Get
/// gives null for an unknown name.
/// </summary>
public class GameConstantDataManager : DataBase.ManagerBase<GameConstantDataManager, GameConstantData> {

	/// <summary>
	/// Names of constants that code reads through these members.
	/// </summary>
	public static class Param {
		public const string GUILD_CUP_CHANGE_COST	= "GUILD_CUP_CHANGE_COST";
		public const string GUILD_CUP_DAY_MAX_GAME	= "GUILD_CUP_DAY_MAX_GAME";
		public const string GUILD_POINT_ITEM_ID		= "GUILD_POINT_ITEM_ID";
		public const string TARGET_TYPE_ITEM		= "TARGET_TYPE_ITEM";
	}

	public GameConstantDataManager() : base("game_constants", 1, false, false, false, "name") {
	}

	/// <summary>
	/// Unlike Get, this scans the rows in order and returns null when the name is missing.
	/// </summary>
	public static GameConstantData GetConstantData(string name) {
		foreach (GameConstantData data in AllData) {
			if (data.name == name) {
				return data;
			}
		}
		return null;
	}
}
