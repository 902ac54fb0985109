// Stand-in for SQL Server (see TdsServer.cs).
using System;
using System.Threading;

namespace Stubs.SqlServer
{
    public static class Program
    {
        /// <summary>
        /// SqlServer.exe PORT: serves TDS on 127.0.0.1:PORT until the process is ended.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: SqlServer.exe PORT");
                return 2;
            }
            TdsServer server = new TdsServer(int.Parse(args[0]));
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:{0}", server.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
