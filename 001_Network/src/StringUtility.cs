/// <summary>
/// Fills the composite-format placeholders ({0}, {1:D2}, ...) of a text, usually one from
/// TextDataManager.Change, with the given values.
/// </summary>
public static class StringUtility
{
	/// <summary>
	/// Returns fmt with each {n} replaced by args[n], as string.Format does. With no values the
	/// text is returned as it is, so a text without placeholders (or a bare key) passes through.
	/// A placeholder beyond the values given throws FormatException.
	/// </summary>
	public static string Format(string fmt, params object[] args)
	{
		if (args == null || args.Length == 0)
		{
			return fmt;
		}
		return string.Format(fmt, args);
	}
}
