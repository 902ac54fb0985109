using System.Diagnostics;
using TorroTia.Globalization;

namespace TorroTia.Tracing
{
    /// <summary>
    /// Writes entries to the Application event log under the name of a service.
    /// </summary>
    public static class SEventLog
    {
        /// <summary>
        /// Services that write entries; the member's name is the entry's source.
        /// </summary>
        public enum IpPbxService
        {
            IpPbxCDS
        }

        /// <summary>
        /// Writes one entry: the message ID is the event ID, and the text is the message ID's
        /// resource text formatted with args.
        /// </summary>
        public static void Log(IpPbxService service, EventLogEntryType type, EventCategoryConfigDataStore.MessageIDs messageID, params object[] args)
        {
            string text = string.Format(SResourceManager.Localize(messageID.ToString()), args);
            EventLog.WriteEntry(service.ToString(), text, type, (int)messageID);
        }
    }

    /// <summary>
    /// Event IDs of the entries written for the config data store.
    /// </summary>
    public static class EventCategoryConfigDataStore
    {
        public enum MessageIDs
        {
            /// <summary>
            /// {0} process name, {1} error text
            /// </summary>
            CDS_SYSLOG_SERVER_CONNECTION_FAILED = 1001,
            /// <summary>
            /// {0} process name, {1} count of dropped messages
            /// </summary>
            CDS_SYSLOG_SERVER_CONNECTED = 1002
        }
    }
}
