using UnityEngine;
using System;

namespace Miladex.GpgPlugin
{
	/// <summary>
	/// Gpg plugin platform.
	/// </summary>
	public class GpgPluginPlatform : UnityEngine.SocialPlatforms.ISocialPlatform
	{
		private static GpgPluginPlatform s_instance = null;

		/// <summary>
		/// Gets the local user.
		/// </summary>
		/// <value>The local user.</value>
		public UnityEngine.SocialPlatforms.ILocalUser	localUser	{ get; private set; }

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>The instance.</value>
		public static GpgPluginPlatform	Instance
		{
			get
			{
				// The first access builds the platform with a fresh GpgLoginUser, so localUser is
				// never null before Authenticate is called.
				if( s_instance == null )
				{
					s_instance = new GpgPluginPlatform();
					s_instance.localUser = new GpgLoginUser();
				}
				return s_instance;
			}
		}

		/// <summary>
		/// Authenticate the specified user and callback.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="callback">Callback.</param>
		public void Authenticate(UnityEngine.SocialPlatforms.ILocalUser user, Action<bool> callback)
		{
			// A null user fails at once and leaves the current localUser in place.
			if( user == null )
			{
				this.execCallback(callback, false);
				return;
			}

			// save local user
			this.localUser = user;

			// run authentication.
			user.Authenticate(callback);
		}

		/// <summary>
		/// Activate this instance.
		/// </summary>
		public void Activate()
		{
			// After this, calls through UnityEngine.Social, such as Social.localUser.Authenticate
			// or Social.ReportProgress, reach this singleton.
			UnityEngine.Social.Active = Instance;
		}

		/// <summary>
		/// Creates the achievement.
		/// </summary>
		/// <returns>The achievement.</returns>
		public UnityEngine.SocialPlatforms.IAchievement CreateAchievement()
		{
			// Achievements cannot be created here; callers get null and must report through
			// ReportProgress instead.
			return null;
		}

		/// <summary>
		/// Creates the leaderboard.
		/// </summary>
		/// <returns>The leaderboard.</returns>
		public UnityEngine.SocialPlatforms.ILeaderboard CreateLeaderboard()
		{
			// Leaderboards are not supported, so callers always get null.
			return null;
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="Miladex.GpgPlugin.GpgPluginPlatform"/> is loading.
		/// </summary>
		/// <param name="board">Board.</param>
		/// <value><c>true</c> if loading; otherwise, <c>false</c>.</value>
		public bool GetLoading(UnityEngine.SocialPlatforms.ILeaderboard board)
		{
			// With no leaderboard support, nothing is ever loading.
			return false;
		}

		/// <summary>
		/// Loads the achievement descriptions.
		/// </summary>
		/// <param name="callback">Callback.</param>
		public void LoadAchievementDescriptions(Action<UnityEngine.SocialPlatforms.IAchievementDescription[]> callback)
		{
			GpgBridge.GetAchievementDescriptions(callback);
		}

		/// <summary>
		/// Loads the achievements.
		/// </summary>
		/// <param name="callback">Callback.</param>
		public void LoadAchievements(Action<UnityEngine.SocialPlatforms.IAchievement[]> callback)
		{
			GpgBridge.GetAchievements(callback);
		}

		/// <summary>
		/// Loads the friends.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="callback">Callback.</param>
		public void LoadFriends(UnityEngine.SocialPlatforms.ILocalUser user, Action<bool> callback)
		{
		}

		/// <summary>
		/// Loads the scores.
		/// </summary>
		/// <param name="board">Board.</param>
		/// <param name="callback">Callback.</param>
		public void LoadScores(UnityEngine.SocialPlatforms.ILeaderboard board, Action<bool> callback)
		{
		}

		/// <summary>
		/// Loads the scores.
		/// </summary>
		/// <param name="leaderboardID">Leaderboard I.</param>
		/// <param name="callback">Callback.</param>
		public void LoadScores(string leaderboardID, Action<UnityEngine.SocialPlatforms.IScore[]> callback)
		{
		}

		/// <summary>
		/// Loads the users.
		/// </summary>
		/// <param name="userIDs">User I ds.</param>
		/// <param name="callback">Callback.</param>
		public void LoadUsers(string[] userIDs, Action<UnityEngine.SocialPlatforms.IUserProfile[]> callback)
		{
		}

		/// <summary>
		/// Reports the progress.
		/// </summary>
		/// <param name="achievementID">Achievement I.</param>
		/// <param name="progress">Progress.</param>
		/// <param name="callback">Callback.</param>
		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			// Progress is reported only when the fetched achievement carries the requested id; on
			// a mismatch the callback gets false and nothing is sent. Unity's Social API treats
			// progress as a percentage, 0 to 100.
			GpgBridge.GetAchievement(achievementID, (achievement)=>{
				// check achievement id
				if(achievement.id != achievementID )
				{
					// Error!
					callback(false);
					return;
				}
				
				// set completeness
				achievement.percentCompleted = progress;
				// report!!
				achievement.ReportProgress(callback);
			});
		}

		/// <summary>
		/// Reports the score.
		/// </summary>
		/// <param name="score">Score.</param>
		/// <param name="board">Board.</param>
		/// <param name="callback">Callback.</param>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
		}

		/// <summary>
		/// Shows the achievements UI.
		/// </summary>
		public void ShowAchievementsUI()
		{
			// Opens the achievements screen; there is no leaderboard screen.
			GpgBridge.ShowAchievement();
		}

		/// <summary>
		/// Shows the leaderboard UI.
		/// </summary>
		public void ShowLeaderboardUI()
		{
		}

		/// <summary>
		/// Lets a caller pass a null callback without a check at each call site.
		/// </summary>
		void execCallback(Action<bool> callback, bool arg)
		{
			if( callback == null ) return;
			callback(arg);
		}
	}
}
