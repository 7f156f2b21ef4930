// Stand-in for the list-view control EndgameResultList.ListView (the result list; not rebuilt), written from the
// calls in src/: items made from their cell texts, columns with text, width and icon. Geometry and the shared
// members: ListViewBase.cs.
using UnityEngine.EventSystems;

namespace EndgameResultList
{
	public class ListView : Endgame.ListViewBase<ListViewItem, ColumnHeader>
	{
		public delegate void SubItemClickedEventHandler(PointerEventData pointerEventData, ListViewItem.ListViewSubItem subItem);

		public event SubItemClickedEventHandler SubItemClicked;

		protected override void onSubItemClicked(PointerEventData eventData, ListViewItem.ListViewSubItem subItem, bool isImageClicked)
		{
			SubItemClicked?.Invoke(eventData, subItem);
		}
	}

	public class ListViewItem : Endgame.ListViewItemBase<ListViewItem>
	{
		public ListViewItem(string[] items) : base(items) { }
	}

	public class ImageList : Endgame.ImageList
	{
	}

	public class ColumnHeader
	{
		public enum IconType { None, Ping, Download, Upload }

		public string Text;
		public int Width;
		public IconType Icon;
	}
}
