// Stand-in for the outside servers the program talks to, which cannot be had: the config service
// (GET /api/windows/config.php returns the settings XML), the result upload endpoint (POST /upload, decoded
// and printed) and the speed-test servers (TCP: PING/PONG, DOWNLOAD n, UPLOAD n; UDP echo on the same port),
// all on 127.0.0.1. Prints one line per listener, then `ready`, then one line per request served.
// Runs until SIGTERM or Ctrl-C (not on end of standard input). Options: see Usage or --help.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Xml.Linq;

/// <summary>
/// Main parses the options, fills Chunk with bytes from a seeded Random, opens the HTTP listener
/// and then one TCP and UDP listener pair for each --speed-ports entry, adding each Speed to the
/// shared servers list before the HTTP accept thread starts, so the settings XML always lists every
/// server with its bound port. Entries past the three Known places get generated Outpost names, ids
/// counting up from 101 and a PONG delay of 10 ms times their index, so a fourth entry becomes id
/// 104 with 30 ms. Each accepted connection runs on its own background thread while the main thread
/// sleeps without end. The HTTP handler reads one request line, its headers and a body of
/// Content-Length bytes, then routes on method and path to the settings XML, the upload decoder or
/// a 404, and each speed connection prints its nonzero ping, download and upload counts when it
/// closes.
/// </summary>
class StubServer {
	class Speed { public string Id, Name, Sponsor, Adj, Lat, Lon; public int Delay, Port; }

	// Fictional places; the PONG delays make the second one the clear winner of a latency selection.
	static readonly Speed[] Known = {
		new Speed { Id = "101", Name = "Quillon Bay", Sponsor = "Quillon Networks", Adj = "Quillon", Lat = "47.10", Lon = "7.20", Delay = 40 },
		new Speed { Id = "102", Name = "Marrowby", Sponsor = "Marrowby Telecom", Adj = "Marrowby", Lat = "46.20", Lon = "6.10", Delay = 5 },
		new Speed { Id = "103", Name = "Tessaly", Sponsor = "Tessaly Fibre", Adj = "Tessaly", Lat = "47.50", Lon = "8.60", Delay = 20 },
	};
	const string MaxBytes = "10737418240";
	static readonly List<Speed> servers = new List<Speed>();
	static int httpPort, duration = 15, threads = 4, samples = 5, euDays = 30;
	static string msg = "", packetLoss = "1", refuse;
	static readonly byte[] Chunk = new byte[1 << 20];

	static int Usage(int code) {
		(code == 0 ? Console.Out : Console.Error).WriteLine("usage: StubServer [--port N] [--speed-ports a,b,c] [--duration S] [--threads N]"
			+ " [--samples N] [--msg TEXT] [--packetloss 0|1] [--eu-days N] [--refuse ID]\n  ports: 0 picks a free one;"
			+ " the number of --speed-ports entries sets the number of speed-test servers (default 0,0,0)");
		return code;
	}

	static int Main(string[] args) {
		var speedPorts = new[] { 0, 0, 0 };
		try {
			for (int i = 0; i < args.Length; i++) {
				string V() => args[++i];
				switch (args[i]) {
				case "--port": httpPort = int.Parse(V()); break;
				case "--speed-ports": speedPorts = V().Split(',').Select(int.Parse).ToArray(); break;
				case "--duration": duration = int.Parse(V()); break;
				case "--threads": threads = int.Parse(V()); break;
				case "--samples": samples = int.Parse(V()); break;
				case "--msg": msg = V(); break;
				case "--packetloss": packetLoss = V(); break;
				case "--eu-days": euDays = int.Parse(V()); break;
				case "--refuse": refuse = V(); break;
				default: return Usage(args[i] == "--help" ? 0 : 2);
				}
			}
		} catch (Exception) {
			return Usage(2);
		}
		new Random(7).NextBytes(Chunk);
		var http = new TcpListener(IPAddress.Loopback, httpPort);
		http.Start();
		httpPort = ((IPEndPoint)http.LocalEndpoint).Port;
		Console.WriteLine($"config http://127.0.0.1:{httpPort}/api/windows/config.php");
		for (int i = 0; i < speedPorts.Length; i++) {
			var s = i < Known.Length ? Known[i] : new Speed { Id = (101 + i).ToString(), Name = "Outpost " + (i + 1),
				Sponsor = "Outpost Relay " + (i + 1), Adj = "Outpost", Lat = (45 + i / 10.0).ToString("0.00", Inv), Lon = "9.00", Delay = 10 * i };
			if (s.Id == refuse) {
				// Listed with a port where nothing listens, so that connections to it fail.
				var t = new TcpListener(IPAddress.Loopback, speedPorts[i]);
				t.Start();
				s.Port = ((IPEndPoint)t.LocalEndpoint).Port;
				t.Stop();
				Console.WriteLine($"speedtest {s.Id} 127.0.0.1:{s.Port} refused");
			} else {
				StartSpeed(s, speedPorts[i]);
				Console.WriteLine($"speedtest {s.Id} 127.0.0.1:{s.Port} delay {s.Delay}");
			}
			servers.Add(s);
		}
		Go(() => Accept(http, Http));
		Console.WriteLine("ready");
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}

