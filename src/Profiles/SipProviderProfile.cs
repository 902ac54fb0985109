namespace TorroTia.Profiles
{
    /// <summary>
    /// Provider profile of the SIP based profile types (see ProviderProfile.CreateProfileObject).
    /// </summary>
    public class SipProviderProfile : ProviderProfile
    {
        internal SipProviderProfile(string elementText) : base(elementText)
        {
        }
    }
}
