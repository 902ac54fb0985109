using System;
using System.Data;
using System.Text;
using TorroTia.Globalization;

namespace TorroTia.Exceptions
{

    /// <summary>
    /// This class serializes all information for the SDBConcurrenceException. It
    /// should not used for exception handling!!! Use SDBConcurrencyException instead.
    /// </summary>
    public class SRemoteDBConcurrencyException : SRemoteBaseException
    {
        /// <summary>
        /// name of the Table in that the collision occured
        /// </summary>
        public string tableName;

        /// <summary>
        /// name of the row that cause the exception
        /// </summary>
        public string rowKey;

        /// <summary>
        /// flag indicates that the exception is caused by a dataset timestamp based collision
        /// </summary>
        public bool dataSetTimeout;

        /// <summary>
        /// default constructor for serialization
        /// </summary>
        public SRemoteDBConcurrencyException()
            : base()
        {

        }

        /// <summary>
        /// Table, row key and timeout flag go into public fields so they survive XML serialization.
        /// </summary>
        internal SRemoteDBConcurrencyException(SDBConcurrencyException ex)
            : base(ex)
        {
            tableName = ex.TableName;
            rowKey = ex.RowKey;
            dataSetTimeout = ex.IsDataSetTimeout;
        }

        internal override SBaseException CreateLocalException()
        {
            return new SDBConcurrencyException(this);
        }

    }


    /// <summary>
    /// This class is derived from the SBaseException and holds all
    /// information related to a concurrency exception on the database
    /// it may also be raised if a dataset timestamp based collision occurred
    /// </summary>
    public class SDBConcurrencyException : SBaseException
    {
        /// <summary>
        /// name of the table that caused the exception
        /// </summary>
        private string tableName;

        /// <summary>
        /// name of the row that caused the exception
        /// </summary>
        private string rowKey;

        /// <summary>
        /// indicates if the exception is caused by a dataset timestamp mismatch
        /// </summary>
        private bool dataSetTimeout;

        /// <summary>
        /// Restores the details sent by the other side, so TableName, RowKey and IsDataSetTimeout
        /// match the original.
        /// </summary>
        internal SDBConcurrencyException(SRemoteDBConcurrencyException ex)
            : base(ex)
        {
            tableName = ex.tableName;
            rowKey = ex.rowKey;
            dataSetTimeout = ex.dataSetTimeout;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="ex">Exception the is raised by ADO.NET</param>
        public SDBConcurrencyException(DBConcurrencyException ex)
            : base(ex.Message, true)
        {

            // The ADO.NET message is passed as already localized and is not treated as a resource
            // ID.
            dataSetTimeout = false;
            // Requires ex.Row and its table to be set. Otherwise this throws
            // NullReferenceException.
            tableName = ex.Row.Table.TableName;

            // Builds "Column: value" pairs joined by ", ", e.g. "Id: 5, Line: 2". A table without
            // a primary key gets a fixed marker text instead.
            if (ex.Row.Table.PrimaryKey.Length != 0)
            {
                StringBuilder key = new StringBuilder("");

                foreach (DataColumn col in ex.Row.Table.PrimaryKey)
                {
                    // The separator goes only between pairs, so a single-column key has no
                    // trailing comma.
                    if (key.Length > 0)
                        key.Append(", ");

                    // A deleted row has no current values left, so its key is read from the
                    // original ones.
                    key.AppendFormat("{0}: {1}", col.ColumnName, ex.Row[col.Ordinal, ex.Row.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Default]);
                }

                rowKey = key.ToString();

            }
            else
                rowKey = "No PrimaryKey";
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="message">error message (untranslated)</param>
        /// <param name="timeout">true = exception raised is raised by a dataset timestamp mismatch</param>
        public SDBConcurrencyException(string message, bool timeout)
            : this(message, timeout, false)
        {

        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="message">error message (may be localized, depending on Localized parameter)</param>
        /// <param name="timeout">true = exception raised is raised by a dataset timestamp mismatch</param>
        /// <param name="Localized">true: message is already localized</param>
        public SDBConcurrencyException(string message, bool timeout, bool Localized)
            : base(message, Localized)
        {
            dataSetTimeout = timeout;
            // Empty strings rather than null, so MessageSummary and the remote copy always have
            // text for these fields.
            tableName = "";
            rowKey = "";
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="MessageResourceID">Message resource ID (message will be localized later on)</param>
        /// <param name="parameters">parameters for the message</param>
        public SDBConcurrencyException(SMessageResources MessageResourceID, params object[] parameters)
            : base(MessageResourceID, parameters)
        {
            dataSetTimeout = false;
            tableName = "";
            // Resource-based messages carry no table or row information.
            rowKey = "";
        }

        internal override SRemoteBaseException GetRemoteException()
        {
            if (isRemoteException) return remoteException;
            return new SRemoteDBConcurrencyException(this);
        }

        /// <summary>
        /// Provides access to the tableName attribute
        /// </summary>
        public string TableName
        {
            get { return tableName; }
        }

        /// <summary>
        /// Provides access to the rowKey attribute
        /// </summary>
        public string RowKey
        {
            get { return rowKey; }
        }

        /// <summary>
        /// Returns an additional error summary beyond
        /// just the text message.
        /// </summary>
        public override string MessageSummary
        {
            // Uses base.Message, not base.MessageSummary, so any summary the base class adds is
            // left out. Table and row follow on a new line.
            get { return base.Message + "\nTable: " + tableName + ", Row: " + rowKey; }
        }

        /// <summary>
        /// Provides access to the dataSetTimeout attribute
        /// </summary>
        public virtual bool IsDataSetTimeout
        {
            get { return dataSetTimeout; }
        }
    }
}
