/*
 * Registers the "ServerSelection" page and logs it as the settings screen each time it is enabled.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;
using Jalvevan;
using Assets.Jalvevan.UI.Animation;
using Jalvevan.Analytics;

public class ServerSelectionPage : BasePage
{
	void Awake()
	{
        Localize();
        NavigationManager.AddPage("ServerSelection", gameObject);
	}

    void OnEnable()
    {
		AnalyticsTracker tracker = AnalyticsFactory.Tracker;
		tracker.addEvent("openScreen", new System.Collections.Generic.Dictionary<string, string> {
			{ "screenName", "settings" }
		});
	}
}
