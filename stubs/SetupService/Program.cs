// Stand-in for the product's setup service (see CSetupFacadeImpl.cs).
using System;
using System.Threading;

namespace Stubs.SetupService
{
    public static class Program
    {
        /// <summary>
        /// SetupService.exe PORT [SETUPMODUS]: serves on 127.0.0.1:PORT until the process is ended;
        /// SETUPMODUS (true or false, default false) is what IsSetupModusEnabled answers.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: SetupService.exe PORT [SETUPMODUS]");
                return 2;
            }
            bool setupModus = args.Length > 1 && bool.Parse(args[1]);
            CSetupFacadeImpl.Open(int.Parse(args[0]), setupModus);
            Console.WriteLine("Setup service listening on net.tcp://127.0.0.1:{0}/{1}", args[0], CSetupFacadeImpl.Path);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
