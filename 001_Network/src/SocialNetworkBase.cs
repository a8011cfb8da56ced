/*
 * Abstract set of platform LINE, Twitter and Facebook calls. SocialNetwork holds one
 * implementation in m_base and forwards its LINE and Twitter calls to it.
 */
using UnityEngine;

public abstract class SocialNetworkBase
{
	///////////////////////////////////////////////////////////////////
	/// Line
	///////////////////////////////////////////////////////////////////
	abstract public bool LineIsInstalled();
	abstract public void LinePostMessage(string msg);


	///////////////////////////////////////////////////////////////////
	/// Twitter
	///////////////////////////////////////////////////////////////////
	abstract public void TwitterInitialize();
	/// <summary>
	/// The only Twitter member that returns a value. SocialNetwork sets its login flags from it
	/// when it returns true.
	/// </summary>
	abstract public bool TwitterIsLoggedIn();
	abstract public void TwitterShowLoginDialog();
	abstract public void TwitterPostMessage(string msg);
	abstract public void TwitterLogout();



	///////////////////////////////////////////////////////////////////
	/// Facebook
	///////////////////////////////////////////////////////////////////
	abstract public void FacebookPostMessage(string msg);
}
