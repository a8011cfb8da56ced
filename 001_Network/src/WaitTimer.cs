using System.Diagnostics;

/// <summary>
/// 経過時間の計測（演出の待ちの記録）
/// </summary>
public class WaitTimer
{
	private Stopwatch	m_stopwatch = new Stopwatch();

	/// <summary>
	/// is_start で計測を始める
	/// </summary>
	public WaitTimer(bool is_start)
	{
		if (is_start)
		{
			m_stopwatch.Start();
		}
	}
}
