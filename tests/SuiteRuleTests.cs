/*
 * Tests the program's result upload, server selection and result collection against a live stub
 * server inside this process. The shared `World` fixture starts the stub server and the player,
 * registers a database as the program's stores through non-public setters, creates the upload
 * handler and records analytics event names. Each test first calls `Configure`, which empties the
 * upload store and sets fresh server settings, then drives the program by running player frames
 * with `World.Until` until the expected state appears.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using Jalvevan;
using Jalvevan.Analytics;
using Jalvevan.Server;
using Jalvevan.Server.Config.Generated;
using Jalvevan.SharedSuite;
using Jalvevan.Store;
using Jalvevan.Store.DataModel;
using Prime31.MessageKit;
using SQLite;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// One World serves every class in the "player" collection, whose tests run one after another.
/// </summary>
[CollectionDefinition("player")]
public class PlayerCollection : ICollectionFixture<World> { }

// A fresh persistent-data folder, the stub server, a database registered as the program's stores (internal
// setters), the program's upload handler, and the analytics events.
public sealed class World : IDisposable, AnalyticsTracker
{
	public readonly Proc StubServer = new Proc("StubServer.dll", "--port 0");
	public readonly List<string> Events = new List<string>();
	public readonly string Upload;
	public readonly JSONResultPersistenceManager Store;
	public readonly ResultUploadHandler Uploader;

	public World()
	{
		// A new temporary folder per fixture, so the database file starts empty.
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory("rules").FullName);
		Player.Init();
		AnalyticsFactory.Tracker = this;
		StubServer.Wait("^ready$");
		// The stub's config line carries its config URL; replacing the path gives the upload
		// endpoint.
		Upload = StubServer.Wait("^config ").Split(' ')[1].Replace("api/windows/config.php", "upload");
		var db = new SQLiteConnection(Path.Combine(Application.persistentDataPath, "rules.db"));
		db.CreateTable<JalvevanResult>();
		db.CreateTable<JSONResult>();
		// The setters are non-public, so they are reached by reflection.
		Register("SetResultPersistenceManager", new ResultPersistenceManager(db));
		Register("SetJSONResultPersistenceManager", Store = new JSONResultPersistenceManager(db));
		Uploader = new GameObject("Global").AddComponent<ResultUploadHandler>();
		// One frame lets the new upload handler start.
		Player.Frame();
	}

	static void Register(string setter, object manager) => typeof(GlobalTestConfiguration).GetMethod(setter, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(GlobalTestConfiguration.Instance, new[] { manager });

	// Settings for a test, with an empty store to upload from.
	public void Configure(string endpoint, params settingsServersServer[] servers)
	{
		// Removes up to 100 stored rows so each test uploads only its own.
		foreach (var left in Store.LoadResults(100))
			Store.RemoveResult(left);
		GlobalTestConfiguration.Instance.SetServerConfig(new settingsClient { isp = "Isp" }, new settingsConfig { latencySampleCount = "3", selectServerlatencySampleCount = "5" },
			new settingsServers { server = servers }, null, null, new settingsResultUpload { endpoint = endpoint });
	}

	// A speed-test server of the stub server by id; "0" is a port where nothing listens.
	public settingsServersServer Server(string id)
	{
		// For "0" the host uses a free port with no listener; otherwise the third field of the
		// stub's speedtest line for that id.
		return new settingsServersServer { id = id, name = "Server " + id, sponsor = "Sponsor " + id, host = id == "0" ? "127.0.0.1:" + Run.FreePort() : StubServer.Wait($"^speedtest {id} ").Split(' ')[2] };
	}

	public static T Child<T>(GameObject parent, string name) where T : Component
	{
		var g = new GameObject(name);
		g.transform.SetParent(parent.transform);
		return g.AddComponent<T>();
	}

	// Runs player frames until done.
	public static void Until(Func<bool> done, double seconds = 30)
	{
		// Runs a frame every 5 ms until done, failing once the time is up.
		for (var end = DateTime.Now.AddSeconds(seconds); !done(); Thread.Sleep(5))
		{
			Assert.True(DateTime.Now < end, "timed out");
			Player.Frame();
		}
	}

	public void Dispose() => StubServer.Dispose();

	public void addAttribute(string name, string value) { }
	/// <summary>
	/// Locked because events can be added from other threads.
	/// </summary>
	public void addEvent(string name) { lock (Events) Events.Add(name); }
	/// <summary>
	/// Values are dropped; tests compare names only.
	/// </summary>
	public void addEvent(string name, Dictionary<string, string> values) => addEvent(name);
	public void addTiming(string category, string name, long ms) { }
	public void logMessage(string message) { }
}

[Collection("player")]
public class SuiteRuleTests
{
	readonly World w;

	public SuiteRuleTests(World w) { this.w = w; }

	static JSONResult Row(string guid, string latency, long? download, long? upload, string exceptions) =>
		new JSONResult { Guid = guid, Latency = latency, Download = download, Upload = upload, Exceptions = exceptions };

	[Fact]
	public void UploadPutsTheErrorOnTheStageThatFailedAndRemovesWhatWasTaken()
	{
		w.Configure(w.Upload);
		// Each row's error JSON is placed according to the first missing figure.
		const string ex = "{\"code\":2}", lat = "{\"ms\":1}";
		// Rows a to d lack latency, download, upload and nothing, in turn.
		foreach (var row in new[] { Row("a", null, null, null, ex), Row("b", lat, null, null, ex), Row("c", lat, 5, null, ex), Row("d", lat, 5, 6, ex) })
			w.Store.Save(row);
		var uploaded = new List<string>();
		Action<JSONResult> taken = r => uploaded.Add(r.Guid);
		MessageKit<JSONResult>.addObserver(Message.UPLOAD_RESULT, taken);
		int mark = w.StubServer.Mark;
		w.Uploader.UploadFromLocalStore(ResultUploadHandler.MAX_UPLOAD_RESULTS);
		// Waits until the store is empty and the server has logged an upload.
		World.Until(() => w.Store.LoadResults(10).Count == 0 && w.StubServer.Count("^upload ", mark) > 0);
		MessageKit<JSONResult>.removeObserver(Message.UPLOAD_RESULT, taken);
		var sent = JsonDocument.Parse(w.StubServer.Wait("^upload ok ", mark)[10..]).RootElement.EnumerateArray().Select(e => JsonSerializer.Serialize(e));
		// The error sits under the first missing stage; with all figures present it sits at the
		// top level.
		Assert.Equal(new[] {
			"{'guid':'a','latency':{'error':{'exception':{'code':2}}}}",
			"{'guid':'b','latency':{'ms':1},'download':{'error':{'exception':{'code':2}}}}",
			"{'guid':'c','latency':{'ms':1},'download':5,'upload':{'error':{'exception':{'code':2}}}}",
			"{'guid':'d','latency':{'ms':1},'download':5,'upload':6,'error':{'code':2}}" }.Select(j => j.Replace('\'', '"')), sent);
		// Every row taken is announced, in store order.
		Assert.Equal(new[] { "a", "b", "c", "d" }, uploaded);
	}

	[Fact]
	public void FailingUploadIsKeptWithOneFailureCountedAnUploadThenDroppedAfterTheFourth()
	{
		// The endpoint's port has no listener, so every upload fails.
		w.Configure("http://" + w.Server("0").host + "/upload");
		// A 300-character exception, longer than the 256 kept below.
		var ex = "\"" + new string('x', 300) + "\"";
		w.Store.Save(Row("r", null, null, null, ex));
		var posted = new List<string>();
		Action<string> failed = posted.Add;
		MessageKit<string>.addObserver(Message.RESULT_EXCEPTION, failed);
		var failures = new List<int>();
		for (int tries = 1; tries <= 4; tries++)
		{
			w.Uploader.UploadFromLocalStore(ResultUploadHandler.MAX_UPLOAD_RESULTS);
			// Waits until the failure count changes from the previous try's; a removed row gives
			// null, which also ends the wait.
			World.Until(() => w.Store.LoadResults(10).FirstOrDefault()?.NumFailures != tries - 1);
			// No retry follows at once.
			var settled = DateTime.Now.AddSeconds(0.3);
			World.Until(() => DateTime.Now > settled);
			failures.Add(w.Store.LoadResults(10).FirstOrDefault()?.NumFailures ?? -1);
		}
		MessageKit<string>.removeObserver(Message.RESULT_EXCEPTION, failed);
		// Three failures are counted and the fourth drops the row, read back as -1.
		Assert.Equal(new[] { 1, 2, 3, -1 }, failures);
		// Only one message arrives over the four tries, the first 256 characters followed by "
		// ...".
		Assert.Equal(new[] { ex[..256] + " ..." }, posted);
	}

	// Delays of the stub's servers: 101 40 ms, 102 5 ms, 103 20 ms. (A tie cannot be made with real round trips.)
	[Theory]
	[InlineData(false, "Server 102", "findServerSuccess")]
	[InlineData(true, "Server 0", "findServerFailure")]
	public void SelectionTakesTheLowestLatencyAndFallsBackToARefusedLastServer(bool refuseLast, string shown, string evt)
	{
		// With refuseLast only 101 and a dead-port server are offered.
		w.Configure(w.Upload, refuseLast ? new[] { w.Server("101"), w.Server("0") } : new[] { w.Server("101"), w.Server("102"), w.Server("103") });
		w.Events.Clear();
		settingsServersServer auto = null;
		GlobalTestConfiguration.OnAutoSelectedServerChanged picked = s => auto = s;
		GlobalTestConfiguration.Instance.AutoSelectedChanged += picked;
		var gauge = new GameObject("Gauge");
		// The gauge is wired while inactive and activated only once every field is set.
		gauge.SetActive(false);
		var selection = World.Child<ServerSelection>(gauge, "ServerSelection");
		(selection.ServerName, selection.ServerLocation, selection.IspName) = (World.Child<TextMeshPro>(gauge, "Name"), World.Child<TextMeshPro>(gauge, "Location"), World.Child<TextMeshPro>(gauge, "Isp"));
		(selection.wifi, selection.ethernet, selection.cellular) = (World.Child<SpriteRenderer>(gauge, "wifi"), World.Child<SpriteRenderer>(gauge, "ethernet"), World.Child<SpriteRenderer>(gauge, "cellular"));
		gauge.SetActive(true);
		try
		{
			// The location label shows the server's name field.
			World.Until(() => selection.ServerLocation.text == shown);
		}
		finally
		{
			GlobalTestConfiguration.Instance.AutoSelectedChanged -= picked;
			GameObject.Destroy(gauge);
			Player.Frame();
		}
		// When the last server is refused no automatic server is set, though its name is still
		// shown.
		Assert.Equal(refuseLast ? null : shown, auto?.name);
		// Exactly one event, success or failure.
		Assert.Equal(new[] { evt }, w.Events);
	}

	[Theory]
	[InlineData("0", false)]
	[InlineData("1", true)]
	public void CollectorSavesTheFiguresOfTheReadings(string packetLoss, bool measured)
	{
		w.Configure(w.Upload);
		// Receives the end handler's figures from the runner's threads.
		var ends = new BlockingCollection<(long latency, long bandwidth, long bytes, double loss)>();
		var runner = new TestRunner();
		runner.Init(w.Server("102"), new settingsConfig { latencySampleCount = "3", downloadDuration = "1", downloadThreadCount = "1", uploadDuration = "1", uploadThreadCount = "1" },
			new settingsClient { isp = "Isp" }, new settingsPacketLoss { enabled = packetLoss, sampleCount = "5", delayMS = "10" }, null);
		runner.addEndHandler((evt, suite, r) => ends.Add((r.m_latency, r.m_bandwidth, r.m_bytes, r.m_percentage)));
		// Three stages in turn: latency, download, upload.
		var got = Enumerable.Range(0, 3).Select(_ =>
		{
			runner.StartNextStage();
			Assert.True(ends.TryTake(out var end, 30000));
			return end;
		}).ToList();
		// Waits until the upload store is empty, after the result has been uploaded.
		World.Until(() => w.Store.LoadResults(1).Count == 0);
		var saved = GlobalTestConfiguration.Instance.GetResultPersistenceManager().LoadResults(1)[0];
		// MB figures are bytes over 1,000,000, e.g. 12,500,000 bytes gives 12.5; without
		// measuring, packet loss is saved as 100.
		Assert.Equal((runner.TestGuid, got[0].latency, got[1].bandwidth, got[2].bandwidth, got[1].bytes / 1000000f, got[2].bytes / 1000000f, measured ? (float)got[0].loss : 100f),
			(saved.Guid, saved.Latency, saved.Download, saved.Upload, saved.DownloadMB, saved.UploadMB, saved.PacketlossPercentage));
	}
}
