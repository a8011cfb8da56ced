/*
 * Holds the result screen's data as static fields, so every part of the program reads and writes
 * one shared copy without needing an instance. Each side, enemy and ally, has the same set of
 * data. That set is club names and rates in 16-slot arrays, a ScoreInfo with a score breakdown and
 * 10 player slots, 5 finish patterns, goal lists and rating lists. A ResultState value, sentFlag
 * and receivedFlag hold the progress of the result flow. Two ranking columns each pair 10 names,
 * 10 scores and 10 GameObjects by index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	public partial class ScoreResultData : MonoBehaviour
	{
		public static string resultText;
		public static int resultValue1;
		public static int resultValue2;
		public static int resultValue3;
		public static int resultValue4;
		public static int resultValue5;
		public static int resultValue6;

		public static string[] enemyClubNames = new string[16];

		public static float[] enemyRates = new float[16];

		public static string[] allyClubNames = new string[16];

		public static float[] allyRates = new float[16];

		/// <summary>
		/// These start as null rather than as empty lists, so a reader must check them before
		/// iterating.
		/// </summary>
		public static List<Rating> enemyRatings = null;
		public static List<Rating> allyRatings = null;

		public enum ResultState
		{
			Init,
			Start,
			Play,
			End,
		}

		public static ResultState state;

		public static bool sentFlag = false;

		public static bool receivedFlag = false;

		public partial class ScoreInfo
		{
			public int totalScore;

			public int returnScore;

			public int recoverScore;

			public int counterScore;

			public int scrambleScore;

			public int otherScore;

			public int pkScore;

			public List<Rating> ratings;

			public string[] playerNames = new string[10];

			public int[] playerScores = new int[10];

			/// <summary>
			/// Each new ScoreInfo calls Clear() as it is built, so both static instances start in
			/// the state Clear sets.
			/// </summary>
			public ScoreInfo()
			{ Clear(); }
		}


		public static ScoreInfo enemyScoreInfo = new ScoreInfo();

		public static ScoreInfo allyScoreInfo = new ScoreInfo();


		public static FinishPattern[] enemyPatterns = new FinishPattern[5];

		public static FinishPattern[] allyPatterns = new FinishPattern[5];

		public static string[] rankingNames1 = new string[10];
		public static string[] rankingNames2 = new string[10];
		public static int[] rankingScores1 = new int[10];
		public static int[] rankingScores2 = new int[10];
		public static GameObject[] rankingObjects1 = new GameObject[10];
		public static GameObject[] rankingObjects2 = new GameObject[10];

		private static int rankingIndex1 = 0;
		private static int rankingIndex2 = 0;


		public static List<long> allyGoals = new List<long>();

		public static List<long> enemyGoals = new List<long>();


		public static float moveOffset = 0.0f;

		public static float moveTime = 0.0f;

		private static float elapsedTime1 = 0.0f;
		private static float elapsedTime2 = 0.0f;


		public static GetItem getItem = null;

		public static List<AwardItem> bonusItems = null;

		public static int bonusValue = 0;
	}


}
