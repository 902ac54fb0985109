/*
 * Reads the database instance and database name for one of two connection kinds from the 64-bit
 * view of HKLM. The registry path is built from the localized OEM name, a caller-given subkey and
 * the enum name. FromRegistry is the only way to get a filled object, because both properties have
 * private setters.
 */
using System.IO;
using Microsoft.Win32;
using TorroTia.Exceptions;
using TorroTia.Globalization;

namespace TorroTia.Config
{
    /// <summary>
    /// Database connection settings as kept in the registry.
    /// </summary>
    public class SDBConnection
    {
        public enum ConnectionType
        {
            IppbxCDS,
            ReportCDS
        }

        public string DBInstance { get; private set; }

        public string DBName { get; private set; }

        /// <summary>
        /// Reads DBInstance and DBName from HKLM\Software\&lt;OEM name&gt;\&lt;subKeyName&gt;\&lt;connectionType&gt;.
        /// A missing key throws SConfigException.
        /// </summary>
        public static SDBConnection FromRegistry(string subKeyName, ConnectionType connectionType)
        {
            // Asking for the 64-bit view means a 32-bit process reads the same keys as a 64-bit
            // one, not the redirected WOW6432Node branch.
            RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            string sOemName = SResourceManager.Localize(SStringResources.OEMName);

            // The enum member's name becomes the last path segment, so IppbxCDS gives
            // Software\<OEM name>\<subKeyName>\IppbxCDS.
            string key = Path.Combine(@"Software", sOemName, subKeyName, connectionType.ToString());
            RegistryKey rkRegKey = hklm.OpenSubKey(key, false);
            if (rkRegKey == null) throw new SConfigException("The database configuration " + key + " is missing.");

            SDBConnection connection = new SDBConnection();
            // GetValue returns null for a missing value, so either property can come back null
            // while the key exists; a value stored as another type, such as a DWORD, makes this
            // cast throw InvalidCastException.
            connection.DBInstance = (string)rkRegKey.GetValue("DBInstance");
            connection.DBName = (string)rkRegKey.GetValue("DBName");
            rkRegKey.Close();
            return connection;
        }
    }
}
