// Stand-in of StoreKit's SKErrorCode values (iOS only, never reached on this platform).
public enum SKError
{
	Unknown,
	ClientInvalid,
	PaymentCancelled,
	PaymentInvalid,
	PaymentNotAllowed,
	StoreProductNotAvailable
}
