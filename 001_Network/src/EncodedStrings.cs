/// <summary>
/// Hidden strings of this part (request key names). The code hides them from a reader; this build
/// does not decode them: each id gives an opaque token, the fixed prefix "~e" followed by the id's
/// digits (e.g. Get(8233) is "~e8233").
/// </summary>
public static class EncodedStrings
{
	public static string Get(int id)
	{
		return "~e" + id.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}
}
