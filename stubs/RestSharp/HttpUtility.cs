// Stand-in for RestSharp.Contrib.HttpUtility (no RestSharp on NuGet has this namespace any more), written from the
// calls in src/: hands on to System.Web.HttpUtility.
using System.Collections.Specialized;

namespace RestSharp.Contrib
{
	public static class HttpUtility
	{
		public static NameValueCollection ParseQueryString(string query) => System.Web.HttpUtility.ParseQueryString(query);
		public static string UrlEncode(string str) => System.Web.HttpUtility.UrlEncode(str);
	}
}
