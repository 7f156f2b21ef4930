/*
 * Registers the "Results" page and logs a screen-open event whenever it becomes active, unless no
 * analytics tracker exists.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Assets.Jalvevan.UI.Animation;
using Jalvevan.Analytics;
using Jalvevan.Store;

public class ResultPage : BasePage
{
	void Awake()
	{
        Localize();
        NavigationManager.AddPage("Results", gameObject);
	}

    void OnEnable()
    {
        if (null == AnalyticsFactory.Tracker)
        {
            return;
        }
		
		AnalyticsTracker tracker = AnalyticsFactory.Tracker;
		tracker.addEvent("openScreen", new System.Collections.Generic.Dictionary<string, string> {
			{ "screenName", "results" }
		});
	}
	
}
