// Stand-in of the Konnect chat service wrapper: there is no chat service here (see KonnectChatInterface).

/// <summary>
/// Result of one chat request. In the stand-in every request ends at once as a failed connection.
/// </summary>
public class ResultReceiverBase
{
	private bool m_received;
	private bool m_connectFailed;

	/// <summary>Marks the request as answered with a failed connection.</summary>
	public void SetConnectFailed()
	{
		m_received = true;
		m_connectFailed = true;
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
