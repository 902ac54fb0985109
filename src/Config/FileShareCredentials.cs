/*
 * Stores the domain, user name and password for a file share as UTF-16 JSON, encrypted with
 * Windows DPAPI at machine scope, in one binary value under the product's Options key in the
 * 32-bit view of HKEY_LOCAL_MACHINE. WriteToRegistry and FromRegistry must be given the same key
 * string, because it becomes the DPAPI entropy, and RemoveFromRegistry deletes the value. The
 * product folder in the path comes from the localized OEM name resource, so the three methods find
 * the same value only while that resource resolves to the same text.
 */
using TorroTia.Exceptions;
using TorroTia.Globalization;
using TorroTia.Tracing;
using Microsoft.Win32;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web.Script.Serialization;

namespace TorroTia.Config
{

    public class FileShareCredentials
    {
        #region Tracing

        /// <summary>
        /// Trace source under the configuration module, used for the missing-key and not-configured
        /// messages.
        /// </summary>
        static STraceInfo ClassTrace = new STraceInfo(TraceModules.DBConfig, typeof(FileShareCredentials));

        #endregion

        #region Public Types and Nested Classes

        public string DomainOrMachinename { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }


        public string DomainUsername
        {
            get
            {
                return string.Format("{0}\\{1}", this.DomainOrMachinename, this.Username);
            }
            set
            {
                string[] parts = value.Split('\\');
                if (parts.Length == 2)
                {
                    this.DomainOrMachinename = parts[0];
                    this.Username = parts[1];
                }
            }
        }

        /// <summary>
        /// DeleteValue is called with throwOnMissing false, so an absent value is not an error,
        /// while a missing key is traced and ignored.
        /// </summary>
        public static void RemoveFromRegistry()
        {
            string prodName = SResourceManager.Localize(SStringResources.OEMName);

            string subkeyName = "Software\\" + prodName + "\\ConfigDataStore\\CurrentVersion\\Options";
            RegistryKey keyRoot = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(subkeyName, true);
            if (keyRoot == null)
            {
                ClassTrace.TraceError("FromRegistry", "Regkey {0} not found", subkeyName);
                return;
            }

            keyRoot.DeleteValue(ValueName, false);
            keyRoot.Close();
        }

        
        /// <summary>
        /// Read extended share credentials from registry using the provided key to decrypt
        /// </summary>
        public static FileShareCredentials FromRegistry(string key)
        {
            string prodName = SResourceManager.Localize(SStringResources.OEMName);

            string subkeyName = "Software\\" + prodName + "\\ConfigDataStore\\CurrentVersion\\Options";
            RegistryKey keyRoot = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(subkeyName, false);
            if (keyRoot == null)
            {
                ClassTrace.TraceError("FromRegistry", "Regkey {0} not found", subkeyName);
                return null;
            }

            // A value stored with a registry kind other than binary would make this cast throw.
            byte[] encryptedJsonData = (byte[])keyRoot.GetValue(ValueName);
            keyRoot.Close();

            if (encryptedJsonData == null || encryptedJsonData.Length == 0)
            {
                // No error, just not configured               
                ClassTrace.Trace("FromRegistry", "Not configured");
                return null;
            }

            // The key's UTF-16 bytes are the entropy, so a key other than the one used when
            // writing makes Unprotect throw a CryptographicException instead of returning.
            byte[] entropy = Encoding.Unicode.GetBytes(key.ToCharArray());
            byte[] decryptedJsonData = ProtectedData.Unprotect(encryptedJsonData, entropy, DataProtectionScope.LocalMachine);
            if (decryptedJsonData.Length == 0)
            {
                ClassTrace.TraceError("FromRegistry", "Not not be decrpyted");
                return null;
            }

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            return serializer.Deserialize<FileShareCredentials>(Encoding.Unicode.GetString(decryptedJsonData));
        }

        /// <summary>
        /// Write extended share credentials to registry using the provided key to encrypt password
        /// </summary>
        public void WriteToRegistry(string key)
        {
            // serialize credentials to JSON
            JavaScriptSerializer serializer = new JavaScriptSerializer();

            string prodName = SResourceManager.Localize(SStringResources.OEMName);

            byte[] entropy = Encoding.Unicode.GetBytes(key.ToCharArray());
            // Every public property is serialized, password included, so the whole JSON text is
            // what gets encrypted.
            byte[] jsonData = Encoding.Unicode.GetBytes(serializer.Serialize(this));
            byte[] encryptedJsonData = ProtectedData.Protect(jsonData, entropy, DataProtectionScope.LocalMachine);

            string subkeyName = "Software\\" + prodName + "\\ConfigDataStore\\CurrentVersion\\Options";
            // The key is opened, not created, so writing needs the Options key to exist already,
            // and encryption has already run before this check.
            RegistryKey keyRoot = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(subkeyName, true);
            if (keyRoot == null)
            {
                throw new SConfigException("The file share configuration configuration is missing or can not be opened for writing.");
            }

            keyRoot.SetValue(ValueName, encryptedJsonData, RegistryValueKind.Binary);
            keyRoot.Close();
        }
        #endregion

        #region Fields
        /// <summary>
        /// Registry value name shared by all three registry methods.
        /// </summary>
        private static string ValueName = "FileShareAccess";
        #endregion
    }
}
