using System;

namespace TorroTia.Exceptions
{
    /// <summary>
    /// This class serializes all information for the SArgumentException. It
    /// should not used for exception handling!!! Use SArgumentException instead.
    /// </summary>
    public class SRemoteArgumentException : SRemoteBaseException
    {
        /// <summary>
        /// default constructor for serialization
        /// </summary>
        public SRemoteArgumentException()
            : base()
        {

        }

        /// <summary>
        /// Adds no fields. The base data is enough to rebuild SArgumentException.
        /// </summary>
        internal SRemoteArgumentException(SArgumentException ex)
            : base(ex)
        {

        }

        internal override SBaseException CreateLocalException()
        {
            // Restores SArgumentException on the receiving side. A subclass without its own remote
            // type would come back as SArgumentException.
            return new SArgumentException(this);
        }



    }

    /// <summary>
    /// This class is derived from the SBaseException and should be thrown
    /// if an argument is causing a problem.
    /// It may server as base class for other argument based exceptions.
    /// </summary>
    public class SArgumentException : SBaseException
    {
        /// <summary>
        /// Rebuilds only the base data, because this type has no fields of its own.
        /// </summary>
        internal SArgumentException(SRemoteArgumentException ex)
            : base(ex)
        {
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="message">error message (untranslated)</param>
        public SArgumentException(string message)
            : base(message)
        {

        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="message">error message</param>
        /// <param name="Localized">true = message is already localized</param>
        public SArgumentException(string message, bool Localized)
            : base(message, Localized)
        {

        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="MessageResource">message resource ID </param>
        /// <param name="paramters">message parameters</param>
        public SArgumentException(SMessageResources MessageResource, params object[] paramters)
            : base(MessageResource, paramters)
        {

        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="message">error message (untranslated)</param>
        /// <param name="innerException">inner exception</param>
        public SArgumentException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="message">error messag </param>
        /// <param name="innerException">inner exception</param>
        /// <param name="Localized">true = message is already localized</param>
        public SArgumentException(string message, Exception innerException, bool Localized)
            : base(message, innerException, Localized)
        {

        }

        internal override SRemoteBaseException GetRemoteException()
        {
            if (isRemoteException) return remoteException;
            // An exception rebuilt from remote data returns that data unchanged, keeping the
            // sender's type name and stack trace.
            return new SRemoteArgumentException(this);
        }




    }
}
