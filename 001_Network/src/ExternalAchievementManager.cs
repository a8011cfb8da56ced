using System;
using UnityEngine.SocialPlatforms;
public class ExternalAchievementManager : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Cached copy of the last login state; GetIsLogin overwrites it from the plugin on every call.
    /// </summary>
    private static bool s_isLogin = false;

    public static void SignIn(Action<bool> callback) {
        GpgPlugin.GetInstance().SignIn(callback);
    }

    /// <summary>
    /// Shows the achievements UI.
    /// </summary>
    public static void ShowAchievementUI() {
        // The achievements UI is only shown while the plugin reports a signed-in user; otherwise
        // the call does nothing.
        if (!GetIsLogin()) {
            return;
        }
        UnityEngine.Social.ShowAchievementsUI();
    }

    /// <summary>
    /// Reports the progress (Only clear/not ready).
    /// </summary>
    /// <param name="achievementId">Achievement id.</param>
    /// <param name="isClear">If set to <c>true</c> is clear.</param>
	public static void ReportProgress(string achievementId, bool isClear, Action<bool> callback) {
        string id = achievementId;
        double progress;
        // Only the two extremes are reported: 100 marks the achievement cleared, 0 leaves it not
        // yet unlocked.
        if (isClear) {
            progress = 100.0f;
        } else {
            progress = 0.0f;
        }

        UnityEngine.Social.ReportProgress(id, progress, callback);
    }

    /// <summary>
    /// Loads the Achievements.
    /// </summary>
    /// <param name="callback">(achievement's instance)callback.</param>
    public static void LoadAchievements(Action<IAchievement[]> callback) {
        UnityEngine.Social.LoadAchievements(callback);
    }

    /// <summary>
    /// Are the login in.
    /// </summary>
    /// <returns><c>true</c>, if login was gotten, <c>false</c> otherwise.</returns>
    public static bool GetIsLogin () {
        // Always asks the plugin rather than trusting the cached flag, so a sign-out elsewhere is
        // seen here.
        s_isLogin = GpgPlugin.GetInstance().GetIsLogin();
        return s_isLogin;
    }
    

    /// <summary>
    /// Processes the authenticate.
    /// </summary>
    /// <param name="success">If set to <c>true</c> success.</param>
    public static void ProcessAuthenticate(bool success) {
        // The result is written to save data and saved immediately, so the login state survives a
        // restart.
        s_isLogin = success;
        SaveDataManager.Data.m_IsExternalAchievementLogin = success;
        SaveDataManager.Save();
    }

}
