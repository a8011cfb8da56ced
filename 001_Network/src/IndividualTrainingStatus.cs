/*
 * Holds the individual-training play counts and per-game results as two strings; the empty
 * constructor leaves both null.
 */
using UnityEngine;
using TrainingBase;

[JsonSerializable]
public class IndividualTrainingStatus
{
    public string individual_training_games;     //個人トレーニングを行った回数(5桁の左側に残り可能回数、右側に既に挑戦している回数)
    public string individual_training_results;		//個人トレーニングの結果(点数の場所には、1~5が実施したゲームタイプで、6~10が獲得ポイント 1:6  2:7  3:8  4:9  5:10)
	public IndividualTrainingStatus()
	{
		
	}

}
