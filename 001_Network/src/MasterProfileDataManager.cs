// manager
/// <summary>
/// Profile of the master data the client shows: the level id that the help screen's version text
/// reports as the project level. Not a table.
/// </summary>
public class MasterProfileDataManager
{
	public static readonly MasterProfileDataManager mInstance = new MasterProfileDataManager();

	/// <summary>
	/// Level id of the master data in view; 0 until it is set.
	/// </summary>
	public int mCurrentViewLevelID = 0;
}
