namespace Jalvevan
{
    /// <summary>
    /// Further MessageKit ids; they share the id space of JalvevanMobileServerEvents.cs and reuse
    /// its constants where they mean the same message.
    /// </summary>
    public class Message
    {
        public const int RESULT_EXCEPTION = TestEvent.UPLOAD_FAILED;
        public const int UPLOAD_RESULT = TestEvent.UPLOAD_SUCCESS;
    }

    public class Constants
    {
        public enum NotificationType
        {
            RELOAD_CURRENT_SCENE = 100,
            UPDATE_LOCATION = 101,
            RELOAD_CONFIG = 102
        }

        public enum Message
        {
            RELOAD_CURRENT_SCENE = 110
        }
    }

    public class Events
    {
        /// <summary>
        /// The same id as ServerSelectionEvent.AUTO_SELECT, so one post both resets the stars in
        /// the server list and makes ServerSelection select automatically again.
        /// </summary>
        public const int RELOAD_SERVER_LIST_ITEMS = ServerSelectionEvent.AUTO_SELECT;
    }

    public enum MessageType
    {
        SHARE = ShareEvent.SHARE_RESULT,
        CLICKABLE = AnimEvent.ANIM_GAUGE_END,
        UNCLICKABLE = AnimEvent.ANIM_GO_START
    }
}
