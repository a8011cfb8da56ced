/// <summary>
/// Holds the coach scoring settings for a match; most point fields are read by code outside this
/// block.
/// </summary>
public class MatchCoachPoint {
  
  // 監督採点用のフィニッシュ回数
  public int coachChanceNum;

  // for coach point evaluate
  //コーチの採点用変数
	//行動力の目安
	//前出行動１０＝１ポイント更新
	//通常行動６＝１ポイント更新
	private float[] actionPoints;
	//後出行動２０＝１ポイント更新
	private float laterActionPoint;
	//遅延行動２０＝１ポイント更新
	private float delayedActionPoint;
	//選手交代4回に対するポイント
	private float changePlayerPoint;	
	//1点取った時
	private float onePointGoalPoint;
	//ラスト50秒で決められて勝った
	private float lastGoalWinPoint;
	//ラスト50秒で決められて負けた
	private float lastGoalLosePoint;
	//ラスト30秒で失敗して勝った場合
	private float lastFailWinPoint;
	//ラスト30秒で失敗して負けた場合
	private float lastFailLosePoint;
	//ラスト30秒でセーブして勝った場合
	private float lastSaveWinPoint;
	//ラスト30秒でセーブして負けた場合
	private float lastSaveLosePoint;
	//前半で交代して点を取った場合
	private float changePlayerGoalPoint;
	//前半で交代して流れを変えた場合
	private float changePlayerTurnPoint;
	//前半で交代して流れを変えPK取られた場合
	private float changePlayerGivePKPoint;
	//フィニッシュパターン終了時点でのユーザーチームの得点
	private float playerScoreAtFinish;
	//フィニッシュパターン終了時点での相手チームの得点
	private float opponentScoreAtFinish;

  /// <summary>
	/// 最後のチャンスの割合
	/// </summary>
	private static readonly float LAST_CHANCE_RATE = 0.5f;

	/// <summary>
	/// 試合時間計算用のチャンス数
	/// </summary>
	private static readonly int CHANCE_NUM_FOR_MATCH_TIME = 5;
	
	/// <summary>
	/// 後半最初のチャンスの位置
	/// </summary>
	private static readonly int SECOND_HALF_FIRST_CHANCE = CHANCE_NUM_FOR_MATCH_TIME * 2;

	/// <summary>
	/// 前半最後のチャンスの位置
	/// </summary>
	private static readonly int FIRST_HALF_LAST_CHANCE = CHANCE_NUM_FOR_MATCH_TIME - 1;

  /// <summary>
	/// フィニッシュパターンの最小作成時間
	/// </summary>
	private static readonly int FINISH_PATTERN_MIN_TIME = 10;
  /// <summary>
	/// 最小得点差
	/// </summary>
	private static readonly int MINIMUM_SCORE_DEFFERENCE = 1;
}
