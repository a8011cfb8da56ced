/*
 * Callback that receives one flag telling whether Unity is shown.
 */
namespace Facebook.Unity
{
	public delegate void HideUnityDelegate(bool isUnityShown);
}
