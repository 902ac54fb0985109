namespace TorroTia.Config
{
    using System.Data;
    using System.Data.SqlClient;
    using System.Collections;
   
    using System.Collections.Generic;
    
    using TorroTia.Tracing;


    /// <summary>
    /// Helper class for the connection pool dictionary.
    /// </summary>
    internal class SDBConnectionList
    {
        /// <summary>
        /// The switch level is given as "1", which in the .NET trace level scale is Error.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(new System.Diagnostics.TraceSwitch("ConPool", "ConPool", "1"), typeof(SDBConnectionList));

        /// <summary>
        /// Reads and writes go through a synchronized wrapper because the StateChange handler can
        /// remove entries while callers take or add them.
        /// </summary>
        private ArrayList                                                 m_ConnectionListSync;
        private StateChangeEventHandler                                   m_StateChangeHandler;

        /// <summary>
        /// Constructor
        /// </summary>
        public SDBConnectionList()
        {
            m_ConnectionListSync = ArrayList.Synchronized(new ArrayList());
            m_StateChangeHandler = new StateChangeEventHandler(con_StateChange);
        }

        /// <summary>
        /// Adds a new connection to the pool
        /// </summary>
        public void Add(SqlConnection con)
        {
            // Only open connections are kept; a closed or broken one passed in is ignored and is
            // not tracked.
            if (con.State == ConnectionState.Open)
            {
                // The size traced is taken before the add, so it is one less than the size after.
                ClassTrace.TraceInfo("Add", "({0},{1},{2}, New pool size: {3})", con.DataSource, con.Database, con.GetHashCode(), m_ConnectionListSync.Count);
                // The handler drops this connection from the list as soon as it stops being open,
                // so closed connections are not handed out later.
                con.StateChange += m_StateChangeHandler;
                m_ConnectionListSync.Add(con);
            }
        }

        /// <summary>
        /// Gets the next open connection from the connection pool.
        /// </summary>
        public SqlConnection GetNext()
        {
            ClassTrace.TraceInfo("GetNext", "");

            // Closed entries are removed and skipped, so one call may discard several before
            // finding an open one; null means none was open. The list stays locked from the count
            // to the removal, so two callers never take the same entry.
            lock (m_ConnectionListSync.SyncRoot)
            {
                while (m_ConnectionListSync.Count > 0)
                {
                    SqlConnection con = (SqlConnection)m_ConnectionListSync[0];
                    m_ConnectionListSync.RemoveAt(0);
                    // Unhooked before the state check, so a connection leaving the pool never keeps a
                    // handler back into this list, whether it is returned or dropped.
                    con.StateChange -= m_StateChangeHandler;
                    if (con.State == ConnectionState.Open)
                    {
                        ClassTrace.TraceInfo("GetNext", "() returning: {0},{1},{2})", con.DataSource, con.Database, con.GetHashCode());
                        return con;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Event fired when one of the connections is changed
        /// </summary>
        private void con_StateChange(object sender, StateChangeEventArgs e)
        {
            if ((e.CurrentState != ConnectionState.Open) && (sender is SqlConnection))
            {
                SqlConnection con = (SqlConnection)sender;
                if (m_ConnectionListSync.Contains(con))
                    m_ConnectionListSync.Remove(con);
            }
        }
    }
    /// <summary>
    /// This is a singleton class (see Design Patterns: Elements of Reusable Object-oriented
    /// (Amazon ISBN: 0201633612) for the singleton design pattern) that delegates
    /// the duty of database connection pooling.
    /// </summary>
    public class SDBConnectionPool
    {
        private static STraceInfo ClassTrace = new STraceInfo(new System.Diagnostics.TraceSwitch("ConPool", "ConPool", "1"), typeof(SDBConnectionPool));
        /// <summary>
        /// Created once at type load; all callers share this one pool.
        /// </summary>
        private static SDBConnectionPool sSingleton = new SDBConnectionPool();

        #region Properties

        private Dictionary<string, SDBConnectionList> m_PoolDictionary;
        /// <summary>
        /// Hiding construce since this class is a singleton.
        /// </summary>
        private SDBConnectionPool()
        {
           m_PoolDictionary = new Dictionary<string, SDBConnectionList>();
        }
        #endregion

        /// <summary>
        /// Adds a new connection to the pool
        /// </summary>
        private void _AddConnection(SqlConnection con)
        {
            // The dictionary itself is not synchronized; AddConnection and GetConnection lock it.
            if (!m_PoolDictionary.ContainsKey(con.ConnectionString))
            {
                m_PoolDictionary.Add(con.ConnectionString, new SDBConnectionList());
                ClassTrace.TraceInfo("_AddConnection", "Creating new pool list");
            }
            m_PoolDictionary[con.ConnectionString].Add(con);
        }

        /// <summary>
        /// Gets the next available connection from the pool.  If no open connections exist, a new one is created.
        /// </summary>
        private SqlConnection _GetConnection(string connectionString, out bool ConnectionOpened)
        {
            ConnectionOpened = false;
            SqlConnection con = null;
            // Keys are the exact connection string, so strings that differ only in spacing or
            // option order get separate lists.
            if (!m_PoolDictionary.ContainsKey(connectionString))
            {
                ConnectionOpened = false;
                ClassTrace.TraceInfo("_GetConnection", "() returning new connection.");
                con = new SqlConnection(connectionString);
            }

            if (con == null)
            {
                con = m_PoolDictionary[connectionString].GetNext();
                if (con != null)
                {
                    // True tells the caller the connection is already open and must not be opened
                    // again.
                    ConnectionOpened = true;
                    ClassTrace.TraceInfo("_GetConnection", "() returning pooled connection.");
                }
            }

            // Reached both when the string has no list yet and when its list had no open
            // connection, so callers always get a connection back.
            if (con == null)
            {
                ConnectionOpened = false;
                con = new SqlConnection(connectionString);
                ClassTrace.TraceInfo("_GetConnection", "() returning new connection.");
            }
            return con;
        }

        /// <summary>
        /// Gets the next available connection from the pool.
        /// </summary>
        public static SqlConnection GetConnection(string connectionString, out bool ConnectionOpened)
        {
            lock (sSingleton.m_PoolDictionary)
            {
                return sSingleton._GetConnection(connectionString, out ConnectionOpened);
            }
        }

        /// <summary>
        /// Adds a new connection to the pool.
        /// </summary>
        public static void AddConnection(SqlConnection con)
        {
            lock (sSingleton.m_PoolDictionary)
                sSingleton._AddConnection(con);
        }
    }
}
