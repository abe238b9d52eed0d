namespace EasyDirect.UI.PHTray.EasyDirectpHServiceReference {



    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NotifyProgress", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Service.PH.DataContracts")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DeviceInfo[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DeviceInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.Enums.HardwareInterfaceTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.Enums.DataMode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.Enums.EnumStringFraming))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.Enums.HandShakeMode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.Enums.ParityBit))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.Enums.ConnectionStates))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.Enums.PhInstrumentType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.Enums.MeasurementModes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.Enums.MeasurementTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.Enums.AutoScheduleModes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.Enums.ExportType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.Enums.AutoExportStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Guid[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Operations))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ProgressStates))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.ConnectionSettingsDto))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.SerialPortSettingsDto))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.EthernetSettingsDto))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.UsbSettingsDto))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.InstrumentDetailsDto))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.BaseInstrumentDataDto))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.PhBaseInstrumentDataDto))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.MeasurementInstrumentDataDto))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.CalibrationInstrumentDataDto))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.MultiMethodMeasurementDataDto))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.MultiMethodCalibrationDataDto))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.VerificationInstrumentDataDto))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.AutoExportConfigurationDto))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.AutoExportStatusDataDto))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.AutoExportStatusMessageDetail[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.AutoExportStatusMessageDetail))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.PH.ServiceContracts.DataContracts.BaseInstrumentDataDto[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.FailureContracts.FailureFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.FailureContracts.ConnectivityFailure[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.FailureContracts.ConnectivityFailure))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.FailureContracts.ConnectivityFailureType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.FailureContracts.SyncFailure[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.FailureContracts.SyncFailure))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.FailureContracts.SyncFailureType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.FailureContracts.UpdateFailure[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.FailureContracts.UpdateFailure))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.FailureContracts.UpdateFailureType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.FailureContracts.ValidationFailure[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.FailureContracts.ValidationFailure))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.FailureContracts.ValidationFailureType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault))]
    public class NotifyProgress : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object[] FailuresField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Operations OperationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ProgressStates ProgressStateField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object[] Failures {
            get {
                return this.FailuresField;
            }
            set {
                if ((object.ReferenceEquals(this.FailuresField, value) != true)) {
                    this.FailuresField = value;
                    this.RaisePropertyChanged("Failures");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Operations Operation {
            get {
                return this.OperationField;
            }
            set {
                if ((this.OperationField.Equals(value) != true)) {
                    this.OperationField = value;
                    this.RaisePropertyChanged("Operation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ProgressStates ProgressState {
            get {
                return this.ProgressStateField;
            }
            set {
                if ((this.ProgressStateField.Equals(value) != true)) {
                    this.ProgressStateField = value;
                    this.RaisePropertyChanged("ProgressState");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}


namespace EasyDirect.UI.PHTray.EasyDirectpHServiceReference {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EasyDirectpHServiceClient : System.ServiceModel.DuplexClientBase<IEasyDirectpHService>, IEasyDirectpHService {
        
        public EasyDirectpHServiceClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }
        
        public EasyDirectpHServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }
        
        public EasyDirectpHServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public EasyDirectpHServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public EasyDirectpHServiceClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }
        
        public EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto[] FetchAllInstruments() {
            return base.Channel.FetchAllInstruments();
        }
        
        public System.Threading.Tasks.Task<EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto[]> FetchAllInstrumentsAsync() {
            return base.Channel.FetchAllInstrumentsAsync();
        }
        
        public void AddInstrument(EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto instrumentConfigurationDto, EasyDirect.Common.Enums.PhInstrumentType instrumentType) {
            base.Channel.AddInstrument(instrumentConfigurationDto, instrumentType);
        }
        
        public System.Threading.Tasks.Task AddInstrumentAsync(EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto instrumentConfigurationDto, EasyDirect.Common.Enums.PhInstrumentType instrumentType) {
            return base.Channel.AddInstrumentAsync(instrumentConfigurationDto, instrumentType);
        }
        
        public void UpdateInstrument(EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto instrumentConfigurationDto) {
            base.Channel.UpdateInstrument(instrumentConfigurationDto);
        }
        
        public System.Threading.Tasks.Task UpdateInstrumentAsync(EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto instrumentConfigurationDto) {
            return base.Channel.UpdateInstrumentAsync(instrumentConfigurationDto);
        }
        
        public void DeleteInstrument(System.Guid instrumentId) {
            base.Channel.DeleteInstrument(instrumentId);
        }
        
        public System.Threading.Tasks.Task DeleteInstrumentAsync(System.Guid instrumentId) {
            return base.Channel.DeleteInstrumentAsync(instrumentId);
        }
        
        public void ConnectInstrument(System.Guid instrumentId) {
            base.Channel.ConnectInstrument(instrumentId);
        }
        
        public System.Threading.Tasks.Task ConnectInstrumentAsync(System.Guid instrumentId) {
            return base.Channel.ConnectInstrumentAsync(instrumentId);
        }
        
        public void DisconnectInstrument(System.Guid instrumentId) {
            base.Channel.DisconnectInstrument(instrumentId);
        }
        
        public System.Threading.Tasks.Task DisconnectInstrumentAsync(System.Guid instrumentId) {
            return base.Channel.DisconnectInstrumentAsync(instrumentId);
        }
        
        public bool SyncDateTimeOfInstrument(System.Guid instrumentId) {
            return base.Channel.SyncDateTimeOfInstrument(instrumentId);
        }
        
        public System.Threading.Tasks.Task<bool> SyncDateTimeOfInstrumentAsync(System.Guid instrumentId) {
            return base.Channel.SyncDateTimeOfInstrumentAsync(instrumentId);
        }
        
        public void InstrumentConfirmation(EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto instrumentConfigurationDto, bool isConfirmed) {
            base.Channel.InstrumentConfirmation(instrumentConfigurationDto, isConfirmed);
        }
        
        public System.Threading.Tasks.Task InstrumentConfirmationAsync(EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto instrumentConfigurationDto, bool isConfirmed) {
            return base.Channel.InstrumentConfirmationAsync(instrumentConfigurationDto, isConfirmed);
        }
        
        public DeviceInfo[] FetchUsbInstrumentsList() {
            return base.Channel.FetchUsbInstrumentsList();
        }
        
        public System.Threading.Tasks.Task<DeviceInfo[]> FetchUsbInstrumentsListAsync() {
            return base.Channel.FetchUsbInstrumentsListAsync();
        }
        
        public void UpdateInstrumentData(EasyDirect.PH.ServiceContracts.DataContracts.BaseInstrumentDataDto data) {
            base.Channel.UpdateInstrumentData(data);
        }
        
        public System.Threading.Tasks.Task UpdateInstrumentDataAsync(EasyDirect.PH.ServiceContracts.DataContracts.BaseInstrumentDataDto data) {
            return base.Channel.UpdateInstrumentDataAsync(data);
        }
        
        public void DeleteInstrumentData(System.Guid[] instrumentDataIds) {
            base.Channel.DeleteInstrumentData(instrumentDataIds);
        }
        
        public System.Threading.Tasks.Task DeleteInstrumentDataAsync(System.Guid[] instrumentDataIds) {
            return base.Channel.DeleteInstrumentDataAsync(instrumentDataIds);
        }
        
        public EasyDirect.PH.ServiceContracts.DataContracts.AutoExportConfigurationDto GetInstrumentAutoExportConfiguration(System.Guid instrumentId) {
            return base.Channel.GetInstrumentAutoExportConfiguration(instrumentId);
        }
        
        public System.Threading.Tasks.Task<EasyDirect.PH.ServiceContracts.DataContracts.AutoExportConfigurationDto> GetInstrumentAutoExportConfigurationAsync(System.Guid instrumentId) {
            return base.Channel.GetInstrumentAutoExportConfigurationAsync(instrumentId);
        }
        
        public void SaveAutoExportConfiguration(EasyDirect.PH.ServiceContracts.DataContracts.AutoExportConfigurationDto autoExportConfigurationData) {
            base.Channel.SaveAutoExportConfiguration(autoExportConfigurationData);
        }
        
        public System.Threading.Tasks.Task SaveAutoExportConfigurationAsync(EasyDirect.PH.ServiceContracts.DataContracts.AutoExportConfigurationDto autoExportConfigurationData) {
            return base.Channel.SaveAutoExportConfigurationAsync(autoExportConfigurationData);
        }
        
        public bool IsFolderWritableFromService(string filePath) {
            return base.Channel.IsFolderWritableFromService(filePath);
        }
        
        public System.Threading.Tasks.Task<bool> IsFolderWritableFromServiceAsync(string filePath) {
            return base.Channel.IsFolderWritableFromServiceAsync(filePath);
        }
        
        public EasyDirect.PH.ServiceContracts.DataContracts.AutoExportStatusDataDto FetchLatestAutoExportStatus() {
            return base.Channel.FetchLatestAutoExportStatus();
        }
        
        public System.Threading.Tasks.Task<EasyDirect.PH.ServiceContracts.DataContracts.AutoExportStatusDataDto> FetchLatestAutoExportStatusAsync() {
            return base.Channel.FetchLatestAutoExportStatusAsync();
        }
        
        public void SubscribeInstrumentConnectionChanged() {
            base.Channel.SubscribeInstrumentConnectionChanged();
        }
        
        public System.Threading.Tasks.Task SubscribeInstrumentConnectionChangedAsync() {
            return base.Channel.SubscribeInstrumentConnectionChangedAsync();
        }
        
        public void UnSubscribeInstrumentConnectionChanged() {
            base.Channel.UnSubscribeInstrumentConnectionChanged();
        }
        
        public System.Threading.Tasks.Task UnSubscribeInstrumentConnectionChangedAsync() {
            return base.Channel.UnSubscribeInstrumentConnectionChangedAsync();
        }
        
        public void SubscribeInstrumentData(System.Guid instrumentId) {
            base.Channel.SubscribeInstrumentData(instrumentId);
        }
        
        public System.Threading.Tasks.Task SubscribeInstrumentDataAsync(System.Guid instrumentId) {
            return base.Channel.SubscribeInstrumentDataAsync(instrumentId);
        }
        
        public void UnSubscribeInstrumentData(System.Guid instrumentId) {
            base.Channel.UnSubscribeInstrumentData(instrumentId);
        }
        
        public System.Threading.Tasks.Task UnSubscribeInstrumentDataAsync(System.Guid instrumentId) {
            return base.Channel.UnSubscribeInstrumentDataAsync(instrumentId);
        }
        
        public void ChangeLocalization(string cultureName) {
            base.Channel.ChangeLocalization(cultureName);
        }
        
        public System.Threading.Tasks.Task ChangeLocalizationAsync(string cultureName) {
            return base.Channel.ChangeLocalizationAsync(cultureName);
        }
    }
}
