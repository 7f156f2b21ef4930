using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Jalvevan.Store.DataModel;
using SQLite;
using Xunit;

// A child process beside the tests (the stub server or the program) whose output lines are gathered as they come.
public sealed class Proc : IDisposable
{
	readonly Process p;
	readonly List<string> lines = new List<string>();

	public Proc(string dll, string args, string dir = null, params (string name, string value)[] env)
	{
		var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, dll)}\" {args}")
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = dir ?? AppContext.BaseDirectory
		};
		foreach (var (name, value) in env)
			start.Environment[name] = value;
		p = Process.Start(start);
		DataReceivedEventHandler add = (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
		p.OutputDataReceived += add;
		p.ErrorDataReceived += add;
		p.BeginOutputReadLine();
		p.BeginErrorReadLine();
	}

	public int Port;

	// The stub server with short stages; its config service's port is in Port.
	public static Proc Server(string args, int port = 0)
	{
		var s = new Proc("StubServer.dll", $"--port {port} --duration 1 --threads 1 --eu-days 0 {args}");
		s.Port = int.Parse(Regex.Match(s.Wait("^config "), @":(\d+)/").Groups[1].Value);
		s.Wait("^ready$");
		return s;
	}

	public int Mark { get { lock (lines) return lines.Count; } }

	public string[] Lines(int from = 0) { lock (lines) return lines.Skip(from).ToArray(); }

	public int Count(string pattern, int from = 0) => Lines(from).Count(l => Regex.IsMatch(l, pattern));

	// The first line from index `from` on that matches; fails with the output's tail after the timeout.
	public string Wait(string pattern, int from = 0, double seconds = 30)
	{
		for (var end = DateTime.Now.AddSeconds(seconds); ; Thread.Sleep(20))
		{
			var hit = Lines(from).FirstOrDefault(l => Regex.IsMatch(l, pattern));
			if (hit != null)
				return hit;
			if (DateTime.Now > end)
				Assert.Fail($"no line /{pattern}/ in:\n" + string.Join("\n", Lines().TakeLast(40).Select(l => l.Length > 300 ? l[..300] + "..." : l)));
		}
	}

	public void Send(string command) => p.StandardInput.WriteLine(command);

	// True once the process has ended and its output has been read to the end.
	public bool Exit(int ms)
	{
		if (!p.WaitForExit(ms))
			return false;
		p.WaitForExit();
		return true;
	}

	public void Dispose()
	{
		try { p.Kill(true); } catch (InvalidOperationException) { }
		p.WaitForExit(5000);
		p.Dispose();
	}
}

// One run of a job: a fresh persistent-data folder (also the program's current folder), the stub server with short
// stages, and the program driven through its console; everything is stopped on dispose.
public sealed class Run : IDisposable
{
	public readonly string Dir = Directory.CreateTempSubdirectory("jobs").FullName;
	public Proc Server, App;
	public int Port;

	// Rows (JalvevanResult, JSONResult) are stored before the launch.
	public Run(string serverArgs = "", params object[] rows)
	{
		StartServer(serverArgs);
		Store(db =>
		{
			db.CreateTable<JalvevanResult>();
			db.CreateTable<JSONResult>();
			db.InsertAll(rows);
		});
		Launch();
	}

	// A run whose config service does not answer yet: the program asks a free port where nothing listens.
	public Run(int port)
	{
		Port = port;
		Launch();
	}

	public void StartServer(string args, int port = 0) => Port = (Server = Proc.Server(args, port)).Port;

	public void Launch(params (string, string)[] env)
	{
		App?.Dispose();
		App = new Proc("JalvevanApp.dll", "", Dir, env.Append(("UNITY_PERSISTENT_DATA_PATH", Dir)).Append(("UNITY_HOST_MAP", "www.config-service.example=127.0.0.1:" + Port)).ToArray());
	}

	// Waits until the program has picked a test server.
	public void Ready() => App.Wait("^setting server ");

	public void Store(Action<SQLiteConnection> use)
	{
		using (var db = new SQLiteConnection(Path.Combine(Dir, "jalvevan.db")))
			use(db);
	}

