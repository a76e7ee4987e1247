// Stands in for the engine's WWW and WWWForm: real HTTP through HttpClient, finishing in the background.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		StringBuilder body = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (body.Length > 0) body.Append('&');
			body.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
		}
		internal byte[] data { get { return Encoding.UTF8.GetBytes(body.ToString()); } }
		internal Dictionary<string, string> headers
		{
			get
			{
				Dictionary<string, string> h = new Dictionary<string, string>();
				h["Content-Type"] = "application/x-www-form-urlencoded";
				return h;
			}
		}
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		volatile bool done;
		string err;
		byte[] data = new byte[0];
		Dictionary<string, string> respHeaders = new Dictionary<string, string>();

		public WWW(string url) : this(url, (byte[])null, (Dictionary<string, string>)null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, ToDictionary(headers)) { }
		WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			Task.Run(() => Fetch(url, postData, headers));
		}

		static Dictionary<string, string> ToDictionary(Hashtable h)
		{
			if (h == null) return null;
			Dictionary<string, string> d = new Dictionary<string, string>();
			foreach (DictionaryEntry e in h) d[e.Key.ToString()] = e.Value == null ? "" : e.Value.ToString();
			return d;
		}

		/// <summary>
		/// The version is ignored and nothing is cached, so every call downloads again, unlike
		/// Unity, which keeps a versioned cache.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				if (url.StartsWith("file://"))
				{
					data = await File.ReadAllBytesAsync(new Uri(url).LocalPath, cancel.Token);
					return;
				}
				HttpRequestMessage req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
				if (postData != null) req.Content = new ByteArrayContent(postData);
				if (headers != null)
					foreach (KeyValuePair<string, string> h in headers)
						if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
						{
							req.Content.Headers.Remove(h.Key);
							req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
				using (HttpResponseMessage resp = await client.SendAsync(req, cancel.Token))
				{
					Dictionary<string, string> rh = new Dictionary<string, string>();
					rh["STATUS"] = "HTTP/" + resp.Version + " " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
					foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Content.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					respHeaders = rh;
					data = await resp.Content.ReadAsByteArrayAsync(cancel.Token);
					if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				err = e is OperationCanceledException ? "Aborted" : e.Message;
			}
			finally
			{
				done = true;
			}
		}

		public bool isDone { get { return done; } }
		public string error { get { return done ? err : null; } }
		/// <summary>
		/// Progress jumps from 0 straight to 1 on completion, unlike Unity, which reports the
		/// fraction downloaded as the download runs.
		/// </summary>
		public float progress { get { return done ? 1f : 0f; } }
		public byte[] bytes { get { return done ? data : new byte[0]; } }
		public string text
		{
			get
			{
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}
		public Dictionary<string, string> responseHeaders { get { return done ? respHeaders : new Dictionary<string, string>(); } }
		// The stand-in cannot read a bundle's content: the placeholder bundle file says what it holds (see AssetBundle).
		public AssetBundle assetBundle { get { return done && err == null ? new AssetBundle(data) : null; } }

		public void Dispose()
		{
			if (!done) cancel.Cancel();
		}
	}
}
