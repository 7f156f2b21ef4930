/*
 * Shows saved test results in a four-column list of date, latency, download and upload, with a
 * connection-type icon, newest first. A header above the list shows the newest result's values.
 * Results reach the list through a synchronized queue: a coroutine loads stored results in
 * batches, and persistence events add or remove results. Update drains the queue whenever
 * needsRefresh is set, adds rows, trims to MaxResults and re-sorts. Row Names hold result ids,
 * which a tap uses to open the detail page.
 */
using System;
using System.Collections;
using Jalvevan;
using EndgameResultList;
using UnityEngine;
using Assets.Jalvevan.UI.Animation;
using Jalvevan.Analytics;
using System.Collections.Generic;

namespace jalvevan.ui.results
{
	public class ResultListView : MonoBehaviour
	{
		private const string WIFI = "wifi";
		private const string ETHERNET = "ethernet";
		private const string CELLULAR = "cellular";
		/// <summary>
		/// Two-line date text with a 12-hour clock and AM/PM marker. It is written into column 0
		/// and parsed back by the comparer, so both places must use this exact format.
		/// </summary>
		private const string DATE_FORMAT = "MM.dd.yy\nhh:mm tt";

		private EndgameResultList.ImageList imageList;

		public EndgameResultList.ListView ListView;
		public GameObject Header;
		public TMPro.TextMeshPro NoResultsText;
		public Sprite WifiIcon, EthernetIcon, CellularIcon;
		public int MaxResults = int.MaxValue;

		public string ResultListTitle = "Results";

		/// <summary>
		/// loadResults and newResultSaved add to this queue, Update turns its entries into rows,
		/// and resultRemoved filters or clears it. It is wrapped by Queue.Synchronized for locked
		/// access.
		/// </summary>
		private System.Collections.Queue results = System.Collections.Queue.Synchronized(new System.Collections.Queue());
		/// <summary>
		/// Starts true so the first Update that finds a persistence manager loads; resultRemoved
		/// sets it again to force a rebuild from storage.
		/// </summary>
		private bool reloadResults = true;
		/// <summary>
		/// Tells Update that queued results or removals need the list redrawn and sorted.
		/// </summary>
		private bool needsRefresh;
		private bool headerVisible = false;
		/// <summary>
		/// Save and remove events are ignored until the first load starts, since that load brings
		/// in everything already stored.
		/// </summary>
		private bool resultsLoaded = false;
		/// <summary>
		/// Start date of the result shown in the header. It starts at DateTime's default minimum,
		/// so the first result always replaces it.
		/// </summary>
		private DateTime headerDate;

		/// <summary>
		/// Queues up to MaxResults stored results. It yields after the first result and then after
		/// every tenth, so Update can show rows while loading continues.
		/// </summary>
		IEnumerator loadResults(Jalvevan.Store.ResultPersistenceManager resultManager)
		{
			int idx = 0;
			foreach (var res in resultManager.LoadResults(MaxResults))
			{
				results.Enqueue(res);
				needsRefresh = true;
				if (idx % 10 == 0)
					yield return null;
				idx++;
			}
		}

		void newResultSaved(Jalvevan.Store.DataModel.JalvevanResult result)
		{
			if (!resultsLoaded) 
			{
				return;
			}
			results.Enqueue(result);
			needsRefresh = true;
		}

		/// <summary>
		/// With allResults set, the queue and list are emptied and nothing is reloaded. Otherwise
		/// the row whose Name matches the id is removed, and the result is filtered out of the
		/// queue.
		/// </summary>
		void resultRemoved(Jalvevan.Store.DataModel.JalvevanResult result, bool allResults)
		{
			if (!resultsLoaded) 
			{
				return;
			}

			ListView.SuspendLayout();

			if (allResults)
			{
				results.Clear();
				ListView.Items.Clear();
				ListView.ResumeLayout();

				return;
			}

			ListViewItem removeModel = null;
			// Row Names are result ids in their ToString form, so the id is compared as text.
			foreach (ListViewItem model in ListView.Items) 
			{
				if (model.Name.Equals(result.Id.ToString())) 
				{
					removeModel = model;
                    break;
				}
			}

			ListView.Items.Remove(removeModel);

			// Moving entries through a temporary queue drops the removed result and keeps the
			// order of the others.
			Queue tempResults = new Queue();
			while (results.Count > 0) 
			{
				Jalvevan.Store.DataModel.JalvevanResult tempResult = (Jalvevan.Store.DataModel.JalvevanResult)results.Dequeue();

                if (!tempResult.Id.Equals(result.Id)) 
				{
					tempResults.Enqueue(tempResult);
				}
			}

			while (tempResults.Count > 0) 
			{
				results.Enqueue(tempResults.Dequeue());
			}

			// We either have too many or few results for the list,
			// so completely reload the results from the database
			if (MaxResults < int.MaxValue) 
			{
				// Update sees this flag and starts a fresh load on the next frame, which queues the
				// results again.
				reloadResults = true;
				// Clearing the rows and queue keeps the reload from adding duplicates of rows
				// already shown.
				results.Clear();
				ListView.Items.Clear();
			}

			ListView.ResumeLayout();

			// Makes Update re-sort the list and schedule the layout resume.
			needsRefresh = true;
		}

