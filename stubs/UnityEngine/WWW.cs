// Stand-in for the Unity 4 engine (UnityEngine.dll): WWW, written from this project's callers. http(s) URLs are
// fetched for real with HttpClient (default proxy, so http_proxy is honoured), file:// URLs are read from disk.
// The request runs in the background from the constructor; to keep runs repeatable, a WWW becomes done at the
// start of the first Host.Step() after it was made (that step waits for the transfer to finish).
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		sealed class Result { public byte[] bytes; public string error; }

		readonly string m_url;
		readonly Task<Result> m_task;
		bool m_done;
		byte[] m_bytes;
		string m_error;

		public WWW(string url)
		{
			m_url = url;
			m_task = Start(url);
			World.pendingWWW.Add(this);
		}

		static Task<Result> Start(string url)
		{
			Uri uri;
			if (url == null || !Uri.TryCreate(url, UriKind.Absolute, out uri))
				return Task.FromResult(new Result { error = "malformed URL: " + url });
			if (uri.IsFile)
			{
				string path = uri.LocalPath;
				return Task.Run(() =>
				{
					try { return new Result { bytes = File.ReadAllBytes(path) }; }
					catch (Exception) { return new Result { error = "Couldn't open file " + path }; }
				});
			}
			if (uri.Scheme != "http" && uri.Scheme != "https")
				return Task.FromResult(new Result { error = "unsupported URL: " + url });
			return Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage resp = await s_http.GetAsync(uri))
					{
						byte[] body = await resp.Content.ReadAsByteArrayAsync();
						if (!resp.IsSuccessStatusCode)
							return new Result { bytes = body, error = (int)resp.StatusCode + " " + resp.ReasonPhrase };
						return new Result { bytes = body };
					}
				}
				catch (Exception e)
				{
					Exception inner = e;
					while (inner.InnerException != null) inner = inner.InnerException;
					return new Result { error = inner.Message };
				}
			});
		}

		// Waits for the transfer and makes the result visible (called by the host at the start of a frame).
		internal void Settle()
		{
			if (m_done) return;
			Result r;
			try { r = m_task.Wait(TimeSpan.FromSeconds(60)) ? m_task.Result : new Result { error = "Request timeout" }; }
			catch (Exception e) { r = new Result { error = e.Message }; }
			m_bytes = r.bytes ?? new byte[0];
			m_error = r.error;
			m_done = true;
		}

		public string url { get { return m_url; } }
		public bool isDone { get { return m_done; } }
		public float progress { get { return m_done ? 1f : 0f; } }
		public string error { get { return m_done ? m_error : null; } }
		public byte[] bytes { get { return m_done ? m_bytes : new byte[0]; } }
		public int size { get { return bytes.Length; } }
		public string text
		{
			get
			{
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return System.Text.Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}

		string FileName()
		{
			Uri uri;
			if (m_url != null && Uri.TryCreate(m_url, UriKind.Absolute, out uri)) return Path.GetFileName(Uri.UnescapeDataString(uri.AbsolutePath));
			return "";
		}

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(2, 2);
				LoadImageIntoTexture(t);
				return t;
			}
		}

		public void LoadImageIntoTexture(Texture2D tex)
		{
			if (tex == null) return;
			tex.LoadImage(bytes);
			tex.name = FileName();
		}

		public AudioClip audioClip { get { return AudioClip.FromWav(FileName(), bytes); } }

		public void Dispose() { }

	}
}
