using System;

namespace TorroTia.Exceptions
{
    /// <summary>
    /// This class is the base class of all exceptions of the back end. Its message is either
    /// a plain text or a localized message (a resource ID with parameters, see
    /// SLocalizedMessage). SRemoteBaseException mirrors it for the transfer over the wire.
    /// </summary>
    [Serializable]
    public class SBaseException : Exception
    {
        /// <summary>
        /// localized message, null when the exception was created with a plain text
        /// </summary>
        protected internal SLocalizedMessage m_LocalizedMessage;

        /// <summary>
        /// true = the message is already localized
        /// </summary>
        protected bool m_Localized;

        /// <summary>
        /// true = this exception was rebuilt from remoteException
        /// </summary>
        protected bool isRemoteException;

        /// <summary>
        /// remote form this exception was rebuilt from
        /// </summary>
        protected SRemoteBaseException remoteException;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="message">error message (untranslated)</param>
        public SBaseException(string message)
            : this(message, false)
        {
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="message">error message</param>
        /// <param name="Localized">true = message is already localized</param>
        public SBaseException(string message, bool Localized)
            : base(message)
        {
            m_Localized = Localized;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="message">error message (untranslated)</param>
        /// <param name="innerException">inner exception</param>
        public SBaseException(string message, Exception innerException)
            : this(message, innerException, false)
        {
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="message">error message</param>
        /// <param name="innerException">inner exception</param>
        /// <param name="Localized">true = message is already localized</param>
        public SBaseException(string message, Exception innerException, bool Localized)
            : base(message, innerException)
        {
            m_Localized = Localized;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="MessageResource">message resource ID</param>
        /// <param name="parameters">message parameters</param>
        public SBaseException(SMessageResources MessageResource, params object[] parameters)
            : base(MessageResource.ToString())
        {
            m_LocalizedMessage = new SLocalizedMessage(MessageResource, parameters);
            m_Localized = true;
        }

        /// <summary>
        /// Rebuilds the exception from its remote form and remembers that form.
        /// </summary>
        internal SBaseException(SRemoteBaseException ex)
            : base(ex.Message, ex.InnerException == null ? null : ex.InnerException.CreateLocalException())
        {
            m_Localized = ex.Localized;
            m_LocalizedMessage = ex.LocalizedMessage;
            isRemoteException = true;
            remoteException = ex;
        }

        /// <summary>
        /// true = the message is localized
        /// </summary>
        public virtual bool Localized
        {
            get { return m_Localized; }
        }

        /// <summary>
        /// The text of the localized message, if there is one, else the message given.
        /// </summary>
        public override string Message
        {
            get
            {
                if (m_LocalizedMessage != null)
                    return m_LocalizedMessage.Message;
                return base.Message;
            }
        }

        /// <summary>
        /// Returns an additional error summary beyond
        /// just the text message.
        /// </summary>
        public virtual string MessageSummary
        {
            get { return Message; }
        }

        /// <summary>
        /// The remote form of this exception, to be transferred over the wire.
        /// </summary>
        public SRemoteBaseException RemoteException
        {
            get { return GetRemoteException(); }
        }

        /// <summary>
        /// Turns a transferred remote form back into a throwable exception of its own type.
        /// </summary>
        public static SBaseException CreateLocalException(SRemoteBaseException remoteException)
        {
            return remoteException.CreateLocalException();
        }

        internal virtual SRemoteBaseException GetRemoteException()
        {
            if (isRemoteException) return remoteException;
            return new SRemoteBaseException(this);
        }
    }
}
