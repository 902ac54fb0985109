namespace TorroTia.Globalization
{
    /// <summary>
    /// String resource IDs for SResourceManager.Localize. OEMName and IDS_SHARENAME are answered
    /// from the settings (OEMName and ProductName); any other member is looked up by its name in
    /// TorroTia.Properties.Resources.
    /// </summary>
    public enum SStringResources
    {
        /// <summary>
        /// name of the OEM, used in registry keys and folder names
        /// </summary>
        OEMName,
        /// <summary>
        /// product name, used as share name
        /// </summary>
        IDS_SHARENAME
    }
}
