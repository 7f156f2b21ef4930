/*
 * On wake the account page translates its texts and registers under ACCOUNT; each enable reports
 * an openScreen event once a tracker exists.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Jalvevan.UI.Animation;
using Jalvevan;
using Jalvevan.Analytics;

public class AccountPage : BasePage
{
	void Awake()
	{
		Localize();
		NavigationManager.AddPage(Pages.ACCOUNT, gameObject);
	}

	void OnEnable()
	{
		if (null == AnalyticsFactory.Tracker)
		{
			return;
		}

		AnalyticsFactory.Tracker.addEvent("openScreen", new Dictionary<string, string> { { "screenName", "account" } });
	}
}
