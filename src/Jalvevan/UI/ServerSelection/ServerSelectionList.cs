/*
 * Fills a list view with the configured servers, each row showing sponsor, name and distance in
 * miles. A tap either chooses a server or toggles it as the favorite. Update waits until the
 * configuration has a server array, then a coroutine adds rows over several frames. Each row's
 * Name holds its index into that array, and click handling parses it back. The filled icon marks
 * the favorite row, and a RELOAD_SERVER_LIST_ITEMS message clears that icon.
 */
using Endgame;
using Jalvevan.Analytics;
using Jalvevan.Server.Config.Generated;
using Jalvevan.Store.DataModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using Assets.Jalvevan.UI.Animation;
using Jalvevan;

namespace Jalvevan.UI.ServerSelection
{
    public class ServerSelectionList : MonoBehaviour
    {
        /// <summary>
        /// Image list keys: ICON marks an ordinary row and ICON_FILLED marks the favorite row.
        /// </summary>
        private const string ICON = "icon";
        private const string ICON_FILLED = "icon_filled";

        private ImageList imageList;
        /// <summary>
        /// Stays null until Update takes the array from the configuration. Once it is set, rows are
        /// not loaded again, and its indices are the row Names.
        /// </summary>
        private settingsServersServer[] servers = null;

        public Endgame.ListView ListView;
        public Sprite Icon, IconFilled;
        public int MaxResults = int.MaxValue;

        void Awake()
		{
			// Both hooks are registered in Awake and removed in OnDestroy, so they stay in place
			// even while the component is disabled.
			NavigationManager.AddTransitionCallback(onTransition);

			// easy event for favorite server change
			Prime31.MessageKit.MessageKit.addObserver(Jalvevan.Events.RELOAD_SERVER_LIST_ITEMS, resetFavorite);
		}

		/// <summary>
		/// Only clears the filled icon in the list; the favorite stored in the configuration is
		/// left to whoever posted the message.
		/// </summary>
		private void resetFavorite()
		{
			resetFavoriteInList();
		}

		private void onTransition(string previousPage, string nextPage, object context)
        {
            // Only leaving the ServerSelection page suspends layout; OnEnable and the favorite
            // toggle resume it.
            if ("ServerSelection".Equals(previousPage))
            {
                ListView.SuspendLayout();
            }
        }

		void OnDestroy()
		{
			NavigationManager.RemoveTransitionCallback(onTransition);
			Prime31.MessageKit.MessageKit.removeObserver(Jalvevan.Events.RELOAD_SERVER_LIST_ITEMS, resetFavorite);
		}

		void Start()
        {
            addColumns();

            ListView.ColumnClick += new Endgame.ListView.ColumnClickEventHandler(OnColumnClick);
            ListView.SubItemClicked += new Endgame.ListView.SubItemClickedEventHandler(ListView_SubItemClicked);

            // Both keys are registered here so rows can refer to them by ImageKey.
            imageList = new Endgame.ImageList();

            imageList.Images.Add(ICON, Icon);
            imageList.Images.Add(ICON_FILLED, IconFilled);

            ListView.SmallImageList = imageList;
        }

        private void ListView_SubItemClicked(PointerEventData pointerEventData, ListViewItem.ListViewSubItem subItem, bool isImageClicked = false)
        {
            if (subItem == null || subItem.ListViewItem == null || subItem.ListViewItem.Name == null)
            {
                Debug.Log("subitem null clicked");
                return;
            }

            // Name holds the array index written by loadServers, for example "4" for servers[4].
            int selectedIndex = int.Parse(subItem.ListViewItem.Name);
            if (selectedIndex < 0 || selectedIndex >= servers.Length)
            {
                Debug.Log("error. selected server out of index");
                return;
            }


            settingsServersServer selected = servers[selectedIndex];
            // A tap on the icon toggles the favorite. A tap elsewhere selects the server for the
            // test and returns to the previous page.
            if (isImageClicked)
            {
                onImageClicked(subItem, selected);
            }
            else
            {
                AnalyticsFactory.Tracker.addAttribute("serverSelectMethod", "Selected");
                AnalyticsFactory.Tracker.addEvent("selectServer", new Dictionary<string, string>() { { "serverId", selected.id } });

                GlobalTestConfiguration.Instance.SetSelectedServer(selected);
                NavigationManager.Back();
            }
        }

        /// <summary>
        /// First clears any filled icon, then acts on the tapped server. If it was not the
        /// favorite, it becomes the favorite and its icon is filled; if it was, the favorite is
        /// cleared and its icon stays unfilled. Example: with favorite A, tapping B resets A's
        /// icon, logs unset for A and fills B; tapping B again resets B's icon and sets the
        /// favorite to null.
        /// </summary>
        private void onImageClicked(Endgame.ListViewItem.ListViewSubItem subItem, settingsServersServer selected)
        {
            if (GlobalTestConfiguration.Instance.GetFavoriteServer() != null)
            {
                resetFavoriteInList();
            }

            // The null-conditional makes the comparison false when there is no favorite, so the
            // first tap always sets one.
            if (!selected.id.Equals(GlobalTestConfiguration.Instance.GetFavoriteServer()?.id))
            {
                AnalyticsFactory.Tracker.addAttribute("serverSelectMethod", "Preferred");
                // The unset event reports the previous favorite's id, or an empty string when
                // there was none.
                AnalyticsFactory.Tracker.addEvent("unsetPreferredServer", new Dictionary<string, string>() { { "serverId", GlobalTestConfiguration.Instance.GetFavoriteServer() != null ? GlobalTestConfiguration.Instance.GetFavoriteServer().id : string.Empty } });

                GlobalTestConfiguration.Instance.SetFavoriteServer(selected);

                AnalyticsFactory.Tracker.addEvent("setPreferredServer", new Dictionary<string, string>() { { "serverId", selected.id } });

                subItem.ListViewItem.ImageKey = ICON_FILLED;
            }
            else
            {
                AnalyticsFactory.Tracker.addAttribute("serverSelectMethod", "Selected");
                AnalyticsFactory.Tracker.addEvent("unsetPreferredServer", new Dictionary<string, string>() { { "serverId", selected.id } });
                GlobalTestConfiguration.Instance.SetFavoriteServer(null);
            }
            ListView.ResumeLayout();

        }

