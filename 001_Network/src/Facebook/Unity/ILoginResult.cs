/*
 * Extends IResult with the AccessToken returned by a login.
 */
namespace Facebook.Unity
{
	public interface ILoginResult : IResult
	{
		AccessToken AccessToken
		{
			get;
		}
	}
}
