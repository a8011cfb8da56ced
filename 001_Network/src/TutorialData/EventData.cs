using System;

//***********************
// チュートリアルの進行データ
//***********************
namespace TutorialData
{
	/// <summary>
	/// The player's tutorial progress, kept in the save data and on the server.
	/// Event flags are the steps of the tutorials table: the progress is the id of the last step
	/// reached (the user's tutorial_status), ids grow along the tutorial, and a step's flag is set
	/// once the progress has reached its id. First flags are the guides already shown: bit i of
	/// game_status is FirstFlagLabel[i].
	/// </summary>
	[Serializable]
	public class EventData
	{
		public int	m_EventId	= 0;	//! 到達したチュートリアルのID (tutorial_status)
		public long	m_FirstFlag	= 0;	//! 表示済みガイドのビット (game_status)

		[NonSerialized]
		private Action<Core.NetworkMessage> m_callBack = null;

		//***** イベントフラグ *****//

		/// <summary>
		/// True once the progress has reached the step named by the tutorials table's parameter_name.
		/// </summary>
		public bool GetEventFlag(string name)
		{
			return m_EventId >= TutorialsDataManager.GetIdFromName(name);
		}

		/// <summary>
		/// Moves the progress on to the named step; a step already passed leaves it as it is.
		/// </summary>
		public void SetEventFlag(string name)
		{
			int id = TutorialsDataManager.GetIdFromName(name);
			if (id > m_EventId)
			{
				m_EventId = id;
			}
		}

		/// <summary>
		/// The progress as the server stores it (tutorial_status).
		/// </summary>
		public int GetSendEventId()
		{
			return m_EventId;
		}

		//***** 最初のコメント終了 *****//

		public bool GetFirstFlag(string label)
		{
			int index = Array.IndexOf(Define.FirstFlagLabel, label);
			if (index < 0)
			{
				return false;
			}
			return (m_FirstFlag & (1L << index)) != 0;
		}

		/// <summary>
		/// Records that the guide was shown, and keeps it in the device's save data at once (the
		/// server has it with the next save of the progress), so the guide opens only once.
		/// </summary>
		public void SetFirstFlag(string label)
		{
			int index = Array.IndexOf(Define.FirstFlagLabel, label);
			if (index < 0 || (m_FirstFlag & (1L << index)) != 0)
			{
				return;
			}
			m_FirstFlag |= (1L << index);
			SaveDataManager.Save();
		}

		//***** サーバーとの送受信 *****//

		/// <summary>
		/// Takes the progress from the user data the server sent.
		/// </summary>
		public void ReceiveUserSaveData(int tutorial_status)
		{
			m_EventId = tutorial_status;
		}

		/// <summary>
		/// Adds the guides the server has recorded (game_status) to those shown on this device: a
		/// guide shown here reaches the server only with the next save of the progress, so the
		/// server's flags never take back one shown here.
		/// </summary>
		public void ReceiveFirstFlagData(long game_status)
		{
			m_FirstFlag |= game_status;
		}

		/// <summary>
		/// Saves the progress and the guide flags on the server (SaveUser); callBack gets the reply.
		/// Nothing is sent when Define.SERVER_SAVE is off.
		/// </summary>
		public void SendUserSaveData(Action<Core.NetworkMessage> callBack = null)
		{
			if (!Define.SERVER_SAVE)
			{
				return;
			}
			m_callBack = callBack;
			new Network.MessageSaveUser(OnSaveUser, m_EventId, m_FirstFlag).Send();
		}

		/// <summary>
		/// Drops the callback of the last SendUserSaveData, so it is not called again.
		/// </summary>
		public void ResetCallBack()
		{
			m_callBack = null;
		}

		// A failed save returns false, so NetworkManager shows its error dialog.
		private bool OnSaveUser(Core.NetworkMessage message)
		{
			if (m_callBack != null)
			{
				m_callBack(message);
			}
			return message.IsSuccess;
		}
	}
}
