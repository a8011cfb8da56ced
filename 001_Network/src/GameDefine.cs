/// <summary>
/// Values of the achievement master data that the screens test for.
/// </summary>
public static class GameDefine
{
	// 実績の種類（achievements.achievement_type）
	public enum ACHIEVEMENT_TYPE
	{
		LOGIN = 1,		// ログイン（LOGIN_HOUR で日付が変わる）
	}

	// 実績のカテゴリ（achievements.category）
	public enum ACHIEVEMENT_CATEGORY
	{
		STELLA = 1,		// ステラ（一覧では見出しと区切りを付ける）
	}
}
