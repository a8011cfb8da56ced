/*
 * Holds the result codes for logging a Flurry analytics event, where None is 0, failure is -1 and
 * positive codes name outcomes, plus a two-value user gender.
 */
namespace Miladex
{
	public enum FlurryEventRecourdStatus
	{
		None = 0,
		FlurryEventFailed = -1,
		FlurryEventLogCountExceeded = 1,
		FlurryEventLoggingDelayed = 2,
		FlurryEventParamsCountExceeded = 3,
		FlurryEventRecorded = 4,
		FlurryEventUniqueCountExceeded = 5,
	}

	public enum UserGender
	{
		MALE = 0,
		FEMALE = 1,
	}
}
