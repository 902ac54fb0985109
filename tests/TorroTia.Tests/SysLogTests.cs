/*
 * Checks that the syslog tracer writes a connection failure and a later reconnect to the
 * Application event log under a fixed source. The test needs MONO_EVENTLOG_TYPE set to a local
 * store. It subscribes to ErrorInConnection and initializes the event handler before any trace. It
 * first traces to a free port with no listener, then opens a TCP listener on that port so the next
 * trace connects.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using FenreZo.SysLogTracing;
using TorroTia.Tracing;
using Xunit;

namespace TorroTia.Tests
{
    public class SysLogTests
    {
        /// <summary>
        /// Returns the newest entry with the given id and source, or null when there is none.
        /// </summary>
        private static EventLogEntry LastEntry(long eventId)
        {
            return new EventLog("Application").Entries.Cast<EventLogEntry>()
                .LastOrDefault(e => e.Source == "IpPbxCDS" && e.InstanceId == eventId);
        }

        [Fact]
        public void ConnectionLossAndRetryAreLogged()
        {
            Assert.StartsWith("local:", Environment.GetEnvironmentVariable("MONO_EVENTLOG_TYPE"));
            string errorText = null;
            SysLogTracerEvents.ErrorInConnection += (source, e) => errorText = e.ErrorMessage;
            SysLogTracerEventsHandler.Initialize("cds");

            int port = ConfigTests.FreePort();
            using (var tracer = new SysLogTracer("127.0.0.1", port))
            {
                tracer.Trace("first line");
                tracer.Trace("second line");
                // With no server listening, both lines fail. The error entry names the "cds"
                // component and holds the same text the ErrorInConnection event passed on.
                EventLogEntry failed = LastEntry((long)EventCategoryConfigDataStore.MessageIDs.CDS_SYSLOG_SERVER_CONNECTION_FAILED);
                Assert.NotNull(errorText);
                Assert.Equal(EventLogEntryType.Error, failed.EntryType);
                Assert.Contains("cds", failed.Message);
                Assert.Contains(errorText, failed.Message);

                TcpListener syslogServer = new TcpListener(IPAddress.Loopback, port);
                syslogServer.Start();
                try
                {
                    tracer.Trace("third line");
                    EventLogEntry connected = LastEntry((long)EventCategoryConfigDataStore.MessageIDs.CDS_SYSLOG_SERVER_CONNECTED);
                    Assert.Equal(EventLogEntryType.Information, connected.EntryType);
                    // The connected entry reports two messages, the two lines traced while the
                    // server was down.
                    Assert.Contains(" 2 messages", connected.Message);
                }
                finally
                {
                    syslogServer.Stop();
                }
            }
        }
    }
}
