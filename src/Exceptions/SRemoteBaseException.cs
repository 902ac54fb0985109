using System;
using System.Xml.Serialization;
using TorroTia.Globalization;

namespace TorroTia.Exceptions
{

    /// <summary>
    /// This class is the base class for all exceptions to be transferred
    /// over the wire using WCF or .NET Remoting. It contains the information
    /// required to reconstruct an SBaseException out of the fields.
    /// They should not used to raise exceptions, it is just a mirror! 
    /// Use SBaseException instead.
    /// </summary>
	[XmlRoot(Namespace="http://www.oblero.com/Excpetion")]
	public class SRemoteBaseException
	{

        /// <summary>
        /// Type as string
        /// </summary>
        public string RemoteType;

        /// <summary>
        /// Message contained in a SBaseException
        /// </summary>
        public string Message;
        /// <summary>
        /// Stack trace of the exception
        /// </summary>
        public string StackTrace;

        /// <summary>
        /// The inner exception
        /// </summary>
        public SRemoteBaseException InnerException;

        /// <summary>
        /// Determines if the original exception is derived from SBaseException
        /// and tells whether it was created with a localized message or not.
        /// </summary>
        public bool Localized;

        /// <summary>
        /// The localized exception
        /// </summary>
        public SLocalizedMessage LocalizedMessage;

        /// <summary>
        /// default constructor for serialization
        /// </summary>
        public SRemoteBaseException()
        {

        }

        /// <summary>
        /// copies content of other exception into remote exception
        /// </summary>
        /// <param name="exception"></param>
        public SRemoteBaseException(Exception exception) 
            : this(exception, false)
        {
            
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="exception">orginal exception</param>
        /// <param name="Localized">boolean indicates that the message is already localized</param>
        public SRemoteBaseException(Exception exception, bool Localized)
        {
            // The full type name of the sender's exception. The base CreateLocalException still
            // builds a plain SBaseException.
            RemoteType = exception.GetType().FullName;
            Message = exception.Message;
            StackTrace = exception.StackTrace;

            // Inner exceptions are copied through the general constructor, so only base fields
            // survive. A nested SBaseException keeps its localized message but not its own fields.
            if (exception.InnerException != null)
                InnerException = new SRemoteBaseException(exception.InnerException);
            else
                InnerException = null;

            this.Localized = Localized;

            // For exceptions not derived from SBaseException, LocalizedMessage stays null.
            if (exception is SBaseException)
                LocalizedMessage = ((SBaseException)exception).m_LocalizedMessage;
        }

        /// <summary>
        /// copies content of exception into remote base exception
        /// </summary>
        /// <param name="exception">original exception</param>
        public SRemoteBaseException(SBaseException exception)
        {
            // Remote subclasses pass their local exception here. Overload resolution prefers this
            // constructor over the Exception one.
            RemoteType = exception.GetType().FullName;
            Message = exception.Message;
            StackTrace = exception.StackTrace;

            if (exception.InnerException != null)
                InnerException = new SRemoteBaseException(exception.InnerException);
            else
                InnerException = null;


            // The flag comes from the exception itself, not from a parameter.
            this.Localized = exception.Localized;

            // Holds the same SLocalizedMessage instance, not a copy.
            this.LocalizedMessage = exception.m_LocalizedMessage;
        }


        /// <summary>
        /// This method instanstiates an SBaseException and sets it's content equal to
        /// the remote object
        /// </summary>
        /// <returns></returns>
        internal virtual SBaseException CreateLocalException()
        {
            // Subclasses override this to restore their own type. This fallback always gives a
            // plain SBaseException.
            return new SBaseException(this);
        }

    }

}
