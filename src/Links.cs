/*
 * Opens the URL behind a TextMeshPro link when the user clicks it, and logs an analytics event for
 * the three about-page links.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Jalvevan.Analytics;

public class Links : MonoBehaviour, IPointerClickHandler
{
	private TMP_Text aboutTextMesh;

    public Links()
    {

    }

    public void Start() 
	{
		aboutTextMesh = gameObject.GetComponent<TMP_Text>();
	}

	private List<KeyValuePair<string, string>> additionalLinks = new List<KeyValuePair<string, string>>();

	/// <summary>
	/// Added ids are searched in the order they were added, so for a repeated id the first one
	/// wins. Ids handled by the switch in urlForId cannot be overridden.
	/// </summary>
	public void addLink(string id, string url)
	{
		additionalLinks.Add(new KeyValuePair<string, string>(id, url));
	}

	private bool isAboutPageLink(string linkId) {
		if (linkId.Equals("privacy")
			|| linkId.Equals("terms")
			|| linkId.Equals("ralretix")) 
		{
			return true;
		}
		return false;
    }

	/// <summary>
	/// Returns an empty string for an id that is neither built in nor added.
	/// </summary>
	private string urlForId(string linkId)
	{
		switch (linkId)
		{
			case "privacy":
				return "http://www.product.example/privacy";
			case "terms":
				return "http://www.product.example/terms";
			case "ralretix":
				return "http://www.maker.example";
			case "update":
				return "http://www.product.example/apps/desktop";
			default:
				break;
        }

		foreach (KeyValuePair<string, string> pair in additionalLinks)
		{
			if (linkId.Equals(pair.Key))
			{
				return pair.Value;
			}
		}
		return string.Empty;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		int index = -1;
		// Compares the exact runtime type, so any other TMP_Text subclass goes through the
		// TextMeshPro cast.
		if(aboutTextMesh.GetType() == typeof(TextMeshProUGUI))
			index = TMP_TextUtilities.FindIntersectingLink(aboutTextMesh as TextMeshProUGUI, eventData.position, eventData.pressEventCamera);
		else
			index = TMP_TextUtilities.FindIntersectingLink(aboutTextMesh as TextMeshPro, eventData.position, eventData.pressEventCamera);
		
        if (index >= 0) 
		{
			var linkInfo = aboutTextMesh.textInfo.linkInfo[index];
			string linkId = linkInfo.GetLinkID();
			if(isAboutPageLink(linkId))
			{
				AnalyticsTracker tracker = AnalyticsFactory.Tracker;
				tracker.addEvent("tapAboutPageLink", new System.Collections.Generic.Dictionary<string, string> {
					{ "aboutPageLink", urlForId(linkInfo.GetLinkID()) }
				});
			}
			Application.OpenURL(urlForId(linkId));
        }
    }
}
