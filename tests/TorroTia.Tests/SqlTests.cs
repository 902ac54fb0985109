/*
 * Exercises the connection pool and the SQL exception wrappers against a local TDS server. Each
 * test class instance starts the server on port 0 and stops it in Dispose. Every call to
 * ConnectionString gives a unique string, so each test's pool entries stay apart. Raise opens a
 * real connection and captures the SqlException that a RAISERROR batch produces. The pool tests
 * check that only open connections come back, and that none is handed out twice under concurrency.
 * The exception tests check localization and transfer of wrapped SQL errors.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Stubs.SqlServer;
using TorroTia.Config;
using TorroTia.Exceptions;
using Xunit;

namespace TorroTia.Tests
{
    public class SqlTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which is read back through server.Port.
        /// </summary>
        private readonly TdsServer server = new TdsServer(0);

        public void Dispose()
        {
            server.Stop();
        }

        /// <summary>
        /// Each call gives a connection string of its own, so pool lists of other tests don't mix in.
        /// The pool keys on the connection's ConnectionString, which keeps the password only with
        /// Persist Security Info. Enlist=false: the stand-in has no distributed transactions, and
        /// under Mono a test thread may carry an ambient transaction left by another test's calls.
        /// </summary>
        private string ConnectionString(int port)
        {
            return "Data Source=127.0.0.1," + port + ";Initial Catalog=x;User ID=a;Password=b;Connect Timeout=3;Encrypt=false;Persist Security Info=true;Enlist=false;Application Name=" + Guid.NewGuid();
        }

        private SqlException Raise(string sql)
        {
            using (var connection = new SqlConnection(ConnectionString(server.Port)))
            {
                connection.Open();
                // Assert.Throws returns the caught exception, so the caller gets the SqlException
                // from the batch.
                return Assert.Throws<SqlException>(() => new SqlCommand(sql, connection).ExecuteNonQuery());
            }
        }

        [Fact]
        public void PoolHandsOutOpenConnectionsOnly()
        {
            string connectionString = ConnectionString(server.Port);
            bool opened;
            // For a string the pool does not hold, it builds a new unopened connection and reports
            // opened as false.
            SqlConnection first = SDBConnectionPool.GetConnection(connectionString, out opened);
            Assert.False(opened);
            Assert.Equal(ConnectionState.Closed, first.State);

            first.Open();
            // An open connection that is added back is returned as the same object with opened
            // true.
            SDBConnectionPool.AddConnection(first);
            Assert.Same(first, SDBConnectionPool.GetConnection(connectionString, out opened));
            Assert.True(opened);
            Assert.Equal(ConnectionState.Open, first.State);
            // Taking it emptied the list, so the next call builds a fresh closed connection.
            Assert.NotSame(first, SDBConnectionPool.GetConnection(connectionString, out opened));
            Assert.False(opened);

            SqlConnection closed = new SqlConnection(connectionString);
            SDBConnectionPool.AddConnection(closed);
            // A connection added while closed is never handed back.
            Assert.NotSame(closed, SDBConnectionPool.GetConnection(connectionString, out opened));

            // Closing after adding is caught when the connection is taken, so the pool checks the
            // state on the way out, not only on the way in.
            SDBConnectionPool.AddConnection(first);
            first.Close();
            Assert.NotSame(first, SDBConnectionPool.GetConnection(connectionString, out opened));
            Assert.False(opened);
        }

        [Fact]
        public void PoolServesSeveralThreadsAtOnce()
        {
            // The 2000 distinct strings are added in parallel, so the pool creates many keys from
            // several threads at once.
            var newStrings = new SqlConnection[2000];
            for (int i = 0; i < newStrings.Length; i++)
                newStrings[i] = new SqlConnection(ConnectionString(server.Port));
            System.Threading.Tasks.Parallel.ForEach(newStrings, SDBConnectionPool.AddConnection);

            string connectionString = ConnectionString(server.Port);
            // Two open connections under one string are shared by four workers, which forces
            // contention on that list.
            for (int i = 0; i < 2; i++)
            {
                var connection = new SqlConnection(connectionString);
                connection.Open();
                SDBConnectionPool.AddConnection(connection);
            }
            var taken = new System.Collections.Concurrent.ConcurrentDictionary<SqlConnection, bool>();
            var workers = new System.Threading.Tasks.Task[4];
            for (int w = 0; w < workers.Length; w++)
                workers[w] = System.Threading.Tasks.Task.Run(() =>
                {
                    for (int i = 0; i < 20000; i++)
                    {
                        bool opened;
                        SqlConnection connection = SDBConnectionPool.GetConnection(connectionString, out opened);
                        // When no open connection is free, the pool returns a new closed one,
                        // which is skipped.
                        if (!opened)
                            continue;
                        // TryAdd fails only if another worker still holds the same connection,
                        // meaning it was handed out twice. Removing the entry before adding the
                        // connection back keeps the check valid for the next take.
                        Assert.True(taken.TryAdd(connection, true), "a pooled connection was handed out twice");
                        taken.TryRemove(connection, out opened);
                        SDBConnectionPool.AddConnection(connection);
                    }
                });
            System.Threading.Tasks.Task.WaitAll(workers);
        }

        [Fact]
        public void UserDbExceptionFromRaisedErrors()
        {
            // Text wrapped in # marks is looked up as a resource key, and the exception is flagged
            // as localized.
            var localized = new UserDbException(Raise("RAISERROR('#AccessDenied#', 16, 1)"));
            Assert.True(localized.Localized);
            Assert.Equal("Access denied.", localized.Message);

            var plain = new UserDbException(Raise("RAISERROR('plain text', 16, 1)"));
            Assert.False(plain.Localized);
            Assert.Equal("plain text", plain.Message);
            // Plain text is kept as is, with the Failure code and error number 50000, the number
            // RAISERROR uses for a message string.
            Assert.Equal(UserDbException.Err.Failure, plain.ErrorCode);
            Assert.Equal(50000, plain.ErrorNumber);

            SqlException refused;
            // Connecting to a free port with nothing listening fails. For such an error the
            // wrapper appends ": " and the error number to the message.
            using (var connection = new SqlConnection(ConnectionString(ConfigTests.FreePort())))
                refused = Assert.Throws<SqlException>(() => connection.Open());
            Assert.Equal(refused.Message + ": " + refused.Number, new UserDbException(refused).Message);
        }

        [Fact]
        public void SqlExceptionIsNeitherLocalizedNorLostOverTheWire()
        {
            // SSqlException keeps the #-marked text unlocalized, and its RemoteException form
            // converts back into an SSqlException.
            var exception = new SSqlException(Raise("RAISERROR('#AccessDenied#', 16, 1)"));
            Assert.Equal(UserDbException.Err.Failure, exception.ErrorCode);
            Assert.False(exception.Localized);
            Assert.IsType<SSqlException>(SBaseException.CreateLocalException(exception.RemoteException));
        }
    }
}
