using System;
using System.Net;
using System.Linq;
using System.Collections.Generic;

namespace TorroTia.Helpers
{
	/// <summary>
	/// Summary description for Host.
	/// </summary>
	public class Host
    {
        /// <summary>
		/// Normalizes the specified hostname. Converts hostnames[machine name], ip address of the executing host to localhost.
		/// </summary>
		/// <param name="hostname">The hostname to normalize.</param>
		/// <returns>Returns the normalized hostname.</returns> 
		public static string NormalizeHostName(string hostname)
		{
            // Null or empty input is treated as the local host.
            if (string.IsNullOrEmpty(hostname))
            {
                hostname = "localhost";
            }
            else if(hostname.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase))
            {
                hostname = "localhost";
            }
            else
            {
                IPAddress ipAddress;
                if (IPAddress.TryParse(hostname, out ipAddress))
                {
                    if (ipAddress.Equals(IPAddress.Loopback) || ipAddress.Equals(IPAddress.IPv6Loopback) || GetOwnIpAddresses().Contains(ipAddress.ToString()))
                    {
                        hostname = "localhost";
                    }
                }
            }
            
			return hostname;
		}

        /// <summary>
        /// Resolves this host through DNS on every call, so failures from the resolver surface
        /// here. Both IPv4 and IPv6 addresses are returned in their ToString form.
        /// </summary>
        internal static List<string> GetOwnIpAddresses()
        {
            var hostName = Dns.GetHostName();
            IPHostEntry ipHostInfo = Dns.GetHostEntry(hostName);
            return ipHostInfo.AddressList.Where(ipAddress =>ipAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork || ipAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6).Select( x=> x.ToString()).ToList();
        }
    }
}
