/*
 * Thirteen colors numbered 0 to 12, then EtcStart 30, Kind 40.
 */
namespace PlayerAvatar
{
	public enum ColorType
	{
		Red,
		Blue,
		Green,
		Yellow,
		White,
		Black,
		Purple,
		Orange,
		Aquamarine,
		Pink,
		NavyBlue,
		Gray,
		Gold,
		EtcStart = 30,
		Kind = 40
	}
}
