using UnityEngine;
using System.Collections;
using System;

namespace Miladex {

	/// <summary>
	/// FlurryAgent plugin prefab. This prefab must be first object on the title Scene.
	/// </summary>
	public class FlurryManager : MonoBehaviour
	{
		#region FLurryの設定を行うことはもうできないので無視してください -> APIKEY
		private static string API_KEY_ANDROID;
		private static string API_KEY_IOS;
		#endregion //FLurryの設定を行うことはもうできないので無視してください -> APIKEY

		string m_apiKey;
		bool m_enableErrorReceiver;
		private static FlurryManager s_instance { get; set; }
		private static FlurryAgent s_flurryAgent { get; set; }

		/// <summary>
		/// Create instance.
		/// Call "DontDestory method". Don't use it after Sceneloaded.
		/// </summary>
		public static void Create ()
		{
			new GameObject ("FlurryManager").AddComponent<FlurryManager> ();
		}

		public void Awake ()
		{
			if (s_instance == null) {
				s_instance = this;
				DontDestroyOnLoad (base.gameObject);
				base.gameObject.name = "FlurryManager";
				#if UNITY_ANDROID
				m_apiKey = "YOUR_FLURRY_API_KEY";
				if (m_apiKey != null) {
					s_flurryAgent = new FlurryAgentAndroid ();
				}
				#elif UNITY_IPHONE
				m_apiKey = API_KEY_IOS;
				if (m_apiKey != null) {
					s_flurryAgent = new FlurryAgentIOS ();
				}
				#endif
				init();
			} else {
				Destroy(base.gameObject);
			}
		}

		public void OnEnable() {
			SetUpUncaughtErrorReceiver (m_enableErrorReceiver);
		}

		public void OnDisable() {
			SetUpUncaughtErrorReceiver (false);
		}

		/// <summary>
		/// Gets the instance.
		/// Can't use this method after Scenes changed. In this case, should be use "Create" method.
		/// </summary>
		/// <value>The instance.</value>
		public static FlurryManager instance {
			get{ 
				if (s_instance == null) {
					return new GameObject ("FlurryManager").AddComponent<FlurryManager> ();
				}
				return s_instance;
			}
		}
		
		private void init()
		{
			if (s_flurryAgent != null) {
				s_flurryAgent.OnStartSession (m_apiKey);
			}
		}

		#region instace methods
		/// <summary>
		/// log a event.
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		/// <returns></returns>
		public FlurryEventRecourdStatus LogEvent (string eventId)
		{
			if (s_flurryAgent != null) {
				return (FlurryEventRecourdStatus)s_flurryAgent.LogEvent (eventId);
			}
			return FlurryEventRecourdStatus.None;
		}

		/// <summary>
		/// log a event.
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		/// <param name="param">Parameters of the event.</param>
		/// <returns></returns>
		public FlurryEventRecourdStatus LogEvent (string eventId, Hashtable param)
		{
			if (s_flurryAgent != null) {
				return (FlurryEventRecourdStatus)s_flurryAgent.LogEvent (eventId, param);
			}
			return FlurryEventRecourdStatus.None;
		}

		/// <summary>
		/// Log the event.
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		/// <param name="time">The timed.</param>
		/// <returns></returns>
		public FlurryEventRecourdStatus LogEvent (string eventId, bool timed)
		{
			if (s_flurryAgent != null) {
				return (FlurryEventRecourdStatus)s_flurryAgent.LogEvent (eventId, timed);
			}
			return FlurryEventRecourdStatus.None;
		}
		
		/// <summary>
		/// Log the event.
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		/// <param name="param">Parameters of the event.</param>
		/// <param name="time">The timed.</param>
		/// <returns></returns>
		public FlurryEventRecourdStatus LogEvent (string eventId, Hashtable param, bool timed)
		{
			if (s_flurryAgent != null) {
				return (FlurryEventRecourdStatus)s_flurryAgent.LogEvent (eventId, param, timed);
			}
			return FlurryEventRecourdStatus.None;
		}

		/// <summary>
		/// Log the error.
		/// </summary>
		/// <param name="errorId">Error id.</param>
		/// <param name="message">Message.</param>
		/// <param name="exception">Exception.</param>
		/// <returns></returns>
		public void OnError (string errorId, string message, Exception exception)
		{
			if (s_flurryAgent != null) {
				s_flurryAgent.OnError (errorId, message, exception);
			}
		}
		/// <summary>
		/// Log the error.
		/// </summary>
		/// <param name="errorId">Error id.</param>
		/// <param name="message">Message.</param>
		/// <param name="exception">Exception.</param>
		/// <returns></returns>
		public void OnError (string errorId, string message, string exception)
		{
			if (s_flurryAgent != null) {
				FlurryPluginException exception_ = new FlurryPluginException("Flurry OnError: " + exception + " not ended with a call to .");
				s_flurryAgent.OnError (errorId, message, exception_);
			}
		}

