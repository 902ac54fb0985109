// Stand-in for the product's setup service, which can't be had here. It answers the operations
// of TorroTia's ISetupFacade (same contract name, actions and parameter names) over net.tcp with
// security None, and keeps in memory what is set.
using System.ServiceModel;
using System.Threading;

namespace Stubs.SetupService
{
    [ServiceContract(Name = "ISetupFacade", Namespace = "http://tempuri.org/")]
    public interface ISetupFacade
    {
        [OperationContract] void SetIPAddress(string ipAddress);
        [OperationContract] string GetIPAddress();
        [OperationContract] void SetFaxServer(string FaxServer);
        [OperationContract] string GetFaxServer();
        [OperationContract] void SetTCPPort(ushort TCPPort);
        [OperationContract] void SetHTTPPort(ushort HTTPPort);
        [OperationContract] ushort GetTCPPort();
        [OperationContract] void SetCryptedCDSDBConnectionString(string dbConnectionString);
        [OperationContract] string GetCryptedCDSDBConnectionString();
        [OperationContract] void SetCryptedReportDBConnectionString(string dbConnectionString);
        [OperationContract] string GetCryptedReportDBConnectionString();
        [OperationContract] bool IsSetupModusEnabled();
        [OperationContract] bool SetMinThreads(int workerThreads, int completionPortThreads);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class CSetupFacadeImpl : ISetupFacade
    {
        private readonly bool setupModus;
        private string ipAddress = "";
        private string faxServer = "";
        private ushort tcpPort;
        private ushort httpPort;
        private string cdsConnection = "";
        private string reportConnection = "";

        public CSetupFacadeImpl(bool setupModus)
        {
            this.setupModus = setupModus;
        }

        public void SetIPAddress(string ipAddress) { this.ipAddress = ipAddress; }
        public string GetIPAddress() { return ipAddress; }
        public void SetFaxServer(string FaxServer) { faxServer = FaxServer; }
        public string GetFaxServer() { return faxServer; }
        public void SetTCPPort(ushort TCPPort) { tcpPort = TCPPort; }
        public void SetHTTPPort(ushort HTTPPort) { httpPort = HTTPPort; }
        public ushort GetTCPPort() { return tcpPort; }
        public void SetCryptedCDSDBConnectionString(string dbConnectionString) { cdsConnection = dbConnectionString; }
        public string GetCryptedCDSDBConnectionString() { return cdsConnection; }
        public void SetCryptedReportDBConnectionString(string dbConnectionString) { reportConnection = dbConnectionString; }
        public string GetCryptedReportDBConnectionString() { return reportConnection; }
        public bool IsSetupModusEnabled() { return setupModus; }

        public bool SetMinThreads(int workerThreads, int completionPortThreads)
        {
            return ThreadPool.SetMinThreads(workerThreads, completionPortThreads);
        }
    }
}
