/*
 * Base for one API request and its response: a subclass fills the URL and request dictionary in
 * SendContent and reads the reply in CallbackNetworkContent. This part keeps the request's
 * callbacks, options and the results exposed through its properties. The static fields are shared
 * by every message instance, while the m_ fields belong to a single request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Network;
using Common;

namespace Core
{
	public abstract partial class NetworkMessage
	{
		public delegate bool MessageCallback(NetworkMessage message);
		public delegate bool ErrorCallback(NetworkMessage message, StatusCode status);

		private static int s_counter;
		private static string s_sessionKey;
		private static int s_sequenceNo;
		private static string s_token;
		private static string s_deviceId;
		private static string s_lastUrl;

		private MessageCallback m_callback;
		private ErrorCallback m_errorCallback;
		private string m_url;
		private IDictionary m_data;
		private bool m_isValid;
		private List<string> m_keys;
		private ApiType m_api;
		private bool m_isFinished;
		private bool m_isSending;
		private StatusCode m_status;
		private DateTime m_serverTime;
		public int mRequestId;
		private UserData m_user;
		private List<Versions> m_versions;
		private bool m_isBackground;
		/// <summary>
		/// Null means the constructor was given no timeout value.
		/// </summary>
		private int? m_timeout;
		private int m_param1;
		private int m_param2;
		private int m_param3;
		private int m_param4;
		private int m_param5;
		private int m_param6;
		private string m_message;

		/// <summary>
		/// Field initializers run before the constructor body, so each message reads
		/// NetworkManager.Instance once, when it is created.
		/// </summary>
		protected readonly NetworkManager mManager = NetworkManager.Instance;

		/// <summary>
		/// Subclasses assign both url and data through the ref parameters rather than adding to the
		/// values they are passed.
		/// </summary>
		protected abstract bool SendContent(ref string url, ref IDictionary data);

		/// <summary>
		/// Subclasses return false at once when success is false, and also when any expected part
		/// of data can't be read, so a partly parsed reply still counts as a failure.
		/// </summary>
		protected abstract bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode);

		protected NetworkMessage(ApiType api,
			MessageCallback callback,
			ErrorCallback errorCallback = null,
			List<string> keys = null,
			bool isBackground = false,
			int? timeout = null)
		{
			Api = api;
			m_callback = callback;
			m_errorCallback = errorCallback;
			m_keys = keys;
			// Every message starts valid; only subclasses can clear IsValid, through the protected
			// setter.
			IsValid = true;
			m_isBackground = isBackground;
			m_timeout = timeout;
			m_param1 = 0;
			m_param2 = 0;
			m_param3 = 0;
			m_param4 = 0;
			m_param5 = 0;
			m_param6 = 0;
			m_message = null;
			// Runs last here, after the callbacks, options and six params are set, but before any
			// derived constructor body, so subclass fields such as trade or user ids still hold
			// their defaults at this point.
			Initialize();
		}

		public bool IsValid
		{
			get { return m_isValid; }
			protected set { m_isValid = value; }
		}

		public ApiType Api
		{
			get { return m_api; }
			private set { m_api = value; }
		}

		public bool IsFinished
		{
			get { return m_isFinished; }
			private set { m_isFinished = value; }
		}

		/// <summary>
		/// Unlike the other state properties, IsSending can be set from outside the class.
		/// </summary>
		public bool IsSending
		{
			get { return m_isSending; }
			set { m_isSending = value; }
		}

		public StatusCode Status
		{
			get { return m_status; }
			private set { m_status = value; }
		}

		public DateTime ServerTime
		{
			get { return m_serverTime; }
			private set { m_serverTime = value; }
		}

		public UserData User
		{
			get { return m_user; }
			private set { m_user = value; }
		}

		public List<Versions> VersionList
		{
			get { return m_versions; }
			private set { m_versions = value; }
		}

		/// <summary>
		/// Write-only; replaces whatever error callback the constructor received, including null.
		/// </summary>
		public ErrorCallback OnError
		{
			set { m_errorCallback = value; }
		}
	}
}
