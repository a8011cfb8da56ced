// Stand-in of the StoreKit binding's NSError (iOS only, never reached on this platform): it matches no error code.
public class NSError
{
	public bool Matches(SKError code)
	{
		return false;
	}

	public bool Matches(BFBStoreKitError code)
	{
		return false;
	}
}
