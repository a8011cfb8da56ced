/*
 * Three action types; SEND, being 0, is the default.
 */
namespace Facebook.Unity
{
	public enum OGActionType
	{
		SEND,
		ASKFOR,
		TURN
	}
}
