// Stand-in for the outside syslog tracing library FenreZo.SysLogTracing (see SysLogTracerEvents.cs).
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace FenreZo.SysLogTracing
{
    /// <summary>
    /// Sends each trace line to a syslog server over TCP, one line per message (RFC 6587,
    /// non-transparent framing). While the server can't be reached, lines are dropped and counted.
    /// </summary>
    public class SysLogTracer : IDisposable
    {
        // facility user (1) * 8 + severity informational (6)
        private const int Priority = 14;

        private readonly string host;
        private readonly int port;
        private readonly object sync = new object();
        private TcpClient client;
        private bool connectionLost;
        private int droppedMessages;

        public SysLogTracer(string host, int port)
        {
            this.host = host;
            this.port = port;
        }

        public void Trace(string line)
        {
            lock (sync)
            {
                try
                {
                    if (client == null)
                    {
                        client = new TcpClient(host, port);
                        if (connectionLost)
                        {
                            SysLogTracerEvents.RaiseSuccesfullConnectionRetry(this, droppedMessages);
                            connectionLost = false;
                            droppedMessages = 0;
                        }
                    }
                    byte[] data = Encoding.UTF8.GetBytes("<" + Priority + ">" + line + "\n");
                    client.GetStream().Write(data, 0, data.Length);
                }
                catch (Exception ex) when (ex is SocketException || ex is IOException)
                {
                    client?.Close();
                    client = null;
                    droppedMessages++;
                    if (!connectionLost)
                    {
                        connectionLost = true;
                        SysLogTracerEvents.RaiseErrorInConnection(this, ex.Message);
                    }
                }
            }
        }

        public void Dispose()
        {
            lock (sync)
            {
                client?.Close();
                client = null;
            }
        }
    }
}
