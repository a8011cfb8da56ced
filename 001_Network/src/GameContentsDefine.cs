/// <summary>
/// Definitions shared by the game's contents.
/// </summary>
public static class GameContentsDefine
{
	// ダイアログを開いた場面（カウントアップの区分）
	public enum COUNT_UP_CONTEXT
	{
		REVIEWPROMPTFINISH = 0,	// 大会終了時のレビュー依頼
	}
}
