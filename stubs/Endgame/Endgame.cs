// Stand-in for the list-view control Endgame.ListView (the server list; not rebuilt), written from the calls in
// src/. Items carry their name in SubItems[0] and show Text | Location | Distance; a click on the image cell raises
// SubItemClicked with isImageClicked. Geometry and the shared members: ListViewBase.cs.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace Endgame
{
	public class ListView : ListViewBase<ListViewItem, ColumnHeader>
	{
		public delegate void SubItemClickedEventHandler(PointerEventData pointerEventData, ListViewItem.ListViewSubItem subItem, bool isImageClicked);

		public event SubItemClickedEventHandler SubItemClicked;

		protected override void onSubItemClicked(PointerEventData eventData, ListViewItem.ListViewSubItem subItem, bool isImageClicked)
		{
			SubItemClicked?.Invoke(eventData, subItem, isImageClicked);
		}
	}

	public class ListViewItem : ListViewItemBase<ListViewItem>
	{
		public string Distance;
		public string Location;

		public ListViewItem() : base("") { }

		protected internal override IEnumerable<string> Cells => new[] { Text, Location, Distance };
	}

	public class ColumnHeader
	{
	}
}
