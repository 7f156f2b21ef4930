/*
 * Tests single rules of the program in this process: the gauge's speed-to-angle mapping and random
 * cut, host-port splitting, the config classes' default-filling and JSON output, and, on the
 * shared player, configuration events, page navigation and when the two notice dialogs show. The
 * player tests share the "player" collection fixture and its statics, so they restore handlers,
 * destroy their objects and compare counts before and after instead of assuming an empty state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using Assets.Jalvevan.UI.Animation;
using Jalvevan;
using Jalvevan.Server.Config.Generated;
using Jalvevan.Util;
using TMPro;
using UnityEngine;
using Xunit;

public class RuleTests
{
	/// <summary>
	/// Negative input gives 320, 7.5 Mbps gives 230 and 600 Mbps gives 39.2, compared to three
	/// decimals.
	/// </summary>
	[Theory]
	[InlineData(-3f, 320f)]
	[InlineData(7.5f, 230f)]
	[InlineData(600f, 39.2f)]
	public void GaugeMapsMbpsToTheNeedleAngle(float mbps, float angle) => Assert.Equal(angle, Gauge.CalculateAngleFromMbps(mbps), 3);

	[Fact]
	public void DecreaseFloatCutsTenToTwentyPercent()
	{
		// Two hundred cuts of 100 must all land in 80 to 90.
		var cut = Enumerable.Range(0, 200).Select(_ => Gauge.DecreaseFloat(100f)).ToList();
		Assert.All(cut, v => Assert.InRange(v, 80f, 90f));
		// A spread above 1 shows the cut is random, not a fixed factor.
		Assert.True(cut.Max() - cut.Min() > 1f);
	}

	/// <summary>
	/// Only host:port with a numeric port gives a pair; no colon, two colons or a non-numeric port
	/// give null.
	/// </summary>
	[Theory]
	[InlineData("127.0.0.1:8080", "127.0.0.1", 8080)]
	[InlineData("127.0.0.1", null, 0)]
	[InlineData("a:1:2", null, 0)]
	[InlineData("127.0.0.1:http", null, 0)]
	public void UrlPortSplitsHostAndPort(string input, string host, int port)
	{
		var pair = Url.getUrlPort(input);
		// Null maps to (null, 0) so one tuple compares both outcomes.
		Assert.Equal((host, port), pair == null ? (null, 0) : (pair.First(), pair.Second()));
	}

	[Fact]
	public void UpdateNullPropertiesFillsOnlyTheNulls()
	{
		var remote = new settingsConfig { latencySampleCount = "7" };
		// The remote 7 stays because it is set; uploadDuration, null remotely, takes the default
		// 15.
		remote.UpdateNullProperties(new settingsConfig { latencySampleCount = "5", uploadDuration = "15" });
		Assert.Equal(("7", "15"), (remote.latencySampleCount, remote.uploadDuration));
	}

	[Fact]
	public void AsJSONWalksNestedObjectsDownToItsDepth()
	{
		var servers = new settingsServers { server = new[] { new settingsServersServer { host = "127.0.0.1:1" } } };
		// Depth 0 yields null; depth 2 leaves the array's object null, and depth 3 fills it with
		// its missing name written as the string "null".
		Assert.Null(servers.AsJSON(0));
		Assert.Equal(JsonValueKind.Null, JsonDocument.Parse(servers.AsJSON(2).ToString()).RootElement.GetProperty("server")[0].ValueKind);
		var server = JsonDocument.Parse(servers.AsJSON(3).ToString()).RootElement.GetProperty("server")[0];
		Assert.Equal(("127.0.0.1:1", "null"), (server.GetProperty("host").GetString(), server.GetProperty("name").GetString()));
		var at = new Jalvevan.Store.DataModel.GPSLocation { locationSrc = Jalvevan.Store.DataModel.GPSLocation.LocationSrc.TEST_CONFIGURATION_GEO_LOOKUP };
		// The enum is written by name.
		Assert.Equal("TEST_CONFIGURATION_GEO_LOOKUP", JsonDocument.Parse(at.AsJSON(1).ToString()).RootElement.GetProperty("locationSrc").GetString());
	}
}

// Counts the dialogs made from the Prefabs/Dialog prefab.
public class Probe : MonoBehaviour
{
	/// <summary>
	/// Never cleared, so the notice test compares counts before and after.
	/// </summary>
	public static readonly List<Probe> All = new List<Probe>();

	void Awake() => All.Add(this);
}

[Collection("player")]
public class PlayerRuleTests
{
	/// <summary>
	/// Static so the prefab and both roots are built once across all theory cases.
	/// </summary>
	static GameObject euRoot, messageRoot;

	/// <summary>
	/// Taking World makes the collection fixture exist, with the player started and the stores
	/// registered.
	/// </summary>
	public PlayerRuleTests(World w) { }

	[Fact]
	public void ConfigurationChangesRaiseTheirEventsAndSetALocationOnlyWhenNone()
	{
		var g = GlobalTestConfiguration.Instance;
		// The shared instance's handlers are saved so the finally block can restore them.
		var saved = (g.FavoriteChanged, g.SelectedChanged, g.AutoSelectedChanged, g.SettingsConfigChanged, g.SettingsClientChanged, g.SettingsServersChanged);
		var seen = new List<object>();
		g.FavoriteChanged += s => seen.Add(("favorite", s));
		g.SelectedChanged += s => seen.Add(("selected", s));
		g.AutoSelectedChanged += s => seen.Add(("auto", s));
		g.SettingsConfigChanged += seen.Add;
		g.SettingsClientChanged += seen.Add;
		g.SettingsServersChanged += seen.Add;
		var server = new settingsServersServer();
		var (cl, cl2, cf, sv) = (new settingsClient { lat = "46.5", lon = "7.25" }, new settingsClient { lat = "1", lon = "2" }, new settingsConfig(), new settingsServers());
		try
		{
			// Of the three null setters only the favourite raises an event here.
			g.SetFavoriteServer(null);
			g.SetSelectedServer(null);
			g.SetAutoSelectedServer(null);
			g.SetSelectedServer(server);
			g.SetAutoSelectedServer(server);
			g.Location = null;
			g.SetServerConfig(cl, cf, sv, null, null, null);
			g.SetServerConfig(cl2, cf, sv, null, null, null);
		}
		finally
		{
			(g.FavoriteChanged, g.SelectedChanged, g.AutoSelectedChanged, g.SettingsConfigChanged, g.SettingsClientChanged, g.SettingsServersChanged) = saved;
		}
		// Each SetServerConfig raises config, client, then servers.
		Assert.Equal(new object[] { ("favorite", (settingsServersServer)null), ("selected", server), ("auto", server), cf, cl, sv, cf, cl2, sv }, seen);
		// The location comes from the first client; the second does not replace it.
		Assert.Equal((46.5, 7.25), (g.Location.latitude, g.Location.longitude));
	}

	[Fact]
	public void NavigationKeepsItsStackOnUnknownTitlesAndNeverPopsTheLastPage()
	{
		var camera = new GameObject("Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		GameObject start = new GameObject("NavStart"), next = new GameObject("NavNext");
		NavigationManager.SetStartingPage("NavStart", start);
		NavigationManager.AddPage("NavNext", next);
		Thread.Sleep(410);
		// An unknown title throws and leaves the current page unchanged.
		Assert.Throws<ArgumentOutOfRangeException>(() => NavigationManager.TransitionTo("Nowhere"));
		Assert.Same(start, NavigationManager.GetCurrentPage());
		Thread.Sleep(410);
		NavigationManager.TransitionTo("NavNext");
		Assert.Same(next, NavigationManager.GetCurrentPage());
		NavigationManager.Back();
		// The second Back, from the start page, keeps it.
		NavigationManager.Back();
		Assert.Same(start, NavigationManager.GetCurrentPage());
		// Destroyed and followed by a frame so later tests don't find these objects.
		foreach (var g in new[] { camera, start, next })
			GameObject.Destroy(g);
		Player.Frame();
	}

	/// <summary>
	/// The notice shows on 30 days when no stamp exists or it is older than 30 days, and never on
	/// 0; the message shows when non-empty and unstamped or older than three days.
	/// </summary>
	[Theory]
	[InlineData("eunotice", "0", null, false)]
	[InlineData("eunotice", "30", null, true)]
	[InlineData("eunotice", "30", 29.9, false)]
	[InlineData("eunotice", "30", 30.01, true)]
	[InlineData("serverMessage", "", null, false)]
	[InlineData("serverMessage", "Maintenance tonight", null, true)]
	[InlineData("serverMessage", "Maintenance tonight", 2.9, false)]
	[InlineData("serverMessage", "Maintenance tonight", 3.01, true)]
	public void NoticesShowByTheirIntervals(string key, string value, double? daysAgo, bool shows)
	{
		if (euRoot == null)
		{
			var prefab = Player.Prefab("Prefabs/Dialog", "Dialog");
			var dialog = prefab.AddComponent<Dialog>();
			dialog.Title = World.Child<TextMeshPro>(prefab, "Title");
			dialog.Body = World.Child<TextMeshPro>(prefab, "Body");
			prefab.AddComponent<Probe>();
			World.Child<EUNoticeDialog>(euRoot = new GameObject("EURoot"), "EUNoticeDialog");
			World.Child<ServerMessageDialog>(messageRoot = new GameObject("MessageRoot"), "ServerMessageDialog");
		}
		bool eu = key == "eunotice";
		// An empty stamp stands for never shown; otherwise a past time in the current culture's
		// format.
		PlayerPrefs.SetString(key, daysAgo == null ? "" : DateTime.Now.AddDays(-daysAgo.Value).ToString());
		var stamp = PlayerPrefs.GetString(key);
		int dialogs = Probe.All.Count;
		GlobalTestConfiguration.Instance.SetServerConfig(new settingsClient { msg = eu ? null : value }, new settingsConfig { euPrivacyRemindFrequency = eu ? value : null }, null, null, null, null);
		var root = eu ? euRoot : messageRoot;
		// A showing deactivates its root and adds exactly one dialog.
		Assert.Equal((shows, dialogs + (shows ? 1 : 0)), (!root.activeSelf, Probe.All.Count));
		if (!shows)
		{
			Assert.Equal(stamp, PlayerPrefs.GetString(key));
			return;
		}
		// A showing replaces the stamp with the present time.
		Assert.InRange(DateTime.Now - DateTime.Parse(PlayerPrefs.GetString(key)), TimeSpan.Zero, TimeSpan.FromMinutes(1));
		var shown = Probe.All[^1].GetComponent<Dialog>();
		Assert.Equal(eu ? "Privacy Notice" : value, eu ? shown.Title.text : shown.Body.text);
		// Clicking the dialog closes it and reactivates the root.
		shown.OnPointerClick(null);
		Assert.True(root.activeSelf);
	}
}
