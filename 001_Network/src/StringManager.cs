using System;
using System.Text;

/// <summary>
/// String conversions for URL queries.
/// </summary>
public static class StringManager
{
	/// <summary>
	/// The text's UTF-8 bytes in Base64 (an encoding, not a cipher: anyone can decode it).
	/// </summary>
	public static string Base64Encrypt(string text)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
	}
}
