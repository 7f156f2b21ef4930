using Prime31.MessageKit;
using UnityEngine;
using Assets.Jalvevan.UI.Animation;
using UnityEngine.EventSystems;

public class AccountButton : ButtonBase, IPointerClickHandler {

	void OnEnable()
	{
		MessageKit.addObserver(1, disable);
		MessageKit.addObserver(5, enable);

		NavigationManager.AddTransitionCallback(onTransition);
	}

	private void onTransition(string prev, string next, object context)
	{
		// The button is shown only on the Gauge page and hidden on every other page.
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
		MessageKit.removeObserver(1, disable);
		MessageKit.removeObserver(5, enable);

		NavigationManager.RemoveTransitionCallback(this.onTransition);
	}

}
