/*
 * Lists the five platforms; Unknown is 0, the default value.
 */
namespace Facebook.Unity
{
	public enum FacebookUnityPlatform
	{
		Unknown,
		Android,
		IOS,
		WebGL,
		WebPlayer
	}
}
