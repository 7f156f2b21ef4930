/*
 * Drives the built program and the stub server as separate processes through a `Run`, one test per
 * job, and checks what the console shows, what the program logs, what the server logs, and what
 * the store holds after quitting. Most tests wait on shown lines or on log marks, so each check
 * sees only lines written after the step it follows. Relaunches in the same folder test what
 * persists between runs. The config-refresh job instead runs the program's assemblies in this
 * process, ticking frames by hand.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using Jalvevan.Store.DataModel;
using Xunit;
using static Run;

// One test per job of the design: the program of app/ against the stub server, driven through its console.
public class JobTests
{
	/// <summary>
	/// Parses with the invariant culture, so "80.50" reads the same under any machine locale; text
	/// such as "..." throws instead of giving a number.
	/// </summary>
	static double N(string text) => double.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>
	/// Strips everything between angle brackets, so rich-text tags like link or sprite markers drop
	/// out and character offsets taken from the result count visible characters only.
	/// </summary>
	static string Plain(string text) => Regex.Replace(text, "<[^>]*>", "");

	/// <summary>
	/// Takes cell `cell` of each row of the named list, in the order shown; for "ResultList" cell 2
	/// holds the ping and cell 3 the download.
	/// </summary>
	static string[] Column(string[] shown, string list, int cell) => Rows(shown, list).Select(c => c[cell]).ToArray();

	// Opens the detail page from row `row` (from 1) of the results list; waits until the list has slid away.
	static string[] Detail(Run r, int row, string ping)
	{
		// The arguments are cell then row, with row 0 the header, so this clicks the first data
		// cell of the chosen row.
		r.Go("ResultList", 1, row);
		// Both conditions are needed: the matching ping proves the detail page is filled, and the
		// absent results title proves the slide has finished, so callers never read the two pages
		// mixed.
		return r.Show(s => Text(s, "DetailPing") == ping && Text(s, "ResultsTitle") == null);
	}

	[Fact]
	public void Job01_LaunchOpensTheStoreFetchesTheConfigAndKeepsTheUser()
	{
		using var r = new Run();
		// Each device and app detail is a parameter of its own.
		r.Server.Wait(@"^GET /api/windows/config\.php\?(\w+=[^&=\s]*&)+app_version=\d+(\.\d+){3}$");
		r.App.Wait("^Loaded server config$");
		r.App.Wait("^GA session start$");
		r.App.Wait("^GA event app openApp sessionId=");
		r.Show(@"AppVersion \(1\.00\): v\d+(\.\d+){3} \(<link=update>");
		r.Quit();
		// The three tables must exist after quitting; an absent table gives an empty column list,
		// which fails the check.
		r.Store(db => Assert.All(new[] { "JalvevanResult", "FavoriteServer", "JSONResult" }, t => Assert.NotEmpty(db.GetTableInfo(t))));
		// Reads the id from the preferences file in the run's folder, so the relaunch below uses
		// the same file.
		string User() => JsonDocument.Parse(File.ReadAllText(Path.Combine(r.Dir, "playerprefs.json"))).RootElement.GetProperty("userId").GetString();
		var user = User();
		// Thirty-six hex digits and hyphens, the shape of a GUID written as 8-4-4-4-12.
		Assert.Matches("^[0-9a-f-]{36}$", user);
		r.Launch();
		r.App.Wait("^Loaded server config$");
		r.Quit();
		// The same id after a second launch shows it is stored once, not made anew each start.
		Assert.Equal(user, User());
	}

	[Fact]
	public void Job02_AutoSelectsTheServerWithTheLowestLatency()
	{
		using var r = new Run();
		var s = r.Show(@"ServerName \(1\.00\): Marrowby Telecom");
		Assert.Equal(("Marrowby", "Hollowmere Broadband"), (Text(s, "ServerLocation"), Text(s, "IspName")));
		// Of the stub's servers 102 answers fastest, so automatic selection must report it.
		Assert.Matches("serverSelectMethod=Auto.*serverId=102", r.App.Wait("^GA event app findServerSuccess "));
	}

	[Fact]
	public void Job03_GoRunsTheTestShowsItLiveAndSavesTheResult()
	{
		using var r = new Run();
		r.Ready();
		// Before any test has run the share button refuses clicks.
		Assert.Equal("click GaugeShareButton: not clickable", r.Click("GaugeShareButton"));
		Assert.Equal("click Go", r.Click("Go"));
		// A positive reading in Mbps while the test runs shows the gauge updates live.
		r.Show(s => Text(s, "SpeedUnit") == "Mbps" && N(Text(s, "SpeedNumbers")) > 0);
		r.App.Wait("^GA event app completeTest ");
		r.ClickWhenReady("GaugeShareButton");
		// The mail body is URL-escaped, so it is unescaped before the server line is looked for.
		Assert.Contains("Server: Marrowby (Marrowby Telecom)", Uri.UnescapeDataString(r.App.Wait("^OpenURL mailto:")));
		// The server name is a link again once the test has ended.
		var shown = r.Show(s => s.Any(l => Regex.IsMatch(l, @"UploadValue \(1\.00\): \d")) && Text(s, "ServerName") == "Marrowby Telecom<sprite index=0>");
		r.Quit();
		var saved = Assert.Single(r.Table<JalvevanResult>());
		Assert.Equal(("Marrowby", "Marrowby Telecom"), (saved.ServerName, saved.Sponsor));
		Assert.True(saved.Latency > 0 && saved.Download > 0 && saved.Upload > 0);
		// The ping is shown rounded to whole milliseconds, hence a tolerance of 0.5.
		Assert.Equal(saved.LatencyMS, N(Text(shown, "PingValue")), 0.5);
		// The tolerance is one percent of the saved figure; a saved 80 Mbps allows 79.2 to 80.8 on
		// screen.
		Assert.Equal(saved.DownloadMbps, N(Text(shown, "DownloadValue")), saved.DownloadMbps / 100);
		Assert.Equal(saved.UploadMbps, N(Text(shown, "UploadValue")), saved.UploadMbps / 100);
		// The server's upload log must carry the saved row's guid, tying the stored result to the
		// one sent.
		Assert.Contains($"\"guid\": \"{saved.Guid}\"", r.Server.Wait("^upload ok "));
	}

	[Fact]
	public void Job04_GaugeBackCancelsTheRunningTestAndBringsANewGauge()
	{
		// A longer duration keeps the test running while the back button is reached.
		using var r = new Run("--duration 8");
		r.Ready();
		// Marks taken before Go limit the later waits to lines written after this point.
		int mark = r.App.Mark, served = r.Server.Mark;
		r.Click("Go");
		Assert.Equal("Marrowby Telecom", Text(r.Show(s => Text(s, "SpeedUnit") == "Mbps" && N(Text(s, "SpeedNumbers")) > 0), "ServerName"));
		// The server-name link ignores clicks while the test runs, so the gauge stays.
		r.Click("ServerName");
		r.ClickWhenReady("GaugeBackButton");
		r.App.Wait("^GA event app cancelTest", mark);
		// The download, 8 s or some GB, ends at once.
		r.Server.Wait(@"^tcp \d+ download \d+$", served, 1.5);
		// The fresh gauge shows GO fully opaque, the ping placeholder, and the server name as a
		// link again.
		r.Show(s => s.Contains("text [Pages] GoText (1.00): GO") && Text(s, "PingValue") == "..." && Text(s, "ServerName") == "Marrowby Telecom<sprite index=0>");
		// A new mark ensures the beginTest found comes from the second Go, not the cancelled one.
		mark = r.App.Mark;
		Assert.Equal("click Go", r.Click("Go"));
		r.App.Wait("^GA event app beginTest ", mark);
	}

	[Fact]
	public void Job05_UploadSendsTheResultAndDropsAnUnreadableOneAfterItsRetries()
	{
		// The seeded row has an App value that is not valid JSON and already two failures, so one
		// more failed upload brings it to three.
		using var r = new Run("", new JSONResult { Guid = "unreadable", App = "[", AppVersion = "2.1.0.0", DeviceId = "device", NumFailures = 2 });
		r.Ready();
		r.Click("Go");
		// Drops the ten characters of "upload ok " to leave the posted JSON.
		var sent = JsonDocument.Parse(r.Server.Wait("^upload ok ")[10..]).RootElement;
		r.App.Wait("^GA event app uploadTest ");
		// A failed result is tried again with the next successful upload, not at once.
		r.Server.Wait("^upload bad ");
		r.Show(s => s.Contains("text [Pages] GoText (1.00): GO"));
		// After the first run only one bad upload has happened and the failure count rose from 2
		// to 3.
		Assert.Equal((1, 3), (r.Server.Count("^upload bad "), Assert.Single(r.Table<JSONResult>()).NumFailures));
		// The second test's successful upload retries the bad row; this failure drops it, giving
		// two bad uploads in all and an empty table.
		r.Click("Go");
		r.App.Wait("^GA event app failUploadTest ");
		r.Quit();
		Assert.Equal(2, r.Server.Count("^upload bad "));
		Assert.Empty(r.Table<JSONResult>());
		// The smallest id is the first run's result, whose figures must match what the server
		// received.
		var saved = r.Table<JalvevanResult>().MinBy(j => j.Id);
		Assert.Equal((saved.Guid, saved.Download, saved.Upload), (sent.GetProperty("guid").GetString(), sent.GetProperty("download").GetInt64(), sent.GetProperty("upload").GetInt64()));
	}

	[Fact]
	public void Job06_ResultsListShowsTheNewestInItsHeaderAndSortsByColumn()
	{
		// The first argument of Result orders the rows: the one seeded with 1 heads the list and
		// fills the header with its figures.
		using var r = new Run("", Result(2, 30, 50, 10), Result(1, 12, 80.5, 20.25), Result(3, 20, 9.5, 15));
		// A day-first locale reads the rows' month-first dates back for the sort.
		r.Quit();
		r.Launch(("LC_ALL", "en_GB.UTF-8"));
		r.Go("ResultButton");
		// The header upload of 20.25 belongs to the row seeded with 1, so the header shows the
		// newest result.
		var s = r.Show(s => Rows(s, "ResultList").Length == 3 && Text(s, "ResultsUploadValue") == "20.25");
		Assert.Equal(new[] { "12", "30", "20" }, Column(s, "ResultList", 2));
		Assert.Equal(("12", "80.50"), (Text(s, "ResultsPingValue"), Text(s, "ResultsDownloadValue")));
		// Clicking header cell 3 sorts by download ascending; a second click reverses it, as the
		// two expected columns show.
		r.Click("ResultList", 3, 0);
		Assert.Equal(new[] { "9.50", "50.00", "80.50" }, Column(r.Show(_ => true), "ResultList", 3));
		r.Click("ResultList", 3, 0);
		Assert.Equal(new[] { "80.50", "50.00", "9.50" }, Column(r.Show(_ => true), "ResultList", 3));
	}

	[Fact]
	public void Job07_ResultDetailOpensFromARowWithPacketLossHelpWhereNoFigure()
	{
		// The fifth argument is the packet loss; the row with 100 is the one shown without a
		// figure.
		using var r = new Run("", Result(2, 30, 50, 10, 2), Result(1, 12, 80.5, 20.25, 100));
		r.Go("ResultButton");
		r.Show(s => Rows(s, "ResultList").Length == 2);
		var s = Detail(r, 1, "12");
		// The row seeded with 100 shows "..." for packet loss, and its help button appears below.
		Assert.Equal(new[] { "80.50", "20.25", "1.25", "12.5 MB", "4.5 MB", "...", "Tessaly", "Tessaly Fibre", "Hollowmere Broadband", "Lat 46.900 Lon 7.400" },
			new[] { "Download", "Upload", "Jitter", "DataDownload", "DataUpload", "PacketLoss", "ServerName", "ServerLocation", "ClientName", "Location" }.Select(n => Text(s, "Detail" + n)));
		Assert.Equal("click PacketLossHelp", r.Click("PacketLossHelp"));
		s = r.Show("DialogTitle");
		// While the dialog is open the detail ping is not shown.
		Assert.Equal(("No Packet Loss Data", null), (Text(s, "DialogTitle"), Text(s, "DetailPing")));
		r.Click("Dialog(Clone)");
		r.Show(s => Text(s, "DialogTitle") == null && Text(s, "DetailPing") == "12");
		r.Go("BackButton");
		// The row with loss 2 shows the figure, so it offers no help button.
		Assert.Equal("2", Text(Detail(r, 2, "30"), "DetailPacketLoss"));
		Assert.Equal("click PacketLossHelp: not found", r.Click("PacketLossHelp"));
	}

	[Fact]
	public void Job08_ShareOpensAMailLinkWithTheResult()
	{
		using var r = new Run("", Result(1, 12, 80.5, 20.25));
		r.Go("ResultButton");
		r.Show(s => Rows(s, "ResultList").Length == 1);
		Detail(r, 1, "12");
		Assert.Equal("click ResultDetailShare", r.Click("ResultDetailShare"));
		// Drops the eight characters of "OpenURL " to leave the URL.
		var url = r.App.Wait("^OpenURL ")[8..];
		Assert.StartsWith("mailto:?subject=My%20speed%20test%20result&body=", url);
		// The unescaped body holds one figure per line, joined by newlines.
		Assert.Contains("Ping: 12 ms\nDownload: 80.50 Mbps\nUpload: 20.25 Mbps\nServer: Tessaly (Tessaly Fibre)", Uri.UnescapeDataString(url));
	}

	[Fact]
	public void Job09_DeleteRemovesTheResultFromStoreAndList()
	{
		var kept = Result(2, 30, 50, 10);
		using var r = new Run("", kept, Result(1, 12, 80.5, 20.25));
		r.Go("ResultButton");
		r.Show(s => Rows(s, "ResultList").Length == 2);
		Detail(r, 1, "12");
		Assert.Equal("click ResultDetailDelete", r.Click("ResultDetailDelete"));
		// Deleting returns to the list, now one row long, with the detail page gone.
		var s = r.Show(s => Rows(s, "ResultList").Length == 1 && Text(s, "DetailPing") == null);
		Assert.Equal(new[] { "30" }, Column(s, "ResultList", 2));
		r.Quit();
		// The remaining stored row is matched by guid to the one not deleted.
		Assert.Equal(kept.Guid, Assert.Single(r.Table<JalvevanResult>()).Guid);
	}

	[Fact]
	public void Job10_ExportWritesAllResultsAsCsv()
	{
		JalvevanResult a = Result(2, 30, 50, 10), b = Result(1, 12, 80.5, 20.25);
		using var r = new Run("", a, b);
		// A locale with a decimal comma still writes the figures with a point.
		r.Quit();
		r.Launch(("LC_ALL", "en_DE.UTF-8"));
		r.Go("ResultButton");
		Assert.Equal("click ExportCsv", r.Click("ExportCsv"));
		r.Quit();
		// Dates use the en-DE month-abbreviation pattern while figures keep a point; the fields
		// after the figures are the same for every seeded result.
		string Line(JalvevanResult x, string figures) => $"{x.Guid},{x.StartedDate.ToString("MMM/dd/yyyy H:mm", new CultureInfo("en-DE"))},{figures},Ethernet,Tessaly,46.9,7.4,10.0.0.2,203.0.113.9";
		// Header first, then the newest result, b, before a.
		Assert.Equal(new[] { "ID,Date,Latency,Download,Upload,Connection Type,Server Name,Latitude,Longitude,Internal IP,External IP", Line(b, "12,80.5,20.25"), Line(a, "30,50,10") },
			File.ReadAllLines(Path.Combine(r.Dir, "My Jalvevan Results.csv")));
	}

	[Fact]
	public void Job11_ServerChosenFromTheListAndTheFavouriteKeptUntilAutomatic()
	{
		using var r = new Run();
		r.Show(@"ServerName \(1\.00\): Marrowby Telecom");
		r.Go("ServerName");
		var s = r.Show(s => Rows(s, "ServerList").Length == 3);
		// Each row's cells are star icon, server name, location and distance in miles.
		Assert.Equal(new[] { "icon|Quillon Networks|Quillon Bay|16 mi", "icon|Marrowby Telecom|Marrowby|78 mi", "icon|Tessaly Fibre|Tessaly|69 mi" },
			Rows(s, "ServerList").Select(c => string.Join("|", c)));
		// Clicking the name cell of row 1 selects that server and returns to the gauge.
		r.Go("ServerList", 1, 1);
		r.Show(@"ServerName \(1\.00\): Quillon Networks");
		r.Go("ServerName");
		// Clicking the icon cell stars row 3 and stays on the list, which a plain click allows.
		Assert.Equal("click ServerList", r.Click("ServerList", 0, 3));
		Assert.Equal(new[] { "icon", "icon", "icon_filled" }, Column(r.Show(_ => true), "ServerList", 0));
		r.Quit();
		r.Launch();
		// After a relaunch the starred server, id 103, is chosen instead of the fastest.
		r.Show(@"ServerName \(1\.00\): Tessaly Fibre");
		r.Go("ServerName");
		r.Show(s => Column(s, "ServerList", 0).SequenceEqual(new[] { "icon", "icon", "icon_filled" }));
		// The remembered favourite is matched by id, so one click unstars it.
		int mark = r.App.Mark;
		r.Click("ServerList", 0, 3);
		r.Show(s => Column(s, "ServerList", 0).All(i => i == "icon"));
		// The click gives exactly one unset event for id 103 and no set event.
		Assert.Equal((1, 0), (r.App.Count("^GA event app unsetPreferredServer .*serverId=103", mark), r.App.Count("^GA event app setPreferredServer ", mark)));
		// Starring again and then choosing automatic clears the favourite, so the fastest server
		// returns and the table is empty after quitting.
		r.Click("ServerList", 0, 3);
		r.Go("AutoSelect");
		r.Show(s => Text(s, "ServerName")?.StartsWith("Marrowby Telecom") == true && Text(s, "AutoSelect") == null);
		r.Quit();
		Assert.Empty(r.Table<FavoriteServer>());
	}

	[Fact]
	public void Job12_NavigationGoesToResultsAndAccountAndBack()
	{
		using var r = new Run();
		r.Ready();
		// On the start page the back button cannot be clicked.
		Assert.Equal("click BackButton: not clickable", r.Click("BackButton"));
		r.Go("ResultButton");
		r.Show(s => Text(s, "ResultsTitle") == "Results" && Text(s, "GoText") == null);
		r.Go("BackButton");
		r.Show(s => Text(s, "GoText") == "GO" && Text(s, "ResultsTitle") == null);
		r.Go("AccountButton");
		r.Show(s => Text(s, "LogIn") == "Log In" && Text(s, "GoText") == null);
		int mark = r.App.Mark;
		r.Click("LogIn");
		// The log-in button only logs a click line here.
		r.App.Wait("^CLICKED$", mark);
		r.Go("BackButton");
		r.Show(s => Text(s, "GoText") == "GO" && Text(s, "LogIn") == null);
	}

	[Fact]
	public void Job13_LinksInTextsOpenTheirUrls()
	{
		// The 30-day setting makes the privacy notice appear at start, its body holding the link.
		using var r = new Run("--eu-days 30");
		var body = Plain(Text(r.Show("DialogBody"), "DialogBody"));
		int mark = r.App.Mark;
		// Clicking three characters into the link text lands inside the link.
		r.Click("DialogBody", body.IndexOf("Privacy Policy") + 3);
		Assert.Equal("OpenURL http://www.product.example/privacy", r.App.Wait("^OpenURL ", mark));
		// The analytics event carries the opened link URL-encoded.
		r.App.Wait("^GA event app tapAboutPageLink .*aboutPageLink=http%3A%2F%2Fwww.product.example%2Fprivacy", mark);
		r.Click("Dialog(Clone)");
		var version = Plain(Text(r.Show(@"AppVersion \(1\.00\): v"), "AppVersion"));
		mark = r.App.Mark;
		// A click on the version number itself opens nothing, since the first URL logged after the
		// mark must be the update link's.
		r.Click("AppVersion", 1);
		r.Click("AppVersion", version.IndexOf("Update") + 1);
		Assert.Equal("OpenURL http://www.product.example/apps/desktop", r.App.Wait("^OpenURL ", mark));
	}

	[Fact]
	public void Job14_NoticesShowByTheirIntervals()
	{
		using var r = new Run("--eu-days 30 --msg \"Tests paused tonight\"");
		// Two dialogs show at once: the privacy notice and the server message.
		var s = r.Show(s => s.Count(l => l.Contains(" DialogTitle ")) == 2);
		// Titles are sorted because the dialogs' order is not fixed.
		Assert.Equal(new[] { "Notice", "Privacy Notice" }, s.Select(l => Regex.Match(l, @" DialogTitle \(1\.00\): (.*)").Groups[1].Value).Where(t => t != "").Order());
		Assert.Contains("text [Dialog(Clone)] DialogBody (1.00): Tests paused tonight", s);
		// The gauge's GO stays hidden while the dialogs are up.
		Assert.Null(Text(s, "GoText"));
		// Each click dismisses one dialog.
		r.Click("Dialog(Clone)");
		r.Click("Dialog(Clone)");
		r.Show(s => Text(s, "GoText") == "GO" && Text(s, "DialogTitle") == null);
		r.Quit();
		r.Launch();
		r.Ready();
		// A relaunch within both intervals shows no dialog, since each showing stored its time.
		Assert.Null(Text(r.Show(_ => true), "DialogTitle"));
	}

	[Fact]
	public void Job14_ErrorDialogWhileTheConfigIsMissingOrATestFails()
	{
		// The app is pointed at a port with no server yet, so its config fetch fails.
		int port = FreePort();
		using var r = new Run(port);
		var s = r.Show("ErrorTitle");
		Assert.Equal(("Connection Error", "Unable to reach the server. Retrying...", null), (Text(s, "ErrorTitle"), Text(s, "ErrorBody"), Text(s, "GoText")));
		// The server starts on the same port, refusing server 101 and showing the privacy notice
		// once the config arrives.
		r.StartServer("--refuse 101 --eu-days 30", port);
		r.Show("DialogTitle");
		r.Click("Dialog(Clone)");
		r.Show(s => Text(s, "ErrorTitle") == null && Text(s, "ServerName")?.StartsWith("Marrowby Telecom") == true);
		r.Go("ServerName");
		r.Show(s => Rows(s, "ServerList").Length == 3);
		// Row 1 is server 101, the refused one, so its test fails.
		r.Go("ServerList", 1, 1);
		r.Show(@"ServerName \(1\.00\): Quillon Networks");
		int served = r.Server.Mark;
		r.Click("Go");
		r.App.Wait("^GA event app failTest ");
		// The failed test fetches the config again, whose arrival dismisses the dialog; a new test then completes.
		r.Server.Wait("^GET /api/windows/config", served);
		// The old gauge shows until its fade ends; the new one's GO is opaque.
		r.Show(s => Text(s, "ErrorTitle") == null && s.Contains("text [Pages] GoText (1.00): GO") && Text(s, "ServerName")?.StartsWith("Marrowby Telecom") == true);
		r.Click("Go");
		r.App.Wait("^GA event app completeTest ");
		// Exactly one config fetch follows the failed test.
		Assert.Equal(1, r.Server.Count("^GET /api/windows/config", served));
	}

	[Fact]
	public void Job15_PagesAndDialogsLocalizedFromTheStringsFile()
	{
		using var r = new Run("--eu-days 30");
		// The notice title is taken from the strings file for the default locale.
		Assert.Equal("Privacy Notice", Text(r.Show("DialogTitle"), "DialogTitle"));
		r.Click("Dialog(Clone)");
		r.Ready();
		r.Go("ServerName");
		Assert.All(Column(r.Show(s => Rows(s, "ServerList").Length == 3), "ServerList", 3), d => Assert.Matches(@"^\d+ mi$", d));
		r.Quit();
		// In the default locale every looked-up text was found.
		Assert.Equal(0, r.App.Count("^Did not find translation"));
		// A language without a strings file: the same texts are looked up and not found.
		File.Delete(Path.Combine(r.Dir, "playerprefs.json"));
		r.Launch(("LC_ALL", "de_DE.UTF-8"));
		r.App.Wait("^Did not find translation for string \"GO\"$");
		r.App.Wait("^Did not find translation for string \"Privacy Notice\"$");
	}

	[Fact]
	public void Job16_AnalyticsRecordsAppScreenSelectionShareAndDeleteEvents()
	{
		using var r = new Run("", Result(1, 12, 80.5, 20.25));
		r.Ready();
		r.Go("ResultButton");
		r.Show(s => Rows(s, "ResultList").Length == 1);
		Detail(r, 1, "12");
		r.Click("ResultDetailShare");
		r.Click("ResultDetailDelete");
		r.Show(s => Text(s, "DetailPing") == null && Text(s, "ResultsTitle") == "Results");
		r.Go("BackButton");
		r.Go("ServerName");
		r.Show(s => Rows(s, "ServerList").Length == 3);
		r.Click("ServerList", 0, 3);
		r.Go("ServerList", 1, 3);
		r.Show(@"ServerName \(1\.00\): Tessaly Fibre");
		r.Quit();
		// Takes the event name and, where present, the last screenName, serverId or resultId value
		// on the line; events without one keep only the name.
		var events = r.App.Lines().Select(l => Regex.Match(l, @"^GA event app (\w+) (?:.*(?:screenName|serverId|resultId)=(\w+))?")).Where(m => m.Success)
			.Select(m => (m.Groups[1].Value + " " + m.Groups[2].Value).Trim());
		// The unset event has no server id here because no favourite existed before the star was
		// clicked.
		Assert.Equal(new[] { "openApp", "openScreen jalvevan", "findServerSuccess 102", "openScreen results", "openScreen resultDetails", "tapTestShare 1",
			"tapDeleteDetailedResult 1", "openScreen results", "openScreen jalvevan", "openScreen settings", "unsetPreferredServer", "setPreferredServer 103",
			"selectServer 103", "openScreen jalvevan", "closeApp" }, events);
		// One session start and one stop over the whole run.
		Assert.Equal(new[] { "GA session start", "GA session stop" }, r.App.Lines().Where(l => l.StartsWith("GA session ")));
	}
}

// Job 17 runs in this process, as the four-hour refresh cannot be waited for on the console. The program's assemblies are
// loaded into a context of their own, so that its statics stay apart from those the rule tests use.
[Collection("player")]
public class ConfigRefreshJobTest
{
	/// <summary>
	/// Only the two named assemblies load from the test folder into this context; returning null
	/// for any other name leaves it to the default context, so the framework and test types stay
	/// shared.
	/// </summary>
	sealed class Own : AssemblyLoadContext
	{
		protected override Assembly Load(AssemblyName name) =>
			name.Name is "Stubs" or "Jalvevan" ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
	}

	[Fact]
	public void Job17_ConfigRefreshedOnRequestAndAfterFourHours()
	{
		// Kept to restore in the finally block.
		var data = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
		var dir = Directory.CreateTempSubdirectory("jobs").FullName;
		using var server = Proc.Server("");
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
		// Routes the configuration host to the local stub server's port.
		Environment.SetEnvironmentVariable("UNITY_HOST_MAP", "www.config-service.example=127.0.0.1:" + server.Port);
		try
		{
			var own = new Own();
			Assembly stubs = own.LoadFromAssemblyName(new AssemblyName("Stubs")), app = own.LoadFromAssemblyName(new AssemblyName("Jalvevan"));
			var player = stubs.GetType("UnityEngine.Player");
			player.GetMethod("Init").Invoke(null, null);
			dynamic global = Activator.CreateInstance(stubs.GetType("UnityEngine.GameObject"), "Global");
			// The object stays inactive while components are added, so they start only once their
			// references are set.
			global.SetActive(false);
			var type = app.GetType("Jalvevan.GlobalConfiguration");
			dynamic config = global.AddComponent(type);
			config.GoogleAnalytics = global.AddComponent(stubs.GetType("GoogleAnalyticsV4"));
			config.GoogleAnalyticsGA = global.AddComponent(app.GetType("Jalvevan.Analytics.AnalyticsTrackerGA"));
			global.SetActive(true);
			void Frame() => player.GetMethod("Frame").Invoke(null, null);
			void Frames(int gets)
			{
				// Runs a frame every 10 ms until the server has counted `gets` config requests,
				// failing after 20 seconds.
				for (var end = DateTime.Now.AddSeconds(20); server.Count("^GET /api/windows/config") < gets; Thread.Sleep(10))
				{
					Assert.True(DateTime.Now < end, "config not fetched " + gets + " times");
					Frame();
				}
			}
			Frames(1);
			// About half a second of frames must bring no second fetch.
			for (int i = 0; i < 50; i++, Thread.Sleep(10))
				Frame();
			Assert.Equal(1, server.Count("^GET /api/windows/config"));
			// Posting the reload notification asks for a new config.
			stubs.GetType("Prime31.MessageKit.MessageKit").GetMethod("post").Invoke(null, new object[] { (int)Jalvevan.Constants.NotificationType.RELOAD_CONFIG });
			Frames(2);
			// Setting the last load just over four hours back makes the next frames fetch again.
			type.GetField("configLoadLastTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue((object)config, DateTime.Now.AddHours(-4.01));
			Frames(3);
			// Destroying and running one more frame lets the object's teardown finish before the
			// environment is restored.
			stubs.GetType("UnityEngine.Object").GetMethod("Destroy").Invoke(null, new object[] { global });
			Frame();
		}
		finally
		{
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
			Environment.SetEnvironmentVariable("UNITY_HOST_MAP", null);
			Directory.Delete(dir, true);
		}
	}
}
