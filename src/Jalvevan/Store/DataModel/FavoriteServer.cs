/*
 * Copies a server entry to and from a stored form with the same eight string fields. Each
 * direction creates an empty object and calls UpdateNullProperties on it with the source.
 */
using Jalvevan.Server.Config.Generated;

namespace Jalvevan.Store.DataModel
{
	/// <summary>
	/// The stored favourite server, with the same fields as settingsServersServer.
	/// </summary>
	public class FavoriteServer
	{
		/// <summary>
		/// Coordinates stay text here; GPSLocation.FromServer parses the server entry's lat and lon
		/// itself.
		/// </summary>
		public string url { get; set; }
		public string lat { get; set; }
		public string lon { get; set; }
		public string name { get; set; }
		public string sponsor { get; set; }
		public string id { get; set; }
		public string sponsor_adj { get; set; }
		public string host { get; set; }

		public static FavoriteServer FromSettingsServer(settingsServersServer server)
		{
			var favorite = new FavoriteServer();
			favorite.UpdateNullProperties(server);
			return favorite;
		}

		public settingsServersServer ToSettingsServer()
		{
			var server = new settingsServersServer();
			server.UpdateNullProperties(this);
			return server;
		}
	}
}
