namespace TorroTia.Exceptions
{
    /// <summary>
    /// Reason why parsing a user certificate has failed
    /// </summary>
    public enum UserCertificateError
    {
        /// <summary>
        /// the certificate data could not be parsed
        /// </summary>
        UserCertificateParsingError,
        /// <summary>
        /// the password of the certificate is wrong
        /// </summary>
        UserCertificatePWBad
    }
}