		/// <summary>
		/// Subscribes to save and remove events now if persistence already exists; otherwise it
		/// subscribes once persistence is created.
		/// </summary>
		void Awake()
		{
			NavigationManager.AddTransitionCallback (onTransition);

			if (Jalvevan.GlobalTestConfiguration.Instance.GetResultPersistenceManager () != null) {
				Jalvevan.GlobalTestConfiguration.Instance.GetResultPersistenceManager ().OnSaved += newResultSaved;
				Jalvevan.GlobalTestConfiguration.Instance.GetResultPersistenceManager ().OnRemoved += resultRemoved;
			} else {				
				Jalvevan.GlobalTestConfiguration.Instance.ResultPersistenceCreated += (persistence) => {
					persistence.OnSaved += newResultSaved;
					persistence.OnRemoved += resultRemoved;
				};
			}
		}

		/// <summary>
		/// Page names are compared with ResultListTitle, so that field must match the name this
		/// page is navigated under.
		/// </summary>
		void onTransition(string previous, string next, object context)
		{
			if (ResultListTitle.Equals(previous))
			{
				ListView.SuspendLayout();
			}
			else if (ResultListTitle.Equals(next))
			{
				ListView.ResumeLayout();
			}
		}

		public void Start()
		{
			if (Header != null) 
			{
				Header.SetActive(false);
			}

			// Layout stays suspended while columns, widths and images are set up.
			ListView.SuspendLayout();
			addColumns();

			ListView.ColumnClick += new EndgameResultList.ListView.ColumnClickEventHandler(OnColumnClick);
			ListView.SubItemClicked += new EndgameResultList.ListView.SubItemClickedEventHandler(OnSubItemClicked);

			// Column widths split the list width plus 10 as 35, 15, 25 and 25 percent; a width of
			// 990 gives 350, 150, 250 and 250. The four indices depend on addColumns having added
			// four columns.
			float maxWidth = ListView.Size.x + 10.0f;
			ListView.Columns[0].Width = (int)(.35f * maxWidth);
			ListView.Columns[1].Width = (int)(.15f * maxWidth);
			ListView.Columns[2].Width = (int)(.25f * maxWidth);
			ListView.Columns[3].Width = (int)(.25f * maxWidth);

			imageList = new EndgameResultList.ImageList();

			imageList.Images.Add(WIFI, WifiIcon);
			imageList.Images.Add(ETHERNET, EthernetIcon);
			imageList.Images.Add(CELLULAR, CellularIcon);

			ListView.SmallImageList = imageList;
			ListView.ResumeLayout();
		}

