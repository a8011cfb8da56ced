/*
 * Converts StoreKit NSError values into the purchase manager's own IapError codes.
 */
namespace Miladex.Bfb.InAppPurchase
{
    internal static class BFBStoreKitExtensions
    {
        /// <summary>
        /// Tests the error against each known code in order and returns the first match. An error
        /// matching PaymentCancelled becomes IapError.PaymentCancelled. BFBStoreKitError.None is
        /// checked first, so a no-error value maps to IapError.None.
        /// </summary>
        internal static IapManager.IapError ToIapError(this NSError nsError)
        {
			if (nsError.Matches (BFBStoreKitError.None)) {
				return IapManager.IapError.None;
			}
			if (nsError.Matches (SKError.Unknown)) {
				return IapManager.IapError.Unknown;
			}
			if (nsError.Matches (SKError.ClientInvalid)) {
				return IapManager.IapError.ClientInvalid;
			}
			if (nsError.Matches (SKError.PaymentCancelled)) {
				return IapManager.IapError.PaymentCancelled;
			}
			if (nsError.Matches (SKError.PaymentInvalid)) {
				return IapManager.IapError.PaymentInvalid;
			}
			if (nsError.Matches (SKError.PaymentNotAllowed)) {
				return IapManager.IapError.PaymentNotAllowed;
			}
			if (nsError.Matches (SKError.StoreProductNotAvailable)) {
				return IapManager.IapError.StoreProductNotAvailable;
			}
			if (nsError.Matches (BFBStoreKitError.TransactionNotFound)) {
				return IapManager.IapError.TransactionNotFound;
			}
			// Any code not matched above falls back to Unknown, the same value an explicit
			// SKError.Unknown gets.
			return IapManager.IapError.Unknown;
        }
    }
}
