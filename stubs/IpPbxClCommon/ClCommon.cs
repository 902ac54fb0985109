// Stand-in for the product's per-user helper program IpPbxClCommon.exe, which can't be had here.
// It publishes TorroTia.CLCommon.IClCommon over IPC the way CLCommonProxy looks for it, keeps the
// logins in memory, and runs until Stop is called.
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Security.Principal;
using System.Threading;
using TorroTia.CLCommon;
using TorroTia.Security;

namespace Stubs.ClCommon
{
    /// <summary>
    /// Logins in memory, one per server and user.
    /// </summary>
    public class LoginHistory : ILoginHistory
    {
        private readonly List<LoginData> logins = new List<LoginData>();

        public void AddLogin(LoginData loginData)
        {
            lock (logins)
            {
                logins.RemoveAll(l => l.Server == loginData.Server && l.User == loginData.User);
                logins.Add(loginData);
            }
        }

        public LoginData GetLogin(string server, string user)
        {
            lock (logins)
            {
                return logins.Find(l => l.Server == server && l.User == user);
            }
        }

        public void Clear()
        {
            lock (logins)
            {
                logins.Clear();
            }
        }
    }

    public class ClCommon : MarshalByRefObject, IClCommon
    {
        private readonly ILoginHistory history = new LoginHistory();
        private readonly ManualResetEvent stopped;

        public ClCommon(ManualResetEvent stopped)
        {
            this.stopped = stopped;
        }

        public void CheckConnection()
        {
        }

        public void Stop()
        {
            stopped.Set();
        }

        public void AddLogin(LoginData loginData)
        {
            history.AddLogin(loginData);
        }

        public LoginData GetLogin(string server, string user)
        {
            return history.GetLogin(server, user);
        }

        public void ClearLoginHistory()
        {
            history.Clear();
        }

        /// <summary>
        /// A dialog in the real helper.
        /// </summary>
        public string GetPhoneBookNumber(IntPtr owner, LoginData loginData)
        {
            throw new NotSupportedException("The phone book dialog is not part of the stand-in.");
        }

        /// <summary>
        /// The helper lives until Stop.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    public static class Program
    {
        public static void Main()
        {
            string portName = "IpPbxCLCommon" + WindowsIdentity.GetCurrent().Name.Replace("\\", "");
            ChannelServices.RegisterChannel(new IpcServerChannel(portName), false);
            ManualResetEvent stopped = new ManualResetEvent(false);
            RemotingServices.Marshal(new ClCommon(stopped), "ClCommon");
            stopped.WaitOne();
            // Lets the reply to Stop reach the caller before the process ends.
            Thread.Sleep(500);
        }
    }
}
