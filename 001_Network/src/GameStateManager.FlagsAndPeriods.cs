/*
 * Holds static flags for game progress and the maintenance info. IsWithinTheTime checks the
 * current time in a time zone type against a start text and an end text.
 */
using System;

// ゲーム進行状態を管理する（フラグ・メンテナンス情報・期間判定）
public partial class GameStateManager
{
	// エントリー中（編成画面をエントリー編成として開く）
	public static bool mIsEntryTeamEdit = false;
	// TeamManager の生成時に下ろされるフラグ
	public static bool ias = false;
	// フェードロック中
	public static bool isFadeLock = false;
	// 試合開始処理中（開始ボタンを押してから取り消されるまで）
	public static bool isSaveAtLaunch = false;
	// 通信などで画面遷移を受け付けない間 true
	public static bool mIsBusy = false;
	// デバッグ用フラグ
	public static bool isdebugFlg = false;
	// デバッグ用フラグ（チーム練習のギルド判定を行わない）
	public static bool IsDebugNoPointFlag = false;
	// 審査モード（フッターの一部パネルを隠す）
	public static bool mIsReviewMode = false;
	// フレンド申請数をバッジに出す
	public static bool mIsFriendInfoEnable = true;

	// メンテナンス情報（アプリケーションステータスAPIの結果）
	public static int maintenanceFlag = 0;
	public static string maintenanceStart = null;
	public static string maintenanceEnd = null;
	public static bool maintenanceConnectionFlag = false;
	// 改造端末チェックの対象か
	public static bool maintenanceInformationFlag = false;
	public static bool maintenanceTapedecksystemFlag = false;
	public static bool maintenanceFreedialTransitionFlag = false;

	/// <summary>
	/// 現在時刻（指定タイムゾーン）が start_at から end_at の間にあれば true。start_at が null か空なら
	/// 開始の判定は行わない。remaining には end_at までの残り時間を返す（end_at が読めない時は 0）。
	/// </summary>
	public static bool IsWithinTheTime(int time_zone_type, string start_at, string end_at, out TimeSpan remaining)
	{
		// remaining stays zero on every false return except when the end has passed, in which case
		// it is zero or negative.
		remaining = new TimeSpan(0);
		DateTime now = GetTimeZoneTypeTime(time_zone_type);

		DateTime start_time;
		if (!string.IsNullOrEmpty(start_at)) {
			// A start text that does not parse counts as outside the period, the same as a start
			// still in the future.
			if (!DateTime.TryParse(start_at, out start_time) || now < start_time) {
				return false;
			}
		}

		DateTime end_time;
		// Unlike start_at, a missing or unreadable end_at makes the check fail, so a period cannot
		// be open-ended.
		if (end_at == null || !DateTime.TryParse(end_at, out end_time)) {
			return false;
		}
		remaining = end_time - now;
		// Example: at 10:00 with the end at 10:00:30, remaining is 30 seconds and the result is
		// true. Exactly at the end, the result is false.
		return remaining.TotalSeconds > 0;
	}
}
