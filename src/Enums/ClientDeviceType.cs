/*
 * Enumerates client device kinds, with a single mobile application member.
 */
namespace TorroTia.Enums
{
    public enum ClientDeviceType
    {
        /// <summary>
        /// Implicitly zero, so it is also the enum's default value.
        /// </summary>
        MobileApplication,
    }
}
