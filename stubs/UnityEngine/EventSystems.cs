// Stand-in for Unity's event system, UI text (the Unity player is not rebuilt) and the stand-in's own IShowLines:
// the player's console raises the pointer events on a clicked object and prints the texts and the IShowLines rows.
using System.Collections.Generic;

namespace UnityEngine
{
	// Implemented by components whose content `show` prints as rows (the list views).
	public interface IShowLines
	{
		IEnumerable<string> ShowLines();
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IPointerEnterHandler : IEventSystemHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}

	public interface IPointerExitHandler : IEventSystemHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}

	public class PointerEventData
	{
		public Vector2 position { get; set; }
		public Camera pressEventCamera { get; set; }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}
}
