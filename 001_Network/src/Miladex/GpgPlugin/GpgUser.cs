using UnityEngine;

namespace Miladex.GpgPlugin
{
	/// <summary>
	/// Gpg user.
	/// </summary>
	public class GpgUser : UnityEngine.SocialPlatforms.IUserProfile
	{
		/// <summary>
		/// Gets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public string	id			{ get; protected set; }

		/// <summary>
		/// Gets the image.
		/// </summary>
		/// <value>The image.</value>
		public Texture2D	image		{ get; protected set; }

		/// <summary>
		/// Gets a value indicating whether this <see cref="Miladex.GpgPlugin.GpgUser"/> is friend.
		/// </summary>
		/// <value><c>true</c> if is friend; otherwise, <c>false</c>.</value>
		public bool			isFriend	{ get; protected set; }

		/// <summary>
		/// Gets the state.
		/// </summary>
		/// <value>The state.</value>
		public UnityEngine.SocialPlatforms.UserState	state		{ get; protected set; }

		/// <summary>
		/// Gets the name of the user.
		/// </summary>
		/// <value>The name of the user.</value>
		public string		userName	{ get; protected set; }
	}
}
