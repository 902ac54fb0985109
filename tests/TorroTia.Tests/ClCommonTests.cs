/*
 * Tests CLCommonProxy against a helper executable whose path the proxy takes from the
 * CLCommonImage value under HKLM. The first test points that value at a helper next to the tests
 * and gets an IClCommon. It then hands a login over with the static AddLoginDataAsync, polls for
 * it, clears the history and stops the helper. The second test points the value at a missing file
 * and expects null from GetClCommon twice. Both tests write under HKLM, so they need rights to
 * that key.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using TorroTia.CLCommon;
using TorroTia.Security;
using Xunit;

namespace TorroTia.Tests
{
    public class ClCommonTests
    {
        /// <summary>
        /// AddLoginDataAsync may return before the helper holds the login, so this polls every 50
        /// ms for about 5 seconds and returns null if the login never shows up.
        /// </summary>
        private static LoginData WaitForLogin(IClCommon common, string server, string user)
        {
            Stopwatch watch = Stopwatch.StartNew();
            LoginData login;
            while ((login = common.GetLogin(server, user)) == null && watch.ElapsedMilliseconds < 5000)
                Thread.Sleep(50);
            return login;
        }

        [Fact]
        public void ProxyStartsTheHelperAndHandsTheLoginOn()
        {
            string helper = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IpPbxClCommon.exe");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\IpPbx\General\CurrentVersion\Options"))
                key.SetValue("CLCommonImage", helper);

            IClCommon common = CLCommonProxy.GetClCommon();
            Assert.NotNull(common);
            try
            {
                common.CheckConnection();

                CLCommonProxy.AddLoginDataAsync(new LoginData { Server = "pbx", User = "anna", Password = "secret", LoginType = LoginType.IpPbx });
                LoginData login = WaitForLogin(common, "pbx", "anna");
                Assert.NotNull(login);
                Assert.Equal("secret", login.Password);
                Assert.Equal(LoginType.IpPbx, login.LoginType);

                common.ClearLoginHistory();
                // After ClearLoginHistory the same server and user give null, so the history is
                // really emptied and not just hidden.
                Assert.Null(common.GetLogin("pbx", "anna"));
            }
            finally
            {
                common.Stop();
            }
            // The pause gives the helper time to go away after Stop, so that CheckConnection is
            // then expected to fail.
            Thread.Sleep(1000);
            Assert.ThrowsAny<Exception>(() => common.CheckConnection());
        }

        [Fact]
        public void ProxyGivesNullAgainWhileTheHelperIsMissing()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\IpPbx\General\CurrentVersion\Options"))
                key.SetValue("CLCommonImage", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "missing", "IpPbxClCommon.exe"));

            // The proxy's statics and its channel are per application domain, so a domain of its own
            // starts them afresh whatever ran before.
            AppDomain domain = AppDomain.CreateDomain("ClCommonMissing", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(GetClCommonTwice);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void GetClCommonTwice()
        {
            Assert.Null(CLCommonProxy.GetClCommon());
            // The second call must still give null, so one failed start does not leave the proxy
            // handing out an object later.
            Assert.Null(CLCommonProxy.GetClCommon());
        }
    }
}
