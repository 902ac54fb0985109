using System;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.IO;
using Microsoft.Win32;
using TorroTia.Config;
using TorroTia.Exceptions;
using TorroTia.Tracing;
using Xunit;

namespace TorroTia.Tests
{
    public class ConfigTests
    {
        /// <summary>
        /// Binding port 0 lets the system pick a free loopback port; the listener is stopped again
        /// so the caller can use that number.
        /// </summary>
        internal static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Starts the setup service stand-in in its own process, in setup mode, and waits until it listens.
        /// </summary>
        private static Process StartSetupService(int port)
        {
            // The two arguments are the port and setup mode "true"; standard output is redirected
            // so its first line can be waited for.
            var start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SetupService.exe"), port + " true")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            Process service = Process.Start(start);
            // Blocks until the service writes its first line, which is taken as the sign that it
            // listens; ReadLine gives null if the process ends first.
            service.StandardOutput.ReadLine();
            return service;
        }

        [Fact]
        public void SetupServiceKeepsWhatIsSet()
        {
            int port = FreePort();
            Process service = StartSetupService(port);
            try
            {
                Config.Config.SetIPAddress("localhost", port, "127.0.0.5");
                Assert.Equal("127.0.0.5", Config.Config.GetIPAddress("localhost", port));
                Config.Config.SetTCPPort("localhost", port, 5060);
                Assert.Equal(5060, Config.Config.GetTCPPort("localhost", port));
                Config.Config.SetFaxServer("localhost", port, "fax.pbx.example");
                Assert.Equal("fax.pbx.example", Config.Config.GetFaxServer("localhost", port));

                // One setter serves both connection kinds, and the enum picks the stored string;
                // the two values differ so a mix-up shows in the asserts.
                Config.Config.SetCryptedCDSDBConnection("localhost", port, "cds-crypted", SDBConnection.ConnectionType.IppbxCDS);
                Config.Config.SetCryptedCDSDBConnection("localhost", port, "report-crypted", SDBConnection.ConnectionType.ReportCDS);
                Assert.Equal("cds-crypted", Config.Config.GetCryptedCDSDBConnection("localhost", port, SDBConnection.ConnectionType.IppbxCDS));
                Assert.Equal("report-crypted", Config.Config.GetCryptedCDSDBConnection("localhost", port, SDBConnection.ConnectionType.ReportCDS));

                // The expected true comes from starting the service with "true".
                Assert.True(Config.Config.GetSetupModusEnabled("localhost", port));
            }
            finally
            {
                service.Kill();
            }
            // No process listens on a newly picked free port, so any exception from the call is
            // accepted.
            Assert.ThrowsAny<Exception>(() => Config.Config.GetFaxServer("localhost", FreePort()));
        }

        [Fact]
        public void ProductLanguageComesFromTheRegistry()
        {
            const string options = @"Software\IpPbx\IpPbxSrv\CurrentVersion\Options";
            // With throwOnMissingSubKey false, deleting a key that is not there does not throw.
            Registry.LocalMachine.DeleteSubKeyTree(options, false);
            var listener = new CollectingTraceListener();
            Trace.Listeners.Add(listener);
            try
            {
                // The expected trace text starts with ConfigTests, the type given here, followed
                // by the method name.
                var trace = new STraceInfo(new TraceSwitch("ConfigTests", "test") { Level = TraceLevel.Error }, typeof(ConfigTests));
                // With the Options key gone, the language falls back to the name of the current
                // culture.
                Assert.Equal(CultureInfo.CurrentCulture.Name, Config.Config.GetProductLanguage(trace));
                Assert.True(listener.Holds("ConfigTests.GetProductLanguage: Fails with"));
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(options))
                key.SetValue("Culture", "de-CH");
            // A null trace is accepted once the Culture value exists.
            Assert.Equal("de-CH", Config.Config.GetProductLanguage(null));
        }

        [Fact]
        public void DatabaseConfigurationComesFromTheRegistry()
        {
            const string connection = @"Software\IpPbx\Ippbx ConfigDataStore Configuration\IppbxCDS";
            Registry.LocalMachine.DeleteSubKeyTree(connection, false);
            string instance, name;
            // A missing key gives empty strings here instead of an exception.
            Config.Config.GetCurrentDatabaseConfiguration(out instance, out name);
            Assert.Equal("", instance);
            Assert.Equal("", name);

            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(connection))
            {
                key.SetValue("DBInstance", @"dbhost\PBX");
                key.SetValue("DBName", "IpPbx");
            }
            Config.Config.GetCurrentDatabaseConfiguration(out instance, out name);
            Assert.Equal(@"dbhost\PBX", instance);
            Assert.Equal("IpPbx", name);
        }

        [Fact]
        public void FileShareCredentialsRoundTripThroughTheRegistry()
        {
            const string options = @"Software\IpPbx\ConfigDataStore\CurrentVersion\Options";
            Registry.LocalMachine.DeleteSubKeyTree(options, false);
            var credentials = new FileShareCredentials { DomainUsername = @"PBX\share", Password = "secret" };
            // Writing fails with SConfigException while the Options key is missing, so
            // WriteToRegistry does not create that key.
            Assert.Throws<SConfigException>(() => credentials.WriteToRegistry("key"));

            Registry.LocalMachine.CreateSubKey(options).Close();
            // With the key present but nothing written yet, FromRegistry gives null.
            Assert.Null(FileShareCredentials.FromRegistry("key"));

            credentials.WriteToRegistry("key");
            FileShareCredentials read = FileShareCredentials.FromRegistry("key");
            // The stored DomainUsername is split at the backslash: PBX\share gives domain PBX and
            // user share.
            Assert.Equal("PBX", read.DomainOrMachinename);
            Assert.Equal("share", read.Username);
            Assert.Equal("secret", read.Password);
            Assert.Equal(@"PBX\share", read.DomainUsername);
            // Reading with a different key string throws CryptographicException, so the stored
            // data can only be read back with the string it was written with.
            Assert.Throws<CryptographicException>(() => FileShareCredentials.FromRegistry("other key"));

            // RemoveFromRegistry takes no key string, and afterwards a read gives null again.
            FileShareCredentials.RemoveFromRegistry();
            Assert.Null(FileShareCredentials.FromRegistry("key"));
        }

        [Fact]
        public void AppNameAndApplicationDataRootPath()
        {
            // The test runner names its application domain.
            object appName = AppDomain.CurrentDomain.GetData("APP_NAME");
            Assert.NotNull(appName);
            Assert.Equal(appName.ToString(), Config.Config.AppName);
            // The expected path is the common application data folder plus \IpPbx, for example
            // C:\ProgramData\IpPbx on a usual Windows install.
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\IpPbx", Config.Config.ApplicationDataRootPath);
        }
    }
}
