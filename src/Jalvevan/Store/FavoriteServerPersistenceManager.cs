using System.Collections.Generic;
using System.Linq;
using SQLite;
using Jalvevan.Server.Config.Generated;
using Jalvevan.Store.DataModel;

namespace Jalvevan.Store
{
	/// <summary>
	/// Keeps the one favourite server in step with GlobalTestConfiguration, so it is the favourite
	/// again at the next launch; a null favourite clears it.
	/// </summary>
	public class FavoriteServerPersistenceManager
	{
		private SQLiteConnection connection;

		public FavoriteServerPersistenceManager(SQLiteConnection connection)
		{
			this.connection = connection;
			GlobalTestConfiguration.Instance.FavoriteChanged += onFavoriteChanged;
		}

		public List<FavoriteServer> LoadResults(int max)
		{
			lock (connection)
			{
				return connection.Table<FavoriteServer>().Take(max).ToList();
			}
		}

		private void onFavoriteChanged(settingsServersServer server)
		{
			lock (connection)
			{
				connection.RunInTransaction(() => {
					connection.DeleteAll<FavoriteServer>();
					if (server != null)
					{
						connection.Insert(FavoriteServer.FromSettingsServer(server));
					}
				});
			}
		}
	}
}
