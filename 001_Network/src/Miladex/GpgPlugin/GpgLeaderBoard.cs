using UnityEngine;
using System;

namespace Miladex.GpgPlugin
{
	/// <summary>
	/// Gpg leader board.
	/// </summary>
	public class GpgLeaderBoard : UnityEngine.SocialPlatforms.ILeaderboard
	{
		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		/// <value>The identifier.</value>
		public string		id				{ get; set; }

		/// <summary>
		/// Gets a value indicating whether this <see cref="Miladex.GpgPlugin.GpgLeaderBoard"/> is loading.
		/// </summary>
		/// <value><c>true</c> if loading; otherwise, <c>false</c>.</value>
		public bool			loading			{ get; private set; }

		/// <summary>
		/// Gets the local user score.
		/// </summary>
		/// <value>The local user score.</value>
		public UnityEngine.SocialPlatforms.IScore	localUserScore	{ get; private set; }

		/// <summary>
		/// Gets the max range.
		/// </summary>
		/// <value>The max range.</value>
		public uint			maxRange		{ get; private set; }

		/// <summary>
		/// Gets or sets the range.
		/// </summary>
		/// <value>The range.</value>
		public UnityEngine.SocialPlatforms.Range	range			{ get; set; }

		/// <summary>
		/// Gets the scores.
		/// </summary>
		/// <value>The scores.</value>
		public UnityEngine.SocialPlatforms.IScore[]	scores			{ get; private set; }

		/// <summary>
		/// Gets or sets the time scope.
		/// </summary>
		/// <value>The time scope.</value>
		public UnityEngine.SocialPlatforms.TimeScope	timeScope		{ get; set; }

		/// <summary>
		/// Gets the title.
		/// </summary>
		/// <value>The title.</value>
		public string		title			{ get; private set; }

		/// <summary>
		/// Gets or sets the user scope.
		/// </summary>
		/// <value>The user scope.</value>
		public UnityEngine.SocialPlatforms.UserScope	userScope		{ get; set; }

		/// <summary>
		/// Loads the scores.
		/// </summary>
		/// <param name="callback">Callback.</param>
		public void LoadScores(Action<bool> callback)
		{
		}

		/// <summary>
		/// Sets the user filter.
		/// </summary>
		/// <param name="userIDs">User I ds.</param>
		public void SetUserFilter(string[] userIDs)
		{
		}
	}
}
