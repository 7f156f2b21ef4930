/*
 * Shows a notice dialog when client settings arrive with a non-empty message. The last show time
 * is kept in PlayerPrefs, and the notice is not shown again until more than SHOW_AFTER_NUM_DAYS
 * days have passed.
 */
using System;
using Assets.Jalvevan.Util;
using Jalvevan;
using Jalvevan.Server.Config.Generated;
using UnityEngine;

public class ServerMessageDialog : MonoBehaviour {

    /// <summary>
    /// PlayerPrefs key holding the time the notice was last shown.
    /// </summary>
    private static string NOTICE_KEY = "serverMessage";
    private static int SHOW_AFTER_NUM_DAYS = 3;

    // Use this for initialization
    void Awake()
    {
        GlobalTestConfiguration.Instance.SettingsClientChanged += onClientRetrieved;
    }

    void OnDestroy()
    {
        GlobalTestConfiguration.Instance.SettingsClientChanged -= onClientRetrieved;
    }


    private void onClientRetrieved(settingsClient config)
    {
        bool showDialog = false;
        // No stored time means the notice has never been shown, so it is shown now.
        string noticeTime = PlayerPrefs.GetString(NOTICE_KEY, null);

        if (String.IsNullOrEmpty(config.msg))
        {
            //no message so dont show
            return;
        }

        if (String.IsNullOrEmpty(noticeTime))
        {
            showDialog = true;
        }
        else
        {

            // The stored value was written with DateTime.Now.ToString and is parsed back with the
            // current culture.
            DateTime dateValue = DateTime.Parse(noticeTime);
            TimeSpan timeDifference;

            DateTime now = DateTime.Now;
            timeDifference = now.Subtract(dateValue);

            // Strictly greater: a notice shown 3.5 days ago is shown again, one shown exactly 3
            // days ago is not.
            if (timeDifference.TotalDays > SHOW_AFTER_NUM_DAYS)
                showDialog = true;

        }

        if (showDialog)
        {
            // Hides the whole root object while the dialog is up; dismissing destroys the dialog
            // and reactivates the root.
            gameObject.transform.root.gameObject.SetActive(false);
            GameObject dlg = Instantiate(Resources.Load<GameObject>("Prefabs/Dialog"));
            dlg.transform.position = new Vector3(0f, 10f, -10f);
            Dialog dialog = dlg.GetComponentInChildren<Dialog>();                                  
            dialog.SetTitle("Notice");
            dialog.SetBody(config.msg);
            TranslationUtil.updateLocalization(dlg);
            dialog.SetOnDismiss(() =>
                {
                    dlg.SetActive(false);
                    Destroy(dlg);
                    gameObject.transform.root.gameObject.SetActive(true);
                });
            // The time is stored only when the dialog is shown, so checks that skip it do not
            // delay the next showing.
            PlayerPrefs.SetString(NOTICE_KEY, System.DateTime.Now.ToString());
        }
    }
}
