// Stand-in for the Unity engine: WWW, a real HTTP request (GET, or POST with data and headers) through HttpClient, which honours http_proxy
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		// One client per http_proxy setting, read at each request, so a run (or a test) can point it at a server.
		static readonly Dictionary<string, HttpClient> clients = new Dictionary<string, HttpClient>();

		static HttpClient Client()
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? "";
			lock (clients)
			{
				HttpClient c;
				if (!clients.TryGetValue(proxy, out c))
				{
					HttpClientHandler handler = new HttpClientHandler();
					handler.UseProxy = proxy.Length > 0;
					if (proxy.Length > 0) handler.Proxy = new System.Net.WebProxy(proxy);
					c = new HttpClient(handler);
					c.Timeout = TimeSpan.FromSeconds(30);
					clients[proxy] = c;
				}
				return c;
			}
		}

		readonly object gate = new object();
		byte[] responseBytes;
		string responseError;
		bool done;

		public readonly string url;

		public WWW(string url)
		{
			this.url = url;
			Start(null, null);
		}

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			this.url = url;
			Dictionary<string, string> h = new Dictionary<string, string>();
			if (headers != null)
				foreach (DictionaryEntry e in headers)
					h[e.Key.ToString()] = e.Value == null ? "" : e.Value.ToString();
			Start(postData ?? new byte[0], h);
		}

		// True once the response (or the failure) is in.
		public bool isDone
		{
			get { lock (gate) return done; }
		}

		// Null on success; the failure or the HTTP status otherwise.
		public string error
		{
			get { lock (gate) return done ? responseError : null; }
		}

		public byte[] bytes
		{
			get
			{
				lock (gate)
					return done && responseBytes != null ? responseBytes : new byte[0];
			}
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}

		// There is no audio decoding here: a blank clip.
		public AudioClip GetAudioClip(bool threeD)
		{
			return new AudioClip();
		}

		/// <summary>
		/// Does nothing in this stub, so a request still in flight runs on to the end; in Unity,
		/// disposing a WWW aborts a download that is still running and frees its resources.
		/// </summary>
		public void Dispose()
		{
		}

		void Start(byte[] postData, Dictionary<string, string> headers)
		{
			HttpRequestMessage request;
			try
			{
				request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null)
				{
					ByteArrayContent content = new ByteArrayContent(postData);
					content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					request.Content = content;
				}
				if (headers != null)
				{
					foreach (KeyValuePair<string, string> h in headers)
					{
						if (request.Content != null && h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
						{
							request.Content.Headers.Remove("Content-Type");
							request.Content.Headers.TryAddWithoutValidation("Content-Type", h.Value);
						}
						else
						{
							request.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					}
				}
			}
			catch (Exception e)
			{
				Finish(null, e.Message);
				return;
			}
			Task.Run(() => Send(request));
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await Client().SendAsync(request).ConfigureAwait(false))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					string err = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
					Finish(body, err);
				}
			}
			catch (Exception e)
			{
				Exception inner = e;
				while (inner.InnerException != null)
					inner = inner.InnerException;
				Finish(null, inner.Message);
			}
			finally
			{
				request.Dispose();
			}
		}

		void Finish(byte[] body, string err)
		{
			lock (gate)
			{
				responseBytes = body;
				responseError = err;
				done = true;
			}
		}
	}
}
