namespace TorroTia.Exceptions
{
    /// <summary>
    /// This class is derived from SBaseException. The class allows the serialization
    /// over WCF.
    /// 
    /// It should not used for exception handling!
    /// </summary>
    public class SRemoteTimeoutException : SRemoteBaseException
    {
        /// <summary>
        /// flag indicates if the timeout occured on the client side (=true) or the server side(=false)
        /// </summary>
        public bool ClientSide;

        /// <summary>
        /// default Constructor for serialization
        /// </summary>
        public SRemoteTimeoutException()
            : base()
        {

        }

        internal SRemoteTimeoutException(STimeoutException ex)
            : base(ex)
        {
            // Only the client-side flag is sent. ServerSide is derived from it on the other side.
            ClientSide = ex.ClientSide;
        }

        internal override SBaseException CreateLocalException()
        {
            // Runs on the receiving side to rebuild the local timeout exception from the
            // transferred data.
            return new STimeoutException(this);
        }

    }


    /// <summary>
    /// This class is derived from SBaseException and should be raised if a timeout 
    /// occures. This class encapuslates information about the location of the timeout
    /// </summary>
	public class STimeoutException : SBaseException
	{
        /// <summary>
        /// flag iindicates if the timeout ocurred on the client side (=true) or the
        /// server side (=false)
        /// </summary>
        protected bool m_ClientSide;

        internal STimeoutException(SRemoteTimeoutException ex)
            : base(ex)
        {
            // Restores the location flag, so ClientSide and ServerSide match the sender.
            m_ClientSide = ex.ClientSide;
        }


        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="ClientSide">true if timeout occured on the client side</param>
        /// <param name="MessageResources">message resource id </param>
        /// <param name="parameters">message parameters</param>
		public STimeoutException(bool ClientSide, SMessageResources MessageResources, params object[] parameters)
			: base(MessageResources, parameters)
		{
			m_ClientSide = ClientSide;
		}

        internal override SRemoteBaseException GetRemoteException()
        {
            if (isRemoteException) return remoteException;
            // An exception rebuilt from remote data returns that data unchanged instead of
            // creating a new copy.
            return new SRemoteTimeoutException(this);
        }

        /// <summary>
        /// Provides access to the clientSide attribute
        /// </summary>
        public virtual bool ClientSide
		{
			get
			{
				return m_ClientSide;
			}
		}

        /// <summary>
        /// Provides access to the serverSide attribute
        /// </summary>
		public virtual bool ServerSide
		{
			get
			{
				// Always the negation of ClientSide. No separate server flag is stored.
				return !m_ClientSide;
			}
		}


	}
}
