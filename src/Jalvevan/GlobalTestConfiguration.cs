/*
 * Holds one lazily created, process-wide test configuration: the current, selected, auto-selected
 * and favorite servers, the config sections taken from the server, a location, and the result and
 * favorite persistence managers. Server and config-section fields are written under the write side
 * of one ReaderWriterLockSlim and read under its read side. Setting the favorite, selected or
 * auto-selected server, or the server config, stores a fresh GUID in UpdateToken, so that value
 * differs after each such change. Change delegates are invoked only after the lock is released,
 * and SetServerConfig also seeds Location from the client's lat/lon when no location exists yet.
 */
using System;
using System.Globalization;
using Jalvevan.Server.Config.Generated;
using Jalvevan.Store;
using Jalvevan.Store.DataModel;
using Jalvevan.Analytics;
using System.Threading;

namespace Jalvevan {
	public class GlobalTestConfiguration {
		public delegate void OnFavoriteServerChanged(settingsServersServer server);
		/// <summary>
		/// Each event starts as an empty anonymous method, so it can be invoked with no
		/// subscribers; assigning null instead of using -= would make the next set call throw.
		/// </summary>
		public OnFavoriteServerChanged FavoriteChanged = delegate {};

		public delegate void OnSelectedServerChanged(settingsServersServer server);
		public OnSelectedServerChanged SelectedChanged = delegate {};

		public delegate void OnAutoSelectedServerChanged(settingsServersServer server);
		public OnAutoSelectedServerChanged AutoSelectedChanged = delegate {};
		
		public delegate void OnSettingsConfigChanged(settingsConfig config);
		public OnSettingsConfigChanged SettingsConfigChanged = delegate {};

		public delegate void OnSettingsClientChanged(settingsClient client);
		public OnSettingsClientChanged SettingsClientChanged = delegate {};

		public delegate void OnSettingsServersChanged(settingsServers servers);

		public OnSettingsServersChanged SettingsServersChanged = delegate {};

		public delegate void OnResultPersistenceCreated(ResultPersistenceManager manager);
		public OnResultPersistenceCreated ResultPersistenceCreated = delegate {};

		private GPSLocation location = null;
        /// <summary>
        /// Volatile so that the unlocked first check in Instance never sees a reference to a partly
        /// constructed object.
        /// </summary>
        private static volatile GlobalTestConfiguration instance;
		private settingsServersServer currentServer = null;
		private settingsServersServer autoSelectedServer = null;
		private settingsServersServer selectedServer = null;
		private settingsServersServer favoriteServer = null;
		private settingsConfig config = null;
		private settingsClient client = null;
		private settingsServers servers = null;
		private settingsPacketLoss packetloss = null;
		private settingsResultUpload resultUpload = null;
        private ResultPersistenceManager resultPersistence = null;
        private FavoriteServerPersistenceManager favoritePersistence = null;
        private JSONResultPersistenceManager JSONResultPersistence = null;
        /// <summary>
        /// Guards the server and config-section fields; the persistence manager fields and
        /// UpdateToken are set and read without it.
        /// </summary>
        private ReaderWriterLockSlim rwl = new ReaderWriterLockSlim();
        /// <summary>
        /// Stays null until the first favorite, selected, auto-selected or config set.
        /// </summary>
        private String updateToken;

		/// <summary>
		/// Private so that Instance is the only way to obtain the object.
		/// </summary>
		private GlobalTestConfiguration() {
		}

        public GPSLocation Location { set; get; }

        public DateTime ConfigRetrievedTime { set; get; }

        public static GlobalTestConfiguration Instance
        {
            get
            {
                // The first check skips the lock once the instance exists; the second, inside the
                // lock, stops two threads that both saw null from creating two instances.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new GlobalTestConfiguration();
                    }
                }