		void Update()
		{
            // Starts a load once a persistence manager exists, either the first time or after a
            // reload request. Both flags are set before the coroutine starts, so each request
            // starts one load.
            if (reloadResults || !resultsLoaded) {

                if (Jalvevan.GlobalTestConfiguration.Instance.GetResultPersistenceManager() != null) {

                    resultsLoaded = true;
                    reloadResults = false;
                    StartCoroutine(loadResults(Jalvevan.GlobalTestConfiguration.Instance.GetResultPersistenceManager()));
                }
            }

			if (needsRefresh)
			{
				// The header appears on the first refresh and stays visible afterwards.
				if (!headerVisible) 
				{
					headerVisible = true;
					if (Header != null) 
					{
						Header.SetActive (headerVisible);
					}
				}

				ListView.SuspendLayout();

				// The newest dequeued result fills the header, also when a load spreads the results
				// over several frames.
				while (results.Count > 0)
				{
					var result = (Jalvevan.Store.DataModel.JalvevanResult)results.Dequeue();

					// The >= test lets a result with the same start time as the current header
					// still update it.
					if (Header != null && result.StartedDate >= headerDate)
					{
						headerDate = result.StartedDate;
                        updateHeader(Header, result);
					}

					// The list shows the date and time on two lines; the comparer reads this text
					// back with the same format when sorting column 0.
					string dateString = result.StartedDate.ToString(DATE_FORMAT);
					// Adding any row hides the no-results text.
					NoResultsText.enabled = false;

					// Wifi and the cellular kinds get their own icons; every other connection
					// type, including Unknown, shows the ethernet icon.
					string type = ETHERNET;
					switch (result.connectionType)
					{
					case Jalvevan.Store.DataModel.NetworkConnectionType.ConnectionType.Wifi:
						type = WIFI;
						break;
					case Jalvevan.Store.DataModel.NetworkConnectionType.ConnectionType.Cell:
					case Jalvevan.Store.DataModel.NetworkConnectionType.ConnectionType.Gprs:
					case Jalvevan.Store.DataModel.NetworkConnectionType.ConnectionType.Edge:
					case Jalvevan.Store.DataModel.NetworkConnectionType.ConnectionType.Umts:
					case Jalvevan.Store.DataModel.NetworkConnectionType.ConnectionType.Cdma:
					case Jalvevan.Store.DataModel.NetworkConnectionType.ConnectionType.Hsdpa:
					case Jalvevan.Store.DataModel.NetworkConnectionType.ConnectionType.Lte:
					case Jalvevan.Store.DataModel.NetworkConnectionType.ConnectionType.Hsupa:
						type = CELLULAR;
						break;
					}

					// Latency is shown with no decimals and speeds with two, so 23.6 ms becomes
					// "24" and 94.237 Mbps becomes "94.24".
					AddListViewItem(result.Id.ToString(), type, dateString, result.LatencyMS.ToString("0"), result.DownloadMbps.ToString("0.00"), result.UploadMbps.ToString("0.00"));

					// Remove last one, the oldest once sorted newest first, if we exceed max results
					if (ListView.Items.Count - 1 == MaxResults)
					{
						// Count - 1 equal to MaxResults means one row too many. Sorting newest
						// first puts the oldest last, so with MaxResults 5 the sixth row added
						// causes the oldest to be removed.
						ListView.Items.Sort(new ListViewItemComparer(0, false));
						ListView.Items.RemoveAt(ListView.Items.Count - 1);
					}
				}

				// Rows are appended in queue order, so this final sort restores newest-first
				// order.
				ListView.Items.Sort(new ListViewItemComparer(0, false));
				needsRefresh = false;

				// enableList is called by name 0.2 seconds later, so renaming that method would
				// stop the layout from resuming.
				Invoke("enableList", 0.2f);
			}
		}

        /// <summary>
        /// Pushes the result's latency, download and upload values into each TransitionDown under
        /// the header, according to the event it is set to; other events are left unchanged.
        /// </summary>
        void updateHeader(GameObject header, Jalvevan.Store.DataModel.JalvevanResult result)
        {
            TransitionDown[] transitions = header.GetComponentsInChildren<TransitionDown>();
            foreach (TransitionDown transition in transitions)
            {
                switch (transition.SelectedEvent)
                {
                    case Jalvevan.SharedSuite.ProgressListener.TestEvent.Latency:
                        transition.SetValue(result.LatencyMS);
                        break;
                    case Jalvevan.SharedSuite.ProgressListener.TestEvent.Download:
                        transition.SetValue(result.DownloadMbps);
                        break;
                    case Jalvevan.SharedSuite.ProgressListener.TestEvent.Upload:
                        transition.SetValue(result.UploadMbps);
                        break;
                }
            }
        }

		void enableList()
		{
			ListView.ResumeLayout();
		}

		/// <summary>
		/// The row Name is the result id; the stored result is fetched by that id and passed as
		/// context to the ResultDetail page.
		/// </summary>
		public void OnSubItemClicked(UnityEngine.EventSystems.PointerEventData pointerEventData, EndgameResultList.ListViewItem.ListViewSubItem subItem)
		{
			if (subItem == null || subItem.ListViewItem == null || subItem.ListViewItem.Name == null)
			{
				Debug.Log("subitem null clicked");
				return;
			}

			Jalvevan.Store.DataModel.JalvevanResult result =
				Jalvevan.GlobalTestConfiguration.Instance.GetResultPersistenceManager().GetResult(int.Parse(subItem.ListViewItem.Name));

			NavigationManager.TransitionTo("ResultDetail", result);
		}

