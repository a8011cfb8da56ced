/*
 * Extends IResult with the PostId string returned by sharing.
 */
namespace Facebook.Unity
{
	public interface IShareResult : IResult
	{
		string PostId
		{
			get;
		}
	}
}
