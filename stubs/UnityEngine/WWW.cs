// Stand-in for Unity's engine API (UnityEngine.dll): WWW — a real HTTP GET started at construction that completes on a later
// frame (the frame loop waits for it), or fails there when Application.internetReachability is NotReachable;
// https://HOST/PATH goes to EngineHost.ServerUrl + "/HOST/PATH" when that is set.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWW : CustomYieldInstruction, IDisposable {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		internal static readonly List<WWW> pending = new List<WWW>();
		readonly Task<(byte[] data, string error)> request;
		byte[] data;

		public WWW(string url) {
			string target = url;
			if (!string.IsNullOrEmpty(EngineHost.ServerUrl) && url.StartsWith("https://"))
				target = EngineHost.ServerUrl.TrimEnd('/') + "/" + url.Substring("https://".Length);
			request = Application.internetReachability == NetworkReachability.NotReachable
				? Task.FromResult<(byte[], string)>((null, "Unable to resolve host")) : Task.Run(() => Get(target));
			pending.Add(this);
		}

		public bool isDone { get; private set; }
		/// <summary>Null until done; then null on success, "404 Not Found" for an HTTP error, the failure's message otherwise.</summary>
		public string error { get; private set; }
		public float progress => isDone ? 1f : 0f;
		public byte[] bytes => data ?? new byte[0];
		public string text => Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
		public override bool keepWaiting => !isDone;
		public void Dispose() { }

		static async Task<(byte[], string)> Get(string url) {
			try {
				using (HttpResponseMessage r = await client.GetAsync(url).ConfigureAwait(false)) {
					byte[] body = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					return (body, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
				}
			} catch (Exception e) {
				return (null, e is TaskCanceledException ? "Request timeout" : (e.InnerException ?? e).Message);
			}
		}

		/// <summary>Frame step (1): the requests started before this frame are waited for (at most 10 s) and marked done.</summary>
		internal static void CompletePending() {
			foreach (WWW w in pending.ToArray()) {
				if (w.request.Wait(TimeSpan.FromSeconds(10))) (w.data, w.error) = w.request.Result;
				else w.error = "Request timeout";
				w.isDone = true;
			}
			pending.Clear();
		}
	}
}
