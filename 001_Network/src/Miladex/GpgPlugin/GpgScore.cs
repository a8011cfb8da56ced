using UnityEngine;
using System;

namespace Miladex.GpgPlugin
{
	/// <summary>
	/// Gpg score.
	/// </summary>
	public class GpgScore : UnityEngine.SocialPlatforms.IScore
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Miladex.GpgPlugin.GpgScore"/> class.
		/// </summary>
		/// <param name="date">Date.</param>
		/// <param name="formattedValue">Formatted value.</param>
		/// <param name="leaderboardID">Leaderboard I.</param>
		/// <param name="rank">Rank.</param>
		/// <param name="userID">User I.</param>
		/// <param name="value">Value.</param>
		public GpgScore(DateTime date, string formattedValue, string leaderboardID, int rank, string userID, long value)
		{
			// A plain value holder: every field is kept exactly as passed, with no check on null
			// ids or the rank's range. Only leaderboardID and value can change after construction.
			// ReportScore below sends nothing, so a score built here is never reported.
			this.date = date;
			this.formattedValue = formattedValue;
			this.leaderboardID = leaderboardID;
			this.rank = rank;
			this.userID = userID;
			this.value = value;
		}

		/// <summary>
		/// Gets the date.
		/// </summary>
		/// <value>The date.</value>
		public DateTime	date			{ get; private set; }

		/// <summary>
		/// Gets the formatted value.
		/// </summary>
		/// <value>The formatted value.</value>
		public string	formattedValue	{ get; private set; }

		/// <summary>
		/// Gets or sets the leaderboard I.
		/// </summary>
		/// <value>The leaderboard I.</value>
		public string	leaderboardID	{ get; set; }

		/// <summary>
		/// Gets the rank.
		/// </summary>
		/// <value>The rank.</value>
		public int	rank			{ get; private set; }

		/// <summary>
		/// Gets the user I.
		/// </summary>
		/// <value>The user I.</value>
		public string	userID			{ get; private set; }

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		public long value			{ get; set; }

		/// <summary>
		/// Reports the score.
		/// </summary>
		/// <param name="callback">Callback.</param>
		public void ReportScore(Action<bool> callback)
		{
		}
	}
}
