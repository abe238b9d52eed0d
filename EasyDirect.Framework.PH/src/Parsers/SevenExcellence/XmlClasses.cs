using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace="LancePlatform", IsNullable=false)]
	[ExcludeFromCodeCoverage]
	public class MFTitleRecord {
		private EMethodType m_methodTypeIDField;
		
		private string m_methodIDField;
		
		private string m_methodTitleField;
		
		private string m_methodCreatedUserField;
		
		private System.DateTime m_methodCreatedTimeField;
		
		private string m_methodModifiedUserField;
		
		private System.DateTime m_methodModifiedTimeField;
		
		private bool m_methodProtectedField;
		
		private bool m_methodSOPFlagField;
		
		private string m_methodSOPTextField;
		
		public EMethodType m_methodTypeID {
			get {
				return this.m_methodTypeIDField;
			}
			set {
				this.m_methodTypeIDField = value;
			}
		}

		public string m_methodID {
			get {
				return this.m_methodIDField;
			}
			set {
				this.m_methodIDField = value;
			}
		}
		
		public string m_methodTitle {
			get {
				return this.m_methodTitleField;
			}
			set {
				this.m_methodTitleField = value;
			}
		}
		
		public string m_methodCreatedUser {
			get {
				return this.m_methodCreatedUserField;
			}
			set {
				this.m_methodCreatedUserField = value;
			}
		}
		
		public System.DateTime m_methodCreatedTime {
			get {
				return this.m_methodCreatedTimeField;
			}
			set {
				this.m_methodCreatedTimeField = value;
			}
		}
		
		public string m_methodModifiedUser {
			get {
				return this.m_methodModifiedUserField;
			}
			set {
				this.m_methodModifiedUserField = value;
			}
		}
		
		public System.DateTime m_methodModifiedTime {
			get {
				return this.m_methodModifiedTimeField;
			}
			set {
				this.m_methodModifiedTimeField = value;
			}
		}
		
		public bool m_methodProtected {
			get {
				return this.m_methodProtectedField;
			}
			set {
				this.m_methodProtectedField = value;
			}
		}
		
		public bool m_methodSOPFlag {
			get {
				return this.m_methodSOPFlagField;
			}
			set {
				this.m_methodSOPFlagField = value;
			}
		}
		
		public string m_methodSOPText {
			get {
				return this.m_methodSOPTextField;
			}
			set {
				this.m_methodSOPTextField = value;
			}
		}
	}
	
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace="LancePlatform")]
	[XmlRoot(Namespace="LancePlatform", IsNullable=false)]
	[ExcludeFromCodeCoverage]
	public class ResultInfoRecord
	{
	   public short m_moduleType {
			get {
				return this.m_moduleTypeField;
			}
			set {
				this.m_moduleTypeField = value;
			}
		}
		
		private short m_moduleTypeField;
		
		private string m_moduleSNField;
		
		private short m_sensorTypeField;
		
		private short m_sensorClassField;
		
		private string m_sensorNameField;
		
		private short m_eIonTypeField;
		
		private short m_eIonChargeField;
		
		private decfloat m_ionMolarMassField;
		
		private System.DateTime m_calDateField;
		
		private string m_calCreatorField;
		
		private short m_eTemperatureCaptureField;
		
		private string m_tempSensorField;
		
		public string m_moduleSN {
			get {
				return this.m_moduleSNField;
			}
			set {
				this.m_moduleSNField = value;
			}
		}
		
		public short m_sensorType {
			get {
				return this.m_sensorTypeField;
			}
			set {
				this.m_sensorTypeField = value;
			}
		}
		
		public short m_sensorClass {
			get {
				return this.m_sensorClassField;
			}
			set {
				this.m_sensorClassField = value;
			}
		}
		
		public string m_sensorName {
			get {
				return this.m_sensorNameField;
			}
			set {
				this.m_sensorNameField = value;
			}
		}

		public short m_eIonType
		{
			get
			{
				return this.m_eIonTypeField;
			}
			set
			{
				this.m_eIonTypeField = value;
			}
		}

		public short m_eIonCharge {
			get {
				return this.m_eIonChargeField;
			}
			set {
				this.m_eIonChargeField = value;
			}
		}

		public decfloat m_ionMolarMass {
			get {
				return this.m_ionMolarMassField;
			}
			set {
				this.m_ionMolarMassField = value;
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
		
		public short m_eTemperatureCapture {
			get {
				return this.m_eTemperatureCaptureField;
			}
			set {
				this.m_eTemperatureCaptureField = value;
			}
		}
		
		public string m_tempSensor {
			get {
				return this.m_tempSensorField;
			}
			set {
				this.m_tempSensorField = value;
			}
		}
	}
	
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace="LancePlatform", IsNullable=false)]
	[ExcludeFromCodeCoverage]
	public class MFConfigurationRecord {
		
		private ResultInfoRecord[] m_resultInfosField;
		
		private EMeasurementType m_measType1Field;
		
		private string m_sensor1Field;
		
		private ETemperatureCapture m_tempCapture1Field;
		
		private string m_tempSensor1Field;
		
		private EBarometricCapture m_barometricCapture1Field;
		
		private EMeasurementType m_measType2Field;
		
		private string m_sensor2Field;
		
		private ETemperatureCapture m_tempCapture2Field;
		
		private string m_tempSensor2Field;
		
		private EBarometricCapture m_barometricCapture2Field;
		
		private EMeasurementType m_measType3Field;
		
		private string m_sensor3Field;
		
		private ETemperatureCapture m_tempCapture3Field;
		
		private string m_tempSensor3Field;
		
		private EBarometricCapture m_barometricCapture3Field;
		
		private bool m_overlapTempCaptureFlagField;
		
		private EMeasIndex m_measIDForUsedTemperatureField;
		
		private bool m_isAutomationField;
		
		private bool m_isRadioClockTimeField;
		
		public EMeasurementType m_measType1 {
			get {
				return this.m_measType1Field;
			}
			set {
				this.m_measType1Field = value;
			}
		}
		
		public string m_sensor1 {
			get {
				return this.m_sensor1Field;
			}
			set {
				this.m_sensor1Field = value;
			}
		}
		
		public ETemperatureCapture m_tempCapture1 {
			get {
				return this.m_tempCapture1Field;
			}
			set {
				this.m_tempCapture1Field = value;
			}
		}
		
		public string m_tempSensor1 {
			get {
				return this.m_tempSensor1Field;
			}
			set {
				this.m_tempSensor1Field = value;
			}
		}

		[XmlArrayItem("ArrayOfResultInfoRecord")]
		public ResultInfoRecord[] m_resultInfos
		{
			get
			{
				return this.m_resultInfosField;
			}
			set
			{
				this.m_resultInfosField = value;
			}
		}

		public EBarometricCapture m_barometricCapture1 {
			get {
				return this.m_barometricCapture1Field;
			}
			set {
				this.m_barometricCapture1Field = value;
			}
		}
		
		public EMeasurementType m_measType2 {
			get {
				return this.m_measType2Field;
			}
			set {
				this.m_measType2Field = value;
			}
		}
		
		public string m_sensor2 {
			get {
				return this.m_sensor2Field;
			}
			set {
				this.m_sensor2Field = value;
			}
		}
		
		public ETemperatureCapture m_tempCapture2 {
			get {
				return this.m_tempCapture2Field;
			}
			set {
				this.m_tempCapture2Field = value;
			}
		}
		
		public string m_tempSensor2 {
			get {
				return this.m_tempSensor2Field;
			}
			set {
				this.m_tempSensor2Field = value;
			}
		}
		
		public EBarometricCapture m_barometricCapture2 {
			get {
				return this.m_barometricCapture2Field;
			}
			set {
				this.m_barometricCapture2Field = value;
			}
		}
		
		public EMeasurementType m_measType3 {
			get {
				return this.m_measType3Field;
			}
			set {
				this.m_measType3Field = value;
			}
		}
		
		public string m_sensor3 {
			get {
				return this.m_sensor3Field;
			}
			set {
				this.m_sensor3Field = value;
			}
		}
		
		public ETemperatureCapture m_tempCapture3 {
			get {
				return this.m_tempCapture3Field;
			}
			set {
				this.m_tempCapture3Field = value;
			}
		}
		
		public string m_tempSensor3 {
			get {
				return this.m_tempSensor3Field;
			}
			set {
				this.m_tempSensor3Field = value;
			}
		}
		
		public EBarometricCapture m_barometricCapture3 {
			get {
				return this.m_barometricCapture3Field;
			}
			set {
				this.m_barometricCapture3Field = value;
			}
		}
		
		public bool m_overlapTempCaptureFlag {
			get {
				return this.m_overlapTempCaptureFlagField;
			}
			set {
				this.m_overlapTempCaptureFlagField = value;
			}
		}
		
		public EMeasIndex m_measIDForUsedTemperature {
			get {
				return this.m_measIDForUsedTemperatureField;
			}
			set {
				this.m_measIDForUsedTemperatureField = value;
			}
		}
		
		public bool m_isAutomation {
			get {
				return this.m_isAutomationField;
			}
			set {
				this.m_isAutomationField = value;
			}
		}

		public bool m_isRadioClockTime {
			get {
				return this.m_isRadioClockTimeField;
			}
			set {
				this.m_isRadioClockTimeField = value;
			}
		}
	}
	
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace="LancePlatform")]
	[XmlRoot(Namespace="LancePlatform", IsNullable=false)]
	[ExcludeFromCodeCoverage]
	public class ArrayOfResultInfoRecord
	{
		
		private ResultInfoRecord[] arrayOfResultInfoRecord1Field;

		[XmlElement("ArrayOfResultInfoRecord", IsNullable = true)]
		public ResultInfoRecord[] ArrayOfResultInfoRecord1
		{
			get
			{
				return this.arrayOfResultInfoRecord1Field;
			}
			set
			{
				this.arrayOfResultInfoRecord1Field = value;
			}
		}
	}
	
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace="LancePlatform")]
	[XmlRoot(Namespace="LancePlatform", IsNullable=false)]
	[ExcludeFromCodeCoverage]
	public class MFSampleMeasureIntervalRecord {
		
		private string m_sampleIDField;
		
		private decfloat m_manualTemperatureCField;
		
		private decfloat m_manualTemperatureFField;
		
		private decfloat m_salCorrectionFactorField;
		
		private decfloat m_manualBarometric_mBarField;
		
		private decfloat m_manualBarometric_hPaField;
		
		private decfloat m_manualBarometric_mmHgField;
		
		private decfloat m_manualBarometric_AtmField;
		
		private string m_commentField;
		
		public string m_sampleID {
			get {
				return this.m_sampleIDField;
			}
			set {
				this.m_sampleIDField = value;
			}
		}

		public decfloat m_manualTemperatureC
		{
			get
			{
				return this.m_manualTemperatureCField;
			}
			set
			{
				this.m_manualTemperatureCField = value;
			}
		}

		public decfloat m_manualTemperatureF {
			get {
				return this.m_manualTemperatureFField;
			}
			set {
				this.m_manualTemperatureFField = value;
			}
		}
		
		public decfloat m_salCorrectionFactor {
			get {
				return this.m_salCorrectionFactorField;
			}
			set {
				this.m_salCorrectionFactorField = value;
			}
		}
		
		public decfloat m_manualBarometric_mBar {
			get {
				return this.m_manualBarometric_mBarField;
			}
			set {
				this.m_manualBarometric_mBarField = value;
			}
		}
		
		public decfloat m_manualBarometric_hPa {
			get {
				return this.m_manualBarometric_hPaField;
			}
			set {
				this.m_manualBarometric_hPaField = value;
			}
		}
		
		public decfloat m_manualBarometric_mmHg {
			get {
				return this.m_manualBarometric_mmHgField;
			}
			set {
				this.m_manualBarometric_mmHgField = value;
			}
		}
		
		public decfloat m_manualBarometric_Atm {
			get {
				return this.m_manualBarometric_AtmField;
			}
			set {
				this.m_manualBarometric_AtmField = value;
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
	}
	
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace="LancePlatform", IsNullable=false)]
	[ExcludeFromCodeCoverage]
	public class MFSampleCalibrationRecord {
		private string m_bufStdGrpField;
		
		private decfloat m_bufRefTemperatureField;
		
		private ECalMode m_calModeField;
		
		private bool m_autoBufRecogField;
		
		private ECalPointNum m_bufStdNumField;
		
		private ECommonUnit m_bufStddUnitField;
		
		private string m_bufStd1Field;
		
		private string m_bufStd2Field;
		
		private string m_bufStd3Field;
		
		private string m_bufStd4Field;
		
		private string m_bufStd5Field;
		
		private string m_condStandardField;
		
		private ECalPointNum m_doCalPointField;
		
		private EDOCalStd1Type m_doCalStd1TypeField;
		
		private decfloat m_doConcentractionField;
		
		private decfloat m_salCorrectionFactorField;
		
		private decfloat m_manualTemperatureCField;
		
		private decfloat m_manualTemperatureFField;
		
		private decfloat m_manualBarometric_mBarField;
		
		private decfloat m_manualBarometric_hPaField;
		
		private decfloat m_manualBarometric_mmHgField;
		
		private decfloat m_manualBarometric_AtmField;
		
		private string m_commentField;
		
		public string m_bufStdGrp {
			get {
				return this.m_bufStdGrpField;
			}
			set {
				this.m_bufStdGrpField = value;
			}
		}
		
		public decfloat m_bufRefTemperature {
			get {
				return this.m_bufRefTemperatureField;
			}
			set {
				this.m_bufRefTemperatureField = value;
			}
		}
		
		public ECalMode m_calMode {
			get {
				return this.m_calModeField;
			}
			set {
				this.m_calModeField = value;
			}
		}
		
		public bool m_autoBufRecog {
			get {
				return this.m_autoBufRecogField;
			}
			set {
				this.m_autoBufRecogField = value;
			}
		}
		
		public ECalPointNum m_bufStdNum {
			get {
				return this.m_bufStdNumField;
			}
			set {
				this.m_bufStdNumField = value;
			}
		}
		
		public ECommonUnit m_bufStddUnit {
			get {
				return this.m_bufStddUnitField;
			}
			set {
				this.m_bufStddUnitField = value;
			}
		}
		
		public string m_bufStd1 {
			get {
				return this.m_bufStd1Field;
			}
			set {
				this.m_bufStd1Field = value;
			}
		}
		
		public string m_bufStd2 {
			get {
				return this.m_bufStd2Field;
			}
			set {
				this.m_bufStd2Field = value;
			}
		}
		
		public string m_bufStd3 {
			get {
				return this.m_bufStd3Field;
			}
			set {
				this.m_bufStd3Field = value;
			}
		}
		
		public string m_bufStd4 {
			get {
				return this.m_bufStd4Field;
			}
			set {
				this.m_bufStd4Field = value;
			}
		}
		
		public string m_bufStd5 {
			get {
				return this.m_bufStd5Field;
			}
			set {
				this.m_bufStd5Field = value;
			}
		}
		
		public string m_condStandard {
			get {
				return this.m_condStandardField;
			}
			set {
				this.m_condStandardField = value;
			}
		}
		
		public ECalPointNum m_doCalPoint {
			get {
				return this.m_doCalPointField;
			}
			set {
				this.m_doCalPointField = value;
			}
		}
		
		public EDOCalStd1Type m_doCalStd1Type {
			get {
				return this.m_doCalStd1TypeField;
			}
			set {
				this.m_doCalStd1TypeField = value;
			}
		}
		
		public decfloat m_doConcentraction {
			get {
				return this.m_doConcentractionField;
			}
			set {
				this.m_doConcentractionField = value;
			}
		}
		
		public decfloat m_salCorrectionFactor {
			get {
				return this.m_salCorrectionFactorField;
			}
			set {
				this.m_salCorrectionFactorField = value;
			}
		}
		
		public decfloat m_manualTemperatureC {
			get {
				return this.m_manualTemperatureCField;
			}
			set {
				this.m_manualTemperatureCField = value;
			}
		}
		
		public decfloat m_manualTemperatureF {
			get {
				return this.m_manualTemperatureFField;
			}
			set {
				this.m_manualTemperatureFField = value;
			}
		}
		
		public decfloat m_manualBarometric_mBar {
			get {
				return this.m_manualBarometric_mBarField;
			}
			set {
				this.m_manualBarometric_mBarField = value;
			}
		}
		
		public decfloat m_manualBarometric_hPa {
			get {
				return this.m_manualBarometric_hPaField;
			}
			set {
				this.m_manualBarometric_hPaField = value;
			}
		}
		
		public decfloat m_manualBarometric_mmHg {
			get {
				return this.m_manualBarometric_mmHgField;
			}
			set {
				this.m_manualBarometric_mmHgField = value;
			}
		}
		
		public decfloat m_manualBarometric_Atm {
			get {
				return this.m_manualBarometric_AtmField;
			}
			set {
				this.m_manualBarometric_AtmField = value;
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
	}
	
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace="LancePlatform", IsNullable=false)]
	[ExcludeFromCodeCoverage]
	public class MFSampleSensorTestRecord {
		private bool m_calibrationFlagField;
		
		private string m_bufStdGrpField;
		
		private decfloat m_bufRefTemperatureField;
		
		private ECalMode m_calModeField;
		
		private bool m_autoBufRecogField;
		
		private ECalPointNum m_bufStdNumField;
		
		private ECommonUnit m_bufStddUnitField;
		
		private string m_bufStd1Field;
		
		private string m_bufStd2Field;
		
		private string m_bufStd3Field;
		
		private string m_bufStd4Field;
		
		private string m_bufStd5Field;
		
		private bool m_driftTestField;
		
		private bool m_testMeasurementsFlagField;
		
		private ECalPointNum m_testMeasurementsNumField;
		
		private string m_testBuf1Field;
		
		private string m_testBuf2Field;
		
		private string m_testBuf3Field;
		
		private string m_testBuf4Field;
		
		private string m_testBuf5Field;
		
		private decfloat m_manualTemperatureCField;
		
		private decfloat m_manualTemperatureFField;
		
		private string m_commentField;
		
		public bool m_calibrationFlag {
			get {
				return this.m_calibrationFlagField;
			}
			set {
				this.m_calibrationFlagField = value;
			}
		}
		
		public string m_bufStdGrp {
			get {
				return this.m_bufStdGrpField;
			}
			set {
				this.m_bufStdGrpField = value;
			}
		}
		
		public decfloat m_bufRefTemperature {
			get {
				return this.m_bufRefTemperatureField;
			}
			set {
				this.m_bufRefTemperatureField = value;
			}
		}
		
		public ECalMode m_calMode {
			get {
				return this.m_calModeField;
			}
			set {
				this.m_calModeField = value;
			}
		}
		
		public bool m_autoBufRecog {
			get {
				return this.m_autoBufRecogField;
			}
			set {
				this.m_autoBufRecogField = value;
			}
		}
		
		public ECalPointNum m_bufStdNum {
			get {
				return this.m_bufStdNumField;
			}
			set {
				this.m_bufStdNumField = value;
			}
		}
		
		public ECommonUnit m_bufStddUnit {
			get {
				return this.m_bufStddUnitField;
			}
			set {
				this.m_bufStddUnitField = value;
			}
		}
		
		public string m_bufStd1 {
			get {
				return this.m_bufStd1Field;
			}
			set {
				this.m_bufStd1Field = value;
			}
		}
		
		public string m_bufStd2 {
			get {
				return this.m_bufStd2Field;
			}
			set {
				this.m_bufStd2Field = value;
			}
		}
		
		public string m_bufStd3 {
			get {
				return this.m_bufStd3Field;
			}
			set {
				this.m_bufStd3Field = value;
			}
		}
		
		public string m_bufStd4 {
			get {
				return this.m_bufStd4Field;
			}
			set {
				this.m_bufStd4Field = value;
			}
		}
		
		public string m_bufStd5 {
			get {
				return this.m_bufStd5Field;
			}
			set {
				this.m_bufStd5Field = value;
			}
		}
		
		public bool m_driftTest {
			get {
				return this.m_driftTestField;
			}
			set {
				this.m_driftTestField = value;
			}
		}
		
		public bool m_testMeasurementsFlag {
			get {
				return this.m_testMeasurementsFlagField;
			}
			set {
				this.m_testMeasurementsFlagField = value;
			}
		}
		
		public ECalPointNum m_testMeasurementsNum {
			get {
				return this.m_testMeasurementsNumField;
			}
			set {
				this.m_testMeasurementsNumField = value;
			}
		}
		
		public string m_testBuf1 {
			get {
				return this.m_testBuf1Field;
			}
			set {
				this.m_testBuf1Field = value;
			}
		}
		
		public string m_testBuf2 {
			get {
				return this.m_testBuf2Field;
			}
			set {
				this.m_testBuf2Field = value;
			}
		}
		
		public string m_testBuf3 {
			get {
				return this.m_testBuf3Field;
			}
			set {
				this.m_testBuf3Field = value;
			}
		}
		
		public string m_testBuf4 {
			get {
				return this.m_testBuf4Field;
			}
			set {
				this.m_testBuf4Field = value;
			}
		}
		
		public string m_testBuf5 {
			get {
				return this.m_testBuf5Field;
			}
			set {
				this.m_testBuf5Field = value;
			}
		}
		
		public decfloat m_manualTemperatureC {
			get {
				return this.m_manualTemperatureCField;
			}
			set {
				this.m_manualTemperatureCField = value;
			}
		}
		
		public decfloat m_manualTemperatureF {
			get {
				return this.m_manualTemperatureFField;
			}
			set {
				this.m_manualTemperatureFField = value;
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
	}
	
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace="LancePlatform", IsNullable=false)]
	[ExcludeFromCodeCoverage]
	public class MFSampleIncrementalRecord {
		
		private string m_sampleIDField;
		
		private EIncrementalType m_incrementalTypeField;
		
		private decfloat m_sampleVolumeField;
		
		private EIonRatio m_ionRatioField;
		
		private decfloat m_standardVolumeField;
		
		private ECommonUnit m_bufStdUnitField;
		
		private decfloat m_stdConcentrationField;
		
		private ECalPointNum m_stdAdditionsNumField;
		
		private decfloat m_addedVolumePerAddField;
		
		private EUsedSlope m_usedSlopeField;
		
		private decfloat m_knownSlopeField;
		
		private decfloat m_manualTemperatureCField;
		
		private decfloat m_manualTemperatureFField;
		
		private string m_commentField;
		
		public string m_sampleID {
			get {
				return this.m_sampleIDField;
			}
			set {
				this.m_sampleIDField = value;
			}
		}
		
		public EIncrementalType m_incrementalType {
			get {
				return this.m_incrementalTypeField;
			}
			set {
				this.m_incrementalTypeField = value;
			}
		}
		
		public decfloat m_sampleVolume {
			get {
				return this.m_sampleVolumeField;
			}
			set {
				this.m_sampleVolumeField = value;
			}
		}
		
		public EIonRatio m_ionRatio {
			get {
				return this.m_ionRatioField;
			}
			set {
				this.m_ionRatioField = value;
			}
		}
		
		public decfloat m_standardVolume {
			get {
				return this.m_standardVolumeField;
			}
			set {
				this.m_standardVolumeField = value;
			}
		}
		
		public ECommonUnit m_bufStdUnit {
			get {
				return this.m_bufStdUnitField;
			}
			set {
				this.m_bufStdUnitField = value;
			}
		}
		
		public decfloat m_stdConcentration {
			get {
				return this.m_stdConcentrationField;
			}
			set {
				this.m_stdConcentrationField = value;
			}
		}
		
		public ECalPointNum m_stdAdditionsNum {
			get {
				return this.m_stdAdditionsNumField;
			}
			set {
				this.m_stdAdditionsNumField = value;
			}
		}
		
		public decfloat m_addedVolumePerAdd {
			get {
				return this.m_addedVolumePerAddField;
			}
			set {
				this.m_addedVolumePerAddField = value;
			}
		}
		
		public EUsedSlope m_usedSlope {
			get {
				return this.m_usedSlopeField;
			}
			set {
				this.m_usedSlopeField = value;
			}
		}
		
		public decfloat m_knownSlope {
			get {
				return this.m_knownSlopeField;
			}
			set {
				this.m_knownSlopeField = value;
			}
		}
		
		public decfloat m_manualTemperatureC {
			get {
				return this.m_manualTemperatureCField;
			}
			set {
				this.m_manualTemperatureCField = value;
			}
		}
		
		public decfloat m_manualTemperatureF {
			get {
				return this.m_manualTemperatureFField;
			}
			set {
				this.m_manualTemperatureFField = value;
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
	}
	
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace="LancePlatform", IsNullable=false)]
	[ExcludeFromCodeCoverage]
	public class MFSampleOURRecord {
		
		private string m_sampleIDField;
		
		private decfloat m_manualTemperatureCField;
		
		private decfloat m_manualTemperatureFField;
		
		private decfloat m_salCorrectionFactorField;
		
		private decfloat m_manualBarometric_mBarField;
		
		private decfloat m_manualBarometric_hPaField;
		
		private decfloat m_manualBarometric_mmHgField;
		
		private decfloat m_manualBarometric_AtmField;
		
		private decfloat m_sampleVolumeField;
		
		private decfloat m_totalVolumeField;
		
		private string m_commentField;
		
		public string m_sampleID {
			get {
				return this.m_sampleIDField;
			}
			set {
				this.m_sampleIDField = value;
			}
		}
		
		public decfloat m_manualTemperatureC {
			get {
				return this.m_manualTemperatureCField;
			}
			set {
				this.m_manualTemperatureCField = value;
			}
		}
		
		public decfloat m_manualTemperatureF {
			get {
				return this.m_manualTemperatureFField;
			}
			set {
				this.m_manualTemperatureFField = value;
			}
		}
		
		public decfloat m_salCorrectionFactor {
			get {
				return this.m_salCorrectionFactorField;
			}
			set {
				this.m_salCorrectionFactorField = value;
			}
		}
		
		public decfloat m_manualBarometric_mBar {
			get {
				return this.m_manualBarometric_mBarField;
			}
			set {
				this.m_manualBarometric_mBarField = value;
			}
		}
		
		public decfloat m_manualBarometric_hPa {
			get {
				return this.m_manualBarometric_hPaField;
			}
			set {
				this.m_manualBarometric_hPaField = value;
			}
		}
		
		public decfloat m_manualBarometric_mmHg {
			get {
				return this.m_manualBarometric_mmHgField;
			}
			set {
				this.m_manualBarometric_mmHgField = value;
			}
		}
		
		public decfloat m_manualBarometric_Atm {
			get {
				return this.m_manualBarometric_AtmField;
			}
			set {
				this.m_manualBarometric_AtmField = value;
			}
		}
		
		public decfloat m_sampleVolume {
			get {
				return this.m_sampleVolumeField;
			}
			set {
				this.m_sampleVolumeField = value;
			}
		}
		
		public decfloat m_totalVolume {
			get {
				return this.m_totalVolumeField;
			}
			set {
				this.m_totalVolumeField = value;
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
	}
}
