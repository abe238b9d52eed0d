#pragma warning disable 1591

namespace EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [global::System.Xml.Serialization.XmlRootAttribute("Measurement", Namespace="tf", IsNullable=false)]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class ResultMeasurement {
        
        /// <summary>
        /// XmlSerializer reads this type only from a root element named Measurement in namespace
        /// "tf". A root with any other name or namespace makes Deserialize throw
        /// InvalidOperationException. None of the properties carries an XmlElement attribute, so
        /// each maps to a child element with exactly the property's name, such as
        /// &lt;sample_id&gt;. Renaming a property therefore stops it from being read from existing
        /// documents, with no error. The serializer also relies on the implicit public
        /// parameterless constructor, so adding a constructor with parameters means keeping a
        /// parameterless one as well.
        /// </summary>
        private string sample_idField;
        
        /// <summary>
        /// The enum travels as text naming an EMeasurementType member, and text that names no
        /// member makes deserialization throw. When the element is absent, the field keeps the
        /// enum's zero value. No measurement_typeSpecified member is declared beside it, so the
        /// serializer writes this element on every save, even if nothing ever set it.
        /// </summary>
        private EMeasurementType measurement_typeField;
        
        /// <summary>
        /// Read and written as xs:dateTime text, and malformed text makes deserialization fail. An
        /// absent element leaves DateTime.MinValue, which a caller can tell apart from a real
        /// timestamp only by comparing against that constant.
        /// </summary>
        private System.DateTime method_finishedField;
        
        /// <summary>
        /// String elements are copied from the element text as-is. An absent element leaves null,
        /// and a null value is left out of the output entirely rather than written as an empty
        /// element.
        /// </summary>
        private string comment_on_methodField;
        
        private string calibrated_byField;
        
        /// <summary>
        /// The identifier is held as a plain string and is never parsed, so any text loads without
        /// error, including text that is not a well-formed GUID.
        /// </summary>
        private string guid_idField;
        
        /// <summary>
        /// Each nested object below is created only when its element is present in the document.
        /// For a &lt;Measurement&gt; without &lt;settings&gt;, this field stays null, so every read
        /// through settings needs a null check.
        /// </summary>
        private ResultMeasureSettings settingsField;
        
        private ResultMeasureData measure_dataField;
        
        /// <summary>
        /// The three nested records (data, result, resource) are separate objects with no links
        /// between them. A document may carry any subset, and each missing one stays null
        /// independently.
        /// </summary>
        private ResultMeasureResult resultField;
        
        private ResultMeasureResource resourceField;
        
        /// <summary>
        /// Serialized as an &lt;interval_readings&gt; wrapper element holding one
        /// &lt;ArrayofIntervalReading&gt; element per entry, each mapped to a
        /// ResultMeasureIntervalReading, in document order. Child elements with any other name
        /// inside the wrapper are not taken as items. A missing wrapper leaves the array null, so
        /// guard before reading Length.
        /// </summary>
        private ResultMeasureIntervalReading[] interval_readingsField;
        
        /// <remarks/>
        public string sample_id {
            // DebuggerStepThrough on the class makes the debugger step over these accessors rather
            // than into them. The getters return the field directly.
            get {
                return this.sample_idField;
            }
            set {
                // The setter stores whatever it receives without a check. It must stay public:
                // XmlSerializer fills only public read/write properties, so a non-public setter
                // would make it skip this member silently on read.
                this.sample_idField = value;
            }
        }
        
