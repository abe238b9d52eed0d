namespace EasyDirect.UI.PH.EasyDirectpHStreamServiceReference {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseFilterParameter", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Framework.PH.Filters")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BetweenDateTimeFilterParameter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EnumFilterParameter))]
    public class BaseFilterParameter : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FieldNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private EasyDirect.UI.PH.EasyDirectpHStreamServiceReference.ParameterFilterSelectionTypes SelectedSelectionTypeField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FieldName {
            get {
                return this.FieldNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FieldNameField, value) != true)) {
                    this.FieldNameField = value;
                    this.RaisePropertyChanged("FieldName");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EasyDirect.UI.PH.EasyDirectpHStreamServiceReference.ParameterFilterSelectionTypes SelectedSelectionType {
            get {
                return this.SelectedSelectionTypeField;
            }
            set {
                if ((this.SelectedSelectionTypeField.Equals(value) != true)) {
                    this.SelectedSelectionTypeField = value;
                    this.RaisePropertyChanged("SelectedSelectionType");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BetweenDateTimeFilterParameter", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Framework.PH.Filters")]
    public class BetweenDateTimeFilterParameter : EasyDirect.UI.PH.EasyDirectpHStreamServiceReference.BaseFilterParameter {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AllowTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime FromDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ToDateTimeField;

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AllowTime {
            get {
                return this.AllowTimeField;
            }
            set {
                if ((this.AllowTimeField.Equals(value) != true)) {
                    this.AllowTimeField = value;
                    this.RaisePropertyChanged("AllowTime");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime FromDateTime {
            get {
                return this.FromDateTimeField;
            }
            set {
                if ((this.FromDateTimeField.Equals(value) != true)) {
                    this.FromDateTimeField = value;
                    this.RaisePropertyChanged("FromDateTime");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ToDateTime {
            get {
                return this.ToDateTimeField;
            }
            set {
                if ((this.ToDateTimeField.Equals(value) != true)) {
                    this.ToDateTimeField = value;
                    this.RaisePropertyChanged("ToDateTime");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EnumFilterParameter", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Framework.PH.Filters")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.Enums.MeasurementTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.Enums.MeasurementModes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.UI.PH.EasyDirectpHStreamServiceReference.FilterParameters))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.UI.PH.EasyDirectpHStreamServiceReference.BaseFilterParameter[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.UI.PH.EasyDirectpHStreamServiceReference.BaseFilterParameter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.UI.PH.EasyDirectpHStreamServiceReference.ParameterFilterSelectionTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.UI.PH.EasyDirectpHStreamServiceReference.BetweenDateTimeFilterParameter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Type))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Reflection.MemberInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EasyDirect.Common.FaultContracts.FatalFault))]
    public class EnumFilterParameter : EasyDirect.UI.PH.EasyDirectpHStreamServiceReference.BaseFilterParameter {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Type EnumTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object EnumValueField;

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Type EnumType {
            get {
                return this.EnumTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.EnumTypeField, value) != true)) {
                    this.EnumTypeField = value;
                    this.RaisePropertyChanged("EnumType");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object EnumValue {
            get {
                return this.EnumValueField;
            }
            set {
                if ((object.ReferenceEquals(this.EnumValueField, value) != true)) {
                    this.EnumValueField = value;
                    this.RaisePropertyChanged("EnumValue");
                }
            }
        }
    }
}

namespace EasyDirect.UI.PH.EasyDirectpHStreamServiceReference {
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EasyDirectpHStreamServiceClient : System.ServiceModel.ClientBase<EasyDirect.UI.PH.EasyDirectpHStreamServiceReference.IEasyDirectpHStreamService>, EasyDirect.UI.PH.EasyDirectpHStreamServiceReference.IEasyDirectpHStreamService {
        
        /// <remarks/>
        public EasyDirectpHStreamServiceClient() {
        }
        
        /// <remarks/>
        public EasyDirectpHStreamServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public EasyDirectpHStreamServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public EasyDirectpHStreamServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public EasyDirectpHStreamServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public System.IO.Stream FetchInstrumentData(System.Guid instrumentId, EasyDirect.Common.Enums.MeasurementTypes measurementType, EasyDirect.Common.Enums.MeasurementModes measurementMode) {
            return base.Channel.FetchInstrumentData(instrumentId, measurementType, measurementMode);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<System.IO.Stream> FetchInstrumentDataAsync(System.Guid instrumentId, EasyDirect.Common.Enums.MeasurementTypes measurementType, EasyDirect.Common.Enums.MeasurementModes measurementMode) {
            return base.Channel.FetchInstrumentDataAsync(instrumentId, measurementType, measurementMode);
        }
        
        /// <remarks/>
        public System.IO.Stream FetchInstrumentDataUsingFilters(System.Guid instrumentId, EasyDirect.UI.PH.EasyDirectpHStreamServiceReference.FilterParameters filterParmeters) {
            return base.Channel.FetchInstrumentDataUsingFilters(instrumentId, filterParmeters);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<System.IO.Stream> FetchInstrumentDataUsingFiltersAsync(System.Guid instrumentId, EasyDirect.UI.PH.EasyDirectpHStreamServiceReference.FilterParameters filterParmeters) {
            return base.Channel.FetchInstrumentDataUsingFiltersAsync(instrumentId, filterParmeters);
        }
    }
}
