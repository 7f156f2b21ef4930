/*
 * Registers the result detail page and fills its labels from the result object passed to
 * TransitionTo.
 */
using UnityEngine;
using TMPro;
using Jalvevan.Store.DataModel;
using Assets.Jalvevan.UI.Animation;
using Jalvevan.Analytics;

public class ResultDetailPage : BasePage
{
	public TextMeshPro Latency;

	public TextMeshPro Download;

	public TextMeshPro Upload;

	public TextMeshPro Jitter;

	public GameObject PacketlossIcon;
	public GameObject PacketlossQuestionIcon;
	public GameObject PacketlossPercentage;

	public TextMeshPro Packetloss;

	public TextMeshPro DataUpload;
	public TextMeshPro DataDownload;

	// server
	public TextMeshPro ServerName;
	public TextMeshPro ServerLocation;
	public TextMeshPro ClientName;
	public SpriteRenderer wifi;
	public SpriteRenderer ethernet;
	public SpriteRenderer cellular;
	public TextMeshPro Location;

	/// <summary>
	/// The callback receives every transition, including ones meant for other pages, and filters
	/// them itself.
	/// </summary>
	void Awake()
	{
        Localize();
        NavigationManager.AddPage("ResultDetail", gameObject);
		NavigationManager.AddTransitionCallback( onTransition );
	}

    /// <summary>
    /// Fades in reactivate the page, so this logs each time the page is shown.
    /// </summary>
    void OnEnable()
    {
		AnalyticsTracker tracker = AnalyticsFactory.Tracker;
		tracker.addEvent("openScreen", new System.Collections.Generic.Dictionary<string, string> {
			{ "screenName", "resultDetails" }
		});
	}

	/// <summary>
	/// Back passes a null context, so returning to this page keeps the values it showed before.
	/// </summary>
	void onTransition(string previous, string next, object res)
	{
		if (res == null || next != "ResultDetail")
			return;

		// A param that is not a JalvevanResult becomes null here, and reading its fields further
		// down then throws.
		JalvevanResult data = res as JalvevanResult;
		GetComponentInChildren<ShareButton>().SetResult(data);
		GetComponentInChildren<DeleteButton>().SetResult(data);

		Latency.text = data.LatencyMS.ToString("0");
		Download.text = data.DownloadMbps.ToString("0.00");
		// Inside a custom format, text after the digits is copied as is. Example: 12.345 becomes
		// "12.3 MB".
		DataDownload.text = data.DownloadMB.ToString("0.0 MB");
		Upload.text = data.UploadMbps.ToString("0.00");
		DataUpload.text = data.UploadMB.ToString("0.0 MB");
		Jitter.text = data.JitterMS.ToString("0.00");
		// A value of exactly 100 is treated as having no packet loss data: "..." is shown together
		// with the question icon in place of the percentage.
		if ( data.PacketlossPercentage == 100 ) {
			Packetloss.text = "...";
			packetLossDisplay( false );
        } else {
			Packetloss.text = data.PacketlossPercentage.ToString("0");
			packetLossDisplay( true );
		}

		// server
		ServerName.text = data.ServerName;
		ServerLocation.text = data.Sponsor;
		ClientName.text = data.ClientName;
		wifi.gameObject.SetActive(false);
		ethernet.gameObject.SetActive(false);
		cellular.gameObject.SetActive(false);
		// Any connection type other than Wifi or Ethernet shows the cellular icon.
		switch (data.connectionType)
		{
			case NetworkConnectionType.ConnectionType.Wifi:
				wifi.gameObject.SetActive(true);
				break;
			case NetworkConnectionType.ConnectionType.Ethernet:
				ethernet.gameObject.SetActive(true);
				break;
			default:
				cellular.gameObject.SetActive(true);
				break;
		}
		// Example: a latitude of 37.77493 is shown as "37.775".
		Location.text = string.Format("Lat {0:F3} Lon {1:F3}", data.Latitude, data.Longitude);
	}

	private void packetLossDisplay( bool enabled ) {
		PacketlossIcon.SetActive( enabled );
		PacketlossQuestionIcon.SetActive( !enabled );
		PacketlossPercentage.SetActive( enabled );
	}

}
