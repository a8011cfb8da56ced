/*
 * Event identifiers passed to TrackEvent. NONE is 0 and the rest count up implicitly, so inserting
 * a member renumbers every later one.
 */
namespace TrackingServices
{
	public enum TrackingEvents
	{
		NONE,
		BILLING,
		BILLING_1,
		BILLING_3,
		BILLING_6,
		BILLING_10,
		BILLING_25,
		BILLING_50,
		BILLING_54,
		CREATE_CLUB,
		CUP_TUT,
		CUP_BEG,
		LEVEL_C10,
		LEVEL_C20,
		LEVEL_C30,
		LEVEL_C40,
		LEVEL_C50,
		LEVEL_C60,
		LEVEL_C70,
		LEVEL_C80,
		LEVEL_C90,
		LEVEL_C100,
		LEVEL_C110,
		LEVEL_C120,
		LEVEL_C130,
		LEVEL_C140,
		LEVEL_C150,
		LEVEL_C160,
		LEVEL_C170,
		LEVEL_C180,
		LEVEL_C190,
		LEVEL_C200,
		LICENCE_B,
		LICENCE_C,
		TUT_SKIP_1
	}
}
