// Stand-in of the Play Games native bridge (Miladex.GpgPlugin.GpgBridge): there is no Play Games here; sign-in fails, there are no achievements, and a progress report is refused.
using System;
using UnityEngine.SocialPlatforms;

namespace Miladex.GpgPlugin
{
	public static class GpgBridge
	{
		public static void Login(Action success, Action fail, Action duplicated)
		{
			fail();
		}

		public static void GetAchievementDescriptions(Action<IAchievementDescription[]> callback)
		{
			callback(new IAchievementDescription[0]);
		}

		public static void GetAchievements(Action<IAchievement[]> callback)
		{
			callback(new IAchievement[0]);
		}

		/// <summary>
		/// Answers an achievement with no id, as for one that is not found.
		/// </summary>
		public static void GetAchievement(string achievementID, Action<IAchievement> callback)
		{
			callback(new UnknownAchievement());
		}

		public static void ShowAchievement()
		{
		}

		private class UnknownAchievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed { get { return false; } }
			public bool hidden { get { return false; } }
			public DateTime lastReportedDate { get { return DateTime.MinValue; } }

			public void ReportProgress(Action<bool> callback)
			{
				callback(false);
			}
		}
	}
}
