// Stand-in for the list-view controls Endgame.ListView and EndgameResultList.ListView (the part they share; the
// controls are not rebuilt): items with sub-items, columns, an image list, sorting, and clicks, written from the
// calls in src/. The console is the screen, so a list has a cell geometry instead of pixels:
// PointerEventData.position (x, y): y in [0,1) is the column-header row (ColumnClick for the column given by x);
// y in [k, k+1) for k >= 1 is item k-1. x in [0,1) is the image cell; x in [c+1, c+2) is column c, which is
// SubItems[c], or SubItems[0] when the item has fewer. `show` prints one row per item: `I: [IMAGEKEY] cell | ...`
// with I the item's index (so item I is clicked at y = I + 1).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Endgame
{
	public class ImageList
	{
		public Dictionary<string, Sprite> Images { get; } = new Dictionary<string, Sprite>();
	}

	public abstract class ListViewItemBase<TItem> where TItem : ListViewItemBase<TItem>
	{
		public class ListViewSubItem
		{
			public string Text;
			public TItem ListViewItem;
		}

		public string Name;
		public string ImageKey;
		public List<ListViewSubItem> SubItems { get; } = new List<ListViewSubItem>();

		protected ListViewItemBase(params string[] texts)
		{
			foreach (var text in texts)
				SubItems.Add(new ListViewSubItem { Text = text, ListViewItem = (TItem)this });
		}

		public string Text
		{
			get => SubItems[0].Text;
			set => SubItems[0].Text = value;
		}

		protected internal virtual IEnumerable<string> Cells => SubItems.Select(s => s.Text);
	}

	public abstract class ListViewBase<TItem, TColumn> : MonoBehaviour, IPointerClickHandler, IShowLines where TItem : ListViewItemBase<TItem>
	{
		public class ItemCollection : List<TItem>
		{
			public void Sort(IComparer comparer) => Sort((a, b) => comparer.Compare(a, b));
		}

		public class ColumnClickEventArgs : EventArgs
		{
			public ColumnClickEventArgs(int column) => Column = column;
			public int Column { get; }
		}

		public delegate void ColumnClickEventHandler(object sender, ColumnClickEventArgs e);

		public event ColumnClickEventHandler ColumnClick;
		public ItemCollection Items { get; } = new ItemCollection();
		public List<TColumn> Columns { get; } = new List<TColumn>();
		public ImageList SmallImageList { get; set; }
		public Vector2 Size;
		IComparer _sorter;

		public IComparer ListViewItemSorter
		{
			get => _sorter;
			set
			{
				_sorter = value;
				if (value != null)
					Items.Sort(value);
			}
		}

		// Nothing is laid out on the console: the rows are printed as they are.
		public void SuspendLayout() { }
		public void ResumeLayout() { }

		protected abstract void onSubItemClicked(PointerEventData eventData, ListViewItemBase<TItem>.ListViewSubItem subItem, bool isImageClicked);

		public void OnPointerClick(PointerEventData eventData)
		{
			Vector2 p = eventData.position;
			if (p.x < 0f || p.y < 0f)
				return;
			int row = (int)p.y, column = (int)p.x - 1;
			if (row == 0 && Columns.Count > 0)
				ColumnClick?.Invoke(this, new ColumnClickEventArgs(Math.Clamp(column, 0, Columns.Count - 1)));
			else if (row >= 1 && row <= Items.Count && Items[row - 1].SubItems.Count > 0)
			{
				var subItems = Items[row - 1].SubItems;
				onSubItemClicked(eventData, column >= 0 && column < subItems.Count ? subItems[column] : subItems[0], column < 0);
			}
		}

		public IEnumerable<string> ShowLines()
		{
			return Items.Select((item, i) => string.Format("{0}: [{1}] {2}", i, item.ImageKey, string.Join(" | ", item.Cells)).Replace("\n", "\\n"));
		}
	}
}
