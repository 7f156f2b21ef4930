/*
 * While alive, it answers each result posted as SHARE_RESULT by opening a mailto link whose
 * subject and body carry that result's figures.
 */
using System;
using UnityEngine;

namespace Assets.Jalvevan.Standalone
{
    using Prime31.MessageKit;
    using global::Jalvevan;
    using global::Jalvevan.Store.DataModel;

    /// <summary>
    /// Opens a mail link carrying the figures of the result posted with SHARE_RESULT.
    /// </summary>
    internal class ShareEmailHandler : MonoBehaviour
    {
        void Awake()
        {
            MessageKit<JalvevanResult>.addObserver(ShareEvent.SHARE_RESULT, onShare);
        }

        void OnDestroy()
        {
            // Removing the observer stops MessageKit calling onShare on a destroyed handler.
            MessageKit<JalvevanResult>.removeObserver(ShareEvent.SHARE_RESULT, onShare);
        }

        void onShare(JalvevanResult result)
        {
            string subject = "My speed test result";
            // Ping is formatted without decimals and both speeds with two.
            string body = string.Format("Date: {0}\nPing: {1:0} ms\nDownload: {2:0.00} Mbps\nUpload: {3:0.00} Mbps\nServer: {4} ({5})\n",
                                        result.StartedDate.ToString("yyyy-MM-dd HH:mm"),
                                        result.LatencyMS,
                                        result.DownloadMbps,
                                        result.UploadMbps,
                                        result.ServerName,
                                        result.Sponsor);
            // The address part is left empty; both parts are percent-escaped, so the body's
            // newlines become %0A and spaces %20 inside one URL.
            Application.OpenURL("mailto:?subject=" + Uri.EscapeDataString(subject) + "&body=" + Uri.EscapeDataString(body));
        }
    }
}
