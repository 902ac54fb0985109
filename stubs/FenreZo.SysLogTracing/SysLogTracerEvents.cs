// Stand-in for the outside syslog tracing library FenreZo.SysLogTracing, which can't be had here.
// It holds only what TorroTia uses: the connection events and their arguments, and a tracer that
// sends trace lines to a syslog server over TCP and raises those events.
using System;

namespace FenreZo.SysLogTracing
{
    /// <summary>
    /// Raised by SysLogTracer at the first failed send after the connection was lost.
    /// </summary>
    public class SysLogConnectionErrorEventArgs : EventArgs
    {
        public SysLogConnectionErrorEventArgs(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public string ErrorMessage { get; private set; }
    }

    /// <summary>
    /// Raised by SysLogTracer when a send connects again after failures.
    /// </summary>
    public class SysLogSuccessfullyConnectedEventArgs : EventArgs
    {
        public SysLogSuccessfullyConnectedEventArgs(int droppedMessagesCount)
        {
            DroppedMessagesCount = droppedMessagesCount;
        }

        public int DroppedMessagesCount { get; private set; }
    }

    /// <summary>
    /// Process-wide connection events of every SysLogTracer.
    /// </summary>
    public static class SysLogTracerEvents
    {
        public static event EventHandler<SysLogConnectionErrorEventArgs> ErrorInConnection;

        public static event EventHandler<SysLogSuccessfullyConnectedEventArgs> SuccesfullConnectionRetry;

        internal static void RaiseErrorInConnection(object source, string errorMessage)
        {
            ErrorInConnection?.Invoke(source, new SysLogConnectionErrorEventArgs(errorMessage));
        }

        internal static void RaiseSuccesfullConnectionRetry(object source, int droppedMessagesCount)
        {
            SuccesfullConnectionRetry?.Invoke(source, new SysLogSuccessfullyConnectedEventArgs(droppedMessagesCount));
        }
    }
}
