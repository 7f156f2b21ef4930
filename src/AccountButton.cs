/*
 * Shows the account button only on the Gauge page while the gauge is idle. It hides when a run
 * starts or any other page is opened, shows again when the gauge animation ends, and a click opens
 * the Account page.
 */
using Prime31.MessageKit;
using UnityEngine;
using Assets.Jalvevan.UI.Animation;
using UnityEngine.EventSystems;
using Jalvevan;

public class AccountButton : ButtonBase, IPointerClickHandler {

	void OnEnable()
	{
		MessageKit.addObserver(AnimEvent.ANIM_GO_START, disable);
		MessageKit.addObserver(AnimEvent.ANIM_GAUGE_END, enable);

		NavigationManager.AddTransitionCallback(onTransition);
	}

	private void onTransition(string prev, string next, object context)
	{
		switch (next)
		{
			case "Gauge":
				enable();
				break;
			default:
				disable();
				break;
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		NavigationManager.TransitionTo("Account");
	}

	void OnDisable()
	{
		MessageKit.removeObserver(AnimEvent.ANIM_GO_START, disable);
		MessageKit.removeObserver(AnimEvent.ANIM_GAUGE_END, enable);

		// Removes the same three handlers OnEnable added, so a disabled button gets no further
		// events.
		NavigationManager.RemoveTransitionCallback(this.onTransition);
	}

}
