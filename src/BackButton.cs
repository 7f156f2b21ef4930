/*
 * Back button that is shown on every page except Gauge and goes to the previous page when clicked.
 */
using Prime31.MessageKit;
using UnityEngine;
using Assets.Jalvevan.UI.Animation;
using UnityEngine.EventSystems;

public class BackButton : ButtonBase, IPointerClickHandler
{
	protected override void onTransition(string prev, string next, object context)
	{
		if (!next.Equals("Gauge"))
		{
			enable();
		}
		else
		{
			disable();
		}
	}

	void Start()
	{
		// Hides almost instantly at startup.
		disable(0.0001f);
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		NavigationManager.Back();
	}



}
