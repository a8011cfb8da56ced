using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The game's own extension methods on string.
/// </summary>
public static class StringExtensions
{
	/// <summary>
	/// MD5 of the text's UTF-8 bytes, as 32 lower-case hex digits. Used where a value (the device
	/// UUID) must be sent without its raw form.
	/// </summary>
	public static string Md5(this string self)
	{
		using (MD5 md5 = MD5.Create())
		{
			byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(self));
			StringBuilder sb = new StringBuilder(hash.Length * 2);
			foreach (byte b in hash)
			{
				sb.Append(b.ToString("x2"));
			}
			return sb.ToString();
		}
	}
}
