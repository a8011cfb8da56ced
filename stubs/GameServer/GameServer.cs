// Stand-in of the game's server: a plain HTTP listener on loopback that answers the client's API
// paths from one player's state and serves the master data packs. It is not the real server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace LocalServer
{
	/// <summary>
	/// The server stand-in. Start it on a free loopback port, point the client at it, dispose it at
	/// the end:
	/// <code>
	/// var server = GameServer.Start(dataFolder);
	/// NetworkManager.ServerPublicKey = server.PublicKeyModulus;
	/// NetworkManager.Instance.SetProtocolInfo(server.BaseUrl, server.BaseUrl, "", "", server.BaseUrl, "");
	/// ...
	/// server.Dispose();
	/// </code>
	/// Requests are read as NetworkManager sends them: the path is the API path ([Url] of
	/// Common.ApiType), followed by the RSA-wrapped salt and the user id behind the hidden-string
	/// query tokens; the body is AES-256-CBC of the gzipped JSON, with key and IV derived from the
	/// salt by the client's own helper. Replies are JSON text (gzipped when the client asks for it),
	/// holding "status_code" and the keys the message reads.
	/// </summary>
	public sealed class GameServer : IDisposable
	{
		/// <summary>Folder of the master data packs in the URL space of this server.</summary>
		public const string PACK_FOLDER = "master/";

		/// <summary>
		/// Folder of the asset bundles in the URL space of this server (the asset root's
		/// "resources/ast/", as AssetBundleLoader.GetURL builds it).
		/// </summary>
		public const string ASSET_FOLDER = "resources/ast/";

		private readonly HttpListener m_listener;
		private readonly RSA m_rsa;
		private readonly Api m_api;
		private readonly MasterData m_master;
		private readonly Task m_loop;

		/// <summary>The loopback port the server listens on.</summary>
		public int Port { get; private set; }

		/// <summary>"http://127.0.0.1:port/": the API root and the asset root (ends with '/').</summary>
		public string BaseUrl { get; private set; }

		/// <summary>
		/// Modulus of the server's RSA public key (2048 bits, big-endian; exponent 65537): the value
		/// of NetworkManager.ServerPublicKey.
		/// </summary>
		public byte[] PublicKeyModulus { get; private set; }

		/// <summary>The player's state (seeded from player.json), for tests that look at it.</summary>
		public PlayerState State { get { return m_api.State; } }

		/// <summary>
		/// Starts the server on a free loopback port. dataFolder holds player.json and master/*.csv;
		/// null takes the copy beside this assembly (GameServerData).
		/// </summary>
		public static GameServer Start(string dataFolder = null)
		{
			if (dataFolder == null)
			{
				dataFolder = Path.Combine(AppContext.BaseDirectory, "GameServerData");
			}
			return new GameServer(dataFolder);
		}

		private GameServer(string dataFolder)
		{
			Port = FreePort();
			BaseUrl = "http://127.0.0.1:" + Port + "/";

			m_rsa = RSA.Create(2048);
			PublicKeyModulus = m_rsa.ExportParameters(false).Modulus;

			m_master = new MasterData(Path.Combine(dataFolder, "master"), BaseUrl + PACK_FOLDER);
			m_api = new Api(PlayerState.Load(Path.Combine(dataFolder, "player.json")), m_master, BaseUrl);

			m_listener = new HttpListener();
			m_listener.Prefixes.Add(BaseUrl);
			m_listener.Start();
			m_loop = Task.Run(Loop);
		}

		/// <summary>
		/// Writes the master table files ("&lt;table&gt;_o0_r0_&lt;all|language&gt;.enc", the files
		/// of the pack) into folder, for the host to offer as the client's bundled tables
		/// (Resources "MasterData/…"), which the title reads before the first download.
		/// </summary>
		public void WriteMasterFiles(string folder)
		{
			m_master.WriteFiles(folder);
		}

		/// <summary>Stops listening and waits for the request in hand to finish.</summary>
		public void Dispose()
		{
			if (!m_listener.IsListening)
			{
				return;
			}
			m_listener.Stop();
			m_loop.Wait();
			m_listener.Close();
			m_rsa.Dispose();
		}

		private static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		/// <summary>
		/// One request at a time, as the client sends them (NetworkManager allows one in flight).
		/// </summary>
		private async Task Loop()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = await m_listener.GetContextAsync().ConfigureAwait(false);
				}
				catch (Exception)
				{
					// Stop() ends the wait with an exception.
					return;
				}
				try
				{
					Handle(context);
				}
				catch (Exception e)
				{
					// A request that Stop() cut off has no response left to answer.
					if (!m_listener.IsListening)
					{
						return;
					}
					Console.Error.WriteLine("[GameServer] " + e);
					context.Response.StatusCode = 500;
				}
				finally
				{
					context.Response.Close();
				}
			}
		}

		private void Handle(HttpListenerContext context)
		{
			string path = context.Request.RawUrl.TrimStart('/');

			// A master data pack (downloaded with WWW, a plain GET).
			if (path.StartsWith(PACK_FOLDER, StringComparison.Ordinal))
			{
				byte[] pack = m_master.GetPack(path.Substring(PACK_FOLDER.Length));
				if (pack == null)
				{
					context.Response.StatusCode = 404;
					return;
				}
				context.Response.ContentType = "application/zip";
				Write(context.Response, pack);
				return;
			}

			// An asset bundle (downloaded with WWW, a plain GET).
			if (path.StartsWith(ASSET_FOLDER, StringComparison.Ordinal))
			{
				byte[] bundle = m_master.GetAssetBundle(path.Substring(ASSET_FOLDER.Length));
				if (bundle == null)
				{
					context.Response.StatusCode = 404;
					return;
				}
				context.Response.ContentType = "application/octet-stream";
				Write(context.Response, bundle);
				return;
			}

			// An API call: "<path><token 23123><salt><token 23134><user id>".
			string keyToken = A.c.aaq(23123);
			string userToken = A.c.aaq(23134);
			string wrappedSalt = null;
			int at = path.IndexOf(keyToken, StringComparison.Ordinal);
			if (at >= 0)
			{
				wrappedSalt = path.Substring(at + keyToken.Length);
				path = path.Substring(0, at);
				int user = wrappedSalt.IndexOf(userToken, StringComparison.Ordinal);
				if (user >= 0)
				{
					wrappedSalt = wrappedSalt.Substring(0, user);
				}
				wrappedSalt = Uri.UnescapeDataString(wrappedSalt);
			}

			IDictionary request = new Dictionary<string, object>();
			if (wrappedSalt != null)
			{
				byte[] body;
				using (MemoryStream input = new MemoryStream())
				{
					context.Request.InputStream.CopyTo(input);
					body = input.ToArray();
				}
				string json = Encoding.UTF8.GetString(DecryptBody(body, wrappedSalt));
				request = MiniJSON.Json.Deserialize(json) as IDictionary ?? request;
			}

			Dictionary<string, object> answer = m_api.Call(Uri.UnescapeDataString(path), request);
			if (answer == null)
			{
				context.Response.StatusCode = 404;
				return;
			}
			string reply = MiniJSON.Json.Serialize(answer);
			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			context.Response.ContentType = "application/json; charset=utf-8";

			// The client asks for gzip with header 23194 = 18170 and gunzips when the reply carries
			// header 18137 = 18170.
			if (context.Request.Headers[A.c.aaq(23194)] == A.c.aaq(18170))
			{
				using (MemoryStream zipped = new MemoryStream())
				{
					using (GZipStream gzip = new GZipStream(zipped, CompressionMode.Compress, true))
					{
						gzip.Write(bytes, 0, bytes.Length);
					}
					bytes = zipped.ToArray();
				}
				context.Response.Headers.Add(A.c.aaq(18137), A.c.aaq(18170));
			}
			Write(context.Response, bytes);
		}

		/// <summary>
		/// The reverse of NetworkManager's hybrid encryption: RSA (PKCS#1 v1.5) unwraps the 16-byte
		/// salt, A.af.apm derives the AES key and IV from it and the common key string, then the
		/// body is decrypted and gunzipped.
		/// </summary>
		private byte[] DecryptBody(byte[] body, string wrappedSalt)
		{
			byte[] salt = m_rsa.Decrypt(Convert.FromBase64String(wrappedSalt), RSAEncryptionPadding.Pkcs1);
			byte[] key, iv;
			A.af.apm(A.c.aaq(23058), salt, 256, out key, 128, out iv);

			byte[] zipped;
			using (Aes aes = Aes.Create())
			{
				aes.Key = key;
				aes.IV = iv;
				aes.Mode = CipherMode.CBC;
				aes.Padding = PaddingMode.PKCS7;
				using (ICryptoTransform decryptor = aes.CreateDecryptor())
				{
					zipped = decryptor.TransformFinalBlock(body, 0, body.Length);
				}
			}
			using (GZipStream gzip = new GZipStream(new MemoryStream(zipped), CompressionMode.Decompress))
			using (MemoryStream plain = new MemoryStream())
			{
				gzip.CopyTo(plain);
				return plain.ToArray();
			}
		}

		private static void Write(HttpListenerResponse response, byte[] bytes)
		{
			response.StatusCode = 200;
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
		}
	}
}
