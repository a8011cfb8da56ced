using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace A
{
	/// <summary>
	/// Helpers of this part: request key derivation, the user hash, the master storage folder and
	/// posing an animator.
	/// </summary>
	public static class af
	{
		/// <summary>
		/// Derives a key and an IV from a pass phrase and a salt (PBKDF2 with HMAC-SHA1 and 1000
		/// rounds, the pass phrase as UTF-8): the first keyBits/8 bytes are the key, the next ivBits/8
		/// bytes the IV. The receiver repeats the same derivation with the salt it was sent.
		/// </summary>
		public static void apm(string pass, byte[] salt, int keyBits, out byte[] key, int ivBits, out byte[] iv)
		{
			byte[] bytes = Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(pass), salt, 1000, HashAlgorithmName.SHA1, keyBits / 8 + ivBits / 8);
			key = new byte[keyBits / 8];
			iv = new byte[ivBits / 8];
			Array.Copy(bytes, 0, key, 0, key.Length);
			Array.Copy(bytes, key.Length, iv, 0, iv.Length);
		}

		/// <summary>
		/// The user hash: SHA-256 of the numeric user id and the user id string NetworkManager holds.
		/// </summary>
		public static byte[] app(int userId, string uid)
		{
			using (SHA256 sha = SHA256.Create())
			{
				return sha.ComputeHash(Encoding.UTF8.GetBytes(userId.ToString() + ":" + uid));
			}
		}

		/// <summary>
		/// Folder where the master data packs are downloaded and unpacked and the tables are saved,
		/// with a trailing separator: the save folder, whose files the title's re-download clears
		/// (TitleScene.dlDataClear), so the tables are downloaded again. The folder is made if it is
		/// missing, as the pack setup lists it.
		/// </summary>
		public static string aov()
		{
			string folder = Application.persistentDataPath;
			Directory.CreateDirectory(folder);
			return folder + Path.DirectorySeparatorChar;
		}

		/// <summary>
		/// Puts the animator on a state at a normalized time of the given layer.
		/// </summary>
		public static void aqh(Animator animator, string stateName, int layer, float normalizedTime)
		{
			animator.Play(stateName, layer, normalizedTime);
		}
	}
}
