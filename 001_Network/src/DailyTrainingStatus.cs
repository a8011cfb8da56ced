/*
 * Holds the daily-training play counts and results as two strings; the empty constructor leaves
 * both null.
 */
using UnityEngine;
using TrainingBase;

[JsonSerializable]
public class DailyTrainingStatus
{

    public string daily_training_games;     //デイリートレーニングを行った回数(4桁の左側に残り可能回数、右側に既に挑戦している回数)
    public string daily_training_results;		//デイリートレーニングの結果(点数の場所には、1,3,5が実施したゲームタイプで、2,4,6が獲得ポイント 1:2  3:4  5:6)

	public DailyTrainingStatus()
	{
	}
}
