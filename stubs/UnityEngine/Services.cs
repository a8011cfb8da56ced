// Stand-in of the engine (UnityEngine): the static services (application, screen, input, device, logging).
// No device: no touches, no keys; the screen is a fixed size.
using System;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum KeyCode { None = 0, Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;
		public static event LogCallback logMessageReceivedThreaded;

		public static string persistentDataPath { get { return EngineHost.PersistentDataPath; } }

		public static string dataPath { get { return System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "Data"); } }

		public static int targetFrameRate { get; set; } = -1;

		// The build's version (the player settings' bundle version): EngineHost.ApplicationVersion.
		public static string version { get { return EngineHost.ApplicationVersion; } }

		/// <summary>
		/// Always English here, whereas Unity reports the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		/// <summary>
		/// Always a local network here, whereas Unity reports the device's actual connection,
		/// including NotReachable.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static bool genuine { get { return true; } }

		public static bool genuineCheckAvailable { get { return false; } }

		// No browser: the address is logged.
		public static void OpenURL(string url) { Console.WriteLine("[Application.OpenURL] " + url); }

		public static void Quit() { EngineHost.QuitRequested = true; }

		static readonly System.Collections.Concurrent.ConcurrentQueue<Action> s_fromThreads = new System.Collections.Concurrent.ConcurrentQueue<Action>();

		// logMessageReceived comes on the frame loop's thread: a message logged on another thread is
		// handed to the loop, which raises it at the start of its next frame.
		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
			if (EngineHost.OnLoopThread) { logMessageReceived?.Invoke(condition, stackTrace, type); }
			else { s_fromThreads.Enqueue(() => logMessageReceived?.Invoke(condition, stackTrace, type)); }
		}

		internal static void RaiseQueuedLogs()
		{
			while (s_fromThreads.TryDequeue(out Action raise))
			{
				try { raise(); }
				catch (Exception e) { Console.Error.WriteLine("[log handler] " + e); }
			}
		}
	}

	// Writes to the console and raises Application.logMessageReceived(Threaded).
	public static class Debug
	{
		static readonly object s_lock = new object();

		static void Write(LogType type, object message, Object context, string stackTrace)
		{
			string text = message == null ? "Null" : message.ToString();
			lock (s_lock) { TextWriter(type).WriteLine((type == LogType.Log ? "" : "[" + type + "] ") + text); }
			try { Application.RaiseLog(text, stackTrace ?? "", type); }
			catch (Exception e) { Console.Error.WriteLine("[log handler] " + e); }
		}

		static System.IO.TextWriter TextWriter(LogType type) { return type == LogType.Log || type == LogType.Warning ? Console.Out : Console.Error; }

		public static void Log(object message) { Write(LogType.Log, message, null, null); }
		public static void Log(object message, Object context) { Write(LogType.Log, message, context, null); }
		public static void LogWarning(object message) { Write(LogType.Warning, message, null, null); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, context, null); }
		public static void LogError(object message) { Write(LogType.Error, message, null, null); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message, context, null); }
		public static void LogException(Exception exception) { LogException(exception, null); }

		public static void LogException(Exception exception, Object context)
		{
			Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, context, exception.StackTrace);
			lock (s_lock) { Console.Error.WriteLine(exception.StackTrace); }
		}

		// Pauses the editor: nothing here.
		public static void Break() { }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720, whereas Unity gives the current screen or window size in pixels.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	// No touch screen: the host's finger (EngineHost.Swipe) is the mouse's first button, as in the editor.
	// A key (the phone's back key) is down for the frame the host presses it in (EngineHost.PressKey).
	public static class Input
	{
		internal static KeyCode s_key;
		internal static int s_keyFrame = -1;
		internal static bool s_held;
		internal static Vector3 s_position;
		internal static int s_downFrame = -1;
		internal static int s_upFrame = -1;

		public static int touchCount { get { return 0; } }
		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition { get { return s_position; } }

		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }

		public static bool GetKeyDown(KeyCode key) { return key == s_key && s_keyFrame == Time.frameCount; }
		/// <summary>
		/// Always false, unlike Unity, which reports true in the frame a key is released; a key
		/// pressed here never reports its release.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return false; }
		/// <summary>
		/// Only button 0 can be held, pressed or released here; in Unity the other mouse buttons
		/// report as well.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && s_held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_downFrame == Time.frameCount; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_upFrame == Time.frameCount; }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		/// <summary>
		/// Fixed answers: no shadow support and the Null device, where Unity reports what the real
		/// graphics hardware offers.
		/// </summary>
		public static bool supportsShadows { get { return false; } }
		public static Rendering.GraphicsDeviceType graphicsDeviceType { get { return Rendering.GraphicsDeviceType.Null; } }
	}

	public static class QualitySettings
	{
		public static float shadowDistance { get; set; } = 150f;
		public static int vSyncCount { get; set; } = 1;
	}

	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static bool fog { get; set; }
		public static Color fogColor { get; set; } = Color.gray;
		public static float fogDensity { get; set; } = 0.01f;
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
		public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
	}

	// No 2D physics step: a point overlaps a BoxCollider2D on an active object when it lies inside its box.
	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point)
		{
			foreach (Object o in EngineHost.LiveObjectsOfType(typeof(BoxCollider2D)))
			{
				BoxCollider2D box = (BoxCollider2D)o;
				Vector3 p = box.transform.position;
				// Only BoxCollider2D boxes centred on the transform's position are tested, with
				// rotation and scale ignored, whereas Unity tests every enabled 2D collider shape
				// in its transformed pose.
				if (box.enabled && Math.Abs(point.x - p.x) <= box.size.x / 2f && Math.Abs(point.y - p.y) <= box.size.y / 2f) { return box; }
			}
			return null;
		}
	}

	// Draws nothing.
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}
}
