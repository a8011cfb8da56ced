/*
 * Groups fourteen event name strings as static fields; none has an initializer, so each reads null
 * until some code assigns it.
 */
namespace Facebook.Unity
{
	public static class AppEventName
	{
		public static string AchievedLevel;

		public static string ActivatedApp;

		public static string AddedPaymentInfo;

		public static string AddedToCart;

		public static string AddedToWishlist;

		public static string CompletedRegistration;

		public static string CompletedTutorial;

		public static string InitiatedCheckout;

		public static string Purchased;

		public static string Rated;

		public static string Searched;

		public static string SpentCredits;

		public static string UnlockedAchievement;

		public static string ViewedContent;
	}
}
