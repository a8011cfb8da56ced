using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Network;
using Common;

namespace Core
{
	/// <summary>
	/// The request glue: builds the URL and body, sends them through NetworkManager.Request, decodes
	/// the JSON reply, reads the common reply fields, then runs the subclass parser and the callbacks.
	/// </summary>
	public abstract partial class NetworkMessage
	{
		/// <summary>
		/// Reply keys read for every message. The status is a StatusCode number.
		/// </summary>
		private const string KEY_STATUS = "status_code";
		private const string KEY_SERVER_TIME = "server_time";
		private const string KEY_USER = "user";
		private const string KEY_VERSIONS = "master_versions";

		private bool m_isSuccess;

		/// <summary>
		/// True when the server answered with a success status and the subclass parsed the reply.
		/// </summary>
		public bool IsSuccess
		{
			get { return m_isSuccess; }
			private set { m_isSuccess = value; }
		}

		//------------------------------------------------------------------------------
		// Initialize()
		//------------------------------------------------------------------------------
		/// <summary>
		/// Runs in the base constructor: numbers the request and resets its state.
		/// </summary>
		private void Initialize()
		{
			mRequestId = ++s_counter;
			m_url = null;
			m_data = null;
			m_isFinished = false;
			m_isSending = false;
			m_isSuccess = false;
			m_status = StatusCode.BEFORE_SEND;
			m_serverTime = DateTime.MinValue;
			m_user = null;
			m_versions = null;
		}

		//------------------------------------------------------------------------------
		// GetUrl()
		//------------------------------------------------------------------------------
		/// <summary>
		/// The request URL: the API root that NetworkManager holds (PathRoot, the first URL of
		/// SetProtocolInfo, ending with '/') followed by the endpoint's [Url] path.
		/// </summary>
		protected string GetUrl(ApiType api)
		{
			return mManager.PathRoot + api.GetUrl();
		}

		//------------------------------------------------------------------------------
		// GetCheckData()
		//------------------------------------------------------------------------------
		/// <summary>
		/// A fresh request body. It carries the session id once one is set, and, when the message
		/// was given master table names, the versions this client holds of them so that the reply
		/// can list the tables to update (VersionList).
		/// </summary>
		protected IDictionary GetCheckData()
		{
			IDictionary data = new Dictionary<string, object>();
			string sessionId = mManager.getCurrentSessionID();
			if (!string.IsNullOrEmpty(sessionId))
			{
				data.Add("session_id", sessionId);
			}
			if (m_keys != null)
			{
				List<MasterVersion> versions = new List<MasterVersion>();
				for (int i = 0; i < m_keys.Count; i++)
				{
					versions.Add(new MasterVersion(m_keys[i], SaveDataManager.Data.GetMasterVersion(m_keys[i])));
				}
				data.Add(KEY_VERSIONS, _CreateObjectList<MasterVersion>(versions));
			}
			return data;
		}

		//------------------------------------------------------------------------------
		// GetPacketParam()
		//------------------------------------------------------------------------------
		/// <summary>
		/// Reads one reply value. A missing key gives false; a key holding null gives true with the
		/// default (null for lists and objects). Numbers are narrowed to the asked type; objects
		/// marked [JsonSerializable] are mapped with JsonHelper.
		/// </summary>
		public static bool GetPacketParam<T>(IDictionary data, string key, out T value)
		{
			return JsonHelper.FromJson<T>(data, out value, key);
		}

		//------------------------------------------------------------------------------
		// _CheckObject2List()
		//------------------------------------------------------------------------------
		/// <summary>
		/// Reads a reply array as List&lt;object&gt;; null when the key holds null.
		/// </summary>
		public static bool _CheckObject2List(IDictionary data, string key, out List<object> list)
		{
			return GetPacketParam<List<object>>(data, key, out list);
		}

		//------------------------------------------------------------------------------
		// _CreateObjectList()
		//------------------------------------------------------------------------------
		/// <summary>
		/// A list in JSON shape for the request body: numbers and strings as they are, objects as
		/// dictionaries. A null list gives null.
		/// </summary>
		protected List<object> _CreateObjectList<T>(List<T> list)
		{
			if (list == null)
			{
				return null;
			}
			List<object> ret = new List<object>();
			for (int i = 0; i < list.Count; i++)
			{
				ret.Add(JsonHelper.ToJsonValue(list[i]));
			}
			return ret;
		}

		//------------------------------------------------------------------------------
		// _Obj2Footballers()
		//------------------------------------------------------------------------------
		/// <summary>
		/// Reads the "user_footballers" array, keyed by each footballer's id. A null array gives
		/// null.
		/// </summary>
		public static bool _Obj2Footballers(IDictionary data, out Dictionary<long, OwnedFootballerData> footballers)
		{
			footballers = null;
			List<OwnedFootballerData> list;
			if (!_Obj2Footballers(data, out list))
			{
				return false;
			}
			if (list != null)
			{
				footballers = new Dictionary<long, OwnedFootballerData>();
				for (int i = 0; i < list.Count; i++)
				{
					footballers[list[i].id] = list[i];
				}
			}
			return true;
		}

