/*
 * On click, clears both the favorite and the selected server, tells server lists to reload their
 * items, records the automatic choice in analytics and navigates back.
 */
using Jalvevan.Analytics;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Jalvevan.UI.ServerSelection
{
	public class AutoSelectionClick : MonoBehaviour, IPointerClickHandler
	{
		public void OnPointerClick(PointerEventData eventData)
		{
			GlobalTestConfiguration.Instance.SetFavoriteServer(null);
			GlobalTestConfiguration.Instance.SetSelectedServer(null);

			Prime31.MessageKit.MessageKit.post(Jalvevan.Events.RELOAD_SERVER_LIST_ITEMS);
			AnalyticsFactory.Tracker.addAttribute("serverSelectMethod", "Auto");
			AnalyticsFactory.Tracker.addEvent("selectServerAuto");

            Assets.Jalvevan.UI.Animation.NavigationManager.Back();
        }
	}
}
