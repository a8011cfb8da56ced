/// <summary>
/// Which dialogs of a request's result play the error sound.
/// </summary>
public static class ResultSoundManager
{
	/// <summary>
	/// True for an error status. A dialog opened with SUCCESS (a notice that is not a failed
	/// request) stays silent.
	/// </summary>
	public static bool IsResultSound(Network.StatusCode statusCode)
	{
		return statusCode != Network.StatusCode.SUCCESS;
	}
}
