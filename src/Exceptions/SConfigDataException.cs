namespace TorroTia.Exceptions
{
    /// <summary>
    /// This class serializes all information for the SConfigDataException. It
    /// should not used for exception handling!!! Use SConfigDataException instead.
    /// </summary>
	public class SRemoteConfigDataException : SRemoteBaseException
	{
        /// <summary>
        /// default constructor for serialization
        /// </summary>
		public SRemoteConfigDataException() 
			: base()
		{

		}

		/// <summary>
		/// Adds no fields. Message, localized message and inner exception are carried by the base
		/// class.
		/// </summary>
		internal SRemoteConfigDataException(SConfigDataException ex)
			: base(ex)
		{		
		}


		internal override SBaseException CreateLocalException()
		{
			// Runs on the receiving side to restore the SConfigDataException type instead of a
			// plain SBaseException.
			return new SConfigDataException(this);
		}
		
	}


    /// <summary>
    /// This class should be used to raise exceptions that are based on a
    /// misbehavior or misconfiguration of required resources for the service
    /// </summary>
	public class SConfigDataException : SBaseException
	{

		/// <summary>
		/// Only base data is restored, because this type has no fields of its own.
		/// </summary>
		internal SConfigDataException(SRemoteConfigDataException ex)
			: base(ex)
		{
		}



        /// <summary>
        /// Returns an instance of a SConfigDataException initialized with the specified
        /// message.
        /// </summary>
        /// <param name="msgRes">Unique message ID to be found in the Resources<br />
        /// This exception uses localized messages (see SBaseException), therefore it
        /// the message ID is provided instead of the message itself.
        /// </param>
        /// <param name="parameters">Optional parameters that the localized message may
        /// contain.</param>		
        public SConfigDataException(SMessageResources msgRes, params object[] parameters)
            : base(msgRes, parameters)
		{
			
		}

		internal override SRemoteBaseException GetRemoteException()
		{
			if (isRemoteException) return remoteException;
			// An exception rebuilt from remote data returns that data unchanged.
			return new SRemoteConfigDataException(this);
		}


	}


    /// <summary>
    /// This class serializes all information for the SConfigException. It
    /// should not used for exception handling!!! Use SConfigException instead.
    /// </summary>
    public class SRemoteConfigException : SRemoteBaseException
    {
        /// <summary>
        /// default constructor for serialization
        /// </summary>
        public SRemoteConfigException() 
            : base()
        {

        }

        /// <summary>
        /// Adds no fields. The base class carries everything this type needs.
        /// </summary>
        internal SRemoteConfigException(SConfigException ex)
            : base(ex)
        {

        }

        internal override SBaseException CreateLocalException()
        {
            // Restores the SConfigException type on the receiving side.
            return new SConfigException(this);
        }

    }

    /// <summary>
    /// This class should be used to raise exceptions that are based on a
    /// misbehavior or misconfiguration of required resources for the service
    /// </summary>
    public class SConfigException : SBaseException
    {

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="message">error message</param>
        public SConfigException(string message) : base(message)
        {

        }


        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="message"></param>
        /// <param name="Localized"></param>
        public SConfigException(string message, bool Localized) 
            : base(message, Localized)
        {

        }

        internal SConfigException(SRemoteConfigException ex)
            : base(ex)
        {

        }

        internal override SRemoteBaseException GetRemoteException()
        {
            if (isRemoteException) return remoteException;
            // An exception rebuilt from remote data returns that data unchanged.
            return new SRemoteConfigException(this);
        }


    }

}
