namespace A
{
	public partial class ScoreResultData
	{
		public partial class ScoreInfo
		{
			/// <summary>
			/// Zeroes the scores, drops the ratings and empties the 10 player slots.
			/// </summary>
			public void Clear()
			{
				totalScore = 0;
				returnScore = 0;
				recoverScore = 0;
				counterScore = 0;
				scrambleScore = 0;
				otherScore = 0;
				pkScore = 0;
				ratings = null;
				for (int i = 0; i < playerNames.Length; i++)
				{
					playerNames[i] = string.Empty;
					playerScores[i] = 0;
				}
			}
		}
	}
}
