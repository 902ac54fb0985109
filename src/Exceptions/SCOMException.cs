namespace TorroTia.Exceptions
{
    /// <summary>
    /// This class is derived from SBaseException. The class allows the serialization
    /// over WCF.
    /// 
    /// It should not used for exception handling!
    /// </summary>
    public class SRemoteCOMException : SRemoteBaseException
    {
        /// <summary>
        /// hResult
        /// </summary>
        public int hr;

        /// <summary>
        /// default Constructor for serialization
        /// </summary>
        public SRemoteCOMException() : base()
        {
        }

        internal SRemoteCOMException(SCOMException ex) : base(ex)
        {
            // hr is a public field because XML serialization writes only public fields and
            // properties.
            hr = ex.HResult;
        }


        /// <summary>
        /// Runs on the receiving side to turn the transferred data back into a throwable exception.
        /// </summary>
        internal override SBaseException CreateLocalException()
        {
            return new SCOMException(this);
        }

    }


    /// <summary>
    /// This class is derived from SBaseException. The exception should be thrown if
    /// a COM exception happende and no other exception was available that fits the error.
    /// </summary>
    public class SCOMException : SBaseException
    {
        /// <summary>
        /// hResult
        /// </summary>
        protected int hr;

        internal SCOMException(SRemoteCOMException ex)
            : base(ex)
        {
            hr = ex.hr;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="hr">hResult</param>
        /// <param name="message">Message (untranslated)</param>
        public SCOMException(int hr, string message)
            : this(hr, message, false)
        {

        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="hr">hResult</param>
        /// <param name="message">Message (untranslated)</param>
        /// <param name="localized">message is alread local</param>
        public SCOMException(int hr, string message, bool localized)
            : base(message, localized)
        {
            this.hr = hr;
        }


        internal override SRemoteBaseException GetRemoteException()
        {
            // An exception rebuilt from remote data returns the data it came from, keeping the
            // type name and stack trace sent by the first sender.
            if (isRemoteException) return remoteException;
            return new SRemoteCOMException(this);
        }

        /// <summary>
        /// Provides access to the hr property
        /// </summary>
        public virtual int HResult
        {
            get
            {
                return hr;
            }
        }

        /// <summary>
        /// Returns an additional error summary beyond
        /// just the text message.
        /// </summary>
        public override string MessageSummary
        {
            get
            {
                // X prints hex without a prefix: 255 gives "FF", and a negative HResult prints as
                // eight hex digits.
                return string.Format("{0} : HResult {1:X}", base.MessageSummary, HResult);
            }
        }
    }
}
