namespace EasyDirect.UI.PH.EasyDirectpHStreamServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ParameterFilterSelectionTypes", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Framework.PH.Filters")]
    public enum ParameterFilterSelectionTypes : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BetweenDateTime = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EnumFilter = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="EasyDirectpHStreamServiceReference.IEasyDirectpHStreamService")]
    public interface IEasyDirectpHStreamService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHStreamService/FetchInstrumentData", ReplyAction="http://tempuri.org/IEasyDirectpHStreamService/FetchInstrumentDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHStreamService/FetchInstrumentDataFailureFaultFault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHStreamService/FetchInstrumentDataFatalFaultFault", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts" +
            "")]
        System.IO.Stream FetchInstrumentData(System.Guid instrumentId, EasyDirect.Common.Enums.MeasurementTypes measurementType, EasyDirect.Common.Enums.MeasurementModes measurementMode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHStreamService/FetchInstrumentData", ReplyAction="http://tempuri.org/IEasyDirectpHStreamService/FetchInstrumentDataResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> FetchInstrumentDataAsync(System.Guid instrumentId, EasyDirect.Common.Enums.MeasurementTypes measurementType, EasyDirect.Common.Enums.MeasurementModes measurementMode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHStreamService/FetchInstrumentDataUsingFilters", ReplyAction="http://tempuri.org/IEasyDirectpHStreamService/FetchInstrumentDataUsingFiltersRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHStreamService/FetchInstrumentDataUsingFiltersFailureFaultF" +
            "ault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHStreamService/FetchInstrumentDataUsingFiltersFatalFaultFau" +
            "lt", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts" +
            "")]
        System.IO.Stream FetchInstrumentDataUsingFilters(System.Guid instrumentId, FilterParameters filterParmeters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHStreamService/FetchInstrumentDataUsingFilters", ReplyAction="http://tempuri.org/IEasyDirectpHStreamService/FetchInstrumentDataUsingFiltersRespo" +
            "nse")]
        System.Threading.Tasks.Task<System.IO.Stream> FetchInstrumentDataUsingFiltersAsync(System.Guid instrumentId, FilterParameters filterParmeters);
    }
}
