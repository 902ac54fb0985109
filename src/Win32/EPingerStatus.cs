using System.Xml.Serialization;
using System.ServiceModel;
using System.Net.NetworkInformation;

namespace TorroTia.Win32
{
    /// <summary>
    /// Describes ping status.
    /// </summary>
    public enum EPingerStatus {
        /// <summary>
        /// Unknown error of ping thread.
        /// The ping status is unknown.
        /// </summary>
        ThreadFailed = -3,
        /// <summary>
        /// The Pinger thread was not started correctly.
        /// The ping status is unknown.
        /// </summary>
        StartFailed = -2,
        /// <summary>
        /// Regulary error. Host not Reachable.
        /// </summary>
        Failure = -1,
        /// <summary>
        /// No result until now. Pinger is either already running or not yet started.
        /// </summary>
        NoResultYet,
        /// <summary>
        /// Ping was successfull.
        /// </summary>
        Success };
}
