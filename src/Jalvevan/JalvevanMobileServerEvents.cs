/*
 * Integer message ids, grouped into classes by topic, used as keys for the message kit, as
 * DownloadCSVHandler does with SHARE_CSV_RESULTS. Each group takes its own numeric range (1–7, 10,
 * 15, 20–21 and so on up to 70), so no two ids collide. Observers are matched by the int value
 * alone, so any new id must stay distinct from every other.
 */
namespace Jalvevan
{
    public class AnimEvent
    {
        public const int ANIM_GO_START =  1;
        public const int ANIM_GO_END =  2;
        public const int ANIM_CONNECTING_END =  3;
        public const int ANIM_GAUGE_START =  4;
        public const int ANIM_GAUGE_END =  5;
        public const int ANIM_GAUGE_CANCEL =  6;
        public const int ANIM_GO_CIRCLE_END = 7;
    }

    public class EngineEvent
    {
        public const int ENGINE_INIT =  10;
    }

    public class ServerSelectionEvent
    {
        public const int AUTO_SELECT =  15;
    }

    public class ShareEvent
    {
        public const int SHARE_RESULT =  20;
        /// <summary>
        /// DownloadCSVHandler observes this id to start the CSV export.
        /// </summary>
        public const int SHARE_CSV_RESULTS = 21;
    }

    public class DeleteEvent
    {
        public const int DELETE_RESULT =  25;
        public const int DELETE_ALL_RESULTS = 26;
    }

    public class PointerEvent
    {
        public const int SHOWN = 30;
        public const int HIDDEN = 31;
    }

    public class NetworkEvent
    {
        public const int CHANGED = 40;
    }

    public class LocationEvent
    {
        public const int CHANGED = 50;
    }

    public class TestEvent
    {
        public const int UPLOAD_FAILED = 60;
        public const int UPLOAD_SUCCESS = 61;
    }

    public class AppEvent
    {
        public const int SUSPENDED = 70;
    }
}
