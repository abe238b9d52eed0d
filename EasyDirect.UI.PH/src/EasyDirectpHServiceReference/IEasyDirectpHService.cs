namespace EasyDirect.UI.PH.EasyDirectpHServiceReference {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="EasyDirectpHServiceReference.IEasyDirectpHService", CallbackContract=typeof(IEasyDirectpHServiceCallback))]
    public interface IEasyDirectpHService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/FetchAllInstruments", ReplyAction="http://tempuri.org/IEasyDirectpHService/FetchAllInstrumentsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHService/FetchAllInstrumentsFailureFaultFault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHService/FetchAllInstrumentsFatalFaultFault", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts")]
        EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto[] FetchAllInstruments();
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/FetchAllInstruments", ReplyAction="http://tempuri.org/IEasyDirectpHService/FetchAllInstrumentsResponse")]
        System.Threading.Tasks.Task<EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto[]> FetchAllInstrumentsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/AddInstrument", ReplyAction="http://tempuri.org/IEasyDirectpHService/AddInstrumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHService/AddInstrumentFailureFaultFault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHService/AddInstrumentFatalFaultFault", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.SerialPortSettingsDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.EthernetSettingsDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.UsbSettingsDto))]
        void AddInstrument(EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto instrumentConfigurationDto, EasyDirect.Common.Enums.PhInstrumentType instrumentType);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/AddInstrument", ReplyAction="http://tempuri.org/IEasyDirectpHService/AddInstrumentResponse")]
        System.Threading.Tasks.Task AddInstrumentAsync(EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto instrumentConfigurationDto, EasyDirect.Common.Enums.PhInstrumentType instrumentType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/UpdateInstrument", ReplyAction="http://tempuri.org/IEasyDirectpHService/UpdateInstrumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHService/UpdateInstrumentFailureFaultFault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHService/UpdateInstrumentFatalFaultFault", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.SerialPortSettingsDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.EthernetSettingsDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.UsbSettingsDto))]
        void UpdateInstrument(EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto instrumentConfigurationDto);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/UpdateInstrument", ReplyAction="http://tempuri.org/IEasyDirectpHService/UpdateInstrumentResponse")]
        System.Threading.Tasks.Task UpdateInstrumentAsync(EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto instrumentConfigurationDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/DeleteInstrument", ReplyAction="http://tempuri.org/IEasyDirectpHService/DeleteInstrumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHService/DeleteInstrumentFailureFaultFault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHService/DeleteInstrumentFatalFaultFault", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts")]
        void DeleteInstrument(System.Guid instrumentId);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/DeleteInstrument", ReplyAction="http://tempuri.org/IEasyDirectpHService/DeleteInstrumentResponse")]
        System.Threading.Tasks.Task DeleteInstrumentAsync(System.Guid instrumentId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/ConnectInstrument", ReplyAction="http://tempuri.org/IEasyDirectpHService/ConnectInstrumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHService/ConnectInstrumentFailureFaultFault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHService/ConnectInstrumentFatalFaultFault", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts")]
        void ConnectInstrument(System.Guid instrumentId);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/ConnectInstrument", ReplyAction="http://tempuri.org/IEasyDirectpHService/ConnectInstrumentResponse")]
        System.Threading.Tasks.Task ConnectInstrumentAsync(System.Guid instrumentId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/DisconnectInstrument", ReplyAction="http://tempuri.org/IEasyDirectpHService/DisconnectInstrumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHService/DisconnectInstrumentFailureFaultFault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHService/DisconnectInstrumentFatalFaultFault", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts")]
        void DisconnectInstrument(System.Guid instrumentId);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/DisconnectInstrument", ReplyAction="http://tempuri.org/IEasyDirectpHService/DisconnectInstrumentResponse")]
        System.Threading.Tasks.Task DisconnectInstrumentAsync(System.Guid instrumentId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/SyncDateTimeOfInstrument", ReplyAction="http://tempuri.org/IEasyDirectpHService/SyncDateTimeOfInstrumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHService/SyncDateTimeOfInstrumentFailureFaultFault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHService/SyncDateTimeOfInstrumentFatalFaultFault", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts")]
        bool SyncDateTimeOfInstrument(System.Guid instrumentId);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/SyncDateTimeOfInstrument", ReplyAction="http://tempuri.org/IEasyDirectpHService/SyncDateTimeOfInstrumentResponse")]
        System.Threading.Tasks.Task<bool> SyncDateTimeOfInstrumentAsync(System.Guid instrumentId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/InstrumentConfirmation", ReplyAction="http://tempuri.org/IEasyDirectpHService/InstrumentConfirmationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHService/InstrumentConfirmationFailureFaultFault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHService/InstrumentConfirmationFatalFaultFault", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.SerialPortSettingsDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.EthernetSettingsDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.UsbSettingsDto))]
        void InstrumentConfirmation(EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto instrumentConfigurationDto, bool isConfirmed);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/InstrumentConfirmation", ReplyAction="http://tempuri.org/IEasyDirectpHService/InstrumentConfirmationResponse")]
        System.Threading.Tasks.Task InstrumentConfirmationAsync(EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto instrumentConfigurationDto, bool isConfirmed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/FetchUsbInstrumentsList", ReplyAction="http://tempuri.org/IEasyDirectpHService/FetchUsbInstrumentsListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHService/FetchUsbInstrumentsListFailureFaultFault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHService/FetchUsbInstrumentsListFatalFaultFault", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts")]
        DeviceInfo[] FetchUsbInstrumentsList();
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/FetchUsbInstrumentsList", ReplyAction="http://tempuri.org/IEasyDirectpHService/FetchUsbInstrumentsListResponse")]
        System.Threading.Tasks.Task<DeviceInfo[]> FetchUsbInstrumentsListAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/UpdateInstrumentData", ReplyAction="http://tempuri.org/IEasyDirectpHService/UpdateInstrumentDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHService/UpdateInstrumentDataFailureFaultFault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHService/UpdateInstrumentDataFatalFaultFault", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.PhBaseInstrumentDataDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.MeasurementInstrumentDataDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.MultiMethodMeasurementDataDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.CalibrationInstrumentDataDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.MultiMethodCalibrationDataDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.VerificationInstrumentDataDto))]
        void UpdateInstrumentData(EasyDirect.PH.ServiceContracts.DataContracts.BaseInstrumentDataDto data);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/UpdateInstrumentData", ReplyAction="http://tempuri.org/IEasyDirectpHService/UpdateInstrumentDataResponse")]
        System.Threading.Tasks.Task UpdateInstrumentDataAsync(EasyDirect.PH.ServiceContracts.DataContracts.BaseInstrumentDataDto data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/DeleteInstrumentData", ReplyAction="http://tempuri.org/IEasyDirectpHService/DeleteInstrumentDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHService/DeleteInstrumentDataFailureFaultFault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHService/DeleteInstrumentDataFatalFaultFault", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts")]
        void DeleteInstrumentData(System.Guid[] instrumentDataIds);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/DeleteInstrumentData", ReplyAction="http://tempuri.org/IEasyDirectpHService/DeleteInstrumentDataResponse")]
        System.Threading.Tasks.Task DeleteInstrumentDataAsync(System.Guid[] instrumentDataIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/GetInstrumentAutoExportConfiguration", ReplyAction="http://tempuri.org/IEasyDirectpHService/GetInstrumentAutoExportConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHService/GetInstrumentAutoExportConfigurationFailureFaultF" +
            "ault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHService/GetInstrumentAutoExportConfigurationFatalFaultFau" +
            "lt", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts")]
        EasyDirect.PH.ServiceContracts.DataContracts.AutoExportConfigurationDto GetInstrumentAutoExportConfiguration(System.Guid instrumentId);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/GetInstrumentAutoExportConfiguration", ReplyAction="http://tempuri.org/IEasyDirectpHService/GetInstrumentAutoExportConfigurationResponse")]
        System.Threading.Tasks.Task<EasyDirect.PH.ServiceContracts.DataContracts.AutoExportConfigurationDto> GetInstrumentAutoExportConfigurationAsync(System.Guid instrumentId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/SaveAutoExportConfiguration", ReplyAction="http://tempuri.org/IEasyDirectpHService/SaveAutoExportConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHService/SaveAutoExportConfigurationFailureFaultFault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHService/SaveAutoExportConfigurationFatalFaultFault", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts")]
        void SaveAutoExportConfiguration(EasyDirect.PH.ServiceContracts.DataContracts.AutoExportConfigurationDto autoExportConfigurationData);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/SaveAutoExportConfiguration", ReplyAction="http://tempuri.org/IEasyDirectpHService/SaveAutoExportConfigurationResponse")]
        System.Threading.Tasks.Task SaveAutoExportConfigurationAsync(EasyDirect.PH.ServiceContracts.DataContracts.AutoExportConfigurationDto autoExportConfigurationData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/IsFolderWritableFromService", ReplyAction="http://tempuri.org/IEasyDirectpHService/IsFolderWritableFromServiceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHService/IsFolderWritableFromServiceFailureFaultFault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHService/IsFolderWritableFromServiceFatalFaultFault", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts")]
        bool IsFolderWritableFromService(string filePath);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/IsFolderWritableFromService", ReplyAction="http://tempuri.org/IEasyDirectpHService/IsFolderWritableFromServiceResponse")]
        System.Threading.Tasks.Task<bool> IsFolderWritableFromServiceAsync(string filePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/FetchLatestAutoExportStatus", ReplyAction="http://tempuri.org/IEasyDirectpHService/FetchLatestAutoExportStatusResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHService/FetchLatestAutoExportStatusFailureFaultFault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHService/FetchLatestAutoExportStatusFatalFaultFault", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts")]
        EasyDirect.PH.ServiceContracts.DataContracts.AutoExportStatusDataDto FetchLatestAutoExportStatus();
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/FetchLatestAutoExportStatus", ReplyAction="http://tempuri.org/IEasyDirectpHService/FetchLatestAutoExportStatusResponse")]
        System.Threading.Tasks.Task<EasyDirect.PH.ServiceContracts.DataContracts.AutoExportStatusDataDto> FetchLatestAutoExportStatusAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/SubscribeInstrumentConnectionChanged", ReplyAction="http://tempuri.org/IEasyDirectpHService/SubscribeInstrumentConnectionChangedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHService/SubscribeInstrumentConnectionChangedFailureFaultF" +
            "ault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHService/SubscribeInstrumentConnectionChangedFatalFaultFau" +
            "lt", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts")]
        void SubscribeInstrumentConnectionChanged();
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/SubscribeInstrumentConnectionChanged", ReplyAction="http://tempuri.org/IEasyDirectpHService/SubscribeInstrumentConnectionChangedResponse")]
        System.Threading.Tasks.Task SubscribeInstrumentConnectionChangedAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/UnSubscribeInstrumentConnectionChanged", ReplyAction="http://tempuri.org/IEasyDirectpHService/UnSubscribeInstrumentConnectionChangedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHService/UnSubscribeInstrumentConnectionChangedFailureFa" +
            "ultFault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHService/UnSubscribeInstrumentConnectionChangedFatalFault" +
            "Fault", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts")]
        void UnSubscribeInstrumentConnectionChanged();
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/UnSubscribeInstrumentConnectionChanged", ReplyAction="http://tempuri.org/IEasyDirectpHService/UnSubscribeInstrumentConnectionChangedResponse")]
        System.Threading.Tasks.Task UnSubscribeInstrumentConnectionChangedAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/SubscribeInstrumentData", ReplyAction="http://tempuri.org/IEasyDirectpHService/SubscribeInstrumentDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHService/SubscribeInstrumentDataFailureFaultFault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHService/SubscribeInstrumentDataFatalFaultFault", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts")]
        void SubscribeInstrumentData(System.Guid instrumentId);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/SubscribeInstrumentData", ReplyAction="http://tempuri.org/IEasyDirectpHService/SubscribeInstrumentDataResponse")]
        System.Threading.Tasks.Task SubscribeInstrumentDataAsync(System.Guid instrumentId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/UnSubscribeInstrumentData", ReplyAction="http://tempuri.org/IEasyDirectpHService/UnSubscribeInstrumentDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHService/UnSubscribeInstrumentDataFailureFaultFault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHService/UnSubscribeInstrumentDataFatalFaultFault", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts")]
        void UnSubscribeInstrumentData(System.Guid instrumentId);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/UnSubscribeInstrumentData", ReplyAction="http://tempuri.org/IEasyDirectpHService/UnSubscribeInstrumentDataResponse")]
        System.Threading.Tasks.Task UnSubscribeInstrumentDataAsync(System.Guid instrumentId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/ChangeLocalization", ReplyAction="http://tempuri.org/IEasyDirectpHService/ChangeLocalizationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault), Action="http://tempuri.org/IEasyDirectpHService/ChangeLocalizationFailureFaultFault", Name="FailureFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FailureContracts")]
        [System.ServiceModel.FaultContractAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault), Action="http://tempuri.org/IEasyDirectpHService/ChangeLocalizationFatalFaultFault", Name="FatalFault", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Common.FaultContracts")]
        void ChangeLocalization(string cultureName);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDirectpHService/ChangeLocalization", ReplyAction="http://tempuri.org/IEasyDirectpHService/ChangeLocalizationResponse")]
        System.Threading.Tasks.Task ChangeLocalizationAsync(string cultureName);
    }
}
