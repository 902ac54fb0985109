/*
 * Runs one worker thread that pings a destination and records the latest outcome in a status field
 * that callers poll through GetStatus. The constructor starts the thread, which waits on an
 * auto-reset event. Start stores the destination and timeout and signals the event. The thread
 * then pings once per second until Stop clears the running flag. Shutdown also sets the shutdown
 * flag and signals the event, so a waiting thread wakes and its loop exits. The destination and
 * error text are read and written under a lock on the instance.
 */
using System;
using System.Net.NetworkInformation;
using System.Threading;

namespace TorroTia.Config
{
	/// <summary>
	/// The values count up from -3, so Failure is -1, NoResultYet is 0 and Success is 1.
	/// NoResultYet is therefore also the status before anything assigns it.
	/// </summary>
	public enum EPingerStatus {
		ThreadFailed = -3,
		StartFailed,
		Failure,
		NoResultYet,
		Success
	}

	public class CPinger
	{
        private string m_sDestination = "";
        /// <summary>
        /// Milliseconds, compared against differences of Environment.TickCount.
        /// </summary>
        private int m_iTimeout = 10000;
        private Ping m_cPing;
        private bool m_bRunning;
        private EPingerStatus m_eStatus;
        private string m_sError = "";
        private AutoResetEvent m_cEvent;
        private Thread m_cThread;
        private bool m_bShutdown = false;

        public CPinger()
        {
            try {
                m_cPing = new Ping();
                m_cEvent = new AutoResetEvent(false);
                // The thread starts at once but blocks on the event until Start or Shutdown
                // signals it.
                m_cThread = new Thread(new ThreadStart(this.ThreadMain));
                m_cThread.Start();
            } catch (Exception e) {
                // When setup throws, no worker runs and the status stays ThreadFailed.
                Monitor.Enter(this);
                m_sError = e.Message;
                m_eStatus = EPingerStatus.ThreadFailed;
                Monitor.Exit(this);
            }
        }

        public bool Start(string a_sIpAddress, int a_iTimeout)
        {
            Monitor.Enter(this);
            m_sDestination = a_sIpAddress;
            Monitor.Exit(this);
            m_eStatus = EPingerStatus.NoResultYet;
            m_iTimeout = a_iTimeout;
            m_bRunning = true;
            m_sError = "";
            // Each Set of the auto-reset event releases one wait of the worker.
            m_cEvent.Set();
            return true;    //for old compatibility
        }

        public void Stop()
        {
            // This does not signal the event. The worker ends only after its current ping and
            // one-second sleep, then waits again.
            m_bRunning = false;
            m_eStatus = EPingerStatus.NoResultYet;
        }

        public EPingerStatus GetStatus()
        {
            return m_eStatus;
        }

        public void Shutdown()
        {
            // The flag is set before the event is signalled. The woken worker then skips pinging
            // and leaves its outer loop.
            m_bShutdown = true;
            Stop();
            m_cEvent.Set();
        }

        protected void ThreadMain()
        {
            while (!m_bShutdown) {
                m_cEvent.WaitOne();
                m_eStatus = EPingerStatus.NoResultYet;
                Monitor.Enter(this);
                string sDestination = m_sDestination;
                Monitor.Exit(this);
                // An empty destination skips pinging, and the thread goes back to waiting.
                while (m_bRunning && (sDestination != "")) {
                    try {
                        string sCurrentDestination;
                        PingReply cReply;
                        int iStartTime = System.Environment.TickCount;
                        // Each pass pings once and sleeps a second. With a 10000 ms timeout that
                        // gives about ten pings. The window also ends early if Stop is called or
                        // the destination changes.
                        do {
                            cReply = m_cPing.Send(sDestination);
                            if (cReply.Status == IPStatus.Success) {
                                m_eStatus = EPingerStatus.Success;
                            } else {
                                m_eStatus = EPingerStatus.Failure;
                            }
                            Monitor.Enter(this);
                            sCurrentDestination = m_sDestination;
                            Monitor.Exit(this);
                            Thread.Sleep(1000);
                            // Any reply other than TimedOut or Success ends the window early.
                            if (cReply.Status != IPStatus.TimedOut
                                && cReply.Status != IPStatus.Success) break;
                        } while (((System.Environment.TickCount - iStartTime) < m_iTimeout)
                                    && m_bRunning
                                    && (sCurrentDestination == sDestination));
                    } catch (PingException e) {
                        m_eStatus = EPingerStatus.Failure;
                        Monitor.Enter(this);
                        // For a PingException, the inner exception's message is kept.
                        m_sError = e.InnerException.Message;
                        Monitor.Exit(this);
                    } catch (Exception e) {
                        m_eStatus = EPingerStatus.Failure;
                        Monitor.Enter(this);
                        m_sError = e.Message;
                        Monitor.Exit(this);
                    }
                    // The destination is re-read after each window, so a new one from Start is
                    // picked up.
                    Monitor.Enter(this);
                    sDestination = m_sDestination;
                    Monitor.Exit(this);
                }
            }
        }

        private string GetError()
        {
            Monitor.Enter(this);
            string sError = m_sError;
            Monitor.Exit(this);
            return sError;
        }
        
    }
}
