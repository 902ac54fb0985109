/*
 * This is the remote form of SSqlException. It carries the first error number across, and
 * CreateLocalException turns it back into a local SSqlException.
 */
namespace TorroTia.Exceptions
{
    public class SRemoteSqlException : SRemoteUserDbException
    {
        public int FirstErrorNumber;

        public SRemoteSqlException()
        {
        }

        internal SRemoteSqlException(SSqlException ex)
            : base(ex)
        {
            FirstErrorNumber = ex.FirstErrorNumber;
        }

        internal override SBaseException CreateLocalException()
        {
            return new SSqlException(this);
        }

    }
}
