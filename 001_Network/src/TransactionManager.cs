using System.Collections.Generic;

/// <summary>
/// Keeps the transaction keys the server handed out for matches that are under way. A key is
/// reserved when the match is set up and ended once its opponent data has been taken over.
/// </summary>
public class TransactionManager
{
	private static TransactionManager s_instance = null;

	// 予約中（終了していない）トランザクションキー
	private readonly HashSet<string> m_reservedKeys = new HashSet<string>();

	public static TransactionManager instance
	{
		get { return GetInstance(); }
	}

	public static TransactionManager GetInstance()
	{
		if (s_instance == null)
		{
			s_instance = new TransactionManager();
		}
		return s_instance;
	}

	/// <summary>
	/// Reserves the key of a match that is being set up. An empty key is not kept.
	/// </summary>
	public void SetReserveCommention(string transaction_key)
	{
		if (!string.IsNullOrEmpty(transaction_key))
		{
			m_reservedKeys.Add(transaction_key);
		}
	}

	/// <summary>
	/// Ends the key. Returns false when the key was not reserved.
	/// </summary>
	public bool TransactionEnd(string transaction_key)
	{
		if (string.IsNullOrEmpty(transaction_key))
		{
			return false;
		}
		return m_reservedKeys.Remove(transaction_key);
	}
}