	static readonly IFormatProvider Inv = System.Globalization.CultureInfo.InvariantCulture;

	static void Go(ThreadStart f) => new Thread(f) { IsBackground = true }.Start();

	static void Accept(TcpListener l, Action<TcpClient> handle) {
		while (true) {
			var c = l.AcceptTcpClient();
			Go(() => handle(c));
		}
	}

	// Reads one line ending in \n (a \r is dropped); null at end of stream.
	static string Line(Stream s) {
		var sb = new StringBuilder();
		int b;
		while ((b = s.ReadByte()) >= 0 && b != '\n' && sb.Length < 8192)
			if (b != '\r') sb.Append((char)b);
		return b < 0 && sb.Length == 0 ? null : sb.ToString();
	}

	// TCP and UDP on the same port; with port 0 a free TCP port whose UDP twin is taken is tried again.
	static void StartSpeed(Speed s, int port) {
		for (int tries = 0; ; tries++) {
			var tcp = new TcpListener(IPAddress.Loopback, port);
			tcp.Start();
			int p = ((IPEndPoint)tcp.LocalEndpoint).Port;
			try {
				var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, p));
				s.Port = p;
				Go(() => Accept(tcp, c => SpeedConnection(c, s)));
				Go(() => Echo(udp, p));
				return;
			} catch (SocketException) when (port == 0 && tries < 20) {
				tcp.Stop();
			}
		}
	}

	static void SpeedConnection(TcpClient c, Speed sv) {
		long pings = 0, down = 0, up = 0;
		var scratch = new byte[1 << 16];
		using (c) try {
			c.NoDelay = true;
			var ns = c.GetStream();
			var s = new BufferedStream(ns);
			for (string l; (l = Line(s)) != null;) {
				var p = l.Split(' ');
				long n = p.Length == 2 && long.TryParse(p[1], out var v) && v >= 0 ? v : -1;
				int k;
				if (l == "PING") {
					Thread.Sleep(sv.Delay);
					ns.Write("PONG\n"u8);
					pings++;
				} else if (p[0] == "DOWNLOAD" && n >= 0) {
					for (; n > 0; n -= k, down += k)
						ns.Write(Chunk, 0, k = (int)Math.Min(n, Chunk.Length));
				} else if (p[0] == "UPLOAD" && n >= 0) {
					for (long m = n; m > 0; m -= k, up += k)
						if ((k = s.Read(scratch, 0, (int)Math.Min(m, scratch.Length))) == 0) return;
					ns.Write(Encoding.ASCII.GetBytes($"OK {n}\n"));
				} else break;
			}
		} catch (Exception) {
			// The client dropped the connection mid-transfer.
		} finally {
			if (pings > 0) Console.WriteLine($"tcp {sv.Port} ping {pings}");
			if (down > 0) Console.WriteLine($"tcp {sv.Port} download {down}");
			if (up > 0) Console.WriteLine($"tcp {sv.Port} upload {up}");
		}
	}

	static void Echo(UdpClient u, int port) {
		var seen = new HashSet<string>();
		while (true) try {
			var from = new IPEndPoint(IPAddress.Any, 0);
			var d = u.Receive(ref from);
			u.Send(d, d.Length, from);
			if (seen.Add(from.ToString())) Console.WriteLine($"udp {port} echo {from}");
		} catch (SocketException) {
		}
	}

	// One request per connection, answered with Connection: close.
	static void Http(TcpClient c) {
		using (c) try {
			var ns = c.GetStream();
			var s = new BufferedStream(ns);
			var req = Line(s).Split(' ');
			var h = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			for (string l; !string.IsNullOrEmpty(l = Line(s));) {
				int k = l.IndexOf(':');
				if (k > 0) h[l[..k].Trim()] = l[(k + 1)..].Trim();
			}
			if (h.TryGetValue("Expect", out var e) && e.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
				ns.Write("HTTP/1.1 100 Continue\r\n\r\n"u8);
			var body = new byte[h.TryGetValue("Content-Length", out var cl) ? int.Parse(cl) : 0];
			s.ReadExactly(body);
			string path = req[1].Split('?')[0];
			if (req[0] == "GET" && path == "/api/windows/config.php") {
				Console.WriteLine($"GET {req[1]}");
				Reply(ns, 200, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(Settings(((IPEndPoint)c.Client.RemoteEndPoint).Address.ToString())));
			} else if (req[0] == "POST" && path == "/upload") {
				var r = Decode(h, body);
				Console.WriteLine("upload " + r);
				Reply(ns, 200, "application/json", r.StartsWith("ok ") ? "{\"status\":\"ok\"}"u8.ToArray() : new byte[0]);
			} else {
				Console.WriteLine($"{req[0]} {req[1]} 404");
				Reply(ns, 404, "text/plain", "not found\n"u8.ToArray());
			}
		} catch (Exception) {
		}
	}

	static void Reply(Stream s, int code, string type, byte[] body) {
		s.Write(Encoding.ASCII.GetBytes($"HTTP/1.1 {code} {(code == 200 ? "OK" : "Not Found")}\r\nContent-Type: {type}\r\n"
			+ $"Content-Length: {body.Length}\r\nConnection: close\r\n\r\n"));
		s.Write(body);
	}

	// Reverses the upload encoding: base64, then XOR with the UTF-8 bytes of X-Cache-Id; gives "ok JSON" or "bad REASON".
	static string Decode(Dictionary<string, string> h, byte[] body) {
		if (!h.TryGetValue("X-Cache-Id", out var seed) || seed == "") return "bad no X-Cache-Id";
		if (!h.TryGetValue("X-Transfer-Encoding", out var te) || te != "base64") return "bad X-Transfer-Encoding is not base64";
		try {
			var b = Convert.FromBase64String(Encoding.ASCII.GetString(body));
			var key = Encoding.UTF8.GetBytes(seed);
			for (int i = 0; i < b.Length; i++) b[i] ^= key[i % key.Length];
			using (var doc = JsonDocument.Parse(b))
				if (doc.RootElement.ValueKind != JsonValueKind.Array && doc.RootElement.ValueKind != JsonValueKind.Object) return "bad not a JSON result or array";
			return "ok " + Encoding.UTF8.GetString(b).Replace('\r', ' ').Replace('\n', ' ');
		} catch (Exception x) {
			return "bad " + x.GetType().Name + ": " + x.Message.Replace('\n', ' ');
		}
	}

	static XElement E(string name, params object[] kv) {
		var e = new XElement(name);
		for (int i = 0; i < kv.Length; i += 2) e.SetAttributeValue((string)kv[i], kv[i + 1]);
		return e;
	}

	static string Settings(string ip) => new XElement("settings",
		E("client", "ip", ip, "lat", "46.90", "lon", "7.40", "isp", "Hollowmere Broadband", "ispId", "9042", "msg", msg),
		E("config", "latencySampleCount", samples, "latencyAlgorithm", 0, "selectServerlatencySampleCount", samples,
			"downloadDuration", duration, "downloadThreadCount", threads, "downloadMaxBytesPerConnection", MaxBytes,
			"uploadDuration", duration, "uploadThreadCount", threads, "uploadMaxBytesPerConnection", MaxBytes,
			"useMonotonicClock", "true", "euPrivacyRemindFrequency", euDays),
		new XElement("servers", servers.Select(s => E("server", "url", $"http://127.0.0.1:{s.Port}/speedtest", "lat", s.Lat, "lon", s.Lon,
			"name", s.Name, "sponsor", s.Sponsor, "id", s.Id, "sponsor_adj", s.Adj, "host", "127.0.0.1:" + s.Port))),
		new XElement("traceroute"),
		E("packetloss", "enabled", packetLoss, "sampleCount", 20, "delayMS", 10),
		E("resultupload", "endpoint", $"http://127.0.0.1:{httpPort}/upload")).ToString();
}
