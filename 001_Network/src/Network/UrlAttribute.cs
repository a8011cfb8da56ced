/*
 * Attaches a URL string to enum members; the GetUrl extension reads it back through
 * LabelAttributeBase.Get.
 */
namespace Network
{
	public class UrlAttribute : LabelAttributeBase
	{
		public UrlAttribute(string str)
			: base(str)
		{
		}
	}

	public static class UrlAttributeExtensions
	{
		public static string GetUrl(this System.Enum value)
		{
			return LabelAttributeBase.Get<UrlAttribute>(value);
		}
	}
}
