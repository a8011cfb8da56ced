// Stand-in of the Facebook SDK for Unity 7.x (Facebook.Unity.AccessToken): nobody signs in here, so there is never a current token.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public IEnumerable<string> Permissions { get; private set; }
	}
}
