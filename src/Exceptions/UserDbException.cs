/*
 * Database exception that carries an Err code plus the SQL error number and HResult. It is built
 * either from an explicit code and message or from a SqlException. For a SqlException, the message
 * and code are derived from the error data, and an error message marked with '#' characters
 * switches the exception to a localized message. It converts to SRemoteUserDbException for
 * transfer and back again, keeping all three values.
 */
using System;
using System.Data.SqlClient;
// ReSharper disable InconsistentNaming

namespace TorroTia.Exceptions
{
    [Serializable]
    public class UserDbException : SBaseException
    {
        public enum Err
        {
            Success = 0,
            Failure,
            OutOfMemory,
            AccessDenied,
            InvalidArg,
            ConstraintError,
            DatabaseNotFound,
            ConnectionFailed,
            DataLocked,
            DataIntegrityError,
            DataOverflow,
            EndOfFile,
            BufferToSmall,
            DatabaseSchemaError,
            NotFound,
            ConnectionTimout,
            CommandTimeout,
            MaxErr
        }


        /// <summary>
        /// Error code of the Userdb database error
        /// </summary>
        protected Err errCode;

        /// <summary>
        /// Both stay 0 unless the exception is built from a SqlException or a remote exception.
        /// </summary>
        protected int m_ErrorNumber = 0;
        protected int m_HResult = 0;

        internal UserDbException(SRemoteUserDbException ex) : base(ex)
        {
            errCode = ex.ErrorCode;
            m_HResult = ex.m_HResult;
            m_ErrorNumber = ex.m_ErrorNumber;
        }

        public UserDbException(Err ErrCode, string message) : this(ErrCode, message, false)
        {
        }

        /// <summary>
        /// Keeps the caller's code and the SQL message text, and records the SQL error number and
        /// the SqlException ErrorCode as the HResult.
        /// </summary>
        public UserDbException(Err ErrCode, SqlException ex) : this(ErrCode, ex.Message, false)
        {
            m_ErrorNumber = ex.Number;
            m_HResult = ex.ErrorCode;
        }

        public UserDbException(Err ErrCode, string message, bool localized) : base(message, localized)
        {
            errCode = ErrCode;
        }

        /// <summary>
        /// The code defaults to Failure; SQL error number -2 is the only number mapped to a
        /// different code, ConnectionTimout.
        /// </summary>
        public UserDbException(SqlException ex) :base(GetMessageFromSqlException(ex), false)
        {
            errCode = Err.Failure;
            m_ErrorNumber = ex.Number;
            if (ex.Number == -2) errCode = Err.ConnectionTimout;
            foreach (SqlError error in ex.Errors)
            {
                // Only the first error starting with '#' is used. For "#NoAccess#details",
                // LastIndexOf gives 9 and the text between the marks is Substring(1, 8),
                // "NoAccess". A lone "#" gives 0, so nothing is localized, but the search still
                // stops there.
                if (error.Message.StartsWith("#"))
                {
                    int lengthSubString = error.Message.LastIndexOf('#');
                    if (lengthSubString > 0)
                    {
                        m_LocalizedMessage = new SLocalizedMessage(error.Message.Substring(1, lengthSubString - 1)); 
                        m_Localized = true;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Error code of the Userdb database error
        /// </summary>
        public virtual Err ErrorCode => errCode;

        public virtual int ErrorNumber => m_ErrorNumber;

        public virtual int HResult => m_HResult;

        private static string GetMessageFromSqlException(SqlException ex)
        {
                // For error number 50000, the longest message among all errors is used, keeping
                // the first one on ties, or an empty string when Errors is empty. Any other number
                // gives the message followed by the number, for example "text: 123".
                if (ex.Number == 50000)
                {
                    var longestMessage = "";
                    foreach (SqlError sqlError in ex.Errors)
                    {
                        if (longestMessage.Length < sqlError.Message.Length) 
                            longestMessage = sqlError.Message;
                    }
                    return longestMessage;
                }
                return string.Format("{0}: {1}", ex.Message, ex.Number); 
        }

        internal override SRemoteBaseException GetRemoteException()
        {
            if (isRemoteException) return remoteException;
            return new SRemoteUserDbException(this);
        }

        /// <summary>
        /// Appends the enum name, so a summary S becomes "S: Result: ConnectionTimout".
        /// </summary>
        public override string MessageSummary => base.MessageSummary + ": Result: " + ErrorCode;
    }

}
