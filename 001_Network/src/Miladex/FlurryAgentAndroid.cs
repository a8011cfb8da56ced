using UnityEngine;
using System.Collections;
using System;

namespace Miladex
{
	/// <summary>
	/// Android implementation of FlurryAgent: each call is forwarded to static methods of the Java
	/// class below through JNI, so a method name or argument list that differs from that class
	/// fails only at run time.
	/// </summary>
	public class FlurryAgentAndroid : FlurryAgent
	{
		/// <summary>
		/// Both classes are looked up when the agent is constructed, so it must be created on a
		/// device where these Java classes exist, not in the editor on another platform.
		/// </summary>
		readonly AndroidJavaClass m_flurryAnalytics = new AndroidJavaClass ("jp.co.miladex.unity.flurry.FlurryAnalytics");
		readonly AndroidJavaClass m_unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

		/// <summary>
		/// Constructor of FlurryAnalytics for Android.
		/// </summary>
		public FlurryAgentAndroid ()
		{
		}

		/// <summary>
		/// Start a session. Call this method in Unity's OnApplicationPause or OnApplicationStart event.
		/// </summary>
		/// <param name="apiKey"> Flurry API Key </param>
		/// <returns></returns>
		public override void OnStartSession (string apiKey)
		{
			// The current activity is fetched on every call, not cached, so a session always binds
			// to whichever activity Unity holds at that moment; the using block frees the JNI
			// reference afterwards.
			using (AndroidJavaObject currentActivity = m_unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				// Logging is switched before init so that init's own output follows the same
				// setting; m_enableDebugLog is never assigned in the shown code, so it stays
				// false.
				m_flurryAnalytics.CallStatic ("setLogEnabled", m_enableDebugLog);
				// init runs on every session start, including each resume from pause, not only on
				// the first launch.
				m_flurryAnalytics.CallStatic ("init", currentActivity, apiKey, m_enableDebugLog);
				m_flurryAnalytics.CallStatic ("onStartSession", currentActivity);
			}
		}

		/// <summary>
		/// EndSession
		/// </summary>
		/// <returns></returns>
		public override void OnEndSession ()
		{
			using (AndroidJavaObject currentActivity = m_unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				m_flurryAnalytics.CallStatic ("onEndSession", currentActivity);
			}
		}

		/// <summary>
		/// log a event.
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		/// <returns></returns>
		public override int LogEvent (string eventId)
		{
			// The returned int is cast by FlurryManager to FlurryEventRecourdStatus, so the Java
			// side must return values that match that enum.
			return m_flurryAnalytics.CallStatic<int> ("logEvent", eventId);
		}

		/// <summary>
		/// log a event.
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		/// <param name="param">Parameters of the event</param>
		/// <returns></returns>
		public override int LogEvent (string eventId, Hashtable param)
		{
			int recordStatus;
			// The Java map is a local JNI reference; disposing it right after the call keeps
			// repeated logging from filling the JNI reference table.
			using (AndroidJavaObject paramHashMap = convertHashtableCS2Java (param)) {
				recordStatus = m_flurryAnalytics.CallStatic<int> ("logEvent", eventId, paramHashMap);
			}
			return recordStatus;
		}

		/// <summary>
		/// Log the event.
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		/// <param name="time">The timed.</param>
		/// <returns></returns>
		public override int LogEvent (string eventId, bool timed)
		{
			return m_flurryAnalytics.CallStatic<int> ("logEvent", eventId, timed);
		}

		/// <summary>
		/// Log the event.
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		/// <param name="param">Parameter</param>
		/// <param name="time">The timed.</param>
		/// <returns></returns>
		public override int LogEvent (string eventId, Hashtable param, bool timed)
		{
			int recordStatus;
			using (AndroidJavaObject paramHashMap = convertHashtableCS2Java (param)) {
				recordStatus = m_flurryAnalytics.CallStatic<int> ("logEvent", eventId, paramHashMap, timed);
			}
			return recordStatus;
		}

