// Stand-in for the product's setup service (see CSetupFacadeImpl.cs).
using System;
using System.ServiceModel;
using System.Threading;

namespace Stubs.SetupService
{
    public static class Program
    {
        /// <summary>
        /// SetupService.exe PORT [SETUPMODUS]: serves at net.tcp://127.0.0.1:PORT/ConfigDataStore/CSetupFacadeImpl
        /// until the process is ended; SETUPMODUS (true or false, default false) is what
        /// IsSetupModusEnabled answers.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: SetupService.exe PORT [SETUPMODUS]");
                return 2;
            }
            bool setupModus = args.Length > 1 && bool.Parse(args[1]);
            Uri address = new Uri("net.tcp://127.0.0.1:" + int.Parse(args[0]) + "/ConfigDataStore/CSetupFacadeImpl");

            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
            binding.Security.Transport.ClientCredentialType = TcpClientCredentialType.None;
            ServiceHost host = new ServiceHost(new CSetupFacadeImpl(setupModus));
            host.AddServiceEndpoint(typeof(ISetupFacade), binding, address);
            host.Open();

            Console.WriteLine("Setup service listening on " + address);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
