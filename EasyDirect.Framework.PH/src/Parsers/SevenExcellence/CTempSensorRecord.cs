namespace EasyDirect.Framework.PH.Parsers.SevenExcellence {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "LancePlatform")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "LancePlatform", IsNullable = false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class TempSensorRecord {

        private string m_uuidField;

        private string m_sensorSerialNumberField;

        private string m_sensorIDField;

        private ESensorClass m_sensorClassField;

        private System.DateTime m_initialOperationDateField;

        private bool m_isObservedField;

        private int numberOfEntriesField;

        private bool m_monitorLifeSpanField;

        private short m_lifeSpanField;

        private System.DateTime m_expiryDateLifeSpanField;

        private bool m_monitorUsableLifeField;

        private System.DateTime m_expiryDateUsableLifeField;

        private ETimeUnit m_usableLifeTimePeriodField;

        private int m_usableLifeField;

        private TempSensorCalRecord m_initialCalRecordField;

        private TempSensorCalRecord[] m_sensorCalHistoryField;

        public string m_uuid {
            get {
                return this.m_uuidField;
            }
            set {
                this.m_uuidField = value;
            }
        }

        public string m_sensorSerialNumber {
            get {
                return this.m_sensorSerialNumberField;
            }
            set {
                this.m_sensorSerialNumberField = value;
            }
        }

        public string m_sensorID {
            get {
                return this.m_sensorIDField;
            }
            set {
                this.m_sensorIDField = value;
            }
        }

        public ESensorClass m_sensorClass {
            get {
                return this.m_sensorClassField;
            }
            set {
                this.m_sensorClassField = value;
            }
        }

        public System.DateTime m_initialOperationDate {
            get {
                return this.m_initialOperationDateField;
            }
            set {
                this.m_initialOperationDateField = value;
            }
        }

        public bool m_isObserved {
            get {
                return this.m_isObservedField;
            }
            set {
                this.m_isObservedField = value;
            }
        }

        public int numberOfEntries {
            get {
                return this.numberOfEntriesField;
            }
            set {
                this.numberOfEntriesField = value;
            }
        }

        public bool m_monitorLifeSpan {
            get {
                return this.m_monitorLifeSpanField;
            }
            set {
                this.m_monitorLifeSpanField = value;
            }
        }

        public short m_lifeSpan {
            get {
                return this.m_lifeSpanField;
            }
            set {
                this.m_lifeSpanField = value;
            }
        }

        public System.DateTime m_expiryDateLifeSpan {
            get {
                return this.m_expiryDateLifeSpanField;
            }
            set {
                this.m_expiryDateLifeSpanField = value;
            }
        }

        public bool m_monitorUsableLife {
            get {
                return this.m_monitorUsableLifeField;
            }
            set {
                this.m_monitorUsableLifeField = value;
            }
        }

        public System.DateTime m_expiryDateUsableLife {
            get {
                return this.m_expiryDateUsableLifeField;
            }
            set {
                this.m_expiryDateUsableLifeField = value;
            }
        }

        public ETimeUnit m_usableLifeTimePeriod {
            get {
                return this.m_usableLifeTimePeriodField;
            }
            set {
                this.m_usableLifeTimePeriodField = value;
            }
        }

        public int m_usableLife {
            get {
                return this.m_usableLifeField;
            }
            set {
                this.m_usableLifeField = value;
            }
        }

        public TempSensorCalRecord m_initialCalRecord {
            get {
                return this.m_initialCalRecordField;
            }
            set {
                this.m_initialCalRecordField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfTempSensorCalRecord")]
        public TempSensorCalRecord[] m_sensorCalHistory {
            get {
                return this.m_sensorCalHistoryField;
            }
            set {
                this.m_sensorCalHistoryField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "LancePlatform")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "LancePlatform", IsNullable = false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class TempSensorCalRecord {

        private string m_calProcedureField;

        private System.DateTime m_calDateField;

        private string m_calCreatorField;

        private TempCalPointData[] m_sensorCalPointsField;

        public string m_calProcedure {
            get {
                return this.m_calProcedureField;
            }
            set {
                this.m_calProcedureField = value;
            }
        }

        public System.DateTime m_calDate {
            get {
                return this.m_calDateField;
            }
            set {
                this.m_calDateField = value;
            }
        }

        public string m_calCreator {
            get {
                return this.m_calCreatorField;
            }
            set {
                this.m_calCreatorField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfTempCalPointData")]
        public TempCalPointData[] m_sensorCalPoints {
            get {
                return this.m_sensorCalPointsField;
            }
            set {
                this.m_sensorCalPointsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "LancePlatform")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "LancePlatform", IsNullable = false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class TempCalPointData {

        private ETempSignalType m_signalField;

        private decfloat m_measuredValueField;

        private decfloat m_adjustedValueField;

        public ETempSignalType m_signal {
            get {
                return this.m_signalField;
            }
            set {
                this.m_signalField = value;
            }
        }

        public decfloat m_measuredValue {
            get {
                return this.m_measuredValueField;
            }
            set {
                this.m_measuredValueField = value;
            }
        }

        public decfloat m_adjustedValue {
            get {
                return this.m_adjustedValueField;
            }
            set {
                this.m_adjustedValueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "LancePlatform")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "LancePlatform", IsNullable = false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class ArrayOfTempCalPointData {

        private TempCalPointData[] arrayOfTempCalPointData1Field;

        [System.Xml.Serialization.XmlElementAttribute("ArrayOfTempCalPointData", IsNullable = true)]
        public TempCalPointData[] ArrayOfTempCalPointData1 {
            get {
                return this.arrayOfTempCalPointData1Field;
            }
            set {
                this.arrayOfTempCalPointData1Field = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "LancePlatform")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "LancePlatform", IsNullable = false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class ArrayOfTempSensorCalRecord {

        private TempSensorCalRecord[] arrayOfTempSensorCalRecord1Field;

        [System.Xml.Serialization.XmlElementAttribute("ArrayOfTempSensorCalRecord", IsNullable = true)]
        public TempSensorCalRecord[] ArrayOfTempSensorCalRecord1 {
            get {
                return this.arrayOfTempSensorCalRecord1Field;
            }
            set {
                this.arrayOfTempSensorCalRecord1Field = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "LancePlatform")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "LancePlatform", IsNullable = false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class RedoxSensorRecord {

        private string m_uuidField;

        private string m_sensorSerialNumberField;

        private string m_sensorIDField;

        private ESensorClass m_sensorClassField;

        private System.DateTime m_initialOperationDateField;

        private bool m_isObservedField;

        private int numberOfEntriesField;

        private string resource_name_1Field;

        private bool m_monitorLifeSpanField;

        private short m_lifeSpanField;

        private System.DateTime m_expiryDateLifeSpanField;

        private string resource_name_2Field;

        private bool m_monitorUsableLifeField;

        private System.DateTime m_expiryDateUsableLifeField;

        private ETimeUnit m_usableLifeTimePeriodField;

        private int m_usableLifeField;

        private TempSensorCalRecord m_initialCalRecordField;

        private TempSensorCalRecord[] m_sensorCalHistoryField;

        public string m_uuid {
            get {
                return this.m_uuidField;
            }
            set {
                this.m_uuidField = value;
            }
        }

        public string m_sensorSerialNumber {
            get {
                return this.m_sensorSerialNumberField;
            }
            set {
                this.m_sensorSerialNumberField = value;
            }
        }

        public string m_sensorID {
            get {
                return this.m_sensorIDField;
            }
            set {
                this.m_sensorIDField = value;
            }
        }

        public ESensorClass m_sensorClass {
            get {
                return this.m_sensorClassField;
            }
            set {
                this.m_sensorClassField = value;
            }
        }

        public System.DateTime m_initialOperationDate {
            get {
                return this.m_initialOperationDateField;
            }
            set {
                this.m_initialOperationDateField = value;
            }
        }

        public bool m_isObserved {
            get {
                return this.m_isObservedField;
            }
            set {
                this.m_isObservedField = value;
            }
        }

        public int numberOfEntries {
            get {
                return this.numberOfEntriesField;
            }
            set {
                this.numberOfEntriesField = value;
            }
        }

        public string resource_name_1 {
            get {
                return this.resource_name_1Field;
            }
            set {
                this.resource_name_1Field = value;
            }
        }

        public bool m_monitorLifeSpan {
            get {
                return this.m_monitorLifeSpanField;
            }
            set {
                this.m_monitorLifeSpanField = value;
            }
        }

        public short m_lifeSpan {
            get {
                return this.m_lifeSpanField;
            }
            set {
                this.m_lifeSpanField = value;
            }
        }

        public System.DateTime m_expiryDateLifeSpan {
            get {
                return this.m_expiryDateLifeSpanField;
            }
            set {
                this.m_expiryDateLifeSpanField = value;
            }
        }

        public string resource_name_2 {
            get {
                return this.resource_name_2Field;
            }
            set {
                this.resource_name_2Field = value;
            }
        }

        public bool m_monitorUsableLife {
            get {
                return this.m_monitorUsableLifeField;
            }
            set {
                this.m_monitorUsableLifeField = value;
            }
        }

        public System.DateTime m_expiryDateUsableLife {
            get {
                return this.m_expiryDateUsableLifeField;
            }
            set {
                this.m_expiryDateUsableLifeField = value;
            }
        }

        public ETimeUnit m_usableLifeTimePeriod {
            get {
                return this.m_usableLifeTimePeriodField;
            }
            set {
                this.m_usableLifeTimePeriodField = value;
            }
        }

        public int m_usableLife {
            get {
                return this.m_usableLifeField;
            }
            set {
                this.m_usableLifeField = value;
            }
        }

        public TempSensorCalRecord m_initialCalRecord {
            get {
                return this.m_initialCalRecordField;
            }
            set {
                this.m_initialCalRecordField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfTempSensorCalRecord")]
        public TempSensorCalRecord[] m_sensorCalHistory {
            get {
                return this.m_sensorCalHistoryField;
            }
            set {
                this.m_sensorCalHistoryField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "LancePlatform")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "LancePlatform", IsNullable = false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class BufStdGrpRecord {

        private string m_uuidField;

        private bool m_predefinedField;

        private EBufStdType m_typeField;

        private short m_phBufGrpClassField;

        private string m_nameField;

        private decfloat m_refTempField;

        private ECommonUnit m_iseUnitField;

        private bool m_usePredefinedStdField;

        private BufStdRecord[] m_buffersField;

        public string m_uuid {
            get {
                return this.m_uuidField;
            }
            set {
                this.m_uuidField = value;
            }
        }

        public bool m_predefined {
            get {
                return this.m_predefinedField;
            }
            set {
                this.m_predefinedField = value;
            }
        }

        public EBufStdType m_type {
            get {
                return this.m_typeField;
            }
            set {
                this.m_typeField = value;
            }
        }

        public short m_phBufGrpClass {
            get {
                return this.m_phBufGrpClassField;
            }
            set {
                this.m_phBufGrpClassField = value;
            }
        }

        public string m_name {
            get {
                return this.m_nameField;
            }
            set {
                this.m_nameField = value;
            }
        }

        public decfloat m_refTemp {
            get {
                return this.m_refTempField;
            }
            set {
                this.m_refTempField = value;
            }
        }

        public ECommonUnit m_iseUnit {
            get {
                return this.m_iseUnitField;
            }
            set {
                this.m_iseUnitField = value;
            }
        }

        public bool m_usePredefinedStd {
            get {
                return this.m_usePredefinedStdField;
            }
            set {
                this.m_usePredefinedStdField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfBufStdRecord")]
        public BufStdRecord[] m_buffers {
            get {
                return this.m_buffersField;
            }
            set {
                this.m_buffersField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "LancePlatform")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "LancePlatform", IsNullable = false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class BufStdRecord {

        private decfloat m_valueAtRefTempField;

        private ECommonUnit m_condUnitField;

        private short m_cndStdClassField;

        private BufStdTempRelatedValue[] m_bufStdTempRelatedValuesField;

        public decfloat m_valueAtRefTemp {
            get {
                return this.m_valueAtRefTempField;
            }
            set {
                this.m_valueAtRefTempField = value;
            }
        }

        public ECommonUnit m_condUnit {
            get {
                return this.m_condUnitField;
            }
            set {
                this.m_condUnitField = value;
            }
        }

        public short m_cndStdClass {
            get {
                return this.m_cndStdClassField;
            }
            set {
                this.m_cndStdClassField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfBufStdTempRelatedValue")]
        public BufStdTempRelatedValue[] m_bufStdTempRelatedValues {
            get {
                return this.m_bufStdTempRelatedValuesField;
            }
            set {
                this.m_bufStdTempRelatedValuesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "LancePlatform")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "LancePlatform", IsNullable = false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class BufStdTempRelatedValue {

        private decfloat m_tempField;

        private decfloat m_valueField;

        public decfloat m_temp {
            get {
                return this.m_tempField;
            }
            set {
                this.m_tempField = value;
            }
        }

        public decfloat m_value {
            get {
                return this.m_valueField;
            }
            set {
                this.m_valueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "LancePlatform")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "LancePlatform", IsNullable = false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class ArrayOfBufStdTempRelatedValue {

        private BufStdTempRelatedValue[] arrayOfBufStdTempRelatedValue1Field;

        [System.Xml.Serialization.XmlElementAttribute("ArrayOfBufStdTempRelatedValue", IsNullable = true)]
        public BufStdTempRelatedValue[] ArrayOfBufStdTempRelatedValue1 {
            get {
                return this.arrayOfBufStdTempRelatedValue1Field;
            }
            set {
                this.arrayOfBufStdTempRelatedValue1Field = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "LancePlatform")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "LancePlatform", IsNullable = false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class ArrayOfBufStdRecord {

        private BufStdRecord[] arrayOfBufStdRecord1Field;

        [System.Xml.Serialization.XmlElementAttribute("ArrayOfBufStdRecord", IsNullable = true)]
        public BufStdRecord[] ArrayOfBufStdRecord1 {
            get {
                return this.arrayOfBufStdRecord1Field;
            }
            set {
                this.arrayOfBufStdRecord1Field = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "LancePlatform")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "LancePlatform", IsNullable = false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class TableRecord {

        private string m_uuidField;

        private bool m_predefinedField;

        private string m_tableNameField;

        private string m_inputField;

        private string m_outputField;

        private EFitType m_fitTypeField;

        private string m_commentField;

        private TableValueRecord[] m_tableValuesField;

        public string m_uuid {
            get {
                return this.m_uuidField;
            }
            set {
                this.m_uuidField = value;
            }
        }

        public bool m_predefined {
            get {
                return this.m_predefinedField;
            }
            set {
                this.m_predefinedField = value;
            }
        }

        public string m_tableName {
            get {
                return this.m_tableNameField;
            }
            set {
                this.m_tableNameField = value;
            }
        }

        public string m_input {
            get {
                return this.m_inputField;
            }
            set {
                this.m_inputField = value;
            }
        }

        public string m_output {
            get {
                return this.m_outputField;
            }
            set {
                this.m_outputField = value;
            }
        }

        public EFitType m_fitType {
            get {
                return this.m_fitTypeField;
            }
            set {
                this.m_fitTypeField = value;
            }
        }

        public string m_comment {
            get {
                return this.m_commentField;
            }
            set {
                this.m_commentField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfTableValueRecord")]
        public TableValueRecord[] m_tableValues {
            get {
                return this.m_tableValuesField;
            }
            set {
                this.m_tableValuesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "LancePlatform")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "LancePlatform", IsNullable = false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class TableValueRecord {

        private decfloat m_inputValueField;

        private decfloat m_outputValueField;

        public decfloat m_inputValue {
            get {
                return this.m_inputValueField;
            }
            set {
                this.m_inputValueField = value;
            }
        }

        public decfloat m_outputValue {
            get {
                return this.m_outputValueField;
            }
            set {
                this.m_outputValueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "LancePlatform")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "LancePlatform", IsNullable = false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class ArrayOfTableValueRecord {

        private TableValueRecord[] arrayOfTableValueRecord1Field;

        [System.Xml.Serialization.XmlElementAttribute("ArrayOfTableValueRecord", IsNullable = true)]
        public TableValueRecord[] ArrayOfTableValueRecord1 {
            get {
                return this.arrayOfTableValueRecord1Field;
            }
            set {
                this.arrayOfTableValueRecord1Field = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "LancePlatform")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "LancePlatform", IsNullable = false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class ModuleRecord {

        private string m_moduleNameField;

        private EModuleID m_moduleIDField;

        private EGModuleType m_moduleTypeField;

        private string m_serialNumberField;

        private string m_softwareVersionField;

        private bool m_isActivedField;

        private string m_sensorIDField;

        private string m_sensorUUIDField;

        private ESensorType m_sensorTypeField;

        private ESensorClass m_sensorClassField;

        private System.DateTime m_calDateField;

        private string m_calCreatorField;

        private string m_temperatureSensorIDField;

        private string m_temperatureSensorUUIDField;

        private bool m_printField;

        private EReportFormat m_printFormatField;

        private bool m_stirFlagField;

        private short m_stirSpeedField;

        private bool m_reportValueCalculationField;

        private bool m_reportDataField;

        private bool m_reportInfoField;

        public string m_moduleName {
            get {
                return this.m_moduleNameField;
            }
            set {
                this.m_moduleNameField = value;
            }
        }

        public EModuleID m_moduleID {
            get {
                return this.m_moduleIDField;
            }
            set {
                this.m_moduleIDField = value;
            }
        }

        public EGModuleType m_moduleType {
            get {
                return this.m_moduleTypeField;
            }
            set {
                this.m_moduleTypeField = value;
            }
        }

        public string m_serialNumber {
            get {
                return this.m_serialNumberField;
            }
            set {
                this.m_serialNumberField = value;
            }
        }

        public string m_softwareVersion {
            get {
                return this.m_softwareVersionField;
            }
            set {
                this.m_softwareVersionField = value;
            }
        }

        public bool m_isActived {
            get {
                return this.m_isActivedField;
            }
            set {
                this.m_isActivedField = value;
            }
        }

        public string m_sensorID {
            get {
                return this.m_sensorIDField;
            }
            set {
                this.m_sensorIDField = value;
            }
        }

        public string m_sensorUUID {
            get {
                return this.m_sensorUUIDField;
            }
            set {
                this.m_sensorUUIDField = value;
            }
        }

        public ESensorType m_sensorType {
            get {
                return this.m_sensorTypeField;
            }
            set {
                this.m_sensorTypeField = value;
            }
        }

        public ESensorClass m_sensorClass {
            get {
                return this.m_sensorClassField;
            }
            set {
                this.m_sensorClassField = value;
            }
        }

        public System.DateTime m_calDate {
            get {
                return this.m_calDateField;
            }
            set {
                this.m_calDateField = value;
            }
        }

        public string m_calCreator {
            get {
                return this.m_calCreatorField;
            }
            set {
                this.m_calCreatorField = value;
            }
        }

        public string m_temperatureSensorID {
            get {
                return this.m_temperatureSensorIDField;
            }
            set {
                this.m_temperatureSensorIDField = value;
            }
        }

        public string m_temperatureSensorUUID {
            get {
                return this.m_temperatureSensorUUIDField;
            }
            set {
                this.m_temperatureSensorUUIDField = value;
            }
        }

        public bool m_print {
            get {
                return this.m_printField;
            }
            set {
                this.m_printField = value;
            }
        }

        public EReportFormat m_printFormat {
            get {
                return this.m_printFormatField;
            }
            set {
                this.m_printFormatField = value;
            }
        }

        public bool m_stirFlag {
            get {
                return this.m_stirFlagField;
            }
            set {
                this.m_stirFlagField = value;
            }
        }

        public short m_stirSpeed {
            get {
                return this.m_stirSpeedField;
            }
            set {
                this.m_stirSpeedField = value;
            }
        }

        public bool m_reportValueCalculation {
            get {
                return this.m_reportValueCalculationField;
            }
            set {
                this.m_reportValueCalculationField = value;
            }
        }

        public bool m_reportData {
            get {
                return this.m_reportDataField;
            }
            set {
                this.m_reportDataField = value;
            }
        }

        public bool m_reportInfo {
            get {
                return this.m_reportInfoField;
            }
            set {
                this.m_reportInfoField = value;
            }
        }
    }
}
