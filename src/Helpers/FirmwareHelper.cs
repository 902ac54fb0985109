/*
 * Extracts a phone model identifier and a firmware version from the first bytes of a firmware
 * image. OpenStage images carry both as NUL-padded ASCII in fixed 16-byte fields, and the model is
 * then refined by the file name prefix. Cloud connector images start with an XML fragment ended by
 * a colon. GetUnifyFirmwareInfo and GetCloudConnectorBoxFirmwareInfo throw on bad input and return
 * false when a header is readable but incomplete, and TryGetUnifyFirmwareInfo turns those
 * exceptions into a false result.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace TorroTia.Helpers
{
    public class FirmwareHelper
    {
        /// <summary>
        /// Out parameters pass through by reference, so values the inner call assigned before
        /// throwing stay in phoneId and version. For example, an OpenStage80 image with a wrong
        /// file name returns false with phoneId still "OpenStage80".
        /// </summary>
        public static bool TryGetUnifyFirmwareInfo(string firmwareFileName, byte[] firmwareFirstBytes, out string phoneId, out string version, out Exception exception)
        {
            phoneId = string.Empty;
            version = string.Empty;
            exception = null;
            try
            {
                return GetUnifyFirmwareInfo(firmwareFileName, firmwareFirstBytes, out phoneId, out version);
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// "Logo" must appear with matching case; without it, or with any other prefix, the result
        /// is an empty string.
        /// </summary>
        public static string GetPhoneIdFromLogoFilename(string logoFileName)
        {
            if (logoFileName.IndexOf("Logo", StringComparison.InvariantCulture) >= 0)
            {
                if (logoFileName.StartsWith("OS_40"))
                {
                    return "OpenStage40";
                }
                else if (logoFileName.StartsWith("OS_60"))
                {
                    return "OpenStage60";
                }
                else if (logoFileName.StartsWith("OS_80"))
                {
                    return "OpenStage80";
                }
            }

            return string.Empty;
        }

        public static bool GetCloudConnectorBoxFirmwareInfo(string firmwareFileName, byte[] firmwareFirstBytes, out string phoneId, out string version)
        {
            phoneId = string.Empty;
            version = string.Empty;

            if (firmwareFirstBytes == null)
            {
                throw new ArgumentException("Parameter firmwareFirstBytes is null.");
            }

            // The identifier is fixed and set before parsing, so it is returned even when the
            // version is missing.
            phoneId = "VelvodexConnect100";

            string firmwareFirstBytesString = new string(Encoding.ASCII.GetChars(firmwareFirstBytes));
            int indexOfColon = firmwareFirstBytesString.IndexOf(':');
            if (indexOfColon < 0)
            {
                throw new ArgumentException("Parameter firmwareFirstBytes does not contain ':'.");
            }

            // Only the text before the first colon is parsed as XML, and XElement.Parse throws if
            // that part is not one well-formed element.
            firmwareFirstBytesString = firmwareFirstBytesString.Substring(0, indexOfColon);

            XElement xmlDoc = XElement.Parse(firmwareFirstBytesString);

            // Only direct children named firmware_version are considered; if none exists the
            // version is null and the method returns false.
            version = xmlDoc.Elements().Where(x => x.Name == "firmware_version").Select(x => x.Value).FirstOrDefault();
            if (string.IsNullOrEmpty(version))
            {
                return false;
            }

            return true;
        }

        public static bool GetUnifyFirmwareInfo(string firmwareFileName, byte[] firmwareFirstBytes, out string phoneId, out string version)
        {
            phoneId = string.Empty;
            version = string.Empty;

            if (firmwareFirstBytes == null || firmwareFirstBytes.Length < 64)
            {
                throw new ArgumentException("Parameter firmwareFirstBytes is null or contains less than 64 bytes.");
            }

            // Bytes 32–47 hold the model name and bytes 48–63 the version, which is why at least
            // 64 bytes are required.
            byte[] phoneIdBytes = firmwareFirstBytes.Skip(32).Take(16).ToArray();
            byte[] versionBytes = firmwareFirstBytes.Skip(48).Take(16).ToArray();

            char[] phoneIdChars = Encoding.ASCII.GetChars(phoneIdBytes);
            char[] versionChars = Encoding.ASCII.GetChars(versionBytes);

            // filter empty chars  
            phoneId = new string(phoneIdChars).Replace("\0", string.Empty);

            // confirm phoneId is not empty
            if (string.IsNullOrWhiteSpace(phoneId))
            {                
                return false;
            }

            // confirm phoneId starts with 'openstage'
            if (!phoneId.StartsWith("openstage", StringComparison.InvariantCultureIgnoreCase))
            {                
                // Only this rejection clears phoneId; an empty version returns false with the
                // model name kept.
                phoneId = string.Empty;
                return false;
            }

            // filter empty chars             
            version = new string(versionChars).Replace("\0", string.Empty);

            // confirm version is not empty
            if (string.IsNullOrWhiteSpace(version))
            {                
                return false;
            }

            // narrow phoneType down according to firmware file name
            if (phoneId == "OpenStage80" && firmwareFileName.StartsWith("OS_60"))
            {
                phoneId = "OpenStage60";
            }
            if (phoneId == "OpenStage80" && !firmwareFileName.StartsWith("OS_80"))
            {
                throw new ArgumentException(string.Format("File name {0} is not valid for and OpenStage80 firmaware", firmwareFileName));
            }

            // narrow phoneType down according to firmware file name
            if (phoneId == "OpenStage40" && firmwareFileName.StartsWith("OS_15"))
            {
                phoneId = "OpenStage15";
            }
            // OS_20E must be tested before OS_20, because OS_20E also starts with OS_20, and once
            // renamed the later checks no longer match. For example, an OpenStage40 header in
            // OS_20E_x.bin yields OpenStage20E.
            if (phoneId == "OpenStage40" && firmwareFileName.StartsWith("OS_20E"))
            {
                phoneId = "OpenStage20E";
            }
            if (phoneId == "OpenStage40" && firmwareFileName.StartsWith("OS_20"))
            {
                phoneId = "OpenStage20";
            }
            if (phoneId == "OpenStage40" && !firmwareFileName.StartsWith("OS_40"))
            {
                throw new ArgumentException(string.Format("File name {0} is not valid for and OpenStage40 firmaware", firmwareFileName));
            }

            return true;
        }
    }
}
