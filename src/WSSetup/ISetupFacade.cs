using System;
using System.CodeDom.Compiler;
using System.ServiceModel;
namespace TorroTia.WSSetup {

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName="WSSetup.ISetupFacade")]
    internal interface ISetupFacade {

        [OperationContract(Action="http://tempuri.org/ISetupFacade/SetIPAddress", ReplyAction="http://tempuri.org/ISetupFacade/SetIPAddressResponse")]
        [FaultContract(typeof(TorroTia.Exceptions.TException), Action="http://tempuri.org/ISetupFacade/SetIPAddressTExceptionFault", Name="TException", Namespace="http://schemas.datacontract.org/2004/07/TorroTia.Exceptions")]
        void SetIPAddress(string ipAddress);

        [OperationContract(Action="http://tempuri.org/ISetupFacade/GetIPAddress", ReplyAction="http://tempuri.org/ISetupFacade/GetIPAddressResponse")]
        [FaultContract(typeof(TorroTia.Exceptions.TException), Action="http://tempuri.org/ISetupFacade/GetIPAddressTExceptionFault", Name="TException", Namespace="http://schemas.datacontract.org/2004/07/TorroTia.Exceptions")]
        string GetIPAddress();

        [OperationContract(Action="http://tempuri.org/ISetupFacade/SetFaxServer", ReplyAction="http://tempuri.org/ISetupFacade/SetFaxServerResponse")]
        [FaultContract(typeof(TorroTia.Exceptions.TException), Action="http://tempuri.org/ISetupFacade/SetFaxServerTExceptionFault", Name="TException", Namespace="http://schemas.datacontract.org/2004/07/TorroTia.Exceptions")]
        void SetFaxServer(string FaxServer);

        [OperationContract(Action="http://tempuri.org/ISetupFacade/GetFaxServer", ReplyAction="http://tempuri.org/ISetupFacade/GetFaxServerResponse")]
        [FaultContract(typeof(TorroTia.Exceptions.TException), Action="http://tempuri.org/ISetupFacade/GetFaxServerTExceptionFault", Name="TException", Namespace="http://schemas.datacontract.org/2004/07/TorroTia.Exceptions")]
        string GetFaxServer();

        [OperationContract(Action="http://tempuri.org/ISetupFacade/SetTCPPort", ReplyAction="http://tempuri.org/ISetupFacade/SetTCPPortResponse")]
        [FaultContract(typeof(TorroTia.Exceptions.TException), Action="http://tempuri.org/ISetupFacade/SetTCPPortTExceptionFault", Name="TException", Namespace="http://schemas.datacontract.org/2004/07/TorroTia.Exceptions")]
        void SetTCPPort(ushort TCPPort);

        [OperationContract(Action="http://tempuri.org/ISetupFacade/SetHTTPPort", ReplyAction="http://tempuri.org/ISetupFacade/SetHTTPPortResponse")]
        [FaultContract(typeof(TorroTia.Exceptions.TException), Action="http://tempuri.org/ISetupFacade/SetHTTPPortTExceptionFault", Name="TException", Namespace="http://schemas.datacontract.org/2004/07/TorroTia.Exceptions")]
        void SetHTTPPort(ushort HTTPPort);

        [OperationContract(Action="http://tempuri.org/ISetupFacade/GetTCPPort", ReplyAction="http://tempuri.org/ISetupFacade/GetTCPPortResponse")]
        [FaultContract(typeof(TorroTia.Exceptions.TException), Action="http://tempuri.org/ISetupFacade/GetTCPPortTExceptionFault", Name="TException", Namespace="http://schemas.datacontract.org/2004/07/TorroTia.Exceptions")]
        ushort GetTCPPort();

        [OperationContract(Action="http://tempuri.org/ISetupFacade/SetCryptedCDSDBConnectionString", ReplyAction="http://tempuri.org/ISetupFacade/SetCryptedCDSDBConnectionStringResponse")]
        [FaultContract(typeof(TorroTia.Exceptions.TException), Action="http://tempuri.org/ISetupFacade/SetCryptedCDSDBConnectionStringTExceptionFault" +
            "", Name="TException", Namespace="http://schemas.datacontract.org/2004/07/TorroTia.Exceptions")]
        void SetCryptedCDSDBConnectionString(string dbConnectionString);

        [OperationContract(Action="http://tempuri.org/ISetupFacade/GetCryptedCDSDBConnectionString", ReplyAction="http://tempuri.org/ISetupFacade/GetCryptedCDSDBConnectionStringResponse")]
        [FaultContract(typeof(TorroTia.Exceptions.TException), Action="http://tempuri.org/ISetupFacade/GetCryptedCDSDBConnectionStringTExceptionFault" +
            "", Name="TException", Namespace="http://schemas.datacontract.org/2004/07/TorroTia.Exceptions")]
        string GetCryptedCDSDBConnectionString();

        [OperationContract(Action="http://tempuri.org/ISetupFacade/SetCryptedReportDBConnectionString", ReplyAction="http://tempuri.org/ISetupFacade/SetCryptedReportDBConnectionStringResponse")]
        [FaultContract(typeof(TorroTia.Exceptions.TException), Action="http://tempuri.org/ISetupFacade/SetCryptedReportDBConnectionStringTExceptionFaul" +
            "t", Name="TException", Namespace="http://schemas.datacontract.org/2004/07/TorroTia.Exceptions")]
        void SetCryptedReportDBConnectionString(string dbConnectionString);

        [OperationContract(Action="http://tempuri.org/ISetupFacade/GetCryptedReportDBConnectionString", ReplyAction="http://tempuri.org/ISetupFacade/GetCryptedReportDBConnectionStringResponse")]
        [FaultContract(typeof(TorroTia.Exceptions.TException), Action="http://tempuri.org/ISetupFacade/GetCryptedReportDBConnectionStringTExceptionFau" +
            "lt", Name="TException", Namespace="http://schemas.datacontract.org/2004/07/TorroTia.Exceptions")]
        string GetCryptedReportDBConnectionString();

        [OperationContract(Action="http://tempuri.org/ISetupFacade/IsSetupModusEnabled", ReplyAction="http://tempuri.org/ISetupFacade/IsSetupModusEnabledResponse")]
        [FaultContract(typeof(TorroTia.Exceptions.TException), Action="http://tempuri.org/ISetupFacade/IsSetupModusEnabledTExceptionFault", Name="TException", Namespace="http://schemas.datacontract.org/2004/07/TorroTia.Exceptions")]
        bool IsSetupModusEnabled();
        
        [OperationContract(Action="http://tempuri.org/ISetupFacade/SetMinThreads", ReplyAction="http://tempuri.org/ISetupFacade/SetMinThreadsResponse")]
        [FaultContract(typeof(TorroTia.Exceptions.TException), Action="http://tempuri.org/ISetupFacade/SetMinThreadsTExceptionFault", Name="TException", Namespace="http://schemas.datacontract.org/2004/07/TorroTia.Exceptions")]
        bool SetMinThreads(int workerThreads, int completionPortThreads);
    }
}
