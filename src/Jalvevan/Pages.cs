/*
 * String names of the app's pages, one constant per page, giving every caller the same spelling.
 */
namespace Jalvevan
{
    public class Pages
    {
        public const string GAUGE       = "Gauge";
        public const string ACCOUNT     = "Account";
        public const string ABOUT       = "About";
        public const string RESULTS     = "Results";
        public const string RESULT_DETAIL      = "ResultDetail";
        public const string SERVER_SELECTION   = "ServerSelection";
    }
}
