using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

namespace TorroTia.WSSetup {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal class SetupFacadeClient : System.ServiceModel.ClientBase<ISetupFacade>, ISetupFacade {
        
        public SetupFacadeClient() {
        }
        
        public SetupFacadeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SetupFacadeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SetupFacadeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SetupFacadeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void SetIPAddress(string ipAddress) {
            base.Channel.SetIPAddress(ipAddress);
        }
        
        public string GetIPAddress() {
            return base.Channel.GetIPAddress();
        }
        
        public void SetFaxServer(string FaxServer) {
            base.Channel.SetFaxServer(FaxServer);
        }
        
        public string GetFaxServer() {
            return base.Channel.GetFaxServer();
        }
        
        public void SetTCPPort(ushort TCPPort) {
            base.Channel.SetTCPPort(TCPPort);
        }

        public void SetHTTPPort(ushort HTTPPort) {
            base.Channel.SetHTTPPort(HTTPPort);
        }

        public ushort GetTCPPort() {
            return base.Channel.GetTCPPort();
        }
        
        public void SetCryptedCDSDBConnectionString(string dbConnectionString) {
            base.Channel.SetCryptedCDSDBConnectionString(dbConnectionString);
        }
        
        public string GetCryptedCDSDBConnectionString() {
            return base.Channel.GetCryptedCDSDBConnectionString();
        }
        
        public void SetCryptedReportDBConnectionString(string dbConnectionString) {
            base.Channel.SetCryptedReportDBConnectionString(dbConnectionString);
        }
        
        public string GetCryptedReportDBConnectionString() {
            return base.Channel.GetCryptedReportDBConnectionString();
        }
        
        public bool IsSetupModusEnabled() {
            return base.Channel.IsSetupModusEnabled();
        }
        
        public bool SetMinThreads(int workerThreads, int completionPortThreads) {
            return base.Channel.SetMinThreads(workerThreads, completionPortThreads);
        }
    }
}
