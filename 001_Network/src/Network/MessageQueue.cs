using System.Collections.Generic;
using UnityEngine;

namespace Network
{
	/// <summary>
	/// Sends queued messages one after another. NetworkManager takes one request at a time, so the
	/// next message is sent only once the one before has finished. Nothing is sent between Stop and
	/// the next Run.
	/// </summary>
	public class MessageQueue : MonoBehaviour
	{
		private Queue<Core.NetworkMessage>	m_queue = new Queue<Core.NetworkMessage>();
		private Core.NetworkMessage			m_current;
		private bool						m_isRunning;

		public void Run()
		{
			m_isRunning = true;
		}

		public void Stop()
		{
			m_isRunning = false;
		}

		public void Enqueue(Core.NetworkMessage message)
		{
			m_queue.Enqueue(message);
		}

		private void Update()
		{
			if (!m_isRunning)
			{
				return;
			}
			// A message whose SendContent refused to build (IsValid false) never finishes, so it
			// does not hold the queue.
			if (m_current != null && m_current.IsValid && !m_current.IsFinished)
			{
				return;
			}
			m_current = null;
			if (m_queue.Count == 0)
			{
				return;
			}
			m_current = m_queue.Dequeue();
			m_current.Send();
		}
	}
}
