/*
 * Two player types numbered 0 and 1; Kind equals 2.
 */
namespace PlayerAvatar
{
	public enum PlayerType
	{
		FieldPlayer,
		GoalKeeper,
		Kind
	}
}
