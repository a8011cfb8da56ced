/*
 * Four dialog modes; AUTOMATIC, being 0, is the default.
 */
namespace Facebook.Unity
{
	public enum ShareDialogMode
	{
		AUTOMATIC,
		NATIVE,
		WEB,
		FEED
	}
}
