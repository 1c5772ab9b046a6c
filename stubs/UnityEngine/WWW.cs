// Stand-in for the engine's WWW: a real HTTP GET, done before the constructor returns. The setting
// WWW_SERVER (for example http://127.0.0.1:8765) replaces the scheme and host of every URL.
using System;
using System.Net.Http;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		byte[] bytes;
		public string error { get; }

		public WWW(string url)
		{
			string server = Environment.GetEnvironmentVariable("WWW_SERVER");
			if (!string.IsNullOrEmpty(server))
			{
				var u = new Uri(url);
				url = server.TrimEnd('/') + u.PathAndQuery;
			}
			try
			{
				using HttpResponseMessage r = client.GetAsync(url).GetAwaiter().GetResult();
				if (r.IsSuccessStatusCode) bytes = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				else error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}

		public string text => bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes);
		public Texture2D texture => new Texture2D(bytes);
	}
}
