using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
	[Serializable]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
	[ExcludeFromCodeCoverage]
	public class MFSampleSOURRecord
	{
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
		private decfloat m_solidsWeightField;
		private string m_commentField;


        public string m_sampleID
        {
            get { return m_sampleIDField; }
            set { m_sampleIDField = value; }
        }

		public decfloat m_manualTemperatureC
		{
			get { return m_manualTemperatureCField;  }
			set { m_manualTemperatureCField = value;  }
		}
		
		public decfloat m_manualTemperatureF
		{
			get { return m_manualTemperatureFField;  }
			set { m_manualTemperatureFField = value;  }
		}
		
		public decfloat m_salCorrectionFactor
		{
			get { return m_salCorrectionFactorField; }
			set { m_salCorrectionFactorField = value; }
		}
		
		public decfloat m_manualBarometric_mBar
		{
			get { return m_manualBarometric_mBarField; }
			set { m_manualBarometric_mBarField = value; }
		}
		
		public decfloat m_manualBarometric_hPa
		{
			get { return m_manualBarometric_hPaField; }
			set { m_manualBarometric_hPaField = value; }
		}
		
		public decfloat m_manualBarometric_mmHg
		{
			get { return m_manualBarometric_mmHgField; }
			set { m_manualBarometric_mmHgField = value; }
		}
		
		public decfloat m_manualBarometric_Atm
		{
			get { return m_manualBarometric_AtmField; }
			set { m_manualBarometric_AtmField = value; }
		}
		
		public decfloat m_sampleVolume
		{
			get { return m_sampleVolumeField; }
			set { m_sampleVolumeField = value; }
		}
		
		public decfloat m_totalVolume
		{
			get { return m_totalVolumeField; }
			set { m_totalVolumeField = value; }
		}
		
		public decfloat m_solidsWeight
		{
			get { return m_solidsWeightField; }
			set { m_solidsWeightField = value; }
		}
		
		public string m_comment
		{
			get { return m_commentField;  }
			set { m_commentField = value;  }
		}
	}

	[Serializable]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
	[ExcludeFromCodeCoverage]
	public class MFSensorCheckRecord
	{
		private bool m_checkCalDateFlagField;
		private ETimeUnit m_unitOfMonitoringPeriodField;
		private int m_maxElapsedPeriodField;
		private bool m_interruptionFlagField;
		private ModuleType[] m_moduleField;
		
		public bool m_checkCalDateFlag
		{
			get { return m_checkCalDateFlagField; }
			set { m_checkCalDateFlagField = value; }
		}
		
		public ETimeUnit m_unitOfMonitoringPeriod
		{
			get { return m_unitOfMonitoringPeriodField; }
			set { m_unitOfMonitoringPeriodField = value; }
		}
		
		public int m_maxElapsedPeriod
		{
			get { return m_maxElapsedPeriodField;  }
			set { m_maxElapsedPeriodField = value;  }
		}
		
		public bool m_interruptionFlag
		{
			get { return m_interruptionFlagField; }
			set { m_interruptionFlagField = value; }
		}
		[XmlArrayItem("ArrayOfModuleType")]
		public ModuleType[] m_module
		{
			get { return m_moduleField; }
			set { m_moduleField = value; }
		}
	}

	[Serializable]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
	[ExcludeFromCodeCoverage]
	public class ModuleType
	{
		private EModuleID m_moduleIDField;

		public EModuleID m_moduleID
		{
			get { return m_moduleIDField; }
			set { m_moduleIDField = value; }
		}
	}

    [Serializable]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
	[ExcludeFromCodeCoverage]
	public class ArrayOfModuleType
	{
		private ModuleType[] arrayOfModuleType1Field;

		[XmlElement("ArrayOfModuleType", IsNullable = true)]
		public ModuleType[] ArrayOfModuleType1
		{
			get { return arrayOfModuleType1Field; }
			set { arrayOfModuleType1Field = value; }
		}
	}

	[Serializable]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
	[ExcludeFromCodeCoverage]
	public class MFSubSensorCheckRecord
	{
		private bool m_checkFlagField;
		private decfloat m_phionMinSlopeField;
		private decfloat m_phionMaxSlopeField;
		private decfloat m_phionMinOffsetField;
		private decfloat m_phionMaxOffsetField;
		private decfloat m_condMinCCField;
		private decfloat m_condMaxCCField;
		private decfloat m_doMinSlopeField;
		private decfloat m_doMaxSlopeField;

		public bool m_checkFlag
		{
			get { return m_checkFlagField; }
			set { m_checkFlagField = value; }
		}
		
		public decfloat m_phionMinSlope
		{
			get { return m_phionMinSlopeField;  }
			set { m_phionMinSlopeField = value;  }
		}
		
		public decfloat m_phionMaxSlope
		{
			get { return m_phionMaxSlopeField;  }
			set { m_phionMaxSlopeField = value;  }
		}
		
		public decfloat m_phionMinOffset
		{
			get { return m_phionMinOffsetField;  }
			set { m_phionMinOffsetField = value;  }
		}
		
		public decfloat m_phionMaxOffset
		{
			get { return m_phionMaxOffsetField;  }
			set { m_phionMaxOffsetField = value;  }
		}
		
		public decfloat m_condMinCC
		{
			get { return m_condMinCCField;  }
			set { m_condMinCCField = value;  }
		}
		
		public decfloat m_condMaxCC
		{
			get { return m_condMaxCCField;  }
			set { m_condMaxCCField = value;  }
		}
		
		public decfloat m_doMinSlope
		{
			get { return m_doMinSlopeField;  }
			set { m_doMinSlopeField = value;  }
		}
		
		public decfloat m_doMaxSlope
		{
			get { return m_doMaxSlopeField;  }
			set { m_doMaxSlopeField = value;  }
		}
	}

	[Serializable]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
    [ExcludeFromCodeCoverage]
	public class MFMeasureRecord
	{
		private bool m_stirFlagField;
		private EStirSpeed m_stirSpeedField;
		private bool m_conditionField;
		private string m_conditionFormulaField;
		
		public bool m_stirFlag
		{
			get { return m_stirFlagField;  }
			set { m_stirFlagField = value;  }
		}
		
		public EStirSpeed m_stirSpeed
		{
			get { return m_stirSpeedField;  }
			set { m_stirSpeedField = value;  }
		}
		
		public bool m_condition
		{
			get { return m_conditionField;  }
			set { m_conditionField = value;  }
		}
		
		public string m_conditionFormula
		{
			get { return m_conditionFormulaField;  }
			set { m_conditionFormulaField = value;  }
		}
	}

	[Serializable]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
	[ExcludeFromCodeCoverage]
	public class MFSubMeasureRecord
	{
		private ECondMode m_condModeField;
		private ECommonUnit m_unitField;
		private decfloat m_relMVOffsetField;
		private ETemperatureCorrection m_tempCorrectionField;
		private decfloat m_alphaCoefficientField;
		private ERefTemperatureC m_refTempField;
		private decfloat m_tdsFactorField;
		private EResolution m_numberOfDecimalDigitsField;
		private EEndpointType m_endPointTypeField;
		private EEndpointCriteria m_endPointCriteriaField;
		private int m_endPointTimeField;
		private decfloat m_mVdEField;
		private decfloat m_condUSCMdEField;
		private decfloat m_doMgLdEField;
		private int m_dtField;
		private int m_tminField;
		private int m_tmaxField;
		private bool m_thresholdFlagField;
		private decfloat m_lowerThresholdField;
		private decfloat m_upperThresholdField;
		private bool m_endpointOutThresholdField;

		public ECondMode m_condMode
		{
			get { return m_condModeField; }
			set { m_condModeField = value; }
		}
		
		public ECommonUnit m_unit
		{
			get { return m_unitField; }
			set { m_unitField = value; }
		}
		
		public decfloat m_relMVOffset
		{
			get { return m_relMVOffsetField;  }
			set { m_relMVOffsetField = value;  }
		}
		
		public ETemperatureCorrection m_tempCorrection
		{
			get { return m_tempCorrectionField; }
			set { m_tempCorrectionField = value; }
		}
		
		public decfloat m_alphaCoefficient
		{
			get { return m_alphaCoefficientField;  }
			set { m_alphaCoefficientField = value;  }
		}
		
		public ERefTemperatureC m_refTemp
		{
			get { return m_refTempField; }
			set { m_refTempField = value; }
		}
		
		public decfloat m_tdsFactor
		{
			get { return m_tdsFactorField;  }
			set { m_tdsFactorField = value;  }
		}
		
		public EResolution m_numberOfDecimalDigits
		{
			get { return m_numberOfDecimalDigitsField; }
			set { m_numberOfDecimalDigitsField = value; }
		}
		
		public EEndpointType m_endPointType
		{
			get { return m_endPointTypeField; }
			set { m_endPointTypeField = value; }
		}
		
		public EEndpointCriteria m_endPointCriteria
		{
			get { return m_endPointCriteriaField; }
			set { m_endPointCriteriaField = value; }
		}
		
		public int m_endPointTime
		{
			get { return m_endPointTimeField;  }
			set { m_endPointTimeField = value;  }
		}
		
		public decfloat m_mVdE
		{
			get { return m_mVdEField;  }
			set { m_mVdEField = value;  }
		}
		
		public decfloat m_condUSCMdE
		{
			get { return m_condUSCMdEField;  }
			set { m_condUSCMdEField = value;  }
		}
		
		public decfloat m_doMgLdE
		{
			get { return m_doMgLdEField;  }
			set { m_doMgLdEField = value;  }
		}
		
		public int m_dt
		{
			get { return m_dtField;  }
			set { m_dtField = value;  }
		}
		
		public int m_tmin
		{
			get { return m_tminField;  }
			set { m_tminField = value;  }
		}
		
		public int m_tmax
		{
			get { return m_tmaxField;  }
			set { m_tmaxField = value;  }
		}
		
		public bool m_thresholdFlag
		{
			get { return m_thresholdFlagField;  }
			set { m_thresholdFlagField = value;  }
		}
		
		public decfloat m_lowerThreshold
		{
			get { return m_lowerThresholdField;  }
			set { m_lowerThresholdField = value;  }
		}
		
		public decfloat m_upperThreshold
		{
			get { return m_upperThresholdField;  }
			set { m_upperThresholdField = value;  }
		}
		
		public bool m_endpointOutThreshold
		{
			get { return m_endpointOutThresholdField;  }
			set { m_endpointOutThresholdField = value;  }
		}
	}

	[Serializable]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
	[ExcludeFromCodeCoverage]
	public class MFCalibrationRecord
	{
		private bool m_stirFlagField;
		private EStirSpeed m_stirSpeedField;
		private ModuleType[] m_moduleField;

		public bool m_stirFlag
		{
			get { return m_stirFlagField;  }
			set { m_stirFlagField = value;  }
		}
		
		public EStirSpeed m_stirSpeed
		{
			get { return m_stirSpeedField;  }
			set { m_stirSpeedField = value;  }
		}
		[XmlArrayItem("ArrayOfModuleType")]
		public ModuleType[] m_module
		{
			get { return m_moduleField; }
			set { m_moduleField = value; }
		}
	}

	[Serializable]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
	[ExcludeFromCodeCoverage]
	public class MFSensorTestRecord
	{
		private bool m_stirFlagField;
		private EStirSpeed m_stirSpeedField;
		private ModuleType[] m_moduleField;

		public bool m_stirFlag
		{
			get { return m_stirFlagField;  }
			set { m_stirFlagField = value;  }
		}
		
		public EStirSpeed m_stirSpeed
		{
			get { return m_stirSpeedField;  }
			set { m_stirSpeedField = value;  }
		}
		[XmlArrayItem("ArrayOfModuleType")]
		public ModuleType[] m_module
		{
			get { return m_moduleField; }
			set { m_moduleField = value; }
		}
	}

	[Serializable]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
	[ExcludeFromCodeCoverage]
	public class MFIncrementalRecord
	{
		private bool m_stirFlagField;
		private EStirSpeed m_stirSpeedField;
		private ModuleType[] m_moduleField;

		public bool m_stirFlag
		{
			get { return m_stirFlagField;  }
			set { m_stirFlagField = value;  }
		}
		
		public EStirSpeed m_stirSpeed
		{
			get { return m_stirSpeedField; }
			set { m_stirSpeedField = value; }
		}
		[XmlArrayItem("ArrayOfModuleType")]
		public ModuleType[] m_module
		{
			get { return m_moduleField; }
			set { m_moduleField = value; }
		}
	}

	[Serializable]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
	[ExcludeFromCodeCoverage]
	public class MFIntervalRecord
	{
		private bool m_stirFlagField;
		private EStirSpeed m_stirSpeedField;
		private int m_intervalTimeField;
		private bool m_intervalPrintField;
		private bool m_conditionField;
		private string m_conditionFormulaField;

		public bool m_stirFlag
		{
			get { return m_stirFlagField; }
			set { m_stirFlagField = value; }
		}
		
		public EStirSpeed m_stirSpeed
		{
			get { return m_stirSpeedField;  }
			set { m_stirSpeedField = value;  }
		}
		
		public int m_intervalTime
		{
			get { return m_intervalTimeField;  }
			set { m_intervalTimeField = value;  }
		}
		
		public bool m_intervalPrint
		{
			get { return m_intervalPrintField; }
			set { m_intervalPrintField = value; }
		}
		
		public bool m_condition
		{
			get { return m_conditionField;  }
			set { m_conditionField = value;  }
		}
		
		public string m_conditionFormula
		{
			get { return m_conditionFormulaField;  }
			set { m_conditionFormulaField = value;  }
		}
	}

	[Serializable]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
	[ExcludeFromCodeCoverage]
	public class MFCalibrationAnalysisRecord
	{
		private decfloat m_phionMinSlopeField;
		private decfloat m_phionMaxSlopeField;
		private decfloat m_phionMinOffsetField;
		private decfloat m_phionMaxOffsetField;
		private decfloat m_condMinCCField;
		private decfloat m_condMaxCCField;
		private decfloat m_doMinSlopeField;
		private decfloat m_doMaxSlopeField;
		private bool m_interruptionFlagField;

		public decfloat m_phionMinSlope
		{
			get { return m_phionMinSlopeField; }
			set { m_phionMinSlopeField = value; }
		}
		
		public decfloat m_phionMaxSlope
		{
			get { return m_phionMaxSlopeField; }
			set { m_phionMaxSlopeField = value; }
		}
		
		public decfloat m_phionMinOffset
		{
			get { return m_phionMinOffsetField; }
			set { m_phionMinOffsetField = value; }
		}
		
		public decfloat m_phionMaxOffset
		{
			get { return m_phionMaxOffsetField; }
			set { m_phionMaxOffsetField = value; }
		}
		
		public decfloat m_condMinCC
		{
			get { return m_condMinCCField; }
			set { m_condMinCCField = value; }
		}
		
		public decfloat m_condMaxCC
		{
			get { return m_condMaxCCField; }
			set { m_condMaxCCField = value; }
		}
		
		public decfloat m_doMinSlope
		{
			get { return m_doMinSlopeField; }
			set { m_doMinSlopeField = value; }
		}
		
		public decfloat m_doMaxSlope
		{
			get { return m_doMaxSlopeField; }
			set { m_doMaxSlopeField = value; }
		}
		
		public bool m_interruptionFlag
		{
			get { return m_interruptionFlagField; }
			set { m_interruptionFlagField = value; }
		}
	}

	[Serializable]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
	[ExcludeFromCodeCoverage]
	public class MFSensorEvaluationRecord
	{
		private bool m_testCalibrationLimitField;
		private decfloat m_minSlopeField;
		private decfloat m_maxSlopeField;
		private decfloat m_minOffsetField;
		private decfloat m_maxOffsetField;
		private decfloat m_maxDriftField;
		private bool m_testMeasureLimitField;
		private decfloat m_toleranceField;

		public bool m_testCalibrationLimit
		{
			get { return m_testCalibrationLimitField; }
			set { m_testCalibrationLimitField = value; }
		}
		
		public decfloat m_minSlope
		{
			get { return m_minSlopeField; }
			set { m_minSlopeField = value; }
		}
		
		public decfloat m_maxSlope
		{
			get { return m_maxSlopeField; }
			set { m_maxSlopeField = value; }
		}
		
		public decfloat m_minOffset
		{
			get { return m_minOffsetField; }
			set { m_minOffsetField = value; }
		}
		
		public decfloat m_maxOffset
		{
			get { return m_maxOffsetField; }
			set { m_maxOffsetField = value; }
		}
		
		public decfloat m_maxDrift
		{
			get { return m_maxDriftField; }
			set { m_maxDriftField = value; }
		}
		
		public bool m_testMeasureLimit
		{
			get { return m_testMeasureLimitField; }
			set { m_testMeasureLimitField = value; }
		}
		
		public decfloat m_tolerance
		{
			get { return m_toleranceField; }
			set { m_toleranceField = value; }
		}
	}

	[Serializable]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
	[ExcludeFromCodeCoverage]
	public class MFCalculationRecord
	{
		private string m_IDField;
		private string m_nameField;
		private string m_unitField;
		private string m_formulaField;
		private short m_decimalPlacesField;
		private bool m_resultLimitsField;
		private decfloat m_lowerLimitField;
		private decfloat m_upperLimitField;
		private bool m_interruptionFlagField;

		public string m_ID
		{
			get { return m_IDField; }
			set { m_IDField = value; }
		}
		
		public string m_name
		{
			get { return m_nameField; }
			set { m_nameField = value; }
		}
		
		public string m_unit
		{
			get { return m_unitField; }
			set { m_unitField = value; }
		}
		
		public string m_formula
		{
			get { return m_formulaField; }
			set { m_formulaField = value; }
		}
		
		public short m_decimalPlaces
		{
			get { return m_decimalPlacesField; }
			set { m_decimalPlacesField = value; }
		}
		
		public bool m_resultLimits
		{
			get { return m_resultLimitsField; }
			set { m_resultLimitsField = value; }
		}
		
		public decfloat m_lowerLimit
		{
			get { return m_lowerLimitField; }
			set { m_lowerLimitField = value; }
		}
		
		public decfloat m_upperLimit
		{
			get { return m_upperLimitField; }
			set { m_upperLimitField = value; }
		}
		
		public bool m_interruptionFlag
		{
			get { return m_interruptionFlagField;  }
			set { m_interruptionFlagField = value;  }
		}
	}

    [Serializable]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
	[ExcludeFromCodeCoverage]
	public class MFReportRecord
	{
		private bool m_printField;
		private EReportFormat m_reportFormatField;
		private bool m_reportValueCalculationField;
		private bool m_reportDataField;
		private bool m_reportInfoField;

		public bool m_print
		{
			get { return m_printField; }
			set { m_printField = value; }
		}
		
		public EReportFormat m_reportFormat
		{
			get { return m_reportFormatField; }
			set { m_reportFormatField = value; }
		}
		
		public bool m_reportValueCalculation
		{
			get { return m_reportValueCalculationField; }
			set { m_reportValueCalculationField = value; }
		}
		
		public bool m_reportData
		{
			get { return m_reportDataField; }
			set { m_reportDataField = value; }
		}
		
		public bool m_reportInfo
		{
			get { return m_reportInfoField; }
			set { m_reportInfoField = value; }
		}
	}

	[Serializable]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
	[ExcludeFromCodeCoverage]
	public class MFInstructionRecord
	{
		private EContinueAfter m_continueAfterField;
		private string m_instructionField;
		private int m_timeIntervalField;
		private bool m_conditionField;
		private string m_conditionFormulaField;
	
		public EContinueAfter m_continueAfter
		{
			get { return m_continueAfterField; }
			set { m_continueAfterField = value; }
		}
		
		public string m_instruction
		{
			get { return m_instructionField; }
			set { m_instructionField = value; }
		}
		
		public int m_timeInterval
		{
			get { return m_timeIntervalField;  }
			set { m_timeIntervalField = value;  }
		}
		
		public bool m_condition
		{
			get { return m_conditionField;  }
			set { m_conditionField = value;  }
		}
		
		public string m_conditionFormula
		{
			get { return m_conditionFormulaField;  }
			set { m_conditionFormulaField = value;  }
		}
	}

	[Serializable]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
	[ExcludeFromCodeCoverage]
	public class MFWaitRecord
	{
		private int m_waitTimeField;
		private bool m_stirFlagField;
		private EStirSpeed m_stirSpeedField;
		private bool m_instructionFlagField;
		private string m_instructionTextField;
		private bool m_conditionField;
		private string m_conditionFormulaField;

		public int m_waitTime
		{
			get { return m_waitTimeField; }
			set { m_waitTimeField = value; }
		}
		
		public bool m_stirFlag
		{
			get { return m_stirFlagField; }
			set { m_stirFlagField = value; }
		}
		
		public EStirSpeed m_stirSpeed
		{
			get { return m_stirSpeedField; }
			set { m_stirSpeedField = value; }
		}
		
		public bool m_instructionFlag
		{
			get { return m_instructionFlagField; }
			set { m_instructionFlagField = value; }
		}
		
		public string m_instructionText
		{
			get { return m_instructionTextField; }
			set { m_instructionTextField = value; }
		}
		
		public bool m_condition
		{
			get { return m_conditionField; }
			set { m_conditionField = value; }
		}
		
		public string m_conditionFormula
		{
			get { return m_conditionFormulaField; }
			set { m_conditionFormulaField = value; }
		}
	}

	[Serializable]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "LancePlatform")]
	[XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
	[ExcludeFromCodeCoverage]
	public class MFMeasureDirectRecord
	{
		private ModuleType[] m_moduleField;
		[XmlArrayItem("ArrayOfModuleType")]
		public ModuleType[] m_module
		{
			get { return m_moduleField; }
			set { m_moduleField = value; }
		}
	}
}
