/*
 * Draws a custom hand cursor in place of the system cursor while the pointer is over this object,
 * or, when TextMeshWithLinks is set, only while it is over one of that text's links.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class HandCursor : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	public Texture2D cursorTexture;
	public int cursorWidth = 24;
	public int cursorHeight = 24;
	public Vector2 hotSpot = new Vector2(8, 0);
	private bool showHand = false;
	private bool didEnter = false;
	public TextMeshPro TextMeshWithLinks;

	public void OnPointerEnter(PointerEventData eventData)
	{
		didEnter = true;
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		didEnter = false;
		Cursor.visible = true;
	}

	private Vector3 lastMouse = Vector3.zero;

	/// <summary>
	/// Without a link text, lastMouse is never updated, so the check runs on almost every frame.
	/// The system cursor is hidden while the hand is drawn, but only after a pointer enter. Any
	/// exception thrown here is caught and ignored.
	/// </summary>
	public void Update()
	{
		try
		{
			if ((lastMouse != Input.mousePosition))
			{
				if (TextMeshWithLinks != null)
				{
					lastMouse = Input.mousePosition;
					int linkIndex = TMP_TextUtilities.FindIntersectingLink(TextMeshWithLinks, Input.mousePosition, Camera.main);
					if (linkIndex >= 0)
					{
						showHand = true;
					}
					else
					{
						showHand = false;
					}
				}
				else
				{
					showHand = didEnter;
				}
				if (didEnter)
					Cursor.visible = !showHand;
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void OnGUI()
	{
		if (showHand)
		{
			var mouse = Input.mousePosition;
			// GUI coordinates start at the top left and mouse coordinates at the bottom left, so y
			// is flipped. Example: screen height 800, mouse y 100 and hot spot y 0 give a top edge
			// at 700.
			GUI.DrawTexture(new Rect(mouse.x - hotSpot.x, Screen.height - Input.mousePosition.y - hotSpot.y, cursorWidth, cursorHeight), cursorTexture);
		}
	}

	/// <summary>
	/// Brings the system cursor back in case it was hidden when the object was disabled.
	/// </summary>
	public void OnDisable()
	{
		Cursor.visible = true;
	}

}
