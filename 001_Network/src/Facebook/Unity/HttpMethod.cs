/*
 * The three HTTP verbs; GET, being 0, is the default.
 */
namespace Facebook.Unity
{
	public enum HttpMethod
	{
		GET,
		POST,
		DELETE
	}
}
