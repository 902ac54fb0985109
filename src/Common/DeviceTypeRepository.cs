using System.Collections.Generic;

namespace TorroTia.Common
{
    /// <summary>
    /// Values are implicit and sequential from Unknown = 0, so inserting a member shifts every
    /// later number; add new types just before MaxDevType.
    /// </summary>
    public enum DeviceType
    {
        Unknown = 0,
        Script,
        Link,
        RemoteLink,
        Conference,     // not used on client! 

        // only for table messages
        VelvodexIt,
        VelvodexItCTIMaster,
        PhoneS6xx,
        Dect5xx,
        Dect8xx,

        /// <summary>
        /// The leading underscore is needed only because an identifier cannot start with a digit.
        /// </summary>
        _3pccService,
        _3pccVirtualDevice,

        // SIP devices 
        SIPClient3rdPty,
        SIPLink,            // Legacy SIP Link
        SIPLinkNoReg,		// (VelvodexServer 7.0) SIP Link unregistered
        PublicSIPLink,      // (VelvodexServer 7.0) SIP Link with apendixes
        SIPLineMgr,
        SIPGateway3rdPty,
        Fax,

		// further types for remote terminal presence handling 
		Fax3rdPty,
		MobileApplication,
		DesktopApplication,

		UaCstaPhone,

        /// <summary>
        /// Count sentinel, not a real device type; it stays last so it equals the number of defined
        /// types.
        /// </summary>
        MaxDevType
    }

    // A collection of device types of concern in o many places in the system landscape
    public class DeviceTypeRepository
    {
        // The set of CTI system phones
        public static readonly ICollection<DeviceType> CtiSystemPhoneDeviceTypes = new DeviceType[]
        {
            DeviceType.SIPClient3rdPty,
            DeviceType.PhoneS6xx,
            DeviceType.Dect5xx,
            DeviceType.Dect8xx
        };

        // The set of IP Touch devices with non-readable serial numbers
        public static readonly ICollection<string> SPhoneNames = new[]
        {
            "OpenStage 20",
            "OpenStage 40",
            "OpenStage 60"
        };
    }
}
