/*
 * Plain serializable record of one daily-training run's score, combo, evaluation and chance-ball
 * figures, all defaulting to 0.
 */
using TrainingBase;

[JsonSerializable]
public class DailyTrainingResult
{
	public int earn_point;      //獲得ポイント
	public int combo_count;     //コンボ数
	public int evaluation;      //評価
	public int chance_ball;     //チャンスボールの回数
	public int chance_ball_rate;    //チャンスボールが発生する確率

	public DailyTrainingResult()
	{

	}

}
