/// <summary>
/// カットシーンの選手モデルの状態
/// </summary>
public class PlayerState
{
	/// <summary>
	/// 動きの状態
	/// </summary>
	public enum MovingState
	{
		Idle,		// 待機
		Pass,		// パス
		Control,	// ボールを収める
	}

	public MovingState mMovingState = MovingState.Idle;
}
