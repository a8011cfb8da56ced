// Stand-in of the engine (UnityEngine): WWW, a real HTTP GET through HttpClient (file:// URLs read the file).
// The request runs on a worker thread; isDone turns true once everything else is set.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_client = new HttpClient();

		readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
		volatile bool m_isDone;
		string m_error;
		byte[] m_bytes = new byte[0];
		Dictionary<string, string> m_headers = new Dictionary<string, string>();

		public WWW(string url) { ThreadPool.QueueUserWorkItem(_ => Fetch(url)); }

		void Fetch(string url)
		{
			try
			{
				Uri uri = new Uri(url);
				if (uri.IsFile) { m_bytes = System.IO.File.ReadAllBytes(uri.LocalPath); return; }
				using (HttpResponseMessage response = s_client.GetAsync(uri, m_cancel.Token).GetAwaiter().GetResult())
				{
					Dictionary<string, string> headers = new Dictionary<string, string>();
					headers["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers) { headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value); }
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers)
					{
						headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					}
					m_bytes = response.Content.ReadAsByteArrayAsync(m_cancel.Token).GetAwaiter().GetResult();
					m_headers = headers;
					if (!response.IsSuccessStatusCode) { m_error = (int)response.StatusCode + " " + response.ReasonPhrase; }
				}
			}
			catch (Exception e) { m_error = e is OperationCanceledException ? "Aborted" : e.GetBaseException().Message; }
			finally { m_isDone = true; }
		}

		public bool isDone { get { return m_isDone; } }

		/// <summary>
		/// Reads 0 until the request ends and then 1, whereas Unity's WWW reports the share
		/// downloaded so far.
		/// </summary>
		public float progress { get { return m_isDone ? 1f : 0f; } }

		public string error { get { return m_isDone ? m_error : null; } }

		public byte[] bytes { get { return m_isDone ? m_bytes : new byte[0]; } }

		public string text
		{
			get
			{
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return System.Text.Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}

		public Dictionary<string, string> responseHeaders { get { return m_isDone ? m_headers : new Dictionary<string, string>(); } }

		// The image's size is read from its header; its pixels stay blank (nothing is drawn here).
		public Texture2D textureNonReadable
		{
			get
			{
				Texture2D texture = new Texture2D(2, 2);
				LoadImageIntoTexture(texture);
				return texture;
			}
		}

		public void LoadImageIntoTexture(Texture2D texture)
		{
			if (Png.ReadSize(bytes, out int width, out int height)) { texture.Resize(width, height); }
			else { texture.Resize(8, 8); }
		}

		public override bool keepWaiting { get { return !m_isDone; } }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }

		public void Dispose() { m_cancel.Cancel(); }
	}

	// The fields of a form post (kept; this stand-in posts nothing itself).
	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, object>> m_fields = new List<KeyValuePair<string, object>>();

		public void AddField(string fieldName, string value) { m_fields.Add(new KeyValuePair<string, object>(fieldName, value)); }

		public void AddBinaryData(string fieldName, byte[] contents, string fileName)
		{
			// The file name is dropped here, while Unity's form sends it with the field.
			m_fields.Add(new KeyValuePair<string, object>(fieldName, contents));
		}
	}
}
