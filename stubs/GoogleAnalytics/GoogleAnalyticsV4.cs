// Stand-in for the GoogleAnalyticsV4 plug-in component (an analytics service; not rebuilt), written from the calls
// in src/: no hit leaves the machine; each one is printed to the console, where it can be read.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public string bundleVersion;

	public void StartSession() => Debug.Log("GA session start");
	public void StopSession() => Debug.Log("GA session stop");
	public void LogScreen(string title) => Debug.Log("GA screen " + title);

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Debug.Log(string.Format("GA event {0} {1} {2} {3}", eventCategory, eventAction, eventLabel, value));
	}

	public void LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel)
	{
		Debug.Log(string.Format("GA timing {0} {1} {2} {3}", timingCategory, timingInterval, timingName, timingLabel));
	}

	public void LogException(string exceptionDescription, bool isFatal)
	{
		Debug.Log(string.Format("GA exception {0} {1}", exceptionDescription, isFatal));
	}
}
