using System;

/// <summary>
/// Constants of the game's state handling (GameStateManager).
/// </summary>
public static class Def
{
	// ホスト名の前に付ける接頭辞
	public static class HOST
	{
		// ダミーのニュースURL用（接頭辞なし）
		public static readonly string Promote = string.Empty;
	}

	// フレーム時間がこれ以上逆走したら時刻エラーとする
	public static readonly TimeSpan FRAME_TIME_BACK_ERROR_LEVEL = TimeSpan.FromSeconds(1);
}
