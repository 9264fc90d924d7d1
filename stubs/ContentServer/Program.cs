// Stand-in for the app's content server (ar.magazine.example, ar-content.example, assets.example, ...):
// serves a folder on 127.0.0.1, reached as an HTTP proxy (http_proxy=http://127.0.0.1:PORT), so every
// request names its host: GET http://host/path?query HTTP/1.1 (origin-form GET /path with Host: also works).
// The answer is the file FOLDER/host/path; a query is folded into the file name as
// path + "_" + query, every char outside [A-Za-z0-9._-] replaced by '_'. 404 when missing or outside FOLDER.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

static class Program {
	static string root;

	static int Main (string[] args) {
		string folder = null;
		int port = 8071;
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--root" && i + 1 < args.Length) folder = args[++i];
			else if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[i + 1], out port)) i++;
			else { folder = null; break; }
		}
		if (folder == null || !Directory.Exists(folder)) {
			Console.Error.WriteLine("usage: ContentServer --root FOLDER [--port N]   (FOLDER must exist)");
			return 2;
		}
		root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

		var listener = new TcpListener(IPAddress.Loopback, port);
		try { listener.Start(); }
		catch (SocketException e) { Console.Error.WriteLine("ContentServer: cannot listen on 127.0.0.1:" + port + ": " + e.Message); return 1; }

		var stop = new CancellationTokenSource();
		Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Cancel(); };
		using var term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.Cancel(); });
		Console.WriteLine("ContentServer serving " + folder + " on http://127.0.0.1:" + port);

		try {
			while (true) {
				TcpClient client = listener.AcceptTcpClientAsync(stop.Token).AsTask().GetAwaiter().GetResult();
				Task.Run(() => Serve(client));
			}
		}
		catch (OperationCanceledException) { }
		listener.Stop();
		Console.WriteLine("ContentServer stopped");
		return 0;
	}

	static void Serve (TcpClient client) {
		using (client) {
			try {
				client.ReceiveTimeout = 10000;
				NetworkStream stream = client.GetStream();
				var reader = new StreamReader(stream, Encoding.ASCII);
				string requestLine = reader.ReadLine();
				if (string.IsNullOrEmpty(requestLine)) return;
				string host = null;
				for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine()) {
					if (line.StartsWith("Host:", StringComparison.OrdinalIgnoreCase)) host = line.Substring(5).Trim();
				}
				string[] parts = requestLine.Split(' ');
				string method = parts[0];
				string target = parts.Length > 1 ? parts[1] : "";
				if (target.StartsWith("/") && !string.IsNullOrEmpty(host)) target = "http://" + host + target;
				byte[] body = null;
				int status;
				if (method != "GET" && method != "HEAD") status = 405;
				else {
					string file = Resolve(target);
					if (file == null) status = 400;
					else if (!file.StartsWith(root, StringComparison.Ordinal) || !File.Exists(file)) status = 404;
					else { status = 200; body = File.ReadAllBytes(file); }
				}
				string reason = status == 200 ? "OK" : status == 404 ? "Not Found" : status == 405 ? "Method Not Allowed" : "Bad Request";
				if (body == null) body = Encoding.ASCII.GetBytes(status + " " + reason + "\n");
				string head = "HTTP/1.1 " + status + " " + reason + "\r\nContent-Type: " + (status == 200 ? "application/octet-stream" : "text/plain")
					+ "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
				byte[] headBytes = Encoding.ASCII.GetBytes(head);
				stream.Write(headBytes, 0, headBytes.Length);
				if (method != "HEAD") stream.Write(body, 0, body.Length);
				Console.WriteLine(method + " " + target + " " + status);
			}
			catch (Exception e) when (e is IOException || e is SocketException) { }
		}
	}

	// The file for an absolute URL (an origin-form target gets "http://" + Host in front first);
	// null when the URL cannot be read.
	static string Resolve (string target) {
		Uri uri;
		if (!Uri.TryCreate(target, UriKind.Absolute, out uri) || uri.Scheme != "http") return null;
		string path = Uri.UnescapeDataString(uri.AbsolutePath);
		if (uri.Query.Length > 1) {
			var folded = new StringBuilder(path).Append('_');
			foreach (char c in uri.Query.Substring(1)) {
				folded.Append((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '.' || c == '_' || c == '-' ? c : '_');
			}
			path = folded.ToString();
		}
		try { return Path.GetFullPath(Path.Combine(root, uri.Host, path.TrimStart('/'))); }
		catch (Exception) { return null; }
	}
}
