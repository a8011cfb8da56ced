using UnityEngine;
using System.Collections;
using System;

namespace Miladex {
	
	/// <summary>
	/// Platform-neutral face of the analytics SDK; FlurryManager holds one instance and calls it
	/// only through these members.
	/// </summary>
	public abstract class FlurryAgent
	{
		/// <summary>
		/// Read by the Android agent when a session starts to set SDK logging; nothing in the shown
		/// code sets it, so it keeps its default of false.
		/// </summary>
		protected bool m_enableDebugLog;

		/// <summary>
		/// Adds the origin.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="version">Version.</param>
		/// <returns></returns>
		public abstract void AddOrigin(string name,string version);

		/// <summary>
		/// Adds the origin.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="version">Version.</param>
		/// <param name="param">Parameter.</param>
		/// <returns></returns>
		public abstract void AddOrigin(string name,string version, Hashtable param);

		/// <summary>
		/// Clears the location.
		/// </summary>
		/// <returns></returns>
		public abstract void ClearLocation();

		/// <summary>
		/// Ends the timed event.
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		/// <returns></returns>
		public abstract void EndTimedEvent(string eventId);

		/// <summary>
		/// Ends the timed event.
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		/// <param name="parameters">Parameters of event.</param>
		/// <returns></returns>
		public abstract void EndTimedEvent(string eventId, Hashtable parameters);

		/// <summary>
		/// Logs the event.
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		/// <returns></returns>
		public abstract int LogEvent(string eventId);

		/// <summary>
		/// Logs the event.
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		/// <param name="timed">If set to <c>true</c> start timeer. if set to false ,end timed event..</param>
		/// <returns></returns>
		public abstract int LogEvent(string eventId, bool timed);

		/// <summary>
		/// Logs the event.
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		/// <param name="parameters">event parameters</param>
		/// <returns></returns>
		public abstract int LogEvent(string eventId, Hashtable parameters);
		
		/// <summary>
		/// Logs the event.
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		/// <param name="parameters">Parameters.</param>
		/// <param name="timed">If set to <c>true</c> start timeer. if set to false ,end timed event..</param>
		/// <returns></returns>
		public abstract int LogEvent(string eventId, Hashtable parameters, bool timed);
		
		/// <summary>
		/// Logs the Error.
		/// </summary>
		/// <param name="errorId">Error identifier.</param>
		/// <param name="message">Message.</param>
		/// <param name="exception">Exception info.</param>
		/// <returns></returns>
		public abstract void OnError(string errorId, string message, Exception exception);

		/// <summary>
		/// Logs the page view.
		/// </summary>
		/// <returns></returns>
		public abstract void OnPageView();

		/// <summary>
		/// Ons the start session.
		/// </summary>
		/// <param name="apiKey">Flurry API key.</param>
		/// <returns></returns>
		public abstract void OnStartSession(string apiKey);

		/// <summary>
		/// Ons the end session.
		/// </summary>
		/// <returns></returns>
		public abstract void OnEndSession();

		/// <summary>
		/// Sets the age.
		/// </summary>
		/// <param name="age">Age.</param>
		/// <returns></returns>
		public abstract void SetAge(int age);

		/// <summary>
		/// Sets the capture uncaught exceptions.
		/// </summary>
		/// <param name="enable">If set to <c>true</c> enable capture the uncaught exceptions(is valid default setting).</param>
		/// <returns></returns>
		public abstract void SetCaptureUncaughtExceptions(bool enable);

		/// <summary>
		/// Sets the continue session millis.
		/// </summary>
		/// <param name="milliSecounds">Milliseconds.</param>
		/// <returns></returns>
		public abstract void SetContinueSessionMillis(long milliSecounds);

		/// <summary>
		/// Sets the gender.
		/// </summary>
		/// <param name="gender">Gender.</param>
		/// <returns></returns>
		public abstract void SetGender(UserGender gender);

		/// <summary>
		/// Sets the location.
		/// </summary>
		/// <param name="lat">Latitude.</param>
		/// <param name="lon">Longitude.</param>
		/// <param name="horizontalAccuracy">Horizontal accuracy.</param>
		/// <param name="verticalAuccuracy">Vertical auccuracy.</param>
		/// <returns></returns>
		public abstract void SetLocation(float lat, float lon, int horizontalAccuracy, int verticalAuccuracy);

		/// <summary>
		/// Sets the log enabled.
		/// </summary>
		/// <param name="enable">If set to <c>true</c> output Log.</param>
		/// <returns></returns>
		public abstract void SetLogEnabled(bool enable);

		/// <summary>
		/// Sets the log events.
		/// </summary>
		/// <param name="enable">If set to <c>true</c> enable flurry analytics log.</param>
		/// <returns></returns>
		public abstract void SetLogEvents(bool enable);
		
		/// <summary>
		/// Sets the log level.
		/// </summary>
		/// <param name="logLevel">Log level. Log.VERBOSE, Log.DEBUG, Log.INFO, Log,WARN, Log.ERROR or Log.ASSERT.</param>
		/// <returns></returns>
		public abstract void SetLogLevel(int logLevel);

		/// <summary>
		/// Sets the report location.
		/// </summary>
		/// <param name="enable">If set to <c>true</c> report location.</param>
		/// <returns></returns>
		public abstract void SetReportLocation(bool enable);

		/// <summary>
		/// Sets the user identifier.
		/// </summary>
		/// <param name="userId">User identifier.</param>
		/// <returns></returns>
		public abstract void SetUserId(string userId);

		/// <summary>
		/// Sets the name of the version.
		/// </summary>
		/// <param name="versionName">Version name.</param>
		/// <returns></returns>
		public abstract void SetVersionName(string versionName);

		/// <summary>
		/// Sets the crash reporting.
		/// </summary>
		/// <param name="enabled">If set to <c>true</c> enable crash reporting.</param>
		/// <returns></returns>
		public abstract void SetCrashReporting(bool enabled);

		/// <summary>
		/// Sets the pulse enabled.
		/// </summary>
		/// <param name="enable">If set to <c>true</c> enable pulse.</param>
		/// <returns></returns>
		public abstract void SetPulseEnabled(bool enable);
	}

}
//end of namespace
