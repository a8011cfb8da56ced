// Stand-in of the Facebook SDK for Unity 7.x (Facebook.Unity.IFacebookCallbackHandler): the empty base of the SDK's callback handlers.
namespace Facebook.Unity
{
	internal interface IFacebookCallbackHandler
	{
	}
}
