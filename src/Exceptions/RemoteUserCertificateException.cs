namespace TorroTia.Exceptions
{
    /// <summary>
    /// This class should not be used for exception handling!
    /// It mirrors the class UserCertificateException.
    /// </summary>
    public class RemoteUserCertificateException : SRemoteBaseException
    {
        /// <summary>
        /// ErrorCode defines the reason of parsing a certificate to fail
        /// </summary>
        public UserCertificateError ErrorCode { get; set; }

        /// <summary>
        /// hResult of the certificate parse operation
        /// </summary>
        public int HResult { get; set; }

        /// <summary>
        /// default contructor for serializing!
        /// </summary>
        public RemoteUserCertificateException()
        {
        }

        /// <summary>
        /// Copies the error code and HResult so the receiving side can rebuild
        /// UserCertificateException with the same values.
        /// </summary>
        internal RemoteUserCertificateException(UserCertificateException exception)
            : base(exception)
        {
            ErrorCode = exception.ErrorCode;
            HResult = exception.HResult;
        }

        /// <summary>
        /// Rebuilds UserCertificateException on the receiving side, with its error code and HResult.
        /// </summary>
        internal override SBaseException CreateLocalException()
        {
            return new UserCertificateException(this);
        }
    }
}
