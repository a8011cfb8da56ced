/// <summary>
/// Measures of display text.
/// </summary>
public static class StringModify
{
	/// <summary>
	/// Width of the text in half-width units: ASCII and half-width katakana count 1, every other
	/// character (full-width letters, kana, kanji, ...) counts 2. A surrogate pair is one
	/// character.
	/// </summary>
	public static int GetStringLength(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return 0;
		}
		int length = 0;
		for (int i = 0; i < str.Length; i++)
		{
			char c = str[i];
			if (char.IsHighSurrogate(c) && i + 1 < str.Length && char.IsLowSurrogate(str[i + 1]))
			{
				i++;
				length += 2;
			}
			else if (c <= '\u007f' || (c >= '\uff61' && c <= '\uff9f'))
			{
				length += 1;
			}
			else
			{
				length += 2;
			}
		}
		return length;
	}
}
