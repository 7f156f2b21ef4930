/*
 * Shows the running assembly's version, prefixed with "v" and followed by an update link, in a
 * text mesh at start, and records it as an analytics attribute.
 */
using UnityEngine;

public class AppVersion : MonoBehaviour
{
    public TMPro.TextMeshPro VersionTextMesh;

    public static string VERSION = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

    private static string UPDATE_TEXT = " (<link=update><#2cc0f5>Update</color></link>)";

    // Use this for initialization
    void Start()
    {
        VersionTextMesh.text = "v" + VERSION + UPDATE_TEXT;
        Jalvevan.Analytics.AnalyticsFactory.Tracker.addAttribute("versionName", VERSION);
    }
}
