namespace MiniGame
{
	/// <summary>
	/// ミニゲームの種類 (MiniGameManager.SetMenuType で表示物とゲーム設定を切り替える)
	/// </summary>
	public enum MenuType
	{
		NONE = 0,				// 未設定
		TRAINING,				// 基礎トレ
		DAILY_SHOT,				// 日替わり シュート (フリーキック)
		DAILY_HARDCHASER,		// 日替わり 鬼ドリ
		DAILY_FLICK,			// 日替わり フリック
		DAILY_KEEP,				// 日替わり キープ (ロングフィード)
		DAILY_LIFTING,			// 日替わり リフティング
		INDIVIDUAL_TRAINING,	// 個人練 (リフティング)
		MINIGAME,				// ミニゲーム (フリーキック)
	}
}
