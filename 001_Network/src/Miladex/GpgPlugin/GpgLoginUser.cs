using UnityEngine;
using System;

namespace Miladex.GpgPlugin
{
	/// <summary>
	/// Gpg login user.
	/// </summary>
	public class GpgLoginUser : GpgUser, UnityEngine.SocialPlatforms.ILocalUser
	{
		/// <summary>
		/// Gets a value indicating whether this <see cref="Miladex.GpgPlugin.GpgLoginUser"/> is authenticated.
		/// </summary>
		/// <value><c>true</c> if authenticated; otherwise, <c>false</c>.</value>
		public bool authenticated { get; private set; }

		/// <summary>
		/// Gets the friends.
		/// </summary>
		/// <value>The friends.</value>
		public UnityEngine.SocialPlatforms.IUserProfile[]	friends	{ get; private set; }

		/// <summary>
		/// Gets a value indicating whether this <see cref="Miladex.GpgPlugin.GpgLoginUser"/> is underage.
		/// </summary>
		/// <value><c>true</c> if underage; otherwise, <c>false</c>.</value>
		public bool underage { get; private set; }

		/// <summary>
		/// Authenticate the specified callback.
		/// </summary>
		/// <param name="callback">Callback.</param>
		public void Authenticate(Action<bool> callback)
		{
			// Both the fail and the duplicated outcomes report false to the caller. authenticated
			// is only set to true, on success with a callback given, and is never set back to
			// false here.
			GpgBridge.Login(
				// success
				()=>{
					if(callback != null){
						this.authenticated = true;
						callback(true);
					}
				},
				// fail
				()=>{
					if(callback != null){
						callback(false);
					}
				},
				// duplicated
				()=>{
					if(callback != null){
						callback(false);
					}
				});
		}

		/// <summary>
		/// Loads the friends.
		/// </summary>
		/// <param name="callback">Callback.</param>
		public void LoadFriends(Action<bool> callback)
		{
			// Friends are never loaded, so friends stays unset and the callback always gets false.
			callback(false);
		}
	}
}