		/// <summary>
		/// The four texts become the sub-items in the order of the columns added by addColumns.
		/// </summary>
		private EndgameResultList.ListViewItem CreateListViewItem(string id, string imageKey, string date, string ms, string mbpsDown, string mbpsUp)
		{
			string[] items = { date, ms, mbpsDown, mbpsUp};
			ListViewItem lvi = new EndgameResultList.ListViewItem(items);
			lvi.Name = id;
			lvi.ImageKey = imageKey;
			return lvi;
		}

		private void AddListViewItem(string id, string imageKey, string date, string ms, string mbpsDown, string mbpsUp)
		{
			ListViewItem lvi = CreateListViewItem(id, imageKey, date, ms, mbpsDown, mbpsUp);
			ListView.Items.Add(lvi);
		}

		/// <summary>
		/// Adds the four columns that the widths in Start and the comparer's column 0 rule depend
		/// on. The ping, download and upload columns get icons, and both speed columns share the
		/// Mbps label.
		/// </summary>
		private void addColumns()
		{
			if (ListView != null)
			{
				EndgameResultList.ColumnHeader dateCH = new EndgameResultList.ColumnHeader();
				dateCH.Text = LocalizationText.GetText("Date");
				ListView.Columns.Add(dateCH);

				EndgameResultList.ColumnHeader pingCH = new EndgameResultList.ColumnHeader();
				pingCH.Text = LocalizationText.GetText("ms");
				pingCH.Icon = EndgameResultList.ColumnHeader.IconType.Ping;
				ListView.Columns.Add(pingCH);

				EndgameResultList.ColumnHeader downCH = new EndgameResultList.ColumnHeader();
				downCH.Text = LocalizationText.GetText("Mbps");
				downCH.Icon = EndgameResultList.ColumnHeader.IconType.Download;
				ListView.Columns.Add(downCH);

				EndgameResultList.ColumnHeader upCH = new EndgameResultList.ColumnHeader();
				upCH.Text = LocalizationText.GetText("Mbps");
				upCH.Icon = EndgameResultList.ColumnHeader.IconType.Upload;
				ListView.Columns.Add(upCH);
			}
		}
		private bool columnSortAscending = true;

		/// <summary>
		/// Each click installs a sorter for that column and flips the direction for the next click,
		/// starting with ascending.
		/// </summary>
		private void OnColumnClick(object sender, EndgameResultList.ListView.ColumnClickEventArgs e)
		{
			EndgameResultList.ListView lv = (EndgameResultList.ListView)sender;
			lv.ListViewItemSorter = new ListViewItemComparer(e.Column, this.columnSortAscending);
			this.columnSortAscending = !this.columnSortAscending;
		}

		/// <summary>
		/// Compares rows by the text of one column; column 0 is parsed as a date, numbers by their
		/// value and any other text as strings.
		/// </summary>
		private class ListViewItemComparer : IComparer
		{
			private int columnIndex;
			private bool sortAscending = true;

			public ListViewItemComparer(int columnIndex, bool sortAscending)
			{
				this.columnIndex = columnIndex;
				this.sortAscending = sortAscending;
			}

			public int Compare(object object1, object object2)
			{
				int result = CompareAscending(object1, object2);
				return sortAscending ? result : -result;
			}

			private int CompareAscending(object object1, object object2)
			{
				ListViewItem item1 = object1 as ListViewItem;
				ListViewItem item2 = object2 as ListViewItem;

				ListViewItem.ListViewSubItem subitem1 = item1.SubItems[columnIndex];
				ListViewItem.ListViewSubItem subitem2 = item2.SubItems[columnIndex];

				return CompareSubItemsByText(subitem1, subitem2);
			}

			private int CompareSubItemsByText(ListViewItem.ListViewSubItem a, ListViewItem.ListViewSubItem b)
			{
				// Numbers compare by value only when both texts parse, so "9.50" sorts before
				// "10.00", whereas as strings it would sort after.
				if (columnIndex == 0)
				{
					// A null provider makes ParseExact use the current culture for the AM/PM
					// marker, the same culture ToString used to write the text.
					return DateTime.ParseExact(a.Text, DATE_FORMAT, null).CompareTo(DateTime.ParseExact(b.Text, DATE_FORMAT, null));
				}
				double x, y;
				if (double.TryParse(a.Text, out x) && double.TryParse(b.Text, out y))
				{
					return x.CompareTo(y);
				}
				return String.Compare(a.Text, b.Text);
			}
		}
	}
}
