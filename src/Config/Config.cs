/*
 * Static helpers that read and change settings on a remote setup service and find local product
 * settings. Each remote getter or setter builds a fresh net.tcp client through
 * getSetupProxyClient, makes exactly one service call and then closes the client, so remote calls
 * share no connection state. The local members read the AppDomain data, the exe configuration
 * file, the localized OEM name and the 64-bit HKLM registry view, and keep their results in static
 * fields. GetProductLanguage falls back to the current culture when the registry read fails, and
 * GetCurrentDatabaseConfiguration falls back to empty strings.
 */
using System;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Net.Security;
using System.Security.Cryptography;
using TorroTia.Globalization;
using Microsoft.Win32;
using System.Configuration;   
using System.Net.Sockets;
using TorroTia.Exceptions;
using TorroTia.Tracing;
using TorroTia.WSSetup;

namespace TorroTia.Config
{
    public class Config
    {

        /// <summary>
        /// Cache for AppName; it stays null until a name is found, so the lookup runs again on
        /// every access while it is null.
        /// </summary>
        private static string m_AppName;

        /// <summary>
        /// Midnight of the current UTC date, built only from year, month and day, so the time part
        /// is always zero and the Kind is Unspecified rather than Utc.
        /// </summary>
        public static DateTime UTCToday => new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day);

        /// <summary>
        /// Builds a new client for the setup facade at host:port; every caller makes one call on it
        /// and then closes it.
        /// </summary>
        internal static SetupFacadeClient getSetupProxyClient(string host, int port)
        {
            NetTcpBinding binding = new NetTcpBinding();
            // this will fix the MaxReceivedMessageSizeExceeded Exception
            binding.MaxReceivedMessageSize = Int32.MaxValue;
            // this will fix the QuotaExceeded Exception
            binding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
            // Array and per-read limits are raised to the maximum as well, so large arrays or
            // reads in replies are not rejected by the default reader quotas.
            binding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
            binding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;

            // Message credentials, transport credentials and protection are all set to None, so
            // the service must use the same no-security binding settings or the channel cannot be
            // set up.
            binding.Security.Message.ClientCredentialType = MessageCredentialType.None;
            binding.Security.Mode = SecurityMode.None;
            binding.Security.Transport.ClientCredentialType = TcpClientCredentialType.None;

            string serviceAddress = $"net.tcp://{host}:{port}/ConfigDataStore/CSetupFacadeImpl";
            binding.Security.Transport.ProtectionLevel = ProtectionLevel.None;
            var endpointAddress = new EndpointAddress(new Uri(serviceAddress));

            return new SetupFacadeClient(binding, endpointAddress);
        }

        public static void SetIPAddress(string host, int port, string ipAddress)
        {
            SetupFacadeClient csc = getSetupProxyClient(host, port);
            csc.SetIPAddress(ipAddress);
            csc.Close();
        }

        public static string GetIPAddress(string host, int port)
        {
            SetupFacadeClient csc = getSetupProxyClient(host, port);
            string ipAddress = csc.GetIPAddress();
            csc.Close();
            return ipAddress;
        }

        public static void SetTCPPort(string host, int port, ushort TCPPort)
        {

            SetupFacadeClient csc = getSetupProxyClient(host, port);
            csc.SetTCPPort(TCPPort);
            csc.Close();
        }

        public static ushort GetTCPPort(string host, int port)
        {
            SetupFacadeClient csc = getSetupProxyClient(host, port);
            ushort tcpPort = csc.GetTCPPort();
            csc.Close();
            return tcpPort;
        }

        public static void SetFaxServer(string host, int port, string FaxServer)
        {
            SetupFacadeClient csc = getSetupProxyClient(host, port);
            csc.SetFaxServer(FaxServer);
            csc.Close();
        }

        public static string GetFaxServer(string host, int port)
        {
            SetupFacadeClient csc = getSetupProxyClient(host, port);
            string faxServer = csc.GetFaxServer();
            csc.Close();
            return faxServer;
        }


        /// <summary>
        /// Only IppbxCDS and ReportCDS send anything; any other connection type creates and closes
        /// a client without making a service call.
        /// </summary>
        public static void SetCryptedCDSDBConnection(string host, int port, string Connection, SDBConnection.ConnectionType connectionType)
        {

            SetupFacadeClient csc = getSetupProxyClient(host, port);
            if (connectionType == SDBConnection.ConnectionType.IppbxCDS) csc.SetCryptedCDSDBConnectionString(Connection);                   //IppbxCDS
            if (connectionType == SDBConnection.ConnectionType.ReportCDS) csc.SetCryptedReportDBConnectionString(Connection);     //ReportCDS
            csc.Close();
        }

