using TrainingBase;

/// <summary>
/// Outcome of one individual training run as returned by the server.
/// </summary>
[JsonSerializable]
public class IndividualTrainingResult
{
    public int earn_point;      //獲得ポイント
    public int combo_count;     //コンボ数
    public int evaluation;      //評価
    public int chance_ball;     //チャンスボールの回数
    public int trick_mode;      //トリックの発動状態 0:通常モード 1:トリックモード
    public int trick_gauge_progress;  //トリックゲージの進捗 ※%表示で返して
	public int chance_ball_rate;	//チャンスボール発生確率
    public int campaign_rate;     // キャンペーン丸の場合　1トレーニング中１つしか出ない
	public IndividualTrainingResult()
	{

	}

}
