/*
 * Extends IResult with the GroupId string of a created group.
 */
namespace Facebook.Unity
{
	public interface IGroupCreateResult : IResult
	{
		string GroupId
		{
			get;
		}
	}
}
