namespace EasyDirect.UI.PH.EasyDirectpHStreamServiceReference {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FilterParameters", Namespace="http://schemas.datacontract.org/2004/07/EasyDirect.Framework.PH.Filters")]
    [System.SerializableAttribute()]
    public partial class FilterParameters : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BaseFilterParameter[] filterParmetersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private EasyDirect.Common.Enums.MeasurementModes measurementModeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private EasyDirect.Common.Enums.MeasurementTypes measurementTypeField;

        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BaseFilterParameter[] FilterParmeters {
            get {
                return this.filterParmetersField;
            }
            set {
                if ((object.ReferenceEquals(this.filterParmetersField, value) != true)) {
                    this.filterParmetersField = value;
                    this.RaisePropertyChanged("FilterParmeters");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EasyDirect.Common.Enums.MeasurementModes MeasurementMode {
            get {
                return this.measurementModeField;
            }
            set {
                if ((this.measurementModeField.Equals(value) != true)) {
                    this.measurementModeField = value;
                    this.RaisePropertyChanged("MeasurementMode");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public EasyDirect.Common.Enums.MeasurementTypes MeasurementType {
            get {
                return this.measurementTypeField;
            }
            set {
                if ((this.measurementTypeField.Equals(value) != true)) {
                    this.measurementTypeField = value;
                    this.RaisePropertyChanged("MeasurementType");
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