	public List<T> Table<T>() where T : new()
	{
		var rows = new List<T>();
		Store(db => rows = db.Table<T>().ToList());
		return rows;
	}

	// Clicks and returns the console's answer: "click NAME" or "click NAME: not found|not clickable".
	public string Click(string name, int x = 0, int y = 0)
	{
		int mark = App.Mark;
		App.Send($"click {name} {x} {y}");
		return App.Wait($"^click {Regex.Escape(name)}(:|$)", mark);
	}

	// Clicks a page change, waiting first for the 400 ms in which the navigation ignores a second change.
	public void Go(string name, int x = 0, int y = 0)
	{
		App.Send("wait 0.45");
		Assert.Equal("click " + name, Click(name, x, y));
	}

	// Clicks until the object takes the click (buttons fade in before they can be clicked).
	public void ClickWhenReady(string name, double seconds = 30)
	{
		for (var end = DateTime.Now.AddSeconds(seconds); Click(name) != "click " + name; Thread.Sleep(100))
			Assert.True(DateTime.Now < end, name + " never became clickable");
	}

	// Repeats `show` until its text and row lines satisfy done; returns them.
	public string[] Show(Func<string[], bool> done, double seconds = 20)
	{
		for (var end = DateTime.Now.AddSeconds(seconds); ; Thread.Sleep(100))
		{
			int mark = App.Mark;
			App.Send("show");
			App.Wait("^show end$", mark);
			var shown = App.Lines(mark).SkipWhile(l => l != "show begin").Skip(1).TakeWhile(l => l != "show end").ToArray();
			if (done(shown))
				return shown;
			Assert.True(DateTime.Now < end, "show never as expected:\n" + string.Join("\n", App.Lines().TakeLast(60)));
		}
	}

	public string[] Show(string pattern) => Show(s => s.Any(l => Regex.IsMatch(l, pattern)));

	// The text of an object in a show, null when not shown.
	public static string Text(string[] shown, string name) =>
		shown.Select(l => Regex.Match(l, $@"^text \[[^\]]*\] {Regex.Escape(name)} \([\d.]+\): (.*)$")).FirstOrDefault(m => m.Success)?.Groups[1].Value;

	// The rows of a list in a show: the cells of each row after its image key.
	public static string[][] Rows(string[] shown, string list) =>
		shown.Select(l => Regex.Match(l, $@"^row \[[^\]]*\] {list}: \d+: \[(\w*)\] (.*)$")).Where(m => m.Success)
			.Select(m => new[] { m.Groups[1].Value }.Concat(m.Groups[2].Value.Split(" | ")).ToArray()).ToArray();

	public void Quit()
	{
		App.Send("quit");
		Assert.True(App.Exit(20000), "the program did not quit");
	}

	public void Dispose()
	{
		App?.Dispose();
		Server?.Dispose();
		try { Directory.Delete(Dir, true); } catch (IOException) { }
	}

	public static int FreePort()
	{
		var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		l.Start();
		int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	// A stored result as a finished test leaves it, days before 3 pm on 28 November 2026 (days of the month above 12).
	public static JalvevanResult Result(double daysAgo, long pingMs, double downMbps, double upMbps, float loss = 0) => new JalvevanResult
	{
		Guid = Guid.NewGuid().ToString(), StartedDate = new DateTime(2026, 11, 28, 15, 0, 0).AddDays(-daysAgo), Latency = pingMs * 1000, Download = (long)(downMbps * 125000),
		Upload = (long)(upMbps * 125000), DownloadMB = 12.5f, UploadMB = 4.5f, JitterMS = 1.25f, PacketlossPercentage = loss, ServerName = "Tessaly",
		Sponsor = "Tessaly Fibre", ClientName = "Hollowmere Broadband", connectionType = NetworkConnectionType.ConnectionType.Ethernet,
		Latitude = 46.9, Longitude = 7.4, PreDeviceIp = "10.0.0.2", PublicIp = "203.0.113.9"
	};
}