		/// <summary>
		/// Reads the "user_footballers" array in reply order. A null array gives null.
		/// </summary>
		public static bool _Obj2Footballers(IDictionary data, out List<OwnedFootballerData> footballers)
		{
			return GetPacketParam<List<OwnedFootballerData>>(data, "user_footballers", out footballers);
		}

		//------------------------------------------------------------------------------
		// Send()
		//------------------------------------------------------------------------------
		/// <summary>
		/// Builds the request (SendContent) and hands it to NetworkManager. The body is the data as
		/// JSON text in UTF-8; NetworkManager compresses and encrypts it. The reply comes back through
		/// CallbackNetwork.
		/// </summary>
		public void Send()
		{
			string url = null;
			IDictionary data = null;
			if (!SendContent(ref url, ref data))
			{
				IsValid = false;
				return;
			}
			m_url = url;
			m_data = data;
			s_lastUrl = url;

			byte[] body = null;
			if (data != null)
			{
				body = Encoding.UTF8.GetBytes(MiniJSON.Json.Serialize(data));
			}
			IsSending = true;
			mManager.Request(this, CallbackNetwork, url, body);
		}

		//------------------------------------------------------------------------------
		// CallbackNetwork()
		//------------------------------------------------------------------------------
		/// <summary>
		/// NetworkManager's completion callback. Returning false makes NetworkManager show its
		/// generic error dialog.
		/// </summary>
		private bool CallbackNetwork(object idnt, bool success, string html, bool isTimeout, StatusCode errorCode)
		{
			IDictionary data = null;
			StatusCode status = errorCode;
			if (isTimeout)
			{
				status = StatusCode.REQUEST_TIMEOUT;
			}
			else if (!success && status == StatusCode.SUCCESS)
			{
				// The pre-send check failed before any error code was recorded.
				status = StatusCode.CLIENT_UNKNOWN_ERROR;
			}

			if (success)
			{
				data = MiniJSON.Json.Deserialize(html) as IDictionary;
				int code;
				if (data == null || !GetPacketParam<int>(data, KEY_STATUS, out code))
				{
					success = false;
					status = StatusCode.CLIENT_UNKNOWN_ERROR;
				}
				else
				{
					status = (StatusCode)code;
					success = (status == StatusCode.SUCCESS);
					_ReadCommon(data);
				}
			}

			Status = status;
			bool parsed = CallbackNetworkContent(success, data, status);
			if (success && !parsed)
			{
				// The server said success, but the reply lacks what this message reads.
				Status = StatusCode.CLIENT_UNKNOWN_ERROR;
			}
			IsSuccess = success && parsed;
			IsSending = false;
			IsFinished = true;

			bool handled = IsSuccess;
			if (!IsSuccess && m_errorCallback != null)
			{
				handled = m_errorCallback(this, Status);
			}
			else if (m_callback != null)
			{
				handled = m_callback(this);
			}
			_ApplyUser(User);
			return handled;
		}

		/// <summary>
		/// The fields any reply may carry: server time, the user's data and the master versions.
		/// Each is optional.
		/// </summary>
		private void _ReadCommon(IDictionary data)
		{
			DateTime serverTime;
			if (GetPacketParam<DateTime>(data, KEY_SERVER_TIME, out serverTime))
			{
				ServerTime = serverTime;
			}
			UserData user;
			if (GetPacketParam<UserData>(data, KEY_USER, out user))
			{
				User = user;
			}
			List<Versions> versions;
			if (GetPacketParam<List<Versions>>(data, KEY_VERSIONS, out versions))
			{
				VersionList = versions;
			}
		}

		/// <summary>
		/// The user a reply carries reaches the game after the message's callback, which still reads
		/// the user's state from before the request (a sale's message: the money before and after).
		/// </summary>
		private void _ApplyUser(UserData user)
		{
			// Once the game holds a user, the user a reply carries is the user's state now;
			// mPrevValue keeps the one before (level-up and guild-point reports compare them).
			if (user != null && GameStateManager.mUserData.mValue != null)
			{
				GameStateManager.mUserData.UpdateData(user);
				// The server saves the tutorial's steps itself (TutorialData.Define.SERVER_SAVE):
				// a step it has reached is reached here too; one set here and not yet sent stays.
				if (user.tutorial_status > SaveDataManager.Data.m_TutorialEventData.GetSendEventId())
				{
					SaveDataManager.Data.m_TutorialEventData.ReceiveUserSaveData(user.tutorial_status);
				}
				// The header draws the user's level, money and coins again.
				if (MenuCommon.IsInstance)
				{
					MenuCommon.Instance.m_isUpdateParam = true;
				}
			}
		}
	}
}
