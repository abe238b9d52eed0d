using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    #region Data Structure of Multimethod
    /// <remarks/>
    [SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverageAttribute()]
    public class SelvoNorAnyResult
    {
        private object itemField;

        /// <remarks/>
        [XmlElementAttribute("DecimalResult", typeof(DecimalResult))]
        [XmlElementAttribute("IntegerResult", typeof(IntegerResult))]
        [XmlElementAttribute("StringResult", typeof(StringResult))]
        [XmlElementAttribute("ResultTemperature", typeof(ResultTemperature))]
        [XmlElementAttribute("ResultPh", typeof(ResultPh))]
        [XmlElementAttribute("ResultCnd", typeof(ResultCnd))]
        [XmlElementAttribute("ResultDO", typeof(ResultDO))]
        [XmlElementAttribute("ResultMFCalculation", typeof(ResultMFCalculation))]
        [XmlElementAttribute("ResultMFCalibrationPHISFET", typeof(ResultMFCalibrationPHISFET))]
        [XmlElementAttribute("ResultMFCalibrationCND", typeof(ResultMFCalibrationCND))]
        [XmlElementAttribute("ResultMFCalibrationDO", typeof(ResultMFCalibrationDO))]
        [XmlElementAttribute("ResultMFCalibrationISE", typeof(ResultMFCalibrationISE))]
        [XmlElementAttribute("ResultAdjustmentParameters", typeof(ResultAdjustmentParameters))]
        [XmlElementAttribute("ResultBODSample", typeof(ResultBODSample))]
        [XmlElementAttribute("ResultBcvBlank", typeof(ResultBcvBlank))]
        [XmlElementAttribute("ResultBcvSeed", typeof(ResultBcvSeed))]
        [XmlElementAttribute("ResultBcvStandard", typeof(ResultBcvStandard))]
        [XmlElementAttribute("BCVSampleResult", typeof(BCVSampleResult))]
        [XmlElementAttribute("BCVBlankResult", typeof(BCVBlankResult))]
        [XmlElementAttribute("BCVStandardResult", typeof(BCVStandardResult))]
        [XmlElementAttribute("BCVSeedResult", typeof(BCVSeedResult))]
        public object Item
        {
            get
            {
                return itemField;
            }
            set
            {
                itemField = value;
            }
        }
    }
    /// <remarks/>
    [SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverageAttribute()]
    public class DecimalResult
    {
        private System.DateTime timestampField;

        private EDecimalResultState stateField;

        private decfloat valueField;

        /// <remarks/>
        public System.DateTime timestamp
        {
            get
            {
                return timestampField;
            }
            set
            {
                timestampField = value;
            }
        }

        /// <remarks/>
        public EDecimalResultState state
        {
            get
            {
                return stateField;
            }
            set
            {
                stateField = value;
            }
        }

        /// <remarks/>
        public decfloat value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }
    /// <remarks/>
    [SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverageAttribute()]
    public class decfloat
    {
        private string valueField;

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }
    /// <remarks/>
    [SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverageAttribute()]
    public class IntegerResult
    {
        private System.DateTime timestampField;

        private long valueField;

        /// <remarks/>
        public System.DateTime timestamp
        {
            get
            {
                return timestampField;
            }
            set
            {
                timestampField = value;
            }
        }

        /// <remarks/>
        public long value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }
    /// <remarks/>
    [SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverageAttribute()]
    public class ResultAdjustmentParameters
    {
        private object[] arrayOfResultAdjustmentParameterField;

        /// <remarks/>
        [XmlElementAttribute("ResultAdjustmentParameter", typeof(ResultAdjustmentParameter))]
        public object[] ArrayOfResultAdjustmentParameter
        {
            get
            {
                return arrayOfResultAdjustmentParameterField;
            }
            set
            {
                arrayOfResultAdjustmentParameterField = value;
            }
        }
    }
    /// <remarks/>
    [SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverageAttribute()]
    public class ResultAdjustmentParameter
    {
        private decfloat offsetField;

        private decfloat slopeField;

        private decfloat slopePercentField;

        /// <remarks/>
        public decfloat Offset
        {
            get
            {
                return offsetField;
            }
            set
            {
                offsetField = value;
            }
        }

        /// <remarks/>
        public decfloat Slope
        {
            get
            {
                return slopeField;
            }
            set
            {
                slopeField = value;
            }
        }

        /// <remarks/>
        public decfloat SlopePercent
        {
            get
            {
                return slopePercentField;
            }
            set
            {
                slopePercentField = value;
            }
        }
    }
    /// <remarks/>
    [SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverageAttribute()]
    public class ResultBODSample
    {
        private ResultBcv bCVSampleResultField;

        private decfloat[] seedCorrectFactorField;

        private decfloat[] blankCorrectFactorField;

        /// <remarks/>
        public ResultBcv BCVSampleResult
        {
            get
            {
                return bCVSampleResultField;
            }
            set
            {
                bCVSampleResultField = value;
            }
        }

        /// <remarks/>
        [XmlArrayItemAttribute("seedCorrectFactorValue")]
        public decfloat[] seedCorrectFactor
        {
            get
            {
                return seedCorrectFactorField;
            }
            set
            {
                seedCorrectFactorField = value;
            }
        }

        /// <remarks/>
        [XmlArrayItemAttribute("blankCorrectFactorValue")]
        public decfloat[] blankCorrectFactor
        {
            get
            {
                return blankCorrectFactorField;
            }
            set
            {
                blankCorrectFactorField = value;
            }
        }
    }
    /// <remarks/>
    [SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverageAttribute()]
    public class ResultBcv
    {
        private OUPData[] baseField;

        private OUPData[] followField;

        private BODResult[] resultField;

        private decfloat standardDeviationField;

        private decfloat finalResultField;

        private ECommonUnit doUnitField;

        private ECommonUnit tempUnitField;

        private ECommonUnit pressureUnitField;

        private decfloat doResolutionField;

        private decfloat bodResolutionField;

        /// <remarks/>
        public OUPData[] @base
        {
            get
            {
                return baseField;
            }
            set
            {
                baseField = value;
            }
        }

        /// <remarks/>
        public OUPData[] follow
        {
            get
            {
                return followField;
            }
            set
            {
                followField = value;
            }
        }

        /// <remarks/>
        public BODResult[] result
        {
            get
            {
                return resultField;
            }
            set
            {
                resultField = value;
            }
        }

        /// <remarks/>
        public decfloat standardDeviation
        {
            get
            {
                return standardDeviationField;
            }
            set
            {
                standardDeviationField = value;
            }
        }

        /// <remarks/>
        public decfloat finalResult
        {
            get
            {
                return finalResultField;
            }
            set
            {
                finalResultField = value;
            }
        }

        /// <remarks/>
        public ECommonUnit doUnit
        {
            get
            {
                return doUnitField;
            }
            set
            {
                doUnitField = value;
            }
        }

        /// <remarks/>
        public ECommonUnit tempUnit
        {
            get
            {
                return tempUnitField;
            }
            set
            {
                tempUnitField = value;
            }
        }

        /// <remarks/>
        public ECommonUnit pressureUnit
        {
            get
            {
                return pressureUnitField;
            }
            set
            {
                pressureUnitField = value;
            }
        }

        /// <remarks/>
        public decfloat doResolution
        {
            get
            {
                return doResolutionField;
            }
            set
            {
                doResolutionField = value;
            }
        }

        /// <remarks/>
        public decfloat bodResolution
        {
            get
            {
                return bodResolutionField;
            }
            set
            {
                bodResolutionField = value;
            }
        }
    }
    /// <remarks/>
    [SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverageAttribute()]
    public class OUPData
    {
        private decfloat doMglField;

        private decfloat oxygenSaturationField;

        private decfloat rawTemperatureField;

        private decfloat rawPressureField;

        private decfloat saliField;

        private System.DateTime datetimeField;

        private EResultQuality resultQualityField;

        private EMFAnalysisAction analysisActionField;

        private EAnalysisStatus analysisStatusField;

        /// <remarks/>
        public decfloat doMgl
        {
            get
            {
                return doMglField;
            }
            set
            {
                doMglField = value;
            }
        }

        /// <remarks/>
        public decfloat OxygenSaturation
        {
            get
            {
                return oxygenSaturationField;
            }
            set
            {
                oxygenSaturationField = value;
            }
        }

        /// <remarks/>
        public decfloat rawTemperature
        {
            get
            {
                return rawTemperatureField;
            }
            set
            {
                rawTemperatureField = value;
            }
        }

        /// <remarks/>
        public decfloat rawPressure
        {
            get
            {
                return rawPressureField;
            }
            set
            {
                rawPressureField = value;
            }
        }

        /// <remarks/>
        public decfloat sali
        {
            get
            {
                return saliField;
            }
            set
            {
                saliField = value;
            }
        }

        /// <remarks/>
        public System.DateTime datetime
        {
            get
            {
                return datetimeField;
            }
            set
            {
                datetimeField = value;
            }
        }

        /// <remarks/>
        public EResultQuality resultQuality
        {
            get
            {
                return resultQualityField;
            }
            set
            {
                resultQualityField = value;
            }
        }

        /// <remarks/>
        public EMFAnalysisAction analysisAction
        {
            get
            {
                return analysisActionField;
            }
            set
            {
                analysisActionField = value;
            }
        }

        /// <remarks/>
        public EAnalysisStatus analysisStatus
        {
            get
            {
                return analysisStatusField;
            }
            set
            {
                analysisStatusField = value;
            }
        }
    }
    /// <remarks/>
    [SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverageAttribute()]
    public class BODResult
    {
        private decfloat bottleBODField;

        private decfloat bottleO2DepletionField;

        private decfloat elapsedSecondsField;

        private EMFAnalysisAction analysisActionField;

        /// <remarks/>
        public decfloat bottleBOD
        {
            get
            {
                return bottleBODField;
            }
            set
            {
                bottleBODField = value;
            }
        }

        /// <remarks/>
        public decfloat bottleO2Depletion
        {
            get
            {
                return bottleO2DepletionField;
            }
            set
            {
                bottleO2DepletionField = value;
            }
        }

        /// <remarks/>
        public decfloat elapsedSeconds
        {
            get
            {
                return elapsedSecondsField;
            }
            set
            {
                elapsedSecondsField = value;
            }
        }

        /// <remarks/>
        public EMFAnalysisAction analysisAction
        {
            get
            {
                return analysisActionField;
            }
            set
            {
                analysisActionField = value;
            }
        }
    }
    /// <remarks/>
    [SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverageAttribute()]
    public class ResultBcvBlank
    {
        private ResultBcv bCVBlankResultField;

        /// <remarks/>
        public ResultBcv BCVBlankResult
        {
            get
            {
                return bCVBlankResultField;
            }
            set
            {
                bCVBlankResultField = value;
            }
        }
    }
    /// <remarks/>
    [SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverageAttribute()]
    public class ResultBcvSeed
    {
        private ResultBcv bCVSeedResultField;

        private decfloat[] o2DepletionPercentField;

        /// <remarks/>
        public ResultBcv BCVSeedResult
        {
            get
            {
                return bCVSeedResultField;
            }
            set
            {
                bCVSeedResultField = value;
            }
        }

        /// <remarks/>
        [XmlArrayItemAttribute("O2DepletionPercentValue")]
        public decfloat[] O2DepletionPercent
        {
            get
            {
                return o2DepletionPercentField;
            }
            set
            {
                o2DepletionPercentField = value;
            }
        }
    }
    /// <remarks/>
    [SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverageAttribute()]
    public class ResultBcvStandard
    {
        private ResultBcv bCVStandardResultField;

        private decfloat[] seedCorrectFactorField;

        private decfloat[] blankCorrectFactorField;

        /// <remarks/>
        public ResultBcv BCVStandardResult
        {
            get
            {
                return bCVStandardResultField;
            }
            set
            {
                bCVStandardResultField = value;
            }
        }

        /// <remarks/>
        [XmlArrayItemAttribute("seedCorrectFactorValue")]
        public decfloat[] seedCorrectFactor
        {
            get
            {
                return seedCorrectFactorField;
            }
            set
            {
                seedCorrectFactorField = value;
            }
        }

        /// <remarks/>
        [XmlArrayItemAttribute("blankCorrectFactorValue")]
        public decfloat[] blankCorrectFactor
        {
            get
            {
                return blankCorrectFactorField;
            }
            set
            {
                blankCorrectFactorField = value;
            }
        }
    }
    /// <remarks/>
    [SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverageAttribute()]
    public class ResultCnd
    {
        private decfloat rawValueField;

        private ECommonUnit rawValueUnitField;

        private decfloat rawTemperatureField;

        private decfloat usedCCField;

        private ECondMode cndModeField;

        private decfloat resultValueField;

        private ECommonUnit resultUnitField;

        private ECommonUnit temperatureUnitField;

        private EResultQuality resultQualityField;

        private EResultLimitState resultLimitStateField;

        private string timestampField;

        /// <remarks/>
        public string timeStamp
        {
            get
            {
                return this.timestampField;
            }
            set
            {
                this.timestampField = value;
            }
        }

        /// <remarks/>
        public decfloat rawValue
        {
            get
            {
                return rawValueField;
            }
            set
            {
                rawValueField = value;
            }
        }

        /// <remarks/>
        public ECommonUnit rawValueUnit
        {
            get
            {
                return rawValueUnitField;
            }
            set
            {
                rawValueUnitField = value;
            }
        }

        /// <remarks/>
        public decfloat rawTemperature
        {
            get
            {
                return rawTemperatureField;
            }
            set
            {
                rawTemperatureField = value;
            }
        }

        /// <remarks/>
        public decfloat usedCC
        {
            get
            {
                return usedCCField;
            }
            set
            {
                usedCCField = value;
            }
        }

        /// <remarks/>
        public ECondMode cndMode
        {
            get
            {
                return cndModeField;
            }
            set
            {
                cndModeField = value;
            }
        }

        /// <remarks/>
        public decfloat resultValue
        {
            get
            {
                return resultValueField;
            }
            set
            {
                resultValueField = value;
            }
        }

        /// <remarks/>
        public ECommonUnit resultUnit
        {
            get
            {
                return resultUnitField;
            }
            set
            {
                resultUnitField = value;
            }
        }

        /// <remarks/>
        public ECommonUnit temperatureUnit
        {
            get
            {
                return temperatureUnitField;
            }
            set
            {
                temperatureUnitField = value;
            }
        }

        /// <remarks/>
        public EResultQuality resultQuality
        {
            get
            {
                return resultQualityField;
            }
            set
            {
                resultQualityField = value;
            }
        }

        /// <remarks/>
        public EResultLimitState resultLimitState
        {
            get
            {
                return resultLimitStateField;
            }
            set
            {
                resultLimitStateField = value;
            }
        }
    }
    /// <remarks/>
    [SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverageAttribute()]
    public class ResultDO
    {
        private decfloat rawValueField;

        private decfloat rawTemperatureField;

        private ECommonUnit temperatureUnitField;

        private decfloat rawPressureField;

        private ECommonUnit pressureUnitField;

        private decfloat resultValueField;

        private ECommonUnit resultUnitField;

        private EResultQuality resultQualityField;

        private EResultLimitState resultLimitStateField;

        private string timestampField;

        /// <remarks/>
        public string timeStamp
        {
            get
            {
                return this.timestampField;
            }
            set
            {
                this.timestampField = value;
            }
        }


        /// <remarks/>
        public decfloat rawValue
        {
            get
            {
                return rawValueField;
            }
            set
            {
                rawValueField = value;
            }
        }

        /// <remarks/>
        public decfloat rawTemperature
        {
            get
            {
                return rawTemperatureField;
            }
            set
            {
                rawTemperatureField = value;
            }
        }

        /// <remarks/>
        public ECommonUnit temperatureUnit
        {
            get
            {
                return temperatureUnitField;
            }
            set
            {
                temperatureUnitField = value;
            }
        }

        /// <remarks/>
        public decfloat rawPressure
        {
            get
            {
                return rawPressureField;
            }
            set
            {
                rawPressureField = value;
            }
        }

        /// <remarks/>
        public ECommonUnit pressureUnit
        {
            get
            {
                return pressureUnitField;
            }
            set
            {
                pressureUnitField = value;
            }
        }

        /// <remarks/>
        public decfloat resultValue
        {
            get
            {
                return resultValueField;
            }
            set
            {
                resultValueField = value;
            }
        }

        /// <remarks/>
        public ECommonUnit resultUnit
        {
            get
            {
                return resultUnitField;
            }
            set
            {
                resultUnitField = value;
            }
        }

        /// <remarks/>
        public EResultQuality resultQuality
        {
            get
            {
                return resultQualityField;
            }
            set
            {
                resultQualityField = value;
            }
        }

        /// <remarks/>
        public EResultLimitState resultLimitState
        {
            get
            {
                return resultLimitStateField;
            }
            set
            {
                resultLimitStateField = value;
            }
        }
    }
    /// <remarks/>
    [SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverageAttribute()]
    public class ResultMFCalibrationCND
    {
        private short cellConstantLimitStateField;

        private decfloat cellConstantField;

        private decfloat rawValueField;

        private decfloat refStdField;

        private ECommonUnit stdUnitField;

        private decfloat tempField;

        [XmlElementAttribute("sensorCalPoints")]
        private CustomArrayOfCONDCalPointData sensorCalPointsField;

        private string timestampField;

        /// <remarks/>
        public string timeStamp
        {
            get
            {
                return this.timestampField;
            }
            set
            {
                this.timestampField = value;
            }
        }

        /// <remarks/>
        public short cellConstantLimitState
        {
            get
            {
                return this.cellConstantLimitStateField;
            }
            set
            {
                this.cellConstantLimitStateField = value;
            }
        }

        /// <remarks/>
        public decfloat cellConstant
        {
            get
            {
                return this.cellConstantField;
            }
            set
            {
                this.cellConstantField = value;
            }
        }

        /// <remarks/>
        public decfloat rawValue
        {
            get
            {
                return this.rawValueField;
            }
            set
            {
                this.rawValueField = value;
            }
        }

        /// <remarks/>
        public decfloat refStd
        {
            get
            {
                return this.refStdField;
            }
            set
            {
                this.refStdField = value;
            }
        }

        /// <remarks/>
        public ECommonUnit stdUnit
        {
            get
            {
                return this.stdUnitField;
            }
            set
            {
                this.stdUnitField = value;
            }
        }

        /// <remarks/>
        public decfloat temp
        {
            get
            {
                return this.tempField;
            }
            set
            {
                this.tempField = value;
            }
        }

        /// <remarks/>
        public CustomArrayOfCONDCalPointData sensorCalPoints
        {
            get
            {
                return this.sensorCalPointsField;
            }
            set
            {
                this.sensorCalPointsField = value;
            }
        }
    }
    /// <remarks/>
    [SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "LancePlatform")]
    [XmlRootAttribute(Namespace = "LancePlatform", IsNullable = false)]
    [ExcludeFromCodeCoverageAttribute()]
    public class CondCalPointData
    {
        private decfloat refStdField;

        private ECommonUnit stdUnitField;

        private decfloat rawValueField;

        private decfloat cellConstantField;

        private decfloat tempField;

        /// <remarks/>
        public decfloat refStd
        {
            get
            {
                return this.refStdField;
            }
            set
            {
                this.refStdField = value;
            }
        }

        /// <remarks/>
        public ECommonUnit stdUnit
        {
            get
            {
                return this.stdUnitField;
            }
            set
            {
                this.stdUnitField = value;
            }
        }

        /// <remarks/>
        public decfloat rawValue
        {
            get
            {
                return this.rawValueField;
            }
            set
            {
                this.rawValueField = value;
            }
        }

        /// <remarks/>
        public decfloat cellConstant
        {
            get
            {
                return this.cellConstantField;
            }
            set
            {
                this.cellConstantField = value;
            }
        }

        /// <remarks/>
        public decfloat temp
        {
            get
            {
                return this.tempField;
            }
            set
            {
                this.tempField = value;
            }
        }
    }
    #endregion
}
