/*
 * Wraps a SqlClient error as a Failure user-database exception. It converts to SRemoteSqlException
 * and back, copying the first error number each way.
 */
namespace TorroTia.Exceptions
{
    public class SSqlException : UserDbException
    {
        protected int m_FirstErrorNumber;

        internal SSqlException(SRemoteSqlException ex)
            : base(ex)
        {
            m_FirstErrorNumber = ex.FirstErrorNumber;
        }

        /// <summary>
        /// Only the message is taken here, so FirstErrorNumber stays 0.
        /// </summary>
        public SSqlException(System.Data.SqlClient.SqlException ex)
            : base(UserDbException.Err.Failure, ex.Message)
        {
        }

        internal override SRemoteBaseException GetRemoteException()
        {
            // An exception that came from a remote one returns that stored instance instead of
            // wrapping itself again.
            if (this.isRemoteException)
                return remoteException;
            return new SRemoteSqlException(this);
        }

        public override bool Localized
        {
            get { return false; }
        }

        public int FirstErrorNumber
        {
            get { return m_FirstErrorNumber; }
        }
    }

}
