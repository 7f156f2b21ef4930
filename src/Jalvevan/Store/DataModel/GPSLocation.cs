/*
 * Holds a coordinate pair with timezone fields and computes great-circle distance. FromServer
 * fills only latitude and longitude from a server entry's text, and the other fields keep their
 * defaults.
 */
using System;
using System.Globalization;
using Jalvevan.Server.Config.Generated;

namespace Jalvevan.Store.DataModel
{
	public class GPSLocation
	{
		public enum LocationSrc
		{
			UNKNOWN,
			TEST_CONFIGURATION_GEO_LOOKUP
		}

		private const double EARTH_RADIUS_MILES = 3958.8;

		public double latitude;
		public double longitude;
		public LocationSrc locationSrc;
		public string timezone_id;
		public int timezone_offset;

		/// <summary>
		/// Great-circle distance in miles (haversine).
		/// </summary>
		public double DistanceTo(GPSLocation other)
		{
			double dLat = toRadians(other.latitude - latitude);
			double dLon = toRadians(other.longitude - longitude);
			double a = Math.Pow(Math.Sin(dLat / 2), 2)
				+ Math.Cos(toRadians(latitude)) * Math.Cos(toRadians(other.latitude)) * Math.Pow(Math.Sin(dLon / 2), 2);
			// Math.Min clamps sqrt(a) to 1 so rounding cannot push Asin outside its domain.
			// Example: points on the equator 1 degree of longitude apart give 2·3958.8·asin(sin
			// 0.5°), about 69.1 miles.
			return 2 * EARTH_RADIUS_MILES * Math.Asin(Math.Min(1, Math.Sqrt(a)));
		}

		public static GPSLocation FromServer(settingsServersServer server)
		{
			var location = new GPSLocation();
			// InvariantCulture makes "51.5" parse the same under any locale; a null or malformed
			// string throws.
			location.latitude = double.Parse(server.lat, CultureInfo.InvariantCulture);
			location.longitude = double.Parse(server.lon, CultureInfo.InvariantCulture);
			return location;
		}

		private static double toRadians(double degrees)
		{
			return degrees * Math.PI / 180;
		}
	}
}