        /// <summary>
        /// Resets only the first filled row it finds, which covers the list as long as at most one
        /// row carries ICON_FILLED.
        /// </summary>
        private void resetFavoriteInList() {
            foreach (ListViewItem item in ListView.Items)
            {
                if (item.ImageKey.Equals(ICON_FILLED))
                {
                    item.ImageKey = ICON;
                    break;
                }
            }
        }

        void Update()
        {
            // Polls each frame until the configuration has servers; the null check on the field
            // makes the load happen once.
            if (GlobalTestConfiguration.Instance.GetServers() != null && servers == null)
            {
                servers = GlobalTestConfiguration.Instance.GetServers().server;

                ListView.SuspendLayout();

                // The coroutine runs synchronously up to its first yield, which comes after row 0.
                // The ResumeLayout below therefore runs while the remaining rows are still
                // arriving on later frames.
                StartCoroutine(loadServers(GlobalTestConfiguration.Instance.GetFavoriteServer(), servers));

                ListView.ResumeLayout();
            }
        }

        IEnumerator loadServers(settingsServersServer favoriteServer, settingsServersServer[] servers)
        {
            // Calculate the distance of each server from the users current location.
            // First, get the users location
            GPSLocation myLoc = GlobalTestConfiguration.Instance.Location;

            // Without a known location, falls back to the lat and lon from the server config
            // client, parsed with the invariant culture the config is written in.
            if (myLoc == null)
            {
                myLoc = new GPSLocation();
                myLoc.latitude = double.Parse(GlobalTestConfiguration.Instance.GetServerConfigClient().lat, CultureInfo.InvariantCulture);
                myLoc.longitude = double.Parse(GlobalTestConfiguration.Instance.GetServerConfigClient().lon, CultureInfo.InvariantCulture);
                // The timezone fields take the device's standard zone name and its current UTC
                // offset in seconds, for example 3600 for one hour ahead.
                myLoc.timezone_id = TimeZone.CurrentTimeZone.StandardName;
                myLoc.timezone_offset = (int)TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalSeconds;
            }

            for (int i = 0; i < servers.Length; i++)
            {
                settingsServersServer server = servers[i];
                // then get the distance between the user and the server from each server in the list
                double distance = myLoc.DistanceTo(GPSLocation.FromServer(server));

                // The favorite is matched by id rather than by reference.
                if (favoriteServer != null && favoriteServer.id.Equals(server.id))
                {
                    // The loop index becomes the row Name that click handling parses back. The int
                    // cast truncates the distance, so 12.8 becomes 12.
                    AddListViewItem(ICON_FILLED, i.ToString(), server.sponsor, server.name, (int)distance);
                }
                else
                {
                    AddListViewItem(ICON, i.ToString(), server.sponsor, server.name, (int)distance);
                }
                // Yields after row 0 and then after every third row, so rows are spread over
                // frames.
                if (i % 3 == 0)
                    yield return null;
            }
        }

        /// <summary>
        /// The parameter called name fills Text and location fills Location; callers pass the
        /// sponsor and the server name in that order.
        /// </summary>
        private Endgame.ListViewItem CreateListViewItem(string imageKey, string id, string name, string location, string distance)
        {
            Endgame.ListViewItem lvi = new Endgame.ListViewItem();
            lvi.ImageKey = imageKey;
            lvi.Text = name;
            lvi.Distance = distance;
            lvi.Location = location;
            lvi.Name = id;

            return lvi;
        }

        private void AddListViewItem(string imageKey, string id, string name, string location, int distance)
        {
            // The distance text is the truncated number, a space and the localized "miles" text.
            String miles = LocalizationText.GetText("miles");
            Endgame.ListViewItem lvi = CreateListViewItem(imageKey, id, name, location, String.Format("{0} {1}", distance, miles));
            ListView.Items.Add(lvi);
        }

        /// <summary>
        /// Adds a single column with no text; does nothing when ListView is unassigned.
        /// </summary>
        private void addColumns()
        {
            if (ListView != null)
            {
                ListView.SuspendLayout();

                Endgame.ColumnHeader namesCH = new Endgame.ColumnHeader();
                ListView.Columns.Add(namesCH);

                ListView.ResumeLayout();
            }
        }

		private void OnEnable()
		{
			// Runs each time the object becomes active, undoing the suspend done when the page was
			// left.
			ListView.ResumeLayout();
		}
		private bool columnSortAscending = true;

		/// <summary>
		/// Each header click installs a new sorter for that column and flips the direction for the
		/// next click, whichever column was clicked. The first click sorts ascending.
		/// </summary>
		private void OnColumnClick(object sender, Endgame.ListView.ColumnClickEventArgs e)
		{
			Endgame.ListView lv = (Endgame.ListView)sender;
			lv.ListViewItemSorter = new ListViewItemComparer(e.Column, this.columnSortAscending);
			this.columnSortAscending = !this.columnSortAscending;
		}

		/// <summary>
		/// Sorts rows by plain string comparison of one sub-item's text, so digits compare
		/// character by character: "100" sorts before "20".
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
				// Descending order is the negated ascending result.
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
				return String.Compare(a.Text, b.Text);
			}
		}
    }
}
