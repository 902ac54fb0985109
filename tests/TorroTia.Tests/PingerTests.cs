/*
 * Starts a pinger against the IPv4 loopback and polls for up to five seconds until it reports
 * success. It then checks that Stop resets the status to no result, and that Shutdown ends the
 * worker thread, which is read through reflection from the private m_cThread field.
 */
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using TorroTia.Config;
using Xunit;

namespace TorroTia.Tests
{
    public class PingerTests
    {
        [Fact]
        public void PingerReachesTheLoopbackAndStops()
        {
            CPinger pinger = new CPinger();
            Assert.True(pinger.Start("127.0.0.1", 10000));

            Stopwatch watch = Stopwatch.StartNew();
            while (pinger.GetStatus() != EPingerStatus.Success && watch.ElapsedMilliseconds < 5000)
                Thread.Sleep(50);
            Assert.Equal(EPingerStatus.Success, pinger.GetStatus());

            pinger.Stop();
            Assert.Equal(EPingerStatus.NoResultYet, pinger.GetStatus());

            pinger.Shutdown();
            Thread worker = (Thread)typeof(CPinger).GetField("m_cThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pinger);
            Assert.True(worker.Join(5000));
        }
    }
}
