// Stand-in of the StoreKit binding's own error codes (iOS only, never reached on this platform).
public enum BFBStoreKitError
{
	None,
	TransactionNotFound
}
