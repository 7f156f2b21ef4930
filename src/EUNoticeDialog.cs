/*
 * Shows a privacy notice dialog when settings config arrives, if player preferences hold no
 * earlier showing or the configured number of days has passed since it. While the dialog is open,
 * the object's root is deactivated; dismissing destroys the dialog and reactivates the root. The
 * handler is subscribed in Awake and removed in OnDestroy.
 */
using Assets.Jalvevan.Util;
using Jalvevan;
using Jalvevan.Server.Config.Generated;
using System;
using UnityEngine;

public class EUNoticeDialog : MonoBehaviour
{
    private static String NOTICE_KEY = "eunotice";

    void Awake()
    {
        GlobalTestConfiguration.Instance.SettingsConfigChanged += onConfigRetrieved;
    }

    void OnDestroy()
    {
        GlobalTestConfiguration.Instance.SettingsConfigChanged -= onConfigRetrieved;
    }

    private void onConfigRetrieved(settingsConfig config)
    {
        bool showEUBanner = false;
        String dateString = PlayerPrefs.GetString(NOTICE_KEY, null);
        Debug.Log("Time since last notice " + dateString);

        int euDays = 0;

        bool hasFrequency = Int32.TryParse(config.euPrivacyRemindFrequency, out euDays);

        // A missing, non-numeric, zero or negative frequency turns the reminder off and leaves the
        // stored date unchanged.
        if (!hasFrequency || euDays <= 0)
        {
            return;
        }

        //if preference doesn't exist, show notice and add preference
        if (string.IsNullOrEmpty(dateString))
        {
            showEUBanner = true;
        }
        else //if preference does exist, compare the datest, and determine of enouth time has expired
        {
            DateTime testDate = DateTime.Parse(dateString);
            TimeSpan daysSince = DateTime.Now.Subtract(testDate);

            // With a frequency of 30, a notice stored 31.5 days ago gives TotalDays 31.5, so it
            // shows again; at 29 days it does not.
            if (hasFrequency && euDays > 0 && daysSince.TotalDays >= euDays)
            {
                showEUBanner = true;
            }
        }


        if (showEUBanner)
        {
            transform.root.gameObject.SetActive(false);
            GameObject dlg = Instantiate(Resources.Load<GameObject>("Prefabs/Dialog"));

            dlg.transform.position = new Vector3(0, 10, -10);

            Dialog dialog = dlg.GetComponentInChildren<Dialog>();
            dialog.SetTitle("Privacy Notice");
            dialog.SetBody("Ralretix may collect certain identifiable data during the test, such as your IP address, and may share that data with selected third parties. For further information on what is collected and how it may be shared, please see our <link=privacy><#2cc0f5>Privacy Policy</color></link>.");
            TranslationUtil.updateLocalization(dlg);

            dialog.SetOnDismiss(() =>
            {
                dlg.SetActive(false);
                Destroy(dlg);
                transform.root.gameObject.SetActive(true);
            });

            // The date is written when the dialog is shown, not when it is dismissed, so the next
            // interval counts from here.
            PlayerPrefs.SetString(NOTICE_KEY, DateTime.Now.ToString());
        }
    }
}