		/// <summary>
		/// Builds a java.util.HashMap&lt;String,String&gt; from the table, turning every key and
		/// value into text with string concatenation, so a null value becomes an empty string. A
		/// null table throws at the foreach.
		/// </summary>
		private AndroidJavaObject convertHashtableCS2Java (Hashtable param)
		{
			//FlurryAnalyticsではHashMap形式。
			AndroidJavaObject javaHashmap = new AndroidJavaObject ("java.util.HashMap");
			// The put method ID is looked up once and reused for every entry to avoid one lookup
			// per pair.
			IntPtr putMethodId = AndroidJNIHelper.GetMethodID (javaHashmap.GetRawClass (), "put", "(Ljava/lang/Object;Ljava/lang/Object;)" + "Ljava/lang/Object;");
			// One argument array is reused for each pair; only its two slots are overwritten.
			object[] args = new object[2];
			foreach (DictionaryEntry entry in param) {
				// Each key and value becomes its own Java object, one pair per table entry.
				AndroidJavaObject key = new AndroidJavaObject ("java.lang.String", entry.Key + string.Empty);
				AndroidJavaObject val = new AndroidJavaObject ("java.lang.String", entry.Value + string.Empty);
				args [0] = key;
				args [1] = val;
				// The previous value returned by put is ignored; a duplicate key that the ToString
				// results produce keeps only the last value.
				AndroidJNI.CallObjectMethod (javaHashmap.GetRawObject (), putMethodId, AndroidJNIHelper.CreateJNIArgArray (args));
			}
			return javaHashmap;
		}

		/// <summary>
		/// Log the error.
		/// </summary>
		/// <param name="errorId">Error id.</param>
		/// <param name="message">Message.</param>
		/// <param name="exception">Exceptio.</param>
		/// <returns></returns>
		public override void OnError (string errorId, string message, Exception exception)
		{
			// The text begins with a header line so the service can tell Unity exceptions apart
			// from native ones.
			string stacktrace = "\nUnity Exception\n===========================================\n";
			// Walks the whole InnerException chain, outermost first, appending one
			// type-message-trace block per level; with a null exception only the header and footer
			// are sent.
			while (exception != null) {
				stacktrace += exception.GetType () + " : " + exception.Message + "\n" + exception.StackTrace + "\n";
				exception = exception.InnerException;

			}
			stacktrace = stacktrace + "\n===========================================\n";
			m_flurryAnalytics.CallStatic ("onError", errorId, message, stacktrace);
		}

		/// <summary>
		/// End the timed event.
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		/// <returns></returns>
		public override void EndTimedEvent (string eventId)
		{
			m_flurryAnalytics.CallStatic ("endTimedEvent", eventId);
		}

		/// <summary>
		/// Ends the timed event.
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		/// <param name="param">Parameters of the event.</param>
		/// <returns></returns>
		public override void EndTimedEvent (string eventId, Hashtable param)
		{
			// Unlike LogEvent, the map passed here is not disposed after the call.
			m_flurryAnalytics.CallStatic ("endTimedEvent", eventId,
				convertHashtableCS2Java (param));
		}

		/// <summary>
		/// Logs the page view. Must call this method to track a page viewed.
		/// </summary>
		/// <returns></returns>
		public override void OnPageView ()
		{
			m_flurryAnalytics.CallStatic ("onPageView");
		}

		/// <summary>
		/// Sets the Age.
		/// </summary>
		/// <param name="age">Age.</param>
		/// <returns></returns>
		public override void SetAge (int age)
		{
			m_flurryAnalytics.CallStatic ("setAge", age);
		}

		/// <summary>
		/// Sets the Gender.
		/// </summary>
		/// <param name="gender">Gender.</param>
		/// <returns></returns>
		public override void SetGender (UserGender gender)
		{
			using (AndroidJavaClass constantClass = new AndroidJavaClass ("com.flurry.android.Constants")) {
				// Any value other than MALE is sent as FEMALE, so a third UserGender value would
				// be reported as female.
				byte javaGender = (gender == UserGender.MALE) ? constantClass.GetStatic<byte> ("MALE") : constantClass.GetStatic<byte> ("FEMALE");
				m_flurryAnalytics.CallStatic ("setGender", javaGender);
			}
		}

		/// <summary>
		/// Sets the user identifier.
		/// </summary>
		/// <param name="userId">User identifier.</param>
		/// <returns></returns>
		public override void SetUserId (string userId)
		{
			m_flurryAnalytics.CallStatic ("setUserId", userId);
		}

		/// <summary>
		/// Sets the log enabled.
		/// </summary>
		/// <param name="enabled">If set to <c>true</c>, log will be output logs.</param>
		/// <returns></returns>
		public override void SetLogEnabled (bool enabled)
		{
			m_flurryAnalytics.CallStatic ("setLogEnabled", enabled);
		}