                return instance;

            }
        }

		/// <summary>
		/// Set the testing configuration's current server.
		/// </summary>
		public void SetCurrentServer(settingsServersServer server) {
			// A write lock waits until all readers have left, so no getter sees a half-finished
			// update.
			rwl.EnterWriteLock ();
			try {
				this.currentServer = server;
			} finally {
				rwl.ExitWriteLock ();
			}
		}

		/// <summary>
		/// Return the test config's current server. see %cref=SetCurrentServer%>
		/// </summary>
		public settingsServersServer GetCurrentServer() {
			rwl.EnterReadLock();
            try {
			    return this.currentServer;
            } finally {
                rwl.ExitReadLock();
            }
		}

        /// <summary>
        /// Sets favorite server
        /// </summary>
        public void SetFavoriteServer(settingsServersServer server) {
            rwl.EnterWriteLock();
            try {
                this.favoriteServer = server;
                this.updateToken = Guid.NewGuid().ToString();
            } finally {
                rwl.ExitWriteLock();
            }
            // Raised outside the lock because a handler calling a getter would try to take the
            // read lock while the write lock is still held, which this lock rejects. Unlike the
            // selected and auto-selected setters, this one also fires for a null server.
            FavoriteChanged(server);
        }

		/// <summary>
		/// Return the test config's favorite server. see %cref=SetFavoriteServer%>
		/// </summary>
		public settingsServersServer GetFavoriteServer() {
            rwl.EnterReadLock();
            try {
                return this.favoriteServer;
            } finally {
                rwl.ExitReadLock();
            }
        }

		/// <summary>
		/// Sets selected server
		/// </summary>
		public void SetSelectedServer(settingsServersServer server) {
            rwl.EnterWriteLock();
            try {
                this.selectedServer = server;
                this.updateToken = Guid.NewGuid().ToString();
            } finally {
                rwl.ExitWriteLock();
            }
            // Clearing the selection to null still changes the token but raises no event.
            if(server != null) {
			    SelectedChanged(server);
            }
		}

		/// <summary>
		/// Return the test config's selected server. see %cref=SetSelectedServer%>
		/// </summary>
		public settingsServersServer GetSelectedServer() {
            rwl.EnterReadLock();
            try {
                return this.selectedServer;
            } finally {
                rwl.ExitReadLock();
            }
		}

		/// <summary>
		/// Sets autoSelected server
		/// </summary>
		public void SetAutoSelectedServer(settingsServersServer server) {
            rwl.EnterWriteLock();
            try {
                this.autoSelectedServer = server;
                this.updateToken = Guid.NewGuid().ToString();
            } finally {
                rwl.ExitWriteLock();
            }
            if(server != null) {
			    AutoSelectedChanged(server);
            }
		}

		/// <summary>
		/// Return the test config's auto-selected server. see %cref=SetAutoSelectedServer%>
		/// </summary>
		public settingsServersServer GetAutoSelectedServer() {
            rwl.EnterReadLock();
            try {
                return this.autoSelectedServer;
            } finally {
                rwl.ExitReadLock();
            }
		}

		/// <summary>
		/// Set the server config from the xml returned as local overridable variables so everything else in the app
		/// doesn't need to worry about pulling them from the server config source 
		/// </summary>
		public void SetServerConfig(settingsClient client, settingsConfig config, settingsServers servers, settingsTraceroute traceroute,
            settingsPacketLoss packetloss, settingsResultUpload resultUpload) {
            rwl.EnterWriteLock();
            try {
                // Local wall-clock time, stored inside the write lock together with the sections
                // it describes.
                this.ConfigRetrievedTime = DateTime.Now;
                this.config = config;
                this.servers = servers;
                this.packetloss = packetloss;
                this.resultUpload = resultUpload;
                this.client = client;

                // Only fills a missing location; once Location is set, later configs never
                // overwrite it.
                if(Location == null) {
                    try {
                        // Location is assigned before parsing, so if lat or lon is null or not
                        // numeric, the new object stays with its default coordinates. Because it
                        // is no longer null, later configs do not try again.
                        Location = new GPSLocation();
                        // Invariant culture keeps "51.5" parsing as 51.5 even under a locale whose
                        // decimal separator is a comma.
                        Location.latitude = double.Parse(client.lat, CultureInfo.InvariantCulture);
                        Location.longitude = double.Parse(client.lon, CultureInfo.InvariantCulture);
                        Location.locationSrc = GPSLocation.LocationSrc.TEST_CONFIGURATION_GEO_LOOKUP;
                    } catch (Exception ex) {
                        // Any failure here, including a null client, is only logged, so the rest
                        // of the config is still applied.
                        AnalyticsFactory.Tracker.logMessage("Unable to set location from server "+ex.Message);
                    }
                }

                this.updateToken = Guid.NewGuid().ToString();
            } finally {
                rwl.ExitWriteLock();
            }
            // Raised after the lock is released, in the order config, client, servers. The
            // packet-loss and result-upload sections get no event.
            SettingsConfigChanged(config);
            SettingsClientChanged(client);
            SettingsServersChanged(servers);
		}

		/// <summary>
		/// The read lock covers only fetching the reference; the caller then uses the returned
		/// object without any lock.
		/// </summary>
		public settingsConfig GetServerConfigOptions() {
            rwl.EnterReadLock();
            try {
			    return this.config;
            } finally {
                rwl.ExitReadLock();
            }
		}

		public settingsClient GetServerConfigClient() {
            rwl.EnterReadLock();
            try {
			    return this.client;
            } finally {
                rwl.ExitReadLock();
            }
		}

        public settingsResultUpload GetResultUploadConfig() {
            rwl.EnterReadLock();
            try {
                return this.resultUpload;
            } finally {
                rwl.ExitReadLock();
            }
        }

        public settingsPacketLoss GetPacketLossConfig() {
            rwl.EnterReadLock();
            try {
                return this.packetloss;
            } finally {
                rwl.ExitReadLock();
            }
        }

		public settingsServers GetServers() {
            rwl.EnterReadLock();
            try {
			    return this.servers;
            } finally {
                rwl.ExitReadLock();
            }
		}

        /// <summary>
        /// Stores the manager before raising ResultPersistenceCreated, so handlers that call
        /// GetResultPersistenceManager receive it.
        /// </summary>
        internal void SetResultPersistenceManager(ResultPersistenceManager resultPersistence) {
            this.resultPersistence = resultPersistence;
            ResultPersistenceCreated(resultPersistence);
        }

        public ResultPersistenceManager GetResultPersistenceManager() {
            return this.resultPersistence;
        }

        internal void SetFavoriteServerPersistenceManager(FavoriteServerPersistenceManager favoritePersistence) {
            this.favoritePersistence = favoritePersistence;
        }

        public FavoriteServerPersistenceManager GetFavoriteServerPersistenceManager() {
            return this.favoritePersistence;
        }

        internal void SetJSONResultPersistenceManager(JSONResultPersistenceManager resultPersistence) {
            this.JSONResultPersistence = resultPersistence;
        }

        public JSONResultPersistenceManager GetJSONResultPersistenceManager() {
            return this.JSONResultPersistence;
        }

        /// <summary>
        /// Read without the lock; compare it to an earlier value to tell whether a server or config
        /// set has happened since.
        /// </summary>
        public String UpdateToken { get { return this.updateToken; } }
		
        /// <summary>
        /// Static initializers run before Instance is first used, so this object exists by the time
        /// the lock in Instance needs it, even though it is declared last.
        /// </summary>
        private static object syncRoot = new Object();
	}
}
