// The start: builds in code what the Unity scene would hold (a root of global objects, a root holding the pages)
// and the prefabs the scripts load, then hands over to the stand-in player and its console.
using Jalvevan;
using Jalvevan.Analytics;
using Jalvevan.Server;
using Jalvevan.UI.ServerSelection;
using jalvevan.ui.results;
using TMPro;
using UnityEngine;
using TestEvent = Jalvevan.SharedSuite.ProgressListener.TestEvent;

/// <summary>
/// Scene builds every object through the helpers below; each helper makes a child under a parent
/// and adds components, so the hierarchy follows the nesting of the calls.
/// </summary>
static class Program
{
	/// <summary>
	/// One 1×1 texture, shared by the sprite below and used as the cursor texture of every
	/// HandCursor.
	/// </summary>
	static readonly Texture2D Blank = new Texture2D(1, 1);
	/// <summary>
	/// A sprite over the whole texture with its pivot at the centre; every Icon and the list views'
	/// icon fields get this one instance.
	/// </summary>
	static readonly Sprite Picture = Sprite.Create(Blank, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
	/// <summary>
	/// Every text made by Text gets this one font asset.
	/// </summary>
	static readonly TMP_FontAsset Font = new TMP_FontAsset();

	/// <summary>
	/// Scene is passed as a delegate, not run here, so Player.Run decides when the objects are
	/// built.
	/// </summary>
	static void Main() => Player.Run(Scene);

	static void Scene()
	{
		var global = new GameObject("Global");
		var config = global.AddComponent<GlobalConfiguration>();
		// Both analytics components sit on the Global object beside the configuration and reach it
		// by field assignment.
		config.GoogleAnalytics = global.AddComponent<GoogleAnalyticsV4>();
		config.GoogleAnalyticsGA = global.AddComponent<AnalyticsTrackerGA>();
		// With a z of -10 the camera looks at the origin, and an orthographic size of 5 means the
		// view is 10 world units high.
		var eye = Child(global, "MainCamera");
		// This tag is what makes Camera.main return this camera.
		eye.tag = "MainCamera";
		eye.transform.localPosition = new Vector3(0, 0, -10);
		var camera = eye.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 5;

		var pages = new GameObject("Pages");
		var gauge = Child(pages, "GaugePage");
		gauge.AddComponent<GaugePage>();
		// The same builder runs for the GaugeComponent prefab below, so the scene's gauge and the
		// prefab hold the same children.
		Gauge(Child(gauge, "GaugeComponent"));
		// With no label given, the name is also the label key: "Ping" gives PingHeader holding
		// PingValue, PingLabel showing key "Ping", and PingIcon.
		Header(gauge, "Ping", TestEvent.Latency);
		Header(gauge, "Download", TestEvent.Download);
		Header(gauge, "Upload", TestEvent.Upload);
		var server = Child(gauge, "ServerSelection");
		var selection = server.AddComponent<ServerSelection>();
		server.AddComponent<ServerSelectionAnim>();
		selection.ServerName = Text(server, "ServerName");
		// The server name gets a collider, a HandCursor with no link text, and ChangeHostLink, all
		// on the text's own object.
		Hand(Clickable(selection.ServerName.gameObject)).gameObject.AddComponent<ChangeHostLink>();
		selection.ServerLocation = Text(server, "ServerLocation");
		selection.IspName = Text(server, "IspName");
		selection.wifi = Icon(server, "Wifi");
		selection.ethernet = Icon(server, "Ethernet");
		selection.cellular = Icon(server, "Cellular");
		var dots = Child(server, "Indicator");
		dots.AddComponent<ServerSelectionIndicatorAnimation>();
		// Makes Dot1 to Dot3, each showing "."; they are not keys, so each is tagged NotLocalized.
		for (int i = 1; i <= 3; i++)
			Text(dots, "Dot" + i, ".");
		var share = Button(gauge, "GaugeShareButton");
		// ShareButton and GaugeShareButton share one object, and the latter holds a reference to
		// the former.
		share.AddComponent<GaugeShareButton>().shareButton = share.AddComponent<ShareButton>();
		Button(gauge, "ResultButton").AddComponent<ResultButton>();
		var version = Text(gauge, "AppVersion");
		// The version text starts empty and is not a key; AppVersion is pointed at the text on its
		// own object.
		version.gameObject.AddComponent<AppVersion>().VersionTextMesh = version;
		// The HandCursor gets the same text as TextMeshWithLinks, and Links sits beside it, as on
		// the dialog body below.
		Hand(Clickable(version.gameObject), version).gameObject.AddComponent<Links>();

		var results = Child(pages, "ResultsPage");
		results.AddComponent<ResultPage>();
		Text(results, "ResultsTitle", "Results", true);
		var header = Child(results, "ResultsHeader");
		// Here the label is passed because the name carries the "Results" prefix:
		// ResultsPingHeader still shows key "Ping".
		Header(header, "ResultsPing", TestEvent.Latency, "Ping");
		Header(header, "ResultsDownload", TestEvent.Download, "Download");
		Header(header, "ResultsUpload", TestEvent.Upload, "Upload");
		var list = Child(results, "ResultList");
		var view = list.AddComponent<ResultListView>();
		view.ListView = list.AddComponent<EndgameResultList.ListView>();
		view.ListView.Size = new Vector2(590, 400);
		// The header root built above is handed to the list view, beside a 590×400 list.
		view.Header = header;
		view.NoResultsText = Text(results, "NoResults", "No results", true);
		// Chained assignment: all three connection icons get the same sprite.
		view.WifiIcon = view.EthernetIcon = view.CellularIcon = Picture;
		Button(results, "ExportCsv").AddComponent<ExportCSVButton>();

		var detail = Child(pages, "ResultDetailPage");
		var page = detail.AddComponent<ResultDetailPage>();
		// Builds a key label named name + "Label" and returns a separate, untagged value text;
		// Field("DetailPing", "Ping") makes DetailPingLabel showing "Ping" and returns DetailPing.
		TextMeshPro Field(string name, string label)
		{
			Text(detail, name + "Label", label, true);
			return Text(detail, name);
		}
		page.Latency = Field("DetailPing", "Ping");
		page.Jitter = Field("DetailJitter", "Jitter");
		page.Download = Field("DetailDownload", "Download");
		page.Upload = Field("DetailUpload", "Upload");
		page.Packetloss = Field("DetailPacketLoss", "Packet Loss");
		// These two page fields take GameObjects, not components, hence .gameObject.
		page.PacketlossPercentage = Text(detail, "PacketLossPercent", "%").gameObject;
		page.PacketlossIcon = Icon(detail, "PacketLossIcon").gameObject;
		page.PacketlossQuestionIcon = Button(detail, "PacketLossHelp");
		page.PacketlossQuestionIcon.AddComponent<PacketLossHelpLink>();
		page.DataDownload = Text(detail, "DetailDataDownload");
		page.DataUpload = Text(detail, "DetailDataUpload");
		page.ServerName = Text(detail, "DetailServerName");
		page.ServerLocation = Text(detail, "DetailServerLocation");
		page.ClientName = Text(detail, "DetailClientName");
		page.Location = Text(detail, "DetailLocation");
		page.wifi = Icon(detail, "DetailWifi");
		page.ethernet = Icon(detail, "DetailEthernet");
		page.cellular = Icon(detail, "DetailCellular");
		Button(detail, "ResultDetailShare").AddComponent<ShareButton>();
		// DeleteButton only posts once the detail page has given it a result through SetResult.
		Button(detail, "ResultDetailDelete").AddComponent<DeleteButton>();

		var choose = Child(pages, "ServerSelectionPage");
		choose.AddComponent<ServerSelectionPage>();
		Text(choose, "ServerSelectionTitle", "Choose a server", true);
		var servers = Child(choose, "ServerList").AddComponent<ServerSelectionList>();
		// The server list uses Endgame.ListView, a different type from the
		// EndgameResultList.ListView of the results page.
		servers.ListView = servers.gameObject.AddComponent<Endgame.ListView>();
		servers.Icon = servers.IconFilled = Picture;
		// Auto select and Log In get only a collider and their click script, with no HandCursor.
		Clickable(Text(choose, "AutoSelect", "Auto select", true).gameObject).AddComponent<AutoSelectionClick>();

		var account = Child(pages, "AccountPage");
		account.AddComponent<AccountPage>();
		Text(account, "AccountTitle", "Account", true);
		Clickable(Text(account, "LogIn", "Log In", true).gameObject).AddComponent<LogInButton>();

		// Shown on more than one page, so they sit beside the pages, not in one.
		Button(pages, "BackButton").AddComponent<BackButton>();
		Button(pages, "GaugeBackButton").AddComponent<GaugeBackButton>();
		Button(pages, "AccountButton").AddComponent<AccountButton>();
		// Both notice dialogs share one object.
		var notices = Child(pages, "Notices");
		notices.AddComponent<EUNoticeDialog>();
		notices.AddComponent<ServerMessageDialog>();

		var dialog = Clickable(Player.Prefab("Prefabs/Dialog", "Dialog")).AddComponent<Dialog>();
		// Title and body start empty with key set, so they are not tagged NotLocalized;
		// Dialog.SetTitle and SetBody fill them later.
		dialog.Title = Text(dialog.gameObject, "DialogTitle", "", true);
		dialog.Body = Text(dialog.gameObject, "DialogBody", "", true);
		Hand(Clickable(dialog.Body.gameObject), dialog.Body).gameObject.AddComponent<Links>();
		// The error dialog gets no script, only two key texts.
		var error = Player.Prefab("Prefabs/ErrorDialog", "ErrorDialog");
		Text(error, "ErrorTitle", "Connection Error", true);
		Text(error, "ErrorBody", "Unable to reach the server. Retrying...", true);
		Gauge(Player.Prefab("Prefabs/GaugeComponent", "GaugeComponent"));
	}

	// The gauge, for the scene and for the prefab: Go button, connecting ring and text, dial with needle, readout.
	static void Gauge(GameObject g)
	{
		g.AddComponent<GaugeComponentAnim>();
		var button = Child(g, "GoButton");
		Hand(Clickable(Mesh(button, "Go"))).gameObject.AddComponent<GoCircleAnim>();
		Text(button, "GoText", "GO", true).gameObject.AddComponent<GoTextAnim>();
		var ring = Child(g, "ConnectingCircle").AddComponent<ConnectingCircleAnim>();
		ring.CircleTop = Mesh(ring.gameObject, "CircleTop");
		ring.CircleBottom = Mesh(ring.gameObject, "CircleBottom");
		Text(g, "ConnectingText", "Connecting", true).gameObject.AddComponent<ConnectingTextAnim>();
		// The dial's GaugeRoot is the GaugeAnim's own object, and its parts are children of it.
		var dial = Child(g, "GaugeRoot").AddComponent<GaugeAnim>();
		dial.GaugeRoot = dial.gameObject;
		dial.Gauge = Mesh(dial.GaugeRoot, "Gauge").AddComponent<BuildCircleMesh>();
		dial.GaugeHighlightDownload = Mesh(dial.GaugeRoot, "GaugeHighlightDownload").AddComponent<BuildCircleMesh>();
		dial.GaugeHighlightUpload = Mesh(dial.GaugeRoot, "GaugeHighlightUpload").AddComponent<BuildCircleMesh>();
		dial.NumberParent = Child(dial.GaugeRoot, "NumberParent");
		// Nine scale numbers, Number0 to Number500, are not keys and so are tagged NotLocalized.
		foreach (var n in new[] { "0", "2", "5", "10", "20", "50", "150", "300", "500" })
			Text(dial.NumberParent, "Number" + n, n);
		var lens = Child(dial.GaugeRoot, "NeedleCamera");
		// A disabled camera is not rendered automatically by Unity each frame.
		lens.AddComponent<Camera>().enabled = false;
		dial.GaugeNeedle = Mesh(lens, "GaugeNeedle");
		var speed = Child(g, "SpeedUpdater").AddComponent<SpeedUpdater>();
		speed.Numbers = Text(speed.gameObject, "SpeedNumbers", "0.00");
		speed.Label = Text(speed.gameObject, "SpeedUnit", "ms", true);
		// The icons array is ordered ping, download, upload.
		speed.Icons = new[] { Icon(speed.gameObject, "SpeedPingIcon"), Icon(speed.gameObject, "SpeedDownloadIcon"), Icon(speed.gameObject, "SpeedUploadIcon") };
	}

	// A stage header: value, label (a key of the strings file) and icon.
	static void Header(GameObject parent, string name, TestEvent stage, string label = null)
	{
		var header = Child(parent, name + "Header").AddComponent<TransitionDown>();
		header.SelectedEvent = stage;
		// The value starts as "..." and, not being a key, is tagged NotLocalized.
		header.NumbersValue = Text(header.gameObject, name + "Value", "...");
		// A null label falls back to the name.
		Text(header.gameObject, name + "Label", label ?? name, true);
		Icon(header.gameObject, name + "Icon");
	}

	static GameObject Child(GameObject parent, string name)
	{
		var g = new GameObject(name);
		// With worldPositionStays false the local position, rotation and scale are kept, so a new
		// child sits at its parent's origin.
		g.transform.SetParent(parent.transform, false);
		return g;
	}

	// A text; one that holds no key of the strings file is tagged so that localization leaves it alone.
	static TextMeshPro Text(GameObject parent, string name, string text = "", bool key = false)
	{
		var t = Child(parent, name).AddComponent<TextMeshPro>();
		t.text = text;
		t.font = Font;
		// A key text stays untagged so that localization may replace its text.
		if (!key)
			t.gameObject.tag = "NotLocalized";
		return t;
	}

	static SpriteRenderer Icon(GameObject parent, string name)
	{
		var r = Child(parent, name).AddComponent<SpriteRenderer>();
		r.sprite = Picture;
		return r;
	}

	/// <summary>
	/// A sprite icon plus a collider; the GameObject is returned so click scripts can be added to
	/// it.
	/// </summary>
	static GameObject Button(GameObject parent, string name) => Clickable(Icon(parent, name).gameObject);

	static GameObject Mesh(GameObject parent, string name)
	{
		var g = Child(parent, name);
		// Each call makes its own material, so GameObjectExtension's _Alpha fade, which writes
		// sharedMaterial, changes only that one object.
		g.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
		return g;
	}

	static GameObject Clickable(GameObject g)
	{
		// The BoxCollider gives pointer raycasts something to hit, so click handlers such as
		// Dialog and DeleteButton on the object can receive clicks.
		g.AddComponent<BoxCollider>();
		return g;
	}

	static HandCursor Hand(GameObject g, TextMeshPro links = null)
	{
		var h = g.AddComponent<HandCursor>();
		h.cursorTexture = Blank;
		// A null links argument leaves TextMeshWithLinks null.
		h.TextMeshWithLinks = links;
		return h;
	}
}