        /// <remarks/>
        public EMeasurementType measurement_type {
            get {
                return this.measurement_typeField;
            }
            set {
                // An integer cast to the enum is stored here without complaint, but serializing it
                // fails. For example, (EMeasurementType)999 names no member, so the serializer has
                // no text to write for it and throws InvalidOperationException.
                this.measurement_typeField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime method_finished {
            get {
                return this.method_finishedField;
            }
            set {
                this.method_finishedField = value;
            }
        }
        
        /// <remarks/>
        public string comment_on_method {
            get {
                return this.comment_on_methodField;
            }
            set {
                this.comment_on_methodField = value;
            }
        }
        
        /// <remarks/>
        public string calibrated_by {
            get {
                return this.calibrated_byField;
            }
            set {
                this.calibrated_byField = value;
            }
        }
        
        /// <remarks/>
        public string guid_id {
            get {
                return this.guid_idField;
            }
            set {
                this.guid_idField = value;
            }
        }
        
        /// <remarks/>
        public ResultMeasureSettings settings {
            get {
                // The getter hands back the stored reference, not a copy. Changes made through it
                // alter this measurement's graph and appear in the next serialization.
                return this.settingsField;
            }
            set {
                this.settingsField = value;
            }
        }
        
        /// <remarks/>
        public ResultMeasureData measure_data {
            get {
                return this.measure_dataField;
            }
            set {
                this.measure_dataField = value;
            }
        }
        
        /// <remarks/>
        public ResultMeasureResult result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        /// <remarks/>
        public ResultMeasureResource resource {
            get {
                return this.resourceField;
            }
            set {
                this.resourceField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlArrayItemAttribute("ArrayofIntervalReading")]
        public ResultMeasureIntervalReading[] interval_readings {
            get {
                // Returns the same array instance that is held in the field. Replacing an element
                // through it changes this object directly, with no setter call involved.
                return this.interval_readingsField;
            }
            set {
                this.interval_readingsField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class ResultMeasureSettings {
        
        /// <summary>
        /// Serialized as the &lt;settings&gt; child of a measurement. Every member is independent:
        /// no flag is checked against the values that go with it. For example,
        /// stir_before_measurement false with a nonzero stirring time is kept exactly as given.
        /// SerializableAttribute also lets runtime binary serialization copy these private fields
        /// by name. Renaming a field therefore changes that format, even though the XML, which
        /// follows property names, stays the same.
        /// </summary>
        private string method_idField;
        
        private ETemperatureCapture temperature_captureField;
        
        /// <summary>
        /// The calibration_mode enum and the calibration_method string below are stored side by
        /// side with no relation enforced. Either can be present while the other is absent or holds
        /// its default.
        /// </summary>
        private ECalibrationMode calibration_modeField;
        
        private string calibration_methodField;
        
        private bool stir_before_measurementField;
        
        /// <summary>
        /// The times and speeds are whole numbers read with XmlConvert rules, and no unit is
        /// recorded anywhere in this class. For example, "30" loads as 30, while "30.5", an empty
        /// element, or a value beyond Int64 range makes deserialization throw.
        /// </summary>
        private long stirring_time_before_measurementField;
        
        private long stirring_speed_before_measurementField;
        
        private bool wait_before_measurementField;
        
        private long wait_timeField;
        
        private bool stir_during_measurementField;
        
        private long stirring_time_during_measurementField;
        
        private long stirring_speed_during_measurementField;
        
        /// <summary>
        /// Numeric-looking values in decfloat keep the element text verbatim. For example,
        /// &lt;relative_mv&gt;12.50&lt;/relative_mv&gt; keeps "12.50" with its trailing zero, and
        /// no range or format check is made at load time.
        /// </summary>
        private decfloat relative_mvField;
        
        private EConductivityMode conductivity_modeField;
        
        private ETemperatureCorrection temperature_correctionField;
        
        private decfloat alpha_coefficientField;
        
        /// <summary>
        /// Unlike the free-text decfloat values around it, this member accepts only the names of
        /// ERefTemperatureC members. Any other text fails the whole deserialization rather than
        /// just this value.
        /// </summary>
        private ERefTemperatureC reference_temperatureField;
        
        private decfloat tds_factorField;
        
        /// <summary>
        /// ResultMeasureData declares its own endpoint_type. The two copies are read from different
        /// elements and nothing keeps them equal.
        /// </summary>
        private EEndpointType endpoint_typeField;
        
        private EStabilityCriteria stability_criteriaField;
        
        private long endpoint_timeField;
        
        /// <summary>
        /// The ion type, molar mass and ion charge are independent: the enums take member names,
        /// and molar_mass stays as unparsed text in a decfloat.
        /// </summary>
        private EIonType ion_typeField;
        
        private decfloat molar_massField;
        
        private EIonCharge ion_chargeField;
        
        /// <summary>
        /// The interval_reading flag and interval_time are stored values only. Nothing in these
        /// classes ties them to ResultMeasurement.interval_readings, which is filled solely from
        /// its own XML element.
        /// </summary>
        private bool interval_readingField;
        
        private long interval_timeField;
        
        /// <remarks/>
        public string method_id {
            get {
                return this.method_idField;
            }
            set {
                this.method_idField = value;
            }
        }
        
        /// <remarks/>
        public ETemperatureCapture temperature_capture {
            get {
                return this.temperature_captureField;
            }
            set {
                this.temperature_captureField = value;
            }
        }
        
        /// <remarks/>
        public ECalibrationMode calibration_mode {
            get {
                return this.calibration_modeField;
            }
            set {
                this.calibration_modeField = value;
            }
        }
        
        /// <remarks/>
        public string calibration_method {
            get {
                return this.calibration_methodField;
            }
            set {
                this.calibration_methodField = value;
            }
        }
        
        /// <remarks/>
        public bool stir_before_measurement {
            get {
                return this.stir_before_measurementField;
            }
            set {
                this.stir_before_measurementField = value;
            }
        }
        
        /// <remarks/>
        public long stirring_time_before_measurement {
            get {
                return this.stirring_time_before_measurementField;
            }
            set {
                this.stirring_time_before_measurementField = value;
            }
        }
        
        /// <remarks/>
        public long stirring_speed_before_measurement {
            get {
                return this.stirring_speed_before_measurementField;
            }
            set {
                this.stirring_speed_before_measurementField = value;
            }
        }
        
        /// <remarks/>
        public bool wait_before_measurement {
            get {
                return this.wait_before_measurementField;
            }
            set {
                this.wait_before_measurementField = value;
            }
        }
        
        /// <remarks/>
        public long wait_time {
            get {
                return this.wait_timeField;
            }
            set {
                this.wait_timeField = value;
            }
        }
        
        /// <remarks/>
        public bool stir_during_measurement {
            get {
                return this.stir_during_measurementField;
            }
            set {
                this.stir_during_measurementField = value;
            }
        }
        
        /// <remarks/>
        public long stirring_time_during_measurement {
            get {
                return this.stirring_time_during_measurementField;
            }
            set {
                this.stirring_time_during_measurementField = value;
            }
        }
        
        /// <remarks/>
        public long stirring_speed_during_measurement {
            get {
                return this.stirring_speed_during_measurementField;
            }
            set {
                this.stirring_speed_during_measurementField = value;
            }
        }
        
        /// <remarks/>
        public decfloat relative_mv {
            get {
                return this.relative_mvField;
            }
            set {
                this.relative_mvField = value;
            }
        }
        
        /// <remarks/>
        public EConductivityMode conductivity_mode {
            get {
                return this.conductivity_modeField;
            }
            set {
                this.conductivity_modeField = value;
            }
        }
        
        /// <remarks/>
        public ETemperatureCorrection temperature_correction {
            get {
                return this.temperature_correctionField;
            }
            set {
                this.temperature_correctionField = value;
            }
        }
        
        /// <remarks/>
        public decfloat alpha_coefficient {
            get {
                return this.alpha_coefficientField;
            }
            set {
                this.alpha_coefficientField = value;
            }
        }
        
        /// <remarks/>
        public ERefTemperatureC reference_temperature {
            get {
                return this.reference_temperatureField;
            }
            set {
                this.reference_temperatureField = value;
            }
        }
        
        /// <remarks/>
        public decfloat tds_factor {
            get {
                return this.tds_factorField;
            }
            set {
                this.tds_factorField = value;
            }
        }
        
        /// <remarks/>
        public EEndpointType endpoint_type {
            get {
                return this.endpoint_typeField;
            }
            set {
                this.endpoint_typeField = value;
            }
        }
        
        /// <remarks/>
        public EStabilityCriteria stability_criteria {
            get {
                return this.stability_criteriaField;
            }
            set {
                this.stability_criteriaField = value;
            }
        }
        
        /// <remarks/>
        public long endpoint_time {
            get {
                return this.endpoint_timeField;
            }
            set {
                this.endpoint_timeField = value;
            }
        }
        
        /// <remarks/>
        public EIonType ion_type {
            get {
                return this.ion_typeField;
            }
            set {
                this.ion_typeField = value;
            }
        }
        
        /// <remarks/>
        public decfloat molar_mass {
            get {
                return this.molar_massField;
            }
            set {
                this.molar_massField = value;
            }
        }
        
        /// <remarks/>
        public EIonCharge ion_charge {
            get {
                return this.ion_chargeField;
            }
            set {
                this.ion_chargeField = value;
            }
        }
        
        /// <remarks/>
        public bool interval_reading {
            get {
                return this.interval_readingField;
            }
            set {
                this.interval_readingField = value;
            }
        }
        
        /// <remarks/>
        public long interval_time {
            get {
                return this.interval_timeField;
            }
            set {
                this.interval_timeField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class decfloat {
        
        /// <summary>
        /// Holds the element's character content as a string because of the XmlText attribute on
        /// Value. A value such as &lt;tds_factor&gt;0.65&lt;/tds_factor&gt; becomes a decfloat
        /// whose Value is "0.65", with no numeric parsing. An absent element leaves the owning
        /// reference null rather than creating a decfloat.
        /// </summary>
        private string valueField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            // The text is returned exactly as it appeared in the document, including its decimal
            // separator and any spaces. Callers that need a number must parse it themselves and
            // handle text that is not numeric.
            get {
                return this.valueField;
            }
            set {
                // Whatever string is assigned is written back as the element's text on save.
                // Nothing here checks that the string looks like a number.
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class ResultMeasureIntervalReading {
        
        /// <summary>
        /// One entry of the interval_readings array, with its own value and temperature pair. The
        /// index is an ordinary child element: the serializer neither fills it from the entry's
        /// position in the array nor checks it. An entry's index and its array position can
        /// therefore differ, and duplicate indexes load without error.
        /// </summary>
        private long indexField;
        
        /// <summary>
        /// The measurement time is an integer read with XmlConvert rules, so fractional text or
        /// text out of Int64 range makes the whole document fail to load.
        /// </summary>
        private long measurement_timeField;
        
        /// <summary>
        /// Each value is paired with its own unit enum. The value text is never converted or
        /// checked against the unit, so the two are only as consistent as the document supplying
        /// them.
        /// </summary>
        private decfloat measurement_valueField;
        
        private ECommonUnit measurement_unitField;
        
        private decfloat temperature_valueField;
        
        /// <summary>
        /// This temperature_unit is typed ECommonUnit. LimitSettings and MFConfigurationRecord
        /// declare members with the same name typed ETemperatureType, so the text each accepts is
        /// governed by a different enum.
        /// </summary>
        private ECommonUnit temperature_unitField;

        /// <summary>
        /// There is no fallback when &lt;index&gt; is missing: the field keeps 0, the same as a
        /// real first entry numbered 0.
        /// </summary>
        public long index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }
        
        /// <remarks/>
        public long measurement_time {
            get {
                return this.measurement_timeField;
            }
            set {
                this.measurement_timeField = value;
            }
        }
        
        /// <remarks/>
        public decfloat measurement_value {
            get {
                return this.measurement_valueField;
            }
            set {
                this.measurement_valueField = value;
            }
        }
        
        /// <remarks/>
        public ECommonUnit measurement_unit {
            get {
                return this.measurement_unitField;
            }
            set {
                this.measurement_unitField = value;
            }
        }
        
        /// <remarks/>
        public decfloat temperature_value {
            get {
                return this.temperature_valueField;
            }
            set {
                this.temperature_valueField = value;
            }
        }
        
        /// <remarks/>
        public ECommonUnit temperature_unit {
            get {
                return this.temperature_unitField;
            }
            set {
                this.temperature_unitField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class ResultMeasureResource {
        
        /// <summary>
        /// Read from the &lt;resource&gt; child of a measurement. The sensor and instrument ids,
        /// serial numbers and firmware version are plain strings, stored without parsing or format
        /// checks.
        /// </summary>
        private string sensor_idField;
        
        private string sensor_snField;
        
        /// <summary>
        /// The last calibration time goes through the same xs:dateTime conversion as the other
        /// DateTime members. When the element is absent it stays at DateTime.MinValue.
        /// </summary>
        private System.DateTime last_calibration_date_timeField;
        
        private string instrument_idField;
        
        private string instrument_snField;
        
        /// <summary>
        /// The firmware version stays a string, so values compare as text, not as version numbers.
        /// </summary>
        private string firmware_versionField;
        
        /// <remarks/>
        public string sensor_id {
            get {
                return this.sensor_idField;
            }
            set {
                this.sensor_idField = value;
            }
        }
        
        /// <remarks/>
        public string sensor_sn {
            get {
                return this.sensor_snField;
            }
            set {
                this.sensor_snField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime last_calibration_date_time {
            get {
                return this.last_calibration_date_timeField;
            }
            set {
                this.last_calibration_date_timeField = value;
            }
        }
        
        /// <remarks/>
        public string instrument_id {
            get {
                return this.instrument_idField;
            }
            set {
                this.instrument_idField = value;
            }
        }
        
        /// <remarks/>
        public string instrument_sn {
            get {
                return this.instrument_snField;
            }
            set {
                this.instrument_snField = value;
            }
        }
        
        /// <remarks/>
        public string firmware_version {
            get {
                return this.firmware_versionField;
            }
            set {
                this.firmware_versionField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class ResultMeasureResult {
        
        /// <summary>
        /// Read from the &lt;result&gt; child of a measurement. The status must name an
        /// EResultStatus member, and unknown text makes deserialization throw.
        /// </summary>
        private EResultStatus result_statusField;
        
        /// <summary>
        /// The result reason is a raw Int64 code rather than an enum, so any integer loads,
        /// including ones no other code recognises. An absent element leaves 0.
        /// </summary>
        private long result_reasonField;
        
        private System.DateTime measurement_end_timeField;
        
        /// <summary>
        /// These four members have the same names and types as those in
        /// ResultMeasureIntervalReading. In XML they are told apart only by their parent element.
        /// </summary>
        private decfloat measurement_valueField;
        
        private ECommonUnit measurement_unitField;
        
        private decfloat temperature_valueField;
        
        private ECommonUnit temperature_unitField;
        
        /// <summary>
        /// The performer is stored as given text.
        /// </summary>
        private string performed_byField;
        
        /// <remarks/>
        public EResultStatus result_status {
            get {
                return this.result_statusField;
            }
            set {
                this.result_statusField = value;
            }
        }
        
        /// <remarks/>
        public long result_reason {
            get {
                return this.result_reasonField;
            }
            set {
                this.result_reasonField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime measurement_end_time {
            get {
                return this.measurement_end_timeField;
            }
            set {
                this.measurement_end_timeField = value;
            }
        }
        
        /// <remarks/>
        public decfloat measurement_value {
            get {
                return this.measurement_valueField;
            }
            set {
                this.measurement_valueField = value;
            }
        }
        
        /// <remarks/>
        public ECommonUnit measurement_unit {
            get {
                return this.measurement_unitField;
            }
            set {
                this.measurement_unitField = value;
            }
        }
        
        /// <remarks/>
        public decfloat temperature_value {
            get {
                return this.temperature_valueField;
            }
            set {
                this.temperature_valueField = value;
            }
        }
        
        /// <remarks/>
        public ECommonUnit temperature_unit {
            get {
                return this.temperature_unitField;
            }
            set {
                this.temperature_unitField = value;
            }
        }
        
        /// <remarks/>
        public string performed_by {
            get {
                return this.performed_byField;
            }
            set {
                this.performed_byField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class LimitSettings {
        
        /// <summary>
        /// Read from the &lt;limit&gt; element inside ResultMeasureData. The limits flag and the
        /// per-bound enable flags are stored independently: the setters never clear or require the
        /// bounds. A reader deciding whether a bound applies must check the flags itself.
        /// </summary>
        private bool limitsField;
        
        private bool lower_limit_enableField;
        
        private bool upper_limit_enableField;
        
        /// <summary>
        /// The bounds are unparsed decfloat text and are never compared. For example, a lower_limit
        /// of "7" and an upper_limit of "4" both load and serialize unchanged.
        /// </summary>
        private decfloat lower_limitField;
        
        private decfloat upper_limitField;
        
        /// <summary>
        /// The result bounds use the ECommonUnit enum for their unit, while the temperature bounds
        /// below use ETemperatureType.
        /// </summary>
        private ECommonUnit result_limit_unitField;
        
        private bool lower_limit_temperature_enableField;
        
        private bool upper_limit_temperature_enableField;
        
        /// <summary>
        /// The temperature bounds follow the same pattern as the result bounds: each has an enable
        /// flag and is stored as free text.
        /// </summary>
        private decfloat lower_limit_temperatureField;
        
        private decfloat upper_limit_temperatureField;
        
        /// <summary>
        /// This temperature_unit is typed ETemperatureType, unlike the ECommonUnit member of the
        /// same name in ResultMeasureResult.
        /// </summary>
        private ETemperatureType temperature_unitField;
        
        /// <remarks/>
        public bool limits {
            get {
                return this.limitsField;
            }
            set {
                this.limitsField = value;
            }
        }
        
        /// <remarks/>
        public bool lower_limit_enable {
            get {
                return this.lower_limit_enableField;
            }
            set {
                this.lower_limit_enableField = value;
            }
        }
        
        /// <remarks/>
        public bool upper_limit_enable {
            get {
                return this.upper_limit_enableField;
            }
            set {
                this.upper_limit_enableField = value;
            }
        }
        
        /// <remarks/>
        public decfloat lower_limit {
            get {
                return this.lower_limitField;
            }
            set {
                this.lower_limitField = value;
            }
        }
        
        /// <remarks/>
        public decfloat upper_limit {
            get {
                return this.upper_limitField;
            }
            set {
                this.upper_limitField = value;
            }
        }
        
        /// <remarks/>
        public ECommonUnit result_limit_unit {
            get {
                return this.result_limit_unitField;
            }
            set {
                this.result_limit_unitField = value;
            }
        }
        
        /// <remarks/>
        public bool lower_limit_temperature_enable {
            get {
                return this.lower_limit_temperature_enableField;
            }
            set {
                this.lower_limit_temperature_enableField = value;
            }
        }
        
        /// <remarks/>
        public bool upper_limit_temperature_enable {
            get {
                return this.upper_limit_temperature_enableField;
            }
            set {
                this.upper_limit_temperature_enableField = value;
            }
        }
        
        /// <remarks/>
        public decfloat lower_limit_temperature {
            get {
                return this.lower_limit_temperatureField;
            }
            set {
                this.lower_limit_temperatureField = value;
            }
        }
        
        /// <remarks/>
        public decfloat upper_limit_temperature {
            get {
                return this.upper_limit_temperatureField;
            }
            set {
                this.upper_limit_temperatureField = value;
            }
        }
        
        /// <remarks/>
        public ETemperatureType temperature_unit {
            get {
                return this.temperature_unitField;
            }
            set {
                this.temperature_unitField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class ResultMeasureData {
        
        /// <summary>
        /// Read from the &lt;measure_data&gt; child of a measurement. It holds the raw reading with
        /// its unit, the endpoint and stability state, the duration, the calibration values used,
        /// and a nested LimitSettings. None of these values is computed or cross-checked here.
        /// </summary>
        private decfloat raw_valueField;
        
        private ECommonUnit raw_value_unitField;
        
        /// <summary>
        /// This is a separate copy from ResultMeasureSettings.endpoint_type, read from this
        /// record's own &lt;endpoint_type&gt; element.
        /// </summary>
        private EEndpointType endpoint_typeField;
        
        private bool stable_statusField;
        
        /// <summary>
        /// The duration is an integer with no unit stated here. Unlike the settings' integer times,
        /// it sits under &lt;measure_data&gt;.
        /// </summary>
        private long measurement_durationField;
        
        /// <summary>
        /// The slope, offset and cell-constant values are kept as decfloat text. A reading can
        /// carry any subset of them, and each missing one is null.
        /// </summary>
        private decfloat used_slopeField;
        
        private decfloat used_offsetField;
        
        private decfloat used_cell_constant_valueField;
        
        /// <summary>
        /// The &lt;limit&gt; child maps to LimitSettings. When it is absent this stays null, so
        /// code reading limits must guard the whole object before checking its flags.
        /// </summary>
        private LimitSettings limitField;
        
        /// <remarks/>
        public decfloat raw_value {
            get {
                return this.raw_valueField;
            }
            set {
                this.raw_valueField = value;
            }
        }
        
        /// <remarks/>
        public ECommonUnit raw_value_unit {
            get {
                return this.raw_value_unitField;
            }
            set {
                this.raw_value_unitField = value;
            }
        }
        
        /// <remarks/>
        public EEndpointType endpoint_type {
            get {
                return this.endpoint_typeField;
            }
            set {
                this.endpoint_typeField = value;
            }
        }
        
        /// <remarks/>
        public bool stable_status {
            get {
                return this.stable_statusField;
            }
            set {
                this.stable_statusField = value;
            }
        }
        
        /// <remarks/>
        public long measurement_duration {
            get {
                return this.measurement_durationField;
            }
            set {
                this.measurement_durationField = value;
            }
        }
        
        /// <remarks/>
        public decfloat used_slope {
            get {
                return this.used_slopeField;
            }
            set {
                this.used_slopeField = value;
            }
        }
        
        /// <remarks/>
        public decfloat used_offset {
            get {
                return this.used_offsetField;
            }
            set {
                this.used_offsetField = value;
            }
        }
        
        /// <remarks/>
        public decfloat used_cell_constant_value {
            get {
                return this.used_cell_constant_valueField;
            }
            set {
                this.used_cell_constant_valueField = value;
            }
        }
        
        /// <remarks/>
        public LimitSettings limit {
            get {
                return this.limitField;
            }
            set {
                this.limitField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [global::System.Xml.Serialization.XmlRootAttribute("Settings", Namespace="tf", IsNullable=false)]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class MSettings {
        
        /// <summary>
        /// Root type of a method document. XmlSerializer reads it only from a root element named
        /// Settings in namespace "tf", and other roots throw InvalidOperationException on
        /// Deserialize. The method name and measurement type here are stored separately from the
        /// copies inside general, and nothing keeps the two in step.
        /// </summary>
        private string method_nameField;
        
        private EMeasurementType measurement_typeField;
        
        /// <summary>
        /// The seven sections below (general, configuration, conditioning, calibration,
        /// verification, measure and report) each map to an element of that name. Each is left null
        /// when its element is absent.
        /// </summary>
        private MFGeneralRecord generalField;
        
        private MFConfigurationRecord configurationField;
        
        private MFConditioningRecord conditioningField;
        
        private MFCalibrationRecord calibrationField;
        
        private MFVerificationRecord verificationField;
        
        private MFMeasureRecord measureField;
        
        private MFReportRecord reportField;
        
        /// <remarks/>
        public string method_name {
            get {
                return this.method_nameField;
            }
            set {
                this.method_nameField = value;
            }
        }
        
        /// <remarks/>
        public EMeasurementType measurement_type {
            get {
                return this.measurement_typeField;
            }
            set {
                this.measurement_typeField = value;
            }
        }
        
        /// <remarks/>
        public MFGeneralRecord general {
            get {
                return this.generalField;
            }
            set {
                this.generalField = value;
            }
        }
        
        /// <remarks/>
        public MFConfigurationRecord configuration {
            get {
                return this.configurationField;
            }
            set {
                this.configurationField = value;
            }
        }
        
        /// <remarks/>
        public MFConditioningRecord conditioning {
            get {
                return this.conditioningField;
            }
            set {
                this.conditioningField = value;
            }
        }
        
        /// <remarks/>
        public MFCalibrationRecord calibration {
            get {
                return this.calibrationField;
            }
            set {
                this.calibrationField = value;
            }
        }
        
        /// <remarks/>
        public MFVerificationRecord verification {
            get {
                return this.verificationField;
            }
            set {
                this.verificationField = value;
            }
        }
        
        /// <remarks/>
        public MFMeasureRecord measure {
            get {
                return this.measureField;
            }
            set {
                this.measureField = value;
            }
        }
        
        /// <remarks/>
        public MFReportRecord report {
            get {
                return this.reportField;
            }
            set {
                this.reportField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class MFGeneralRecord {
        
        /// <summary>
        /// The general section repeats method_name and measurement_type alongside author,
        /// timestamps, flags and a comment. Values set here do not flow to MSettings' top-level
        /// members, and values set there do not flow here.
        /// </summary>
        private EMeasurementType measurement_typeField;
        
        private string method_nameField;
        
        private string authorField;
        
        /// <summary>
        /// Both timestamps use the xs:dateTime conversion. Assigning a property never updates
        /// modified_on or modified_by, so they change only when a caller sets them.
        /// </summary>
        private System.DateTime created_onField;
        
        private System.DateTime modified_onField;
        
        private string modified_byField;
        
        /// <summary>
        /// The locked_method and is_predefined flags are stored only: no setter in these classes
        /// consults them before accepting a change.
        /// </summary>
        private bool locked_methodField;
        
        private bool is_predefinedField;
        
        private string commentField;
        
        /// <remarks/>
        public EMeasurementType measurement_type {
            get {
                return this.measurement_typeField;
            }
            set {
                this.measurement_typeField = value;
            }
        }
        
        /// <remarks/>
        public string method_name {
            get {
                return this.method_nameField;
            }
            set {
                this.method_nameField = value;
            }
        }
        
        /// <remarks/>
        public string author {
            get {
                return this.authorField;
            }
            set {
                this.authorField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime created_on {
            get {
                return this.created_onField;
            }
            set {
                this.created_onField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime modified_on {
            get {
                return this.modified_onField;
            }
            set {
                this.modified_onField = value;
            }
        }
        
        /// <remarks/>
        public string modified_by {
            get {
                return this.modified_byField;
            }
            set {
                this.modified_byField = value;
            }
        }
        
        /// <remarks/>
        public bool locked_method {
            get {
                return this.locked_methodField;
            }
            set {
                this.locked_methodField = value;
            }
        }
        
        /// <remarks/>
        public bool is_predefined {
            get {
                return this.is_predefinedField;
            }
            set {
                this.is_predefinedField = value;
            }
        }
        
        /// <remarks/>
        public string comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class MFConfigurationRecord {
        
        /// <summary>
        /// Configuration pairs a fixed temperature value (decfloat text) with its ETemperatureType
        /// unit and a capture-mode enum. The sample id is a string, and auto_sequential is a plain
        /// flag that nothing here acts on.
        /// </summary>
        private string sensor_nameField;
        
        private ETemperatureCapture temperature_capture_modeField;
        
        /// <summary>
        /// This temperature is free text, so "25" and "25.0" load as different strings even though
        /// they describe the same number.
        /// </summary>
        private decfloat temperatureField;
        
        private ETemperatureType temperature_unitField;
        
        private ETemperatureSensorType temperature_sensor_typeField;
        
        private string sample_idField;
        
        private bool auto_sequentialField;
        
        /// <remarks/>
        public string sensor_name {
            get {
                return this.sensor_nameField;
            }
            set {
                this.sensor_nameField = value;
            }
        }
        
        /// <remarks/>
        public ETemperatureCapture temperature_capture_mode {
            get {
                return this.temperature_capture_modeField;
            }
            set {
                this.temperature_capture_modeField = value;
            }
        }
        
        /// <remarks/>
        public decfloat temperature {
            get {
                return this.temperatureField;
            }
            set {
                this.temperatureField = value;
            }
        }
        
        /// <remarks/>
        public ETemperatureType temperature_unit {
            get {
                return this.temperature_unitField;
            }
            set {
                this.temperature_unitField = value;
            }
        }
        
        /// <remarks/>
        public ETemperatureSensorType temperature_sensor_type {
            get {
                return this.temperature_sensor_typeField;
            }
            set {
                this.temperature_sensor_typeField = value;
            }
        }
        
        /// <remarks/>
        public string sample_id {
            get {
                return this.sample_idField;
            }
            set {
                this.sample_idField = value;
            }
        }
        
        /// <remarks/>
        public bool auto_sequential {
            get {
                return this.auto_sequentialField;
            }
            set {
                this.auto_sequentialField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class MFConditioningRecord {
        
        /// <summary>
        /// Conditioning holds the stir and wait flags with their integer time and speed. As
        /// elsewhere, a false flag does not clear its companion values.
        /// </summary>
        private bool stirField;
        
        private long stirring_timeField;
        
        private long stirring_speedField;
        
        private bool waitField;
        
        private long wait_timeField;
        
        /// <summary>
        /// This flag is stored only. The calibration section below does not read it or change its
        /// own stir settings because of it.
        /// </summary>
        private bool use_conditioning_for_calibrationField;
        
        /// <remarks/>
        public bool stir {
            get {
                return this.stirField;
            }
            set {
                this.stirField = value;
            }
        }
        
        /// <remarks/>
        public long stirring_time {
            get {
                return this.stirring_timeField;
            }
            set {
                this.stirring_timeField = value;
            }
        }
        
        /// <remarks/>
        public long stirring_speed {
            get {
                return this.stirring_speedField;
            }
            set {
                this.stirring_speedField = value;
            }
        }
        
        /// <remarks/>
        public bool wait {
            get {
                return this.waitField;
            }
            set {
                this.waitField = value;
            }
        }
        
        /// <remarks/>
        public long wait_time {
            get {
                return this.wait_timeField;
            }
            set {
                this.wait_timeField = value;
            }
        }
        
        /// <remarks/>
        public bool use_conditioning_for_calibration {
            get {
                return this.use_conditioning_for_calibrationField;
            }
            set {
                this.use_conditioning_for_calibrationField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class MFCalibrationRecord {
        
        /// <summary>
        /// The calibration section mixes flags, enums, integers and a list of buffer references.
        /// The reminder is described by three separate members: a flag, an ETimeUnit unit and an
        /// integer span.
        /// </summary>
        private bool auto_buffer_recognitionField;
        
        private EIonUnitType ion_standard_unitField;
        
        private bool use_manual_cell_constantField;
        
        /// <summary>
        /// Serialized as a &lt;buffers_standards&gt; wrapper with one &lt;ArrayofBuffers&gt;
        /// element per MethodBufferStandardRecord. A missing wrapper leaves the array null.
        /// Duplicate entries load as separate items, since nothing compares them.
        /// </summary>
        private MethodBufferStandardRecord[] buffers_standardsField;
        
        private bool check_buffer_lot_numberField;
        
        private ECalibrationMode calibration_modeField;
        
        private bool stirField;
        
        private long stirring_speedField;
        
        /// <summary>
        /// With calibration_reminder false, the unit and span are still read and written. They hold
        /// their defaults (the enum's zero value and 0) when absent.
        /// </summary>
        private bool calibration_reminderField;
        
        private ETimeUnit calibration_reminder_unitField;
        
        private long calibration_reminder_spanField;
        
        /// <remarks/>
        public bool auto_buffer_recognition {
            get {
                return this.auto_buffer_recognitionField;
            }
            set {
                this.auto_buffer_recognitionField = value;
            }
        }
        
        /// <remarks/>
        public EIonUnitType ion_standard_unit {
            get {
                return this.ion_standard_unitField;
            }
            set {
                this.ion_standard_unitField = value;
            }
        }
        
        /// <remarks/>
        public bool use_manual_cell_constant {
            get {
                return this.use_manual_cell_constantField;
            }
            set {
                this.use_manual_cell_constantField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlArrayItemAttribute("ArrayofBuffers")]
        public MethodBufferStandardRecord[] buffers_standards {
            get {
                return this.buffers_standardsField;
            }
            set {
                this.buffers_standardsField = value;
            }
        }
        
        /// <remarks/>
        public bool check_buffer_lot_number {
            get {
                return this.check_buffer_lot_numberField;
            }
            set {
                this.check_buffer_lot_numberField = value;
            }
        }
        
        /// <remarks/>
        public ECalibrationMode calibration_mode {
            get {
                return this.calibration_modeField;
            }
            set {
                this.calibration_modeField = value;
            }
        }
        
        /// <remarks/>
        public bool stir {
            get {
                return this.stirField;
            }
            set {
                this.stirField = value;
            }
        }
        
        /// <remarks/>
        public long stirring_speed {
            get {
                return this.stirring_speedField;
            }
            set {
                this.stirring_speedField = value;
            }
        }
        
        /// <remarks/>
        public bool calibration_reminder {
            get {
                return this.calibration_reminderField;
            }
            set {
                this.calibration_reminderField = value;
            }
        }
        
        /// <remarks/>
        public ETimeUnit calibration_reminder_unit {
            get {
                return this.calibration_reminder_unitField;
            }
            set {
                this.calibration_reminder_unitField = value;
            }
        }
        
        /// <remarks/>
        public long calibration_reminder_span {
            get {
                return this.calibration_reminder_spanField;
            }
            set {
                this.calibration_reminder_spanField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class MethodBufferStandardRecord {
        
        /// <summary>
        /// A buffer or standard is referred to only by its group and record names, both plain
        /// strings. Neither is resolved or validated here, so a missing child element simply leaves
        /// that name null.
        /// </summary>
        private string group_nameField;
        
        private string record_nameField;
        
        /// <remarks/>
        public string group_name {
            get {
                return this.group_nameField;
            }
            set {
                // Any string is accepted, including null and an empty string.
                this.group_nameField = value;
            }
        }
        
        /// <remarks/>
        public string record_name {
            get {
                return this.record_nameField;
            }
            set {
                this.record_nameField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="tf")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public partial class MFVerificationRecord {
        
        /// <summary>
        /// Verification names a single buffer or standard record as an element, not an array. The
        /// reference value and criterion are decfloat text that is never compared here, followed by
        /// a reminder described by the same flag, unit and span trio as in calibration.
        /// </summary>
        private MethodBufferStandardRecord verification_buffer_standardField;
        
        private bool check_buffer_lot_numberField;
        
        private decfloat reference_sample_valueField;
        
        /// <summary>
        /// The criterion stays text, so a threshold such as "0.05" is not applied to anything in
        /// these classes.
        /// </summary>
        private decfloat verification_criteriaField;
        
        private bool verification_reminderField;
        
        private ETimeUnit verification_reminder_unitField;
        
        /// <summary>
        /// The span is an integer read with XmlConvert rules. Fractional text makes the whole
        /// &lt;Settings&gt; document fail to deserialize.
        /// </summary>
        private long verification_reminder_spanField;
        
        /// <remarks/>
        public MethodBufferStandardRecord verification_buffer_standard {
            get {
                return this.verification_buffer_standardField;
            }
            set {
                this.verification_buffer_standardField = value;
            }
        }
        
        /// <remarks/>
        public bool check_buffer_lot_number {
            get {
                return this.check_buffer_lot_numberField;
            }
            set {
                this.check_buffer_lot_numberField = value;
            }
        }
        
        /// <remarks/>
        public decfloat reference_sample_value {
            get {
                return this.reference_sample_valueField;
            }
            set {
                this.reference_sample_valueField = value;
            }
        }
        
        /// <remarks/>
        public decfloat verification_criteria {
            get {
                return this.verification_criteriaField;
            }
            set {
                this.verification_criteriaField = value;
            }
        }
        
        /// <remarks/>
        public bool verification_reminder {
            get {
                return this.verification_reminderField;
            }
            set {
                this.verification_reminderField = value;
            }
        }
        
        /// <remarks/>
        public ETimeUnit verification_reminder_unit {
            get {
                return this.verification_reminder_unitField;
            }
            set {
                this.verification_reminder_unitField = value;
            }
        }
        
        /// <remarks/>
        public long verification_reminder_span {
            get {
                return this.verification_reminder_spanField;
            }
            set {
                this.verification_reminder_spanField = value;
            }
        }
    }
}

#pragma warning restore 1591
