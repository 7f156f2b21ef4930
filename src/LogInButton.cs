/*
 * Click handler that only writes a log message.
 */
using Prime31.MessageKit;
using UnityEngine;
using UnityEngine.EventSystems;

using Assets.Jalvevan.UI.Animation;

public class LogInButton : MonoBehaviour, IPointerClickHandler
{
	public void OnPointerClick(PointerEventData eventData)
	{
		Debug.Log("CLICKED");
	}
}
