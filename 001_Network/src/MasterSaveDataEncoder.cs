using System;
using System.IO;
using System.Security.Cryptography;

/// <summary>
/// The encryption of the master data files: the tables the server's packs hold (".enc"), the
/// tables bundled as resources, and the tables this client saves after setup. A file is 16 salt
/// bytes followed by the data in AES-256-CBC with PKCS7 padding. Key and IV are derived from the
/// salt and the common key string, the same way as for a request body (NetworkManager), so any
/// holder of the client's common key can build a file the client reads.
/// </summary>
public static class MasterSaveDataEncoder
{
	/// <summary>
	/// Bytes of salt in front of the encrypted data.
	/// </summary>
	public static readonly int SALT_SIZE = 16;

	/// <summary>
	/// Encrypts bytes with a fresh random salt.
	/// </summary>
	public static byte[] encode(byte[] bytes)
	{
		byte[] salt = new byte[SALT_SIZE];
		using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
		{
			rng.GetBytes(salt);
		}

		byte[] body;
		using (Aes aes = CreateAes(salt))
		using (ICryptoTransform encryptor = aes.CreateEncryptor())
		{
			body = encryptor.TransformFinalBlock(bytes, 0, bytes.Length);
		}

		byte[] result = new byte[SALT_SIZE + body.Length];
		Buffer.BlockCopy(salt, 0, result, 0, SALT_SIZE);
		Buffer.BlockCopy(body, 0, result, SALT_SIZE, body.Length);
		return result;
	}

	/// <summary>
	/// Decrypts bin. On success set_data gets the plain bytes and then set_result gets true; data
	/// shorter than the salt gives set_result false alone. Data that is not a master data file
	/// (wrong key or padding) throws.
	/// </summary>
	public static void decode(byte[] bin, Action<byte[]> set_data, Action<bool> set_result)
	{
		if (bin == null || bin.Length < SALT_SIZE)
		{
			set_result(false);
			return;
		}

		byte[] salt = new byte[SALT_SIZE];
		Buffer.BlockCopy(bin, 0, salt, 0, SALT_SIZE);

		byte[] plain;
		using (Aes aes = CreateAes(salt))
		using (ICryptoTransform decryptor = aes.CreateDecryptor())
		{
			plain = decryptor.TransformFinalBlock(bin, SALT_SIZE, bin.Length - SALT_SIZE);
		}

		set_data(plain);
		set_result(true);
	}

	/// <summary>
	/// The same as decode, returning the plain bytes.
	/// </summary>
	public static byte[] decode(byte[] bin)
	{
		byte[] plain = null;
		bool result = false;
		decode(bin, (_deco) => { plain = _deco; }, (_ret) => { result = _ret; });
		return result ? plain : null;
	}

	private static Aes CreateAes(byte[] salt)
	{
		byte[] key, iv;
		A.af.apm(A.c.aaq(23058), salt, 256, out key, 128, out iv);

		Aes aes = Aes.Create();
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		aes.Key = key;
		aes.IV = iv;
		return aes;
	}
}
