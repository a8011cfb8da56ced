/// <summary>
/// 試合の流れの管理。フォーメーションの開始ボタンが、最初の試合 (チュートリアルの試合) かどうかを問い合わせる。
/// The opening tutorial match is started by its demo, not by the formation screen, so there the
/// start button leaves the match to the demo.
/// </summary>
public class MatchManager
{
	private static MatchManager s_instance;

	public static MatchManager GetInstance()
	{
		if (s_instance == null)
		{
			s_instance = new MatchManager();
		}
		return s_instance;
	}

	public static bool IsInstance()
	{
		return s_instance != null;
	}

	public static void InstanceClear()
	{
		s_instance = null;
	}

	/// <summary>
	/// 最初の試合 (チュートリアルの試合) か
	/// </summary>
	public bool JudgeFirstMatch()
	{
		return GameStateManager.mGameMode == GameStateManager.GameMode.Opening;
	}
}
