/*
 * Internal result that adds a CallbackId string to IResult.
 */
namespace Facebook.Unity
{
	internal interface IInternalResult : IResult
	{
		string CallbackId
		{
			get;
		}
	}
}
