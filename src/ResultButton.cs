/*
 * Opens the "Results" page when clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Prime31.MessageKit;
using Assets.Jalvevan.UI.Animation;

public class ResultButton : ButtonBase, IPointerClickHandler
{
	public void OnPointerClick( PointerEventData eventData )
	{
		NavigationManager.TransitionTo( "Results" );
	}
}
