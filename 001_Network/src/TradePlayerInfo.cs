/// <summary>
/// Holds one trade candidate, which is either an owned footballer or a user box entry. Each
/// constructor fills one field and leaves the other null, so IsOwnedFootballer and IsUserBox tell
/// the kinds apart by a null check.
/// </summary>
public class TradePlayerInfo {

	private OwnedFootballerData	m_ownedFootballerData	= null;
	private UserBox				m_userBox				= null;

	public TradePlayerInfo( OwnedFootballerData owned_footballer_data ) {
		m_ownedFootballerData	= owned_footballer_data;
	}

	public TradePlayerInfo( UserBox user_box ) {
		m_userBox	= user_box;
	}

	public OwnedFootballerData GetOwnedFootballerData() {
		return m_ownedFootballerData;
	}

	public UserBox GetUserBox() {
		return m_userBox;
	}

	public bool IsOwnedFootballer() {
		return ( m_ownedFootballerData == null ) ? false  : true;
	}

	public bool IsUserBox() {
		return ( m_userBox == null ) ? false : true;
	}
}