		/// <summary>
		/// End the timed event.
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		/// <returns></returns>
		public void EndTimedEvent (string eventId)
		{
			if (s_flurryAgent != null) {
				s_flurryAgent.EndTimedEvent (eventId);
			}
		}

		/// <summary>
		/// Ends the timed event.
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		/// <param name="param">Parameters of the event.</param>
		/// <returns></returns>
		public void EndTimedEvent (string eventId, Hashtable param)
		{
			if (s_flurryAgent != null) {
				s_flurryAgent.EndTimedEvent (eventId, param);
			}
		}

		/// <summary>
		/// Logs the page view. Must call this method to track a page viewed.
		/// </summary>
		/// <returns></returns>
		public void OnPageView ()
		{
			if (s_flurryAgent != null) {
				s_flurryAgent.OnPageView();
			}
		}

		/// <summary>
		/// Sets the Age.
		/// </summary>
		/// <param name="age">Age.</param>
		/// <returns></returns>
		public void SetAge (int age)
		{
			if (s_flurryAgent != null) {
				s_flurryAgent.SetAge (age);
			}
		}

		/// <summary>
		/// Sets the Gender.
		/// </summary>
		/// <param name="gender">Gender.</param>
		/// <returns></returns>
		public void SetGender (UserGender gender)
		{
			if (s_flurryAgent != null) {
				s_flurryAgent.SetGender (gender);
			}
		}

		/// <summary>
		/// Sets the user identifier.
		/// </summary>
		/// <param name="userId">User identifier.</param>
		/// <returns></returns>
		public void SetUserId (string userId)
		{
			if (s_flurryAgent != null) {
				s_flurryAgent.SetUserId (userId);
			}
		}

		/// <summary>
		/// Sets the log enabled.
		/// </summary>
		/// <param name="enabled">If set to <c>true</c> log enabled.</param>
		/// <returns></returns>
		public void SetLogEnabled (bool enabled)
		{
			if (s_flurryAgent != null) {
				s_flurryAgent.SetLogEnabled (enabled);
			}
		}

		/// <summary>
		/// Sets the log level.
		/// </summary>
		/// <param name="logLevel">One of android.util.Log.[VERBOSE, DEBUG, INFO, WARN, ERROR, ASSERT].</param>
		/// <returns></returns>
		public void SetLogLevel (int logLevel)
		{
			if (s_flurryAgent != null) {
				s_flurryAgent.SetLogLevel (logLevel);
			}
		}

		/// <summary>
		/// Sets the name of the version.
		/// </summary>
		/// <param name="versionName">Version name.</param>
		/// <returns></returns>
		public void SetVersionName (string versionName)
		{
			if (s_flurryAgent != null) {
				s_flurryAgent.SetVersionName (versionName);
			}
		}

		/// <summary>
		/// Sets the report location.
		/// </summary>
		/// <param name="reportLocation">If set to <c>true</c> report location.</param>
		/// <returns></returns>
		public void SetReportLocation (bool reportLocation)
		{
			if (s_flurryAgent != null) {
				s_flurryAgent.SetReportLocation (reportLocation);
			}
		}

		/// <summary>
		/// Sets the location.
		/// </summary>
		/// <param name="lat">Latitude.</param>
		/// <param name="lon">Longitude.</param>
		/// <param name="horizontalAccuracy">Horizontal accuracy.</param>
		/// <param name="verticalAuccuracy">Vertical accuracy.</param>
		/// <returns></returns>
		public void SetLocation (float lat, float lon, int horizontalAccuracy, int verticalAuccuracy)
		{
			if (s_flurryAgent != null) {
				s_flurryAgent.SetLocation (lat, lon, horizontalAccuracy, verticalAuccuracy);
			}
		}

		/// <summary>
		/// Clears the location.
		/// </summary>
		/// <returns></returns>
		public void ClearLocation ()
		{
			if (s_flurryAgent != null) {
				s_flurryAgent.ClearLocation ();
			}
		}

		/// <summary>
		/// Sets the millis to create new session time. It needs time after background.
		/// </summary>
		/// <param name="milliseconds">Milliseconds. (default 10000 milliseconds).</param>
		/// <returns></returns>
		public void SetContinueSessionMillis (long milliseconds)
		{
			if (s_flurryAgent != null) {
				s_flurryAgent.SetContinueSessionMillis (milliseconds);
			}
		}

