/*
 * Reports syslog connection failures and successful reconnections to the Windows event log under
 * the configuration data store service, tagged with the process name given to Initialize.
 */
using System.Diagnostics;
using TorroTia.Globalization;
using FenreZo.SysLogTracing;

namespace TorroTia.Tracing
{
    public static class SysLogTracerEventsHandler
    {
        private static string processName;

        /// <summary>
        /// Each call adds the handlers again, so calling it twice logs every event twice. The name
        /// is stored before subscribing so that handlers see it set.
        /// </summary>
        public static void Initialize(string currentProcessName)
        {
            processName = currentProcessName;
     
            SysLogTracerEvents.ErrorInConnection += HandleErrorInConnection;
            SysLogTracerEvents.SuccesfullConnectionRetry += HandleSuccesfullConnectionRetry;
        }

        private static void HandleErrorInConnection(object source, SysLogConnectionErrorEventArgs e)
        {           
            SEventLog.Log(SEventLog.IpPbxService.IpPbxCDS, EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.CDS_SYSLOG_SERVER_CONNECTION_FAILED,
                processName,e.ErrorMessage);           
        }

        private static void HandleSuccesfullConnectionRetry(object source, SysLogSuccessfullyConnectedEventArgs e)
        {            
            // The dropped-message count from the event is logged as text.
            SEventLog.Log(SEventLog.IpPbxService.IpPbxCDS, EventLogEntryType.Information, EventCategoryConfigDataStore.MessageIDs.CDS_SYSLOG_SERVER_CONNECTED, processName, e.DroppedMessagesCount.ToString());           
        }
    }
}
