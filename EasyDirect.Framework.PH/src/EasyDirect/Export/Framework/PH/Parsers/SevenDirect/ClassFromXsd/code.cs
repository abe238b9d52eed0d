namespace EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class MFMeasureRecord {
        
        private EpHUnitType ph_unitField;
        
        private EConductivityMode conductivity_modeField;
        
        private ECndUnitType conductivity_unitField;
        
        private ETemperatureCorrection temperature_correctionField;
        
        private decfloat alpha_coefficientField;
        
        private ERefTemperatureC reference_temperatureField;
        
        private decfloat tds_factorField;
        
        private EIonUnitType ion_unitField;
        
        private ERedoxUnitType redox_unitField;
        
        private decfloat offsetField;
        
        private EResolution decimal_placesField;
        
        private EEndpointType endpoint_typeField;
        
        private EStabilityCriteria stability_criteriaField;
        
        private long endpoint_timeField;
        
        private bool stirField;
        
        private long stirring_speedField;
        
        private LimitSettings limitField;
        
        private bool interval_readingField;
        
        private long interval_timeField;
        
        public EpHUnitType ph_unit {
            get {
                return this.ph_unitField;
            }
            set {
                this.ph_unitField = value;
            }
        }
        
        public EConductivityMode conductivity_mode {
            get {
                return this.conductivity_modeField;
            }
            set {
                this.conductivity_modeField = value;
            }
        }
        
        public ECndUnitType conductivity_unit {
            get {
                return this.conductivity_unitField;
            }
            set {
                this.conductivity_unitField = value;
            }
        }
        
        public ETemperatureCorrection temperature_correction {
            get {
                return this.temperature_correctionField;
            }
            set {
                this.temperature_correctionField = value;
            }
        }
        
        public decfloat alpha_coefficient {
            get {
                return this.alpha_coefficientField;
            }
            set {
                this.alpha_coefficientField = value;
            }
        }
        
        public ERefTemperatureC reference_temperature {
            get {
                return this.reference_temperatureField;
            }
            set {
                this.reference_temperatureField = value;
            }
        }
        
        public decfloat tds_factor {
            get {
                return this.tds_factorField;
            }
            set {
                this.tds_factorField = value;
            }
        }
        
        public EIonUnitType ion_unit {
            get {
                return this.ion_unitField;
            }
            set {
                this.ion_unitField = value;
            }
        }
        
        public ERedoxUnitType redox_unit {
            get {
                return this.redox_unitField;
            }
            set {
                this.redox_unitField = value;
            }
        }
        
        public decfloat offset {
            get {
                return this.offsetField;
            }
            set {
                this.offsetField = value;
            }
        }
        
        public EResolution decimal_places {
            get {
                return this.decimal_placesField;
            }
            set {
                this.decimal_placesField = value;
            }
        }
        
        public EEndpointType endpoint_type {
            get {
                return this.endpoint_typeField;
            }
            set {
                this.endpoint_typeField = value;
            }
        }
        
        public EStabilityCriteria stability_criteria {
            get {
                return this.stability_criteriaField;
            }
            set {
                this.stability_criteriaField = value;
            }
        }
        
        public long endpoint_time {
            get {
                return this.endpoint_timeField;
            }
            set {
                this.endpoint_timeField = value;
            }
        }
        
        public bool stir {
            get {
                return this.stirField;
            }
            set {
                this.stirField = value;
            }
        }
        
        public long stirring_speed {
            get {
                return this.stirring_speedField;
            }
            set {
                this.stirring_speedField = value;
            }
        }
        
        public LimitSettings limit {
            get {
                return this.limitField;
            }
            set {
                this.limitField = value;
            }
        }
        
        public bool interval_reading {
            get {
                return this.interval_readingField;
            }
            set {
                this.interval_readingField = value;
            }
        }
        
        public long interval_time {
            get {
                return this.interval_timeField;
            }
            set {
                this.interval_timeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class MFReportRecord {
        
        private EReportFormatType report_formatField;
        
        public EReportFormatType report_format {
            get {
                return this.report_formatField;
            }
            set {
                this.report_formatField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [System.Xml.Serialization.XmlRootAttribute("Calibration", Namespace="tf", IsNullable=false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class ResultCalibration {
        
        private string sample_idField;
        
        private EMeasurementType measurement_typeField;
        
        private System.DateTime method_finishedField;
        
        private string comment_on_methodField;
        
        private string guid_idField;
        
        private ResultCalibrationSettings settingsField;
        
        private ResultCalibrationData measure_dataField;
        
        private ResultCalibrationResult resultField;
        
        private ResultCalibrationResource resourceField;
        
        public string sample_id {
            get {
                return this.sample_idField;
            }
            set {
                this.sample_idField = value;
            }
        }
        
        public EMeasurementType measurement_type {
            get {
                return this.measurement_typeField;
            }
            set {
                this.measurement_typeField = value;
            }
        }
        
        public System.DateTime method_finished {
            get {
                return this.method_finishedField;
            }
            set {
                this.method_finishedField = value;
            }
        }
        
        public string comment_on_method {
            get {
                return this.comment_on_methodField;
            }
            set {
                this.comment_on_methodField = value;
            }
        }
        
        public string guid_id {
            get {
                return this.guid_idField;
            }
            set {
                this.guid_idField = value;
            }
        }
        
        public ResultCalibrationSettings settings {
            get {
                return this.settingsField;
            }
            set {
                this.settingsField = value;
            }
        }
        
        public ResultCalibrationData measure_data {
            get {
                return this.measure_dataField;
            }
            set {
                this.measure_dataField = value;
            }
        }
        
        public ResultCalibrationResult result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        public ResultCalibrationResource resource {
            get {
                return this.resourceField;
            }
            set {
                this.resourceField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class ResultCalibrationSettings {
        
        private string method_idField;
        
        private ETemperatureCapture temperature_captureField;
        
        private bool stir_before_calibrationField;
        
        private long stirring_time_before_calibrationField;
        
        private long stirring_speed_before_calibrationField;
        
        private bool wait_before_calibrationField;
        
        private long wait_timeField;
        
        private bool stir_during_measurementField;
        
        private long stirring_speed_during_measurementField;
        
        private EEndpointType endpoint_typeField;
        
        private EStabilityCriteria stability_criteriaField;
        
        private long endpoint_timeField;
        
        private EIonType ion_typeField;
        
        private decfloat molar_massField;
        
        private EIonCharge ion_chargeField;
        
        private ECalibrationMode calibration_modeField;
        
        private bool auto_buffer_recognitionField;
        
        private long calibration_pointsField;
        
        public string method_id {
            get {
                return this.method_idField;
            }
            set {
                this.method_idField = value;
            }
        }
        
        public ETemperatureCapture temperature_capture {
            get {
                return this.temperature_captureField;
            }
            set {
                this.temperature_captureField = value;
            }
        }
        
        public bool stir_before_calibration {
            get {
                return this.stir_before_calibrationField;
            }
            set {
                this.stir_before_calibrationField = value;
            }
        }
        
        public long stirring_time_before_calibration {
            get {
                return this.stirring_time_before_calibrationField;
            }
            set {
                this.stirring_time_before_calibrationField = value;
            }
        }
        
        public long stirring_speed_before_calibration {
            get {
                return this.stirring_speed_before_calibrationField;
            }
            set {
                this.stirring_speed_before_calibrationField = value;
            }
        }
        
        public bool wait_before_calibration {
            get {
                return this.wait_before_calibrationField;
            }
            set {
                this.wait_before_calibrationField = value;
            }
        }
        
        public long wait_time {
            get {
                return this.wait_timeField;
            }
            set {
                this.wait_timeField = value;
            }
        }
        
        public bool stir_during_measurement {
            get {
                return this.stir_during_measurementField;
            }
            set {
                this.stir_during_measurementField = value;
            }
        }
        
        public long stirring_speed_during_measurement {
            get {
                return this.stirring_speed_during_measurementField;
            }
            set {
                this.stirring_speed_during_measurementField = value;
            }
        }
        
        public EEndpointType endpoint_type {
            get {
                return this.endpoint_typeField;
            }
            set {
                this.endpoint_typeField = value;
            }
        }
        
        public EStabilityCriteria stability_criteria {
            get {
                return this.stability_criteriaField;
            }
            set {
                this.stability_criteriaField = value;
            }
        }
        
        public long endpoint_time {
            get {
                return this.endpoint_timeField;
            }
            set {
                this.endpoint_timeField = value;
            }
        }
        
        public EIonType ion_type {
            get {
                return this.ion_typeField;
            }
            set {
                this.ion_typeField = value;
            }
        }
        
        public decfloat molar_mass {
            get {
                return this.molar_massField;
            }
            set {
                this.molar_massField = value;
            }
        }
        
        public EIonCharge ion_charge {
            get {
                return this.ion_chargeField;
            }
            set {
                this.ion_chargeField = value;
            }
        }
        
        public ECalibrationMode calibration_mode {
            get {
                return this.calibration_modeField;
            }
            set {
                this.calibration_modeField = value;
            }
        }
        
        public bool auto_buffer_recognition {
            get {
                return this.auto_buffer_recognitionField;
            }
            set {
                this.auto_buffer_recognitionField = value;
            }
        }
        
        public long calibration_points {
            get {
                return this.calibration_pointsField;
            }
            set {
                this.calibration_pointsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class ResultCalibrationData {
        
        private string[] calibration_orderField;
        
        private ResultCalibrationPointData[] calibration_pointsField;
        
        private ResultCalibrationPointResult linear_resultField;
        
        private ResultCalibrationPointResult[] segement_resultField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ArrayofCalibrationOrder")]
        public string[] calibration_order {
            get {
                return this.calibration_orderField;
            }
            set {
                this.calibration_orderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ArrayofResultCalibrationPointData")]
        public ResultCalibrationPointData[] calibration_points {
            get {
                return this.calibration_pointsField;
            }
            set {
                this.calibration_pointsField = value;
            }
        }
        
        public ResultCalibrationPointResult linear_result {
            get {
                return this.linear_resultField;
            }
            set {
                this.linear_resultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ArrayofResultCalibrationPointResult")]
        public ResultCalibrationPointResult[] segement_result {
            get {
                return this.segement_resultField;
            }
            set {
                this.segement_resultField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class ResultCalibrationPointData {
        
        private ECommonUnit standard_unitField;
        
        private string buffer_standard_lot_numberField;
        
        private decfloat buffer_value_at_reference_temperatureField;
        
        private decfloat buffer_value_at_real_temperatureField;
        
        private MethodBufferStandardRecord calibration_buffer_standardField;
        
        private decfloat raw_valueField;
        
        private ECommonUnit raw_value_unitField;
        
        private decfloat temperature_valueField;
        
        private ECommonUnit temperature_unitField;
        
        private EEndpointType endpoint_typeField;
        
        private bool stable_statusField;
        
        private long measurement_durationField;
        
        private System.DateTime measurement_end_timeField;
        
        public ECommonUnit standard_unit {
            get {
                return this.standard_unitField;
            }
            set {
                this.standard_unitField = value;
            }
        }
        
        public string buffer_standard_lot_number {
            get {
                return this.buffer_standard_lot_numberField;
            }
            set {
                this.buffer_standard_lot_numberField = value;
            }
        }
        
        public decfloat buffer_value_at_reference_temperature {
            get {
                return this.buffer_value_at_reference_temperatureField;
            }
            set {
                this.buffer_value_at_reference_temperatureField = value;
            }
        }
        
        public decfloat buffer_value_at_real_temperature {
            get {
                return this.buffer_value_at_real_temperatureField;
            }
            set {
                this.buffer_value_at_real_temperatureField = value;
            }
        }
        
        public MethodBufferStandardRecord calibration_buffer_standard {
            get {
                return this.calibration_buffer_standardField;
            }
            set {
                this.calibration_buffer_standardField = value;
            }
        }
        
        public decfloat raw_value {
            get {
                return this.raw_valueField;
            }
            set {
                this.raw_valueField = value;
            }
        }
        
        public ECommonUnit raw_value_unit {
            get {
                return this.raw_value_unitField;
            }
            set {
                this.raw_value_unitField = value;
            }
        }
        
        public decfloat temperature_value {
            get {
                return this.temperature_valueField;
            }
            set {
                this.temperature_valueField = value;
            }
        }
        
        public ECommonUnit temperature_unit {
            get {
                return this.temperature_unitField;
            }
            set {
                this.temperature_unitField = value;
            }
        }
        
        public EEndpointType endpoint_type {
            get {
                return this.endpoint_typeField;
            }
            set {
                this.endpoint_typeField = value;
            }
        }
        
        public bool stable_status {
            get {
                return this.stable_statusField;
            }
            set {
                this.stable_statusField = value;
            }
        }
        
        public long measurement_duration {
            get {
                return this.measurement_durationField;
            }
            set {
                this.measurement_durationField = value;
            }
        }
        
        public System.DateTime measurement_end_time {
            get {
                return this.measurement_end_timeField;
            }
            set {
                this.measurement_end_timeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class ResultCalibrationPointResult {
        
        private decfloat slopeField;
        
        private decfloat slope_percentField;
        
        private decfloat offsetField;
        
        private decfloat cell_constantField;
        
        public decfloat slope {
            get {
                return this.slopeField;
            }
            set {
                this.slopeField = value;
            }
        }
        
        public decfloat slope_percent {
            get {
                return this.slope_percentField;
            }
            set {
                this.slope_percentField = value;
            }
        }
        
        public decfloat offset {
            get {
                return this.offsetField;
            }
            set {
                this.offsetField = value;
            }
        }
        
        public decfloat cell_constant {
            get {
                return this.cell_constantField;
            }
            set {
                this.cell_constantField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class ResultCalibrationResult {
        
        private EResultStatus result_statusField;
        
        private long result_reasonField;
        
        private System.DateTime calibration_end_timeField;
        
        private string performed_byField;
        
        public EResultStatus result_status {
            get {
                return this.result_statusField;
            }
            set {
                this.result_statusField = value;
            }
        }
        
        public long result_reason {
            get {
                return this.result_reasonField;
            }
            set {
                this.result_reasonField = value;
            }
        }
        
        public System.DateTime calibration_end_time {
            get {
                return this.calibration_end_timeField;
            }
            set {
                this.calibration_end_timeField = value;
            }
        }
        
        public string performed_by {
            get {
                return this.performed_byField;
            }
            set {
                this.performed_byField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class ResultCalibrationResource {
        
        private string sensor_idField;
        
        private string sensor_snField;
        
        private string instrument_idField;
        
        private string instrument_snField;
        
        private string firmware_versionField;
        
        public string sensor_id {
            get {
                return this.sensor_idField;
            }
            set {
                this.sensor_idField = value;
            }
        }
        
        public string sensor_sn {
            get {
                return this.sensor_snField;
            }
            set {
                this.sensor_snField = value;
            }
        }
        
        public string instrument_id {
            get {
                return this.instrument_idField;
            }
            set {
                this.instrument_idField = value;
            }
        }
        
        public string instrument_sn {
            get {
                return this.instrument_snField;
            }
            set {
                this.instrument_snField = value;
            }
        }
        
        public string firmware_version {
            get {
                return this.firmware_versionField;
            }
            set {
                this.firmware_versionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [System.Xml.Serialization.XmlRootAttribute("Verification", Namespace="tf", IsNullable=false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class ResultVerification {
        
        private string sample_idField;
        
        private EMeasurementType measurement_typeField;
        
        private System.DateTime method_finishedField;
        
        private string comment_on_methodField;
        
        private string calibrated_byField;
        
        private string guid_idField;
        
        private ResultVerificationSettings settingsField;
        
        private ResultVerificationData measure_dataField;
        
        private ResultVerificationResult resultField;
        
        private ResultVerificationResource resourceField;
        
        public string sample_id {
            get {
                return this.sample_idField;
            }
            set {
                this.sample_idField = value;
            }
        }
        
        public EMeasurementType measurement_type {
            get {
                return this.measurement_typeField;
            }
            set {
                this.measurement_typeField = value;
            }
        }
        
        public System.DateTime method_finished {
            get {
                return this.method_finishedField;
            }
            set {
                this.method_finishedField = value;
            }
        }
        
        public string comment_on_method {
            get {
                return this.comment_on_methodField;
            }
            set {
                this.comment_on_methodField = value;
            }
        }
        
        public string calibrated_by {
            get {
                return this.calibrated_byField;
            }
            set {
                this.calibrated_byField = value;
            }
        }
        
        public string guid_id {
            get {
                return this.guid_idField;
            }
            set {
                this.guid_idField = value;
            }
        }
        
        public ResultVerificationSettings settings {
            get {
                return this.settingsField;
            }
            set {
                this.settingsField = value;
            }
        }
        
        public ResultVerificationData measure_data {
            get {
                return this.measure_dataField;
            }
            set {
                this.measure_dataField = value;
            }
        }
        
        public ResultVerificationResult result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        public ResultVerificationResource resource {
            get {
                return this.resourceField;
            }
            set {
                this.resourceField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class ResultVerificationSettings {
        
        private string method_idField;
        
        private ETemperatureCapture temperature_captureField;
        
        private ECalibrationMode calibration_modeField;
        
        private string calibration_methodField;
        
        private bool stir_before_measurementField;
        
        private long stirring_time_before_measurementField;
        
        private long stirring_speed_before_measurementField;
        
        private bool wait_before_measurementField;
        
        private long wait_timeField;
        
        private bool stir_during_measurementField;
        
        private long stirring_speed_during_measurementField;
        
        private decfloat relative_mv_offsetField;
        
        private EEndpointType endpoint_typeField;
        
        private EStabilityCriteria stability_criteriaField;
        
        private long endpoint_timeField;
        
        private EIonType ion_typeField;
        
        private decfloat molar_massField;
        
        private EIonCharge ion_chargeField;
        
        private MethodBufferStandardRecord verification_buffer_standardField;
        
        private decfloat reference_sample_valueField;
        
        private ECommonUnit reference_sample_unitField;
        
        private decfloat verification_criteriaField;
        
        private ECommonUnit verification_criteria_unitField;
        
        public string method_id {
            get {
                return this.method_idField;
            }
            set {
                this.method_idField = value;
            }
        }
        
        public ETemperatureCapture temperature_capture {
            get {
                return this.temperature_captureField;
            }
            set {
                this.temperature_captureField = value;
            }
        }
        
        public ECalibrationMode calibration_mode {
            get {
                return this.calibration_modeField;
            }
            set {
                this.calibration_modeField = value;
            }
        }
        
        public string calibration_method {
            get {
                return this.calibration_methodField;
            }
            set {
                this.calibration_methodField = value;
            }
        }
        
        public bool stir_before_measurement {
            get {
                return this.stir_before_measurementField;
            }
            set {
                this.stir_before_measurementField = value;
            }
        }
        
        public long stirring_time_before_measurement {
            get {
                return this.stirring_time_before_measurementField;
            }
            set {
                this.stirring_time_before_measurementField = value;
            }
        }
        
        public long stirring_speed_before_measurement {
            get {
                return this.stirring_speed_before_measurementField;
            }
            set {
                this.stirring_speed_before_measurementField = value;
            }
        }
        
        public bool wait_before_measurement {
            get {
                return this.wait_before_measurementField;
            }
            set {
                this.wait_before_measurementField = value;
            }
        }
        
        public long wait_time {
            get {
                return this.wait_timeField;
            }
            set {
                this.wait_timeField = value;
            }
        }
        
        public bool stir_during_measurement {
            get {
                return this.stir_during_measurementField;
            }
            set {
                this.stir_during_measurementField = value;
            }
        }
        
        public long stirring_speed_during_measurement {
            get {
                return this.stirring_speed_during_measurementField;
            }
            set {
                this.stirring_speed_during_measurementField = value;
            }
        }
        
        public decfloat relative_mv_offset {
            get {
                return this.relative_mv_offsetField;
            }
            set {
                this.relative_mv_offsetField = value;
            }
        }
        
        public EEndpointType endpoint_type {
            get {
                return this.endpoint_typeField;
            }
            set {
                this.endpoint_typeField = value;
            }
        }
        
        public EStabilityCriteria stability_criteria {
            get {
                return this.stability_criteriaField;
            }
            set {
                this.stability_criteriaField = value;
            }
        }
        
        public long endpoint_time {
            get {
                return this.endpoint_timeField;
            }
            set {
                this.endpoint_timeField = value;
            }
        }
        
        public EIonType ion_type {
            get {
                return this.ion_typeField;
            }
            set {
                this.ion_typeField = value;
            }
        }
        
        public decfloat molar_mass {
            get {
                return this.molar_massField;
            }
            set {
                this.molar_massField = value;
            }
        }
        
        public EIonCharge ion_charge {
            get {
                return this.ion_chargeField;
            }
            set {
                this.ion_chargeField = value;
            }
        }
        
        public MethodBufferStandardRecord verification_buffer_standard {
            get {
                return this.verification_buffer_standardField;
            }
            set {
                this.verification_buffer_standardField = value;
            }
        }
        
        public decfloat reference_sample_value {
            get {
                return this.reference_sample_valueField;
            }
            set {
                this.reference_sample_valueField = value;
            }
        }
        
        public ECommonUnit reference_sample_unit {
            get {
                return this.reference_sample_unitField;
            }
            set {
                this.reference_sample_unitField = value;
            }
        }
        
        public decfloat verification_criteria {
            get {
                return this.verification_criteriaField;
            }
            set {
                this.verification_criteriaField = value;
            }
        }
        
        public ECommonUnit verification_criteria_unit {
            get {
                return this.verification_criteria_unitField;
            }
            set {
                this.verification_criteria_unitField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class ResultVerificationData {
        
        private ECommonUnit standard_unitField;
        
        private decfloat buffer_value_at_reference_temperatureField;
        
        private decfloat buffer_value_at_real_temperatureField;
        
        private string buffer_standard_lot_numberField;
        
        private decfloat raw_valueField;
        
        private ECommonUnit raw_value_unitField;
        
        private EEndpointType endpoint_typeField;
        
        private bool stable_statusField;
        
        private long measurement_durationField;
        
        private decfloat used_slopeField;
        
        private decfloat used_offsetField;
        
        private decfloat used_cell_constant_valueField;
        
        public ECommonUnit standard_unit {
            get {
                return this.standard_unitField;
            }
            set {
                this.standard_unitField = value;
            }
        }
        
        public decfloat buffer_value_at_reference_temperature {
            get {
                return this.buffer_value_at_reference_temperatureField;
            }
            set {
                this.buffer_value_at_reference_temperatureField = value;
            }
        }
        
        public string buffer_standard_lot_number {
            get {
                return this.buffer_standard_lot_numberField;
            }
            set {
                this.buffer_standard_lot_numberField = value;
            }
        }
        
        public decfloat buffer_value_at_real_temperature {
            get {
                return this.buffer_value_at_real_temperatureField;
            }
            set {
                this.buffer_value_at_real_temperatureField = value;
            }
        }
        
        public decfloat raw_value {
            get {
                return this.raw_valueField;
            }
            set {
                this.raw_valueField = value;
            }
        }
        
        public ECommonUnit raw_value_unit {
            get {
                return this.raw_value_unitField;
            }
            set {
                this.raw_value_unitField = value;
            }
        }
        
        public EEndpointType endpoint_type {
            get {
                return this.endpoint_typeField;
            }
            set {
                this.endpoint_typeField = value;
            }
        }
        
        public bool stable_status {
            get {
                return this.stable_statusField;
            }
            set {
                this.stable_statusField = value;
            }
        }
        
        public long measurement_duration {
            get {
                return this.measurement_durationField;
            }
            set {
                this.measurement_durationField = value;
            }
        }
        
        public decfloat used_slope {
            get {
                return this.used_slopeField;
            }
            set {
                this.used_slopeField = value;
            }
        }
        
        public decfloat used_offset {
            get {
                return this.used_offsetField;
            }
            set {
                this.used_offsetField = value;
            }
        }
        
        public decfloat used_cell_constant_value {
            get {
                return this.used_cell_constant_valueField;
            }
            set {
                this.used_cell_constant_valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class ResultVerificationResult {
        
        private bool verification_resultField;
        
        private EResultStatus result_statusField;
        
        private long result_reasonField;
        
        private System.DateTime verification_end_timeField;
        
        private decfloat measurement_valueField;
        
        private ECommonUnit measurement_unitField;
        
        private decfloat temperature_valueField;
        
        private ECommonUnit temperature_unitField;
        
        private string performed_byField;
        
        public bool verification_result {
            get {
                return this.verification_resultField;
            }
            set {
                this.verification_resultField = value;
            }
        }
        
        public EResultStatus result_status {
            get {
                return this.result_statusField;
            }
            set {
                this.result_statusField = value;
            }
        }
        
        public long result_reason {
            get {
                return this.result_reasonField;
            }
            set {
                this.result_reasonField = value;
            }
        }
        
        public System.DateTime verification_end_time {
            get {
                return this.verification_end_timeField;
            }
            set {
                this.verification_end_timeField = value;
            }
        }
        
        public decfloat measurement_value {
            get {
                return this.measurement_valueField;
            }
            set {
                this.measurement_valueField = value;
            }
        }
        
        public ECommonUnit measurement_unit {
            get {
                return this.measurement_unitField;
            }
            set {
                this.measurement_unitField = value;
            }
        }
        
        public decfloat temperature_value {
            get {
                return this.temperature_valueField;
            }
            set {
                this.temperature_valueField = value;
            }
        }
        
        public ECommonUnit temperature_unit {
            get {
                return this.temperature_unitField;
            }
            set {
                this.temperature_unitField = value;
            }
        }
        
        public string performed_by {
            get {
                return this.performed_byField;
            }
            set {
                this.performed_byField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class ResultVerificationResource {
        
        private string sensor_idField;
        
        private string sensor_snField;
        
        private System.DateTime last_calibration_date_timeField;
        
        private string instrument_idField;
        
        private string instrument_snField;
        
        private string firmware_versionField;
        
        public string sensor_id {
            get {
                return this.sensor_idField;
            }
            set {
                this.sensor_idField = value;
            }
        }
        
        public string sensor_sn {
            get {
                return this.sensor_snField;
            }
            set {
                this.sensor_snField = value;
            }
        }
        
        public System.DateTime last_calibration_date_time {
            get {
                return this.last_calibration_date_timeField;
            }
            set {
                this.last_calibration_date_timeField = value;
            }
        }
        
        public string instrument_id {
            get {
                return this.instrument_idField;
            }
            set {
                this.instrument_idField = value;
            }
        }
        
        public string instrument_sn {
            get {
                return this.instrument_snField;
            }
            set {
                this.instrument_snField = value;
            }
        }
        
        public string firmware_version {
            get {
                return this.firmware_versionField;
            }
            set {
                this.firmware_versionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="LancePlatform")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="LancePlatform", IsNullable=false)]
    public partial class Telegram {
        
        private param[] paramlistField;
        
        private string typeField;
        
        [System.Xml.Serialization.XmlArrayAttribute("param-list")]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public param[] paramlist {
            get {
                return this.paramlistField;
            }
            set {
                this.paramlistField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
}
