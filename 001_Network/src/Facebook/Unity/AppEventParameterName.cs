/*
 * Holds eleven parameter name strings as static fields; without initializers, each stays null
 * until assigned.
 */
namespace Facebook.Unity
{
	public static class AppEventParameterName
	{
		public static string ContentID;

		public static string ContentType;

		public static string Currency;

		public static string Description;

		public static string Level;

		public static string MaxRatingValue;

		public static string NumItems;

		public static string PaymentInfoAvailable;

		public static string RegistrationMethod;

		public static string SearchString;

		public static string Success;
	}
}
