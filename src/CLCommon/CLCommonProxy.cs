/*
 * Finds a per-user helper process over an IPC remoting channel, starting it from disk if it does
 * not answer, and hands login data to it. GetClCommon keeps the proxy, the channel and the
 * executable path in static fields. It probes the remote object with CheckConnection, and if that
 * fails it launches the executable from GetCLCommonExecutablePath and polls it. AddLoginDataAsync
 * runs the lookup on a thread pool thread.
 */
using System;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels;
using TorroTia.Globalization;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using TorroTia.Security;

namespace TorroTia.CLCommon
{
	public class CLCommonProxy
	{
		// static

		private static IClCommon sCommon;
		private static IpcClientChannel sClientChannel;
		private static string sClCommonExecutablePath;

		public static void AddLoginDataAsync(TorroTia.Security.LoginData loginData)
		{
			// The caller does not wait for the helper to be found or started; a login that cannot
			// be handed on is dropped.
			ThreadPool.QueueUserWorkItem(delegate
			{
				try
				{
					IClCommon common = GetClCommon();
					if (common != null)
					{
						common.AddLogin(loginData);
					}
				}
				catch
				{
				}
			});
		}

		public static IClCommon GetClCommon()
		{
			IClCommon RetVal;
			// Once a proxy is cached it is returned without probing it again.
			if (sCommon != null)
			{
				return sCommon;
			}
			// The channel is registered once per application domain; a second registration is refused.
			if (sClientChannel == null)
			{
				sClientChannel = new IpcClientChannel();
				ChannelServices.RegisterChannel(sClientChannel, false);
			}
			sCommon = (IClCommon)Activator.GetObject(typeof(IClCommon), "ipc://IpPbxCLCommon" + WindowsIdentity.GetCurrent().Name.Replace("\\", "") + "/ClCommon");
			try
			{
				sCommon.CheckConnection();
				RetVal = sCommon;
			}
			catch
			{
				string clCommonPath = GetCLCommonExecutablePath();
				if (File.Exists(clCommonPath))
				{
					try
					{
						Process p = new Process();
						p.StartInfo.FileName = clCommonPath;
						p.Start();
						// After up to 5 s for the new process to go idle, the loop polls five
						// times, 500 ms apart.
						p.WaitForInputIdle(5000);
						int startCounter = 0;
						while (startCounter < 5)
						{
							try
							{
								sCommon.CheckConnection();
								break;
							}
							catch
							{
								startCounter++;
								Thread.Sleep(500);
							}
						}

						// A counter of 5 means every poll failed, so this call throws and the
						// outer catch clears the proxy. A counter of 0 means the first poll worked
						// and no check is repeated.
						if (startCounter > 0)
						{
							sCommon.CheckConnection();
						}
					}
					catch
					{
						sCommon = null;
					}
				}
				else
				{
					// With no executable on disk the caller gets null and nothing is cached.
					sCommon = null;
				}
				RetVal = sCommon;
			}
			return RetVal;
		}
		private static string GetCLCommonExecutablePath()
		{
			if (sClCommonExecutablePath != null)
			{
				return sClCommonExecutablePath;
			}
			// A configured path, looked up by the localized OEM name, takes precedence over the
			// default location.
			sClCommonExecutablePath = TorroTia.Config.Config.readCLCommonExecutablePath(SResourceManager.Localize(SStringResources.OEMName));
			if (sClCommonExecutablePath != null)
			{
				return sClCommonExecutablePath;
			}
			// For example, CommonProgramFiles\<OEMName>\IpPbxClCommon.exe.
			sClCommonExecutablePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + "\\" + SResourceManager.Localize(SStringResources.OEMName) + "\\IpPbxClCommon.exe";
			return sClCommonExecutablePath;
		}
	}
}
