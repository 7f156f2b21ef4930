// Stand-in for Unity's WWW (the Unity player is not rebuilt): a real HTTP GET, or POST with body and headers, through
// HttpClient, started at construction. UNITY_HOST_MAP (host=127.0.0.1:PORT[,...]) sends a request for a mapped host
// to that address over plain HTTP, keeping path and query.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task task;
		string _text = "", _error;

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			var req = new HttpRequestMessage(postData is null ? HttpMethod.Get : HttpMethod.Post, Map(url));
			if (postData is not null)
				req.Content = new ByteArrayContent(postData);
			foreach (var (k, v) in headers ?? new Dictionary<string, string>())
				if (!k.StartsWith("Content-", StringComparison.OrdinalIgnoreCase) || req.Content?.Headers.TryAddWithoutValidation(k, v) != true)
					req.Headers.TryAddWithoutValidation(k, v);
			task = Send(req);
		}

		async Task Send(HttpRequestMessage req)
		{
			try
			{
				using var res = await client.SendAsync(req);
				var body = await res.Content.ReadAsStringAsync();
				if ((int)res.StatusCode >= 400)
					_error = (int)res.StatusCode + " " + res.ReasonPhrase;
				_text = body;
			}
			catch (Exception e)
			{
				_error = e.InnerException?.Message ?? e.Message;
			}
		}

		static Uri Map(string url)
		{
			var uri = new Uri(url);
			var map = (Environment.GetEnvironmentVariable("UNITY_HOST_MAP") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(e => e.Split('=', 2)).Where(e => e.Length == 2);
			var to = map.FirstOrDefault(e => e[0].Trim().Equals(uri.Host, StringComparison.OrdinalIgnoreCase));
			return to is null ? uri : new Uri("http://" + to[1].Trim() + uri.PathAndQuery);
		}

		public bool isDone => task.IsCompleted;
		public string text => isDone ? _text : "";
		public string error => isDone ? _error : null;
		public override bool keepWaiting => !isDone;
	}
}