		/// <summary>
		/// Enables or disables event logging mechanism.
		/// </summary>
		/// <param name="enable">If set to <c>true</c> event logging enable.</param>
		/// <returns></returns>
		public void SetLogEvents (bool enable)
		{
			if (s_flurryAgent != null) {
				s_flurryAgent.SetLogEvents (enable);
			}
		}

		/// <summary>
		/// Enables or disables reporting of unhandled exceptions.
		/// Flurry uses {@link java.lang.Thread.UncaughtExceptionHandler} to obtain uncaught exceptions.
		/// Disabling this setting does not remove Flurry's uncaught exception handler set as default.
		/// </summary>
		/// <param name="enable">If set to <c>true</c> report unhandled exceptions.</param>
		/// <returns></returns>
		public void SetCaptureUncaughtExceptions (bool enable)
		{
			if (s_flurryAgent != null) {
				s_flurryAgent.SetCaptureUncaughtExceptions (enable);
			}

		}

		/// <summary>
		/// Adds the origin.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="version">Version.</param>
		/// <returns></returns>
		public void AddOrigin (string name, string version)
		{
			if (s_flurryAgent != null) {
				s_flurryAgent.AddOrigin (name, version);
			}
		}

		/// <summary>
		/// Adds the origin.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="version">Version.</param>
		/// <param name="param">param.</param>
		/// <returns></returns>
		public void AddOrigin (string name, string version, Hashtable param)
		{
			if (s_flurryAgent != null) {
				s_flurryAgent.AddOrigin (name, version, param);
	
			}
		}

		/// <summary>
		/// Sets the pulse enable.
		/// </summary>
		/// <param name="enable">If set to <c>true</c> enable.</param>
		/// <returns></returns>
		public void SetPulseEnabled (bool enable)
		{
			if (s_flurryAgent != null) {
				s_flurryAgent.SetPulseEnabled (enable);
			}
		}
		/// <summary>
		/// Sets the crash reporting.
		/// </summary>
		/// <param name="enabled">If set to <c>true</c> enable uncaught exceptions reporting.</param>
		/// <returns></returns>
		public void SetCrashReporting (bool enabled)
		{
			if (s_flurryAgent != null) {
				m_enableErrorReceiver = enabled;
				SetUpUncaughtErrorReceiver (enabled);
				s_flurryAgent.SetPulseEnabled (enabled);
			}
		}
		#endregion

		public FlurryEventRecourdStatus ConvertString(string str){
			switch (str) {
			case "FlurryEventFailed":
				return FlurryEventRecourdStatus.FlurryEventFailed;
			case "FlurryEventLogCountExceeded":
				return FlurryEventRecourdStatus.FlurryEventLogCountExceeded;
			case "FlurryEventLoggingDelayed":
				return FlurryEventRecourdStatus.FlurryEventLoggingDelayed;
			case "FlurryEventParamsCountExceeded":
				return FlurryEventRecourdStatus.FlurryEventParamsCountExceeded;
			case "FlurryEventRecorded":
				return FlurryEventRecourdStatus.FlurryEventRecorded;
			case "FlurryEventUniqueCountExceeded":
				return FlurryEventRecourdStatus.FlurryEventUniqueCountExceeded;
			default :
				return FlurryEventRecourdStatus.None;
			}
		}

	#region Auto error receiver.
		
		/// <summary>
		/// Add Error receiver.
		/// </summary>
		/// <param name="enable">If set to <c>true</c> enable.</param>
		/// <returns></returns>
		private void SetUpUncaughtErrorReceiver (bool enable)
		{
			if (enable) {
				Application.logMessageReceivedThreaded += HandleLog;
			} else {
				Application.logMessageReceived -= HandleLog;
				Application.logMessageReceivedThreaded -= HandleLog;
			}
			
		
		}
	
		public void HandleLog(string condition, string stackTrace, LogType type) {
			if (type == LogType.Exception) {
					{
						instance.OnError (condition, "Uncaught Error!!", stackTrace);
				}
			}
		}
	
	#endregion

		
		#region Application Events
		
		/// <summary>
		/// Raises the application pause event.
		/// </summary>
		/// <param name="pause">If set to <c>true</c> pause.</param>
		/// <returns></returns>
		public void OnApplicationPause(bool pause) {
			if (s_flurryAgent == null)
				return;
			if (pause){
				s_flurryAgent.OnEndSession();
			}
			else {
				s_flurryAgent.OnStartSession(m_apiKey);
			}
		}

		/// <summary>
		/// Raises the application quit event.
		/// </summary>
		/// <returns></returns>
		public void OnApplicationQuit() {
			if (s_flurryAgent == null)
				return;
			if (s_flurryAgent != null){
				s_flurryAgent.OnEndSession();
			}
		}

		#endregion //Application Events
	}
}//end of namespace Miladex
