using System.Security.Cryptography;

namespace TorroTia.Exceptions
{
    /// <summary>
    /// This exception should be thrown if parsing a user certificate has failed
    /// at the CodeSigningService
    /// </summary>
    public class UserCertificateException : SBaseException
    {
        /// <summary>
        /// error code of parse operation
        /// </summary>
        public UserCertificateError ErrorCode { get; protected set; }

        internal UserCertificateException(RemoteUserCertificateException exception)
            : base(exception)
        {
            ErrorCode = exception.ErrorCode;
            // Restores the HResult that was sent, so callers see the value from the original parse
            // failure.
            HResult = exception.HResult;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="ex">exception as raised from the cryptopgraphy API when parsing a X509 certificate</param>
        public UserCertificateException(CryptographicException ex) 
            : base(ex.Message,false)
        {
            // Only the low 16 bits of the HResult are compared, so facility and severity bits do
            // not change the result. Any other code counts as a parsing error.
            bool isPwBad = ((ex.HResult & 0xFFFF) == 0x0056);
            ErrorCode = isPwBad ? UserCertificateError.UserCertificatePWBad :
                                    UserCertificateError.UserCertificateParsingError;
            HResult = ex.HResult;
        }

        internal override SRemoteBaseException GetRemoteException()
        {
            // An exception that was itself rebuilt from remote data returns that data unchanged
            // instead of wrapping it again.
            return isRemoteException ? remoteException : new RemoteUserCertificateException(this);
        }
    }
}
