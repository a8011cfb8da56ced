/// <summary>
/// Buffer sizes of the master save data reader and writer.
/// </summary>
public static class MSBW
{
	/// <summary>
	/// Bytes read from a file in one call; it affects only speed.
	/// </summary>
	private const int READ_BUFFER_SIZE = 64 * 1024;

	public static int MSBW_ReadBuffer_Size()
	{
		return READ_BUFFER_SIZE;
	}
}
