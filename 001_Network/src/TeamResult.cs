/// <summary>
/// A team's league record as the formation screen shows it for the opposing team (EnemyInfo).
/// TeamManager copies it from the opponent's match result (MatchSceneData.MatchResult).
/// </summary>
public class TeamResult
{
	public int mWin;				// 勝ち数
	public int mDraw;				// 引き分け数
	public int mLose;				// 負け数
	public int mHpoints;			// 勝ち点
	public int mGoalDifference;		// 得失点差

	public TeamResult()
	{

	}
}