		/// <summary>
		/// Sets the log level.
		/// </summary>
		/// <param name="logLevel">One of android.util.Log.[VERBOSE, DEBUG, INFO, WARN, ERROR, ASSERT].</param>
		/// <returns></returns>
		public override void SetLogLevel (int logLevel)
		{
			m_flurryAnalytics.CallStatic ("setLogLevel", logLevel);
		}

		/// <summary>
		/// Sets the name of the version.
		/// </summary>
		/// <param name="versionName">Version name.</param>
		/// <returns></returns>
		public override void SetVersionName (string versionName)
		{
			m_flurryAnalytics.CallStatic ("setVersionName", versionName);
		}

		/// <summary>
		/// Enable or Disable the location report.
		/// </summary>
		/// <param name="reportLocation">If set to <c>true</c>, report location.</param>
		/// <returns></returns>
		public override void SetReportLocation (bool reportLocation)
		{
			m_flurryAnalytics.CallStatic ("setReportLocation", reportLocation);
		}

		/// <summary>
		/// Sets the user location.
		/// </summary>
		/// <param name="lat">Latitude.</param>
		/// <param name="lon">Longitude.</param>
		/// <param name="horizontalAccuracy">Horizontal accuracy.</param>
		/// <param name="verticalAuccuracy">Vertical accuracy.</param>
		/// <returns></returns>
		public override void SetLocation (float lat, float lon, int horizontalAccuracy, int verticalAuccuracy)
		{
			m_flurryAnalytics.CallStatic ("setLocation", lat, lon, horizontalAccuracy, verticalAuccuracy);
		}

		/// <summary>
		/// Clears the user location.
		/// </summary>
		/// <returns></returns>
		public override void ClearLocation ()
		{
			m_flurryAnalytics.CallStatic ("clearLocation");
		}

		/// <summary>
		/// Sets the millis to create new session time. It needs time after background.
		/// </summary>
		/// <param name="milliseconds">Milliseconds. (default 10000 milliseconds).</param>
		/// <returns></returns>
		public override void SetContinueSessionMillis (long milliseconds)
		{
			m_flurryAnalytics.CallStatic ("setContinueSessionMillis", milliseconds);
		}

		/// <summary>
		/// Enables or disables event logging mechanism.
		/// </summary>
		/// <param name="enable">If set to <c>true</c> enable log events.</param>
		/// <returns></returns>
		public override void SetLogEvents (bool enable)
		{
			m_flurryAnalytics.CallStatic ("setLogEvents", enable);
		}

		/// <summary>
		/// Enables or disables reporting of unhandled exceptions.
		/// </summary>
		/// <param name="enable">If set to <c>true</c> enable.</param>
		/// <returns></returns>
		public override void SetCaptureUncaughtExceptions (bool enable)
		{
			m_flurryAnalytics.CallStatic ("setCaptureUncaughtExceptions", enable);
		}

		/// <summary>
		/// Adds the Origin to FlurryAnalytics.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="version">Version.</param>
		/// <returns></returns>
		public override void AddOrigin (string name, string version)
		{
			m_flurryAnalytics.CallStatic ("addOrigin", name, version);
		}

		/// <summary>
		/// Adds the origin to FlurryAnalytics include a Hashtable parameter.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="version">Version.</param>
		/// <param name="param">Parameters.</param>
		/// <returns></returns>
		public override void AddOrigin (string name, string version, Hashtable param)
		{
			// The converted map here is also left undisposed after the call.
			m_flurryAnalytics.CallStatic ("addOrigin", name, version, convertHashtableCS2Java (param));
		}
		/// <summary>
		/// Sets the pulse enable.
		/// </summary>
		/// <param name="enable">Enable.</param>
		/// <returns></returns>
		public override void SetPulseEnabled (bool enable)
		{
			m_flurryAnalytics.CallStatic ("setPulseEnabled", enable);
		}
		/// <summary>
		/// Sets the crash reporting.
		/// </summary>
		/// <param name="enabled">If set to <c>true</c> reporting enabled.</param>
		/// <returns></returns>
		public override void SetCrashReporting (bool enabled)
		{
			// Crash reporting uses the same Java call as SetCaptureUncaughtExceptions, so the two
			// settings overwrite each other.
			m_flurryAnalytics.CallStatic ("setCaptureUncaughtExceptions", enabled);
		}

	}
}