        /// <summary>
        /// Unlike the setter, every type other than ReportCDS reads the IppbxCDS string, so an
        /// unexpected type still returns a value.
        /// </summary>
        public static string GetCryptedCDSDBConnection(string host, int port, SDBConnection.ConnectionType connectionType)
        {
            SetupFacadeClient csc = getSetupProxyClient(host, port);
            string connection;
            if (connectionType == SDBConnection.ConnectionType.ReportCDS) connection = csc.GetCryptedReportDBConnectionString();     //ReportCDS
            else connection = csc.GetCryptedCDSDBConnectionString();                                                                //IppbxCDS
            csc.Close();
            return connection;
        }

        public static bool GetSetupModusEnabled(string host, int port)
        {
            SetupFacadeClient csc = getSetupProxyClient(host, port);
            bool setupModusEnabled = csc.IsSetupModusEnabled();
            csc.Close();
            return setupModusEnabled;
        }
        
        /// <summary>
        /// Application name of the current application
        /// </summary>
        public static string AppName
        {
            // The name comes from the APP_NAME entry of the current AppDomain if it is set.
            // Otherwise it is the exe configuration file name with its last extension removed, so
            // "Tool.exe.config" becomes "Tool.exe".
            get
            {
                if (m_AppName == null)
                {
                    if (AppDomain.CurrentDomain.GetData("APP_NAME") != null) m_AppName = AppDomain.CurrentDomain.GetData("APP_NAME").ToString();
                    else
                    {
                        var ec = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                        // Returning here leaves the cache null, so the lookup is tried again on
                        // the next access.
                        if (ec == null) return null;
                        FileInfo fi = new FileInfo(ec.FilePath);
                        m_AppName = fi.Name;
                        if (m_AppName.IndexOf('.') >= 0)
                        {
                            m_AppName = m_AppName.Substring(0, m_AppName.LastIndexOf('.'));
                        }
                    }
                }
                return m_AppName;
            }
        }

        public static string IpPbxServerAddress => "localhost";

        /// <summary>
        /// Reads the CLCommonImage value from
        /// HKLM\Software\&lt;OEM&gt;\General\CurrentVersion\Options in the 64-bit view, and returns
        /// null when the key or the value is absent.
        /// </summary>
        internal static string readCLCommonExecutablePath(string OEM)
        {
            string Result = null;
            RegistryKey LocalMachineRoot = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);

            string sKeyName = System.IO.Path.Combine(@"Software", OEM, "General", "CurrentVersion", "Options");
            RegistryKey Key = LocalMachineRoot.OpenSubKey(sKeyName, false);
            if (Key != null)
            {       // Key wird nicht gefunden auf einem reinen ECS System
                Result = (string)Key.GetValue("CLCommonImage", null);
                Key.Close();
            }
            return Result;
        }

        private static string ms_ApplicationDataRootPath;
        /// <summary>
        /// application data root path (common application data folder plus OEM name)
        /// </summary>
        public static string ApplicationDataRootPath
        {
            get
            {
                // Computed once from the common application data folder and the localized OEM name
                // joined by a backslash, and reused on every later access.
                if (ms_ApplicationDataRootPath == null)
                {
                    string sOemName = SResourceManager.Localize(SStringResources.OEMName);
                    ms_ApplicationDataRootPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\" + sOemName;
                }
                return ms_ApplicationDataRootPath;
            }
        }

        private static string _productLanguage;

        public static string GetProductLanguage(STraceInfo trace)
        {
            // Only a non-empty language is cached, so a missing Culture value or a failed read is
            // retried on every call.
            if (!string.IsNullOrEmpty(_productLanguage)) return _productLanguage;

            try
            {
                RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                string sOemName = SResourceManager.Localize(SStringResources.OEMName);

                String key = System.IO.Path.Combine(@"Software", sOemName, "IpPbxSrv", "CurrentVersion", "Options");
                RegistryKey rkRegKey = hklm.OpenSubKey(key, false);
                // Thrown only to reach the catch below, which traces the error and returns the
                // current culture name instead.
                if (rkRegKey == null) throw new SConfigException("The IpPbxSrv configuration is missing.");
                _productLanguage = (string)rkRegKey.GetValue("Culture");
                rkRegKey.Close();
                return _productLanguage;
            }
            catch (Exception ex)
            {
                trace.TraceError("GetProductLanguage", "Fails with " + ex.Message);
                return CultureInfo.CurrentCulture.Name;
            }
        }

        /// <summary>
        /// Both out values are always assigned. They hold the instance and database names of the
        /// IppbxCDS connection stored under the sub key below, or empty strings if reading that
        /// connection throws.
        /// </summary>
        public static void GetCurrentDatabaseConfiguration(out string DBInstance, out string DBName)
        {
            try
            {
                string subKeyName = @"Ippbx ConfigDataStore Configuration";
                SDBConnection ccDBConnection = SDBConnection.FromRegistry(subKeyName, SDBConnection.ConnectionType.IppbxCDS);

                DBInstance = ccDBConnection.DBInstance;
                DBName = ccDBConnection.DBName;
            }
            catch (Exception)
            {
                DBInstance = "";
                DBName = "";
            }
        }
    }
}
