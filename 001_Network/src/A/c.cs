namespace A
{
	/// <summary>
	/// Hidden strings of this part. The code hides them from a reader; this build does not decode
	/// them: each id gives an opaque token, the fixed prefix "~c" followed by the id's digits (e.g.
	/// aaq(19468) is "~c19468"). URLs, header names, the HTTP method and keys therefore carry tokens;
	/// what must reach a real machine is set through the game's own settings
	/// (NetworkManager.SetProtocolInfo and NetworkManager.ServerPublicKey).
	/// </summary>
	public static class c
	{
		public static string aaq(int id)
		{
			return "~c" + id.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
