namespace EasyDirect.UI.PH.EasyDirectpHServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Operations", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Framework.Common.Enums")]
    public enum Operations : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstrumentConfirmation = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AddInstrument = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeleteInstrument = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProgressStates", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Framework.Common.Enums")]
    public enum ProgressStates : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnKnown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstrumentDetected = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DatabaseCreated = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstrumentAdded = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AddInstrumentFailed = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DatabaseDeleted = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstrumentDeleted = 6,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IEasyDirectpHServiceCallback {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IEasyDirectpHService/ConfirmDetectedNewInstrument")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.SerialPortSettingsDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.EthernetSettingsDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.UsbSettingsDto))]
        void ConfirmDetectedNewInstrument(EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto instrumentConfigurationDto);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IEasyDirectpHService/InstrumentConnectionChanged")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.SerialPortSettingsDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.EthernetSettingsDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.UsbSettingsDto))]
        void InstrumentConnectionChanged(EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto instrumentConfigurationDto);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IEasyDirectpHService/NotifyProgressChanged")]
        void NotifyProgressChanged(NotifyProgress notifyProgress);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IEasyDirectpHService/NotifyInstrumentAdded")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.SerialPortSettingsDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.EthernetSettingsDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.UsbSettingsDto))]
        void NotifyInstrumentAdded(EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto instrumentConfigurationDto);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IEasyDirectpHService/NotifyInstrumentDeleted")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.SerialPortSettingsDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.EthernetSettingsDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.UsbSettingsDto))]
        void NotifyInstrumentDeleted(EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto instrumentConfigurationDto);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IEasyDirectpHService/DataReceived")]
        void DataReceived(EasyDirect.PH.ServiceContracts.DataContracts.BaseInstrumentDataDto[] phdtos);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IEasyDirectpHService/NotifyAutoExportStatusChanged")]
        void NotifyAutoExportStatusChanged(EasyDirect.PH.ServiceContracts.DataContracts.AutoExportStatusDataDto argsAutoExportStatus);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IEasyDirectpHService/NotifyInstrumentUpdated")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.SerialPortSettingsDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.EthernetSettingsDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.UsbSettingsDto))]
        void NotifyInstrumentUpdated(EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto instrumentConfigurationDto);
    }
}
