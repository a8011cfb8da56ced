/*
 * Three main parts, each with a name format and identifier; Kind equals 3.
 */
namespace PlayerAvatar
{
	public enum MainPart
	{
		[NameFormatAttribute("body{0:d2}")]
		[IdntAttribute("body")]
		Body,
		[IdntAttribute("head")]
		[NameFormatAttribute("head{0:d3}")]
		Head,
		[NameFormatAttribute("hair{0:d3}")]
		[IdntAttribute("hair")]
		Hair,
		Kind
	}
}
