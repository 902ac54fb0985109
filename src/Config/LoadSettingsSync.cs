/*
 * Creates one synchronized wrapper around the default settings on first use, under a lock, and
 * gives that same instance to every later caller.
 */
using System.Configuration;
using System.Threading;
using TorroTia.Properties;

namespace TorroTia.Config
{
	public class LoadSettingsSync
	{
		private static object mutex = "LoadSettingsSync";

		internal static Settings Settings = null;

		public static object Mutex => mutex;

		public static void Init()
		{
			GetSharedLibSettings();
		}

		internal static Settings GetSharedLibSettings()
		{
			// Mutex exposes this same lock object, so outside code can take it to serialize with
			// this initialization.
			Monitor.Enter(mutex);
			try
			{
				// wurde die Config-Datei schon einmal geladen?
				if (Settings == null)
				{
					Settings = (Settings) SettingsBase.Synchronized(Properties.Settings.Default);
				}
				return Settings;
			}
			finally
			{
				Monitor.Exit(mutex);
			}
		}
	}
}
