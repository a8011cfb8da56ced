/*
 * Holds the Twitter consumer key and secret strings for each platform. SocialNetworkAndroid passes
 * the Android pair to Prime31.TwitterAndroid.init.
 */
using UnityEngine;



public class SocialNetworkDefine
{
	///////////////////////////////////////////////////////////////////
	/// Twitter
	///////////////////////////////////////////////////////////////////
	public static readonly string m_TwitterConsumerKeyCyIos = "YOUR_TWITTER_CONSUMER_KEY_IOS";
	public static readonly string m_TwitterConsumerKeyCyAndroid = "YOUR_TWITTER_CONSUMER_KEY_ANDROID";

	public static readonly string m_TwitterConsumerSelectCyIos = "YOUR_TWITTER_CONSUMER_SECRET_IOS";
	public static readonly string m_TwitterConsumerSelectCyAndroid = "YOUR_TWITTER_CONSUMER_SECRET_ANDROID";
}
