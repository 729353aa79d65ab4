// Stand-in for the game's config and content servers: serves the files under a folder over HTTP GET
// on 127.0.0.1 at a free port (stubs/server/<host>/<path>; WWW maps https://HOST/PATH to Url + "/HOST/PATH").
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public sealed class StaticServer : IDisposable {
	readonly string myRoot;
	TcpListener myListener;

	public StaticServer(string rootFolder) { myRoot = Path.GetFullPath(rootFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar; }

	public string Url { get; private set; }

	/// <summary>One line per request served, "GET /host/path 200", for the host to show or check.</summary>
	public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();

	public void Start() {
		myListener = new TcpListener(IPAddress.Loopback, 0);
		myListener.Start();
		Url = "http://127.0.0.1:" + ((IPEndPoint)myListener.LocalEndpoint).Port;
		new Thread(AcceptLoop) { IsBackground = true, Name = "StaticServer" }.Start();
	}

	void AcceptLoop() {
		try {
			while (true) {
				TcpClient client = myListener.AcceptTcpClient();
				ThreadPool.QueueUserWorkItem(_ => Serve(client));
			}
		} catch (SocketException) { } catch (ObjectDisposedException) { } // stopped
	}

	void Serve(TcpClient client) {
		using (client) try {
			NetworkStream stream = client.GetStream();
			var reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) { } // headers
			byte[] body = null;
			int code = 405;
			if (request.Length >= 2 && (request[0] == "GET" || request[0] == "HEAD")) {
				string file = Resolve(request[1]);
				code = file != null ? 200 : 404;
				body = file != null ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("not found");
				if (request[0] == "HEAD") body = Array.Empty<byte>();
			}
			body ??= Array.Empty<byte>();
			Requests.Enqueue(string.Join(" ", request, 0, Math.Min(2, request.Length)) + " " + code);
			string head = $"HTTP/1.1 {code} {(code == 200 ? "OK" : code == 404 ? "Not Found" : "Method Not Allowed")}\r\n" +
				$"Content-Type: application/octet-stream\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n";
			byte[] headBytes = Encoding.ASCII.GetBytes(head);
			stream.Write(headBytes, 0, headBytes.Length);
			stream.Write(body, 0, body.Length);
		} catch (IOException) { } catch (SocketException) { }
	}

	// The file for a request path, or null: missing, a folder, or outside the root.
	string Resolve(string target) {
		int query = target.IndexOfAny(new[] { '?', '#' });
		if (query >= 0) target = target.Substring(0, query);
		string relative = Uri.UnescapeDataString(target).TrimStart('/');
		if (relative.Length == 0 || relative.Contains('\0')) return null;
		string full = Path.GetFullPath(Path.Combine(myRoot, relative));
		return full.StartsWith(myRoot, StringComparison.Ordinal) && File.Exists(full) ? full : null;
	}

	public void Dispose() { myListener?.Stop(); }
}
