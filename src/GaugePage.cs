/*
 * Localizes the page, registers it as the starting "Gauge" page, and logs an openScreen analytics
 * event each time it is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Jalvevan.UI.Animation;
using Jalvevan.Analytics;

public class GaugePage : BasePage {

	// Use this for initialization
	void Awake () {
		Localize();
		NavigationManager.SetStartingPage("Gauge", this.gameObject);
	}

	void OnEnable()
	{
		AnalyticsFactory.Tracker.addEvent("openScreen", new Dictionary<string, string> { { "screenName", "jalvevan" } });
	}
}
