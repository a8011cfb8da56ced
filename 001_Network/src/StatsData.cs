/// <summary>
/// Figures of the last match for the stats window: index 0 is the user's team, index 1 the opponent.
/// One shared instance; the match result or SetCupStats fills it, StatsWindowManager reads it.
/// </summary>
public class StatsData
{
	public class Result
	{
		public int[]	m_Formation			= new int[2];		// フォーメーションID
		public int[]	m_Possession		= new int[2];		// ボール支配率(%)
		public int[]	m_SkillActivation	= new int[2];		// スキル発動数
		public int[]	m_ShootNum			= new int[2];		// シュート数
		public int[]	m_SetPlay			= new int[2];		// セットプレー数
		public bool		m_IsWin;
		public bool		m_IsDraw;

		// Possession at or below this percentage counts as losing the ball battle (half of the match).
		public int		m_PossessionBorder	= 50;
	}

	private static StatsData s_instance;

	public Result m_Result = new Result();

	public static StatsData GetInstance()
	{
		if (s_instance == null)
		{
			s_instance = new StatsData();
		}
		return s_instance;
	}
}
