/// <summary>
/// カップ戦の最高成績
/// Holds the phase numbers the cup results are kept by; a cup has at most four phases
/// (CupResult.phase_1_* to phase_4_*), and a phase_number of the phase tables is one of them.
/// </summary>
public class BestRecord
{
	/// <summary>
	/// フェーズ番号 (1始まり)
	/// </summary>
	public enum PhaseNum : int
	{
		ONE = 1,
		TWO = 2,
		THREE = 3,
		FOUR = 4,
	}
}
