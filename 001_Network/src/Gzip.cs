/// <summary>
/// gzip of a request body before it is encrypted (NetworkManager.EncryptAes).
/// </summary>
public static class Gzip
{
	public static byte[] Compress(byte[] data)
	{
		return Ionic.Zlib.GZipStream.CompressBuffer(data);
	}
}
