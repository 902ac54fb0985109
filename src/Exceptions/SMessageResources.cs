namespace TorroTia.Exceptions
{
    /// <summary>
    /// Message resource IDs of the localized exceptions. SLocalizedMessage keeps the member's
    /// name and looks it up in TorroTia.Properties.Resources, so each member needs an entry of
    /// the same name there.
    /// </summary>
    public enum SMessageResources
    {
        /// <summary>
        /// SArgumentException: {0} names the argument
        /// </summary>
        InvalidArgument,
        /// <summary>
        /// SConfigDataException: {0} names the configuration data
        /// </summary>
        ConfigDataInvalid,
        /// <summary>
        /// SDBConcurrencyException: {0} names the data
        /// </summary>
        DBConcurrencyViolation,
        /// <summary>
        /// STimeoutException: {0} names the operation
        /// </summary>
        OperationTimeout,
        /// <summary>
        /// SSecurityException: no parameter
        /// </summary>
        AccessDenied
    }
}
