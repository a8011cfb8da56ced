/*
 * Implementation of SocialNetworkBase in which LineIsInstalled and TwitterIsLoggedIn return false
 * and every other member does nothing. SocialNetwork always creates SocialNetworkAndroid for
 * m_base, so it does not use this class.
 */
using UnityEngine;

public class SocialNetworkEditor : SocialNetworkBase
{
	///////////////////////////////////////////////////////////////////
	/// Line
	///////////////////////////////////////////////////////////////////
	public override bool LineIsInstalled()
	{
		return false;
	}
	public override void LinePostMessage(string msg)
	{
	}



	///////////////////////////////////////////////////////////////////
	/// Twitter
	///////////////////////////////////////////////////////////////////
	public override void TwitterInitialize()
	{

	}
	/// <summary>
	/// Because this returns false, SocialNetwork.TwitterIsLoggedIn would never set its login flags
	/// through this class.
	/// </summary>
	public override bool TwitterIsLoggedIn()
	{
		return false;
	}
	public override void TwitterShowLoginDialog()
	{
	}
	public override void TwitterPostMessage(string msg)
	{
	}
	public override void TwitterLogout()
	{
	}



	///////////////////////////////////////////////////////////////////
	/// Facebook
	///////////////////////////////////////////////////////////////////
	public override void FacebookPostMessage(string msg)
	{
	}
}
