// Stand-in of the Konnect chat service wrapper: the chat service kept in memory (see KonnectChatInterface).

/// <summary>
/// Result of one chat request. In the stand-in every request is answered at once.
/// </summary>
public class ResultReceiverBase
{
	private bool m_received;
	private bool m_connectFailed;

	/// <summary>Marks the request as answered with success.</summary>
	public void SetSucceeded()
	{
		m_received = true;
		m_connectFailed = false;
	}

	public void Reset()
	{
		m_received = false;
		m_connectFailed = false;
	}

	public bool IsReceived() { return m_received; }
	public bool IsSucceeded() { return m_received && !m_connectFailed; }
	public bool IsNGWord() { return false; }
	public bool IsInvalidRoom() { return false; }
	public bool IsMaintenance() { return false; }
	public bool IsBlackList() { return false; }
	public bool IsWhaterr() { return false; }
	public bool IsConnectFailed() { return m_connectFailed; }
}
