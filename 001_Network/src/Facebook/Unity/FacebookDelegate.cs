/*
 * Generic callback that receives a single result constrained to IResult.
 */
namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
