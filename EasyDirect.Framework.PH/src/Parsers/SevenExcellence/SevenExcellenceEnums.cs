using System;
using System.Xml.Serialization;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    // Three kinds of enums are declared here:
    // - Enums read by XmlSerializer from ResultMessage and EndOfMethod (ECommonUnit, ECondMode,
    //   EResultQuality, EResultLimitState, EAnalysisStatus, EDecimalResultState, EMFAnalysisAction):
    //   the member names are the element texts the instrument sends.
    // - Enums whose values arrive as integer codes in method params and are compared as (int)E.x
    //   (EnumValueHelper) or cast from int (ECondMode, ECommonUnit): they are numbered explicitly,
    //   and this one code table is what the method parsers and the result parsers both go by.
    // - Enums that are only field types of the method/import model classes, which nothing reads:
    //   they have no members.

    #region Enums read by name from result messages

    /// <summary>Units of results, buffers and standards; also sent as integer codes in method params.</summary>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum ECommonUnit
    {
        eCommonUnitid_CommonUnit_None = 0,
        eCommonUnitid_CommonUnit_PSU = 1,
        eCommonUnitid_CommonUnit_PPT = 2,
        eCommonUnitid_CommonUnit_TDSPPT = 3,
        eCommonUnitid_CommonUnit_MMOLL = 4,
        eCommonUnitid_CommonUnit_MOLL = 5,
        eCommonUnitid_CommonUnit_MgL = 6,
        eCommonUnitid_CommonUnit_PPM = 7,
        eCommonUnitid_CommonUnit_Percent = 8,
        eCommonUnitid_CommonUnit_PX = 9,
        eCommonUnitid_CommonUnit_PH = 10,
        eCommonUnitid_CommonUnit_MV = 11,
        eCommonUnitid_CommonUnit_RelMV = 12,
        eCommonUnitid_CommonUnit_USCM = 13,
        eCommonUnitid_CommonUnit_MSCM = 14,
        eCommonUnitid_CommonUnit_SPerM = 15,
        eCommonUnitid_CommonUnit_USPerM = 16,
        eCommonUnitid_CommonUnit_MSPerM = 17,
        eCommonUnitid_CommonUnit_GPerL = 18,
        eCommonUnitid_CommonUnit_mBar = 19,
        eCommonUnitid_CommonUnit_hPa = 20,
        eCommonUnitid_CommonUnit_mmHg = 21,
        eCommonUnitid_CommonUnit_Atm = 22,
        eCommonUnitid_CommonUnit_KOCM = 23,
        eCommonUnitid_CommonUnit_MOCM = 24,
        eCommonUnitid_CommonUnit_OCM = 25,
        eCommonUnitid_CommonUnit_GPerMOL = 26,
        eCommonUnitid_CommonUnit_CellConstant = 27,
        eCommonUnitid_CommonUnit_MVPerPH = 28,
        eCommonUnitid_CommonUnit_MVPerPX = 29,
        eCommonUnitid_CommonUnit_ML = 30,
        eCommonUnitid_CommonUnit_Celsius = 31,
        eCommonUnitid_CommonUnit_Fahrenheit = 32,
        eCommonUnitid_CommonUnit_Ohm = 33,
        eCommonUnitid_CommonUnit_Seconds = 34,
        eCommonUnitid_CommonUnit_V = 35,
        eCommonUnitid_CommonUnit_PercentPerCenti = 36,
        eCommonUnitid_CommonUnit_KOhm = 37,
        eCommonUnitid_CommonUnit_MOhm = 38,
    }

    /// <summary>Conductivity sub-mode; read by name in ResultCnd and as an integer code from M_CONDMODE.</summary>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum ECondMode
    {
        eCondModeid_CondMode_Cond = 0,
        eCondModeid_CondMode_Sal = 1,
        eCondModeid_CondMode_TDS = 2,
    }

    /// <summary>How a result value was taken. A message without quality reads as the first member.</summary>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EResultQuality
    {
        eNotAMeasurement_None,
        eInvalid_undefinedValue,
        eDraftValue,
        eDraftValue_Stable,
        eAutoEndpoint_Fast,
        eAutoEndpoint_Normal,
        eAutoEndpoint_Strict,
        eAutoEndpoint_UserDef,
        eManualEndpoint,
        eTimedEndpoint,
        eSetValue,
    }

    /// <summary>Limit check of a result.</summary>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EResultLimitState
    {
        eResultLimit_NotChecked,
        eResultLimit_InRange,
        eResultLimit_OutLower,
        eResultLimit_OutUpper,
        eResultLimit_min,
        eResultLimit_max,
    }

    /// <summary>Status of a finished method (EndOfMethod).</summary>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EAnalysisStatus
    {
        eAnalysisStatusid_AnalysisStatus_OK,
        eAnalysisStatusid_AnalysisStatus_OKStar,
        eAnalysisStatusid_AnalysisStatus_Error,
        eAnalysisStatusid_AnalysisStatus_CriticalError,
        eAnalysisStatusid_AnalysisStatus_Failed,
        eAnalysisStatusid_AnalysisStatus_Terminate,
    }

    /// <summary>State of a DecimalResult value.</summary>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EDecimalResultState
    {
        eDecimalResultState_Valid,
        eDecimalResultState_NaN,
        eDecimalResultState_INF,
    }

    /// <summary>What the method does with a BOD result out of its limits.</summary>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EMFAnalysisAction
    {
        eMFAnalysisAction_None,
        eMFAnalysisAction_Continue,
        eMFAnalysisAction_Stop,
    }

    #endregion

    #region Enums sent as integer codes in method params

    /// <summary>M_METHODTYPEID; code 4 (Incremental) is also tested as MethodId == 4.</summary>
    public enum EMethodTypeId
    {
        eMethodTypeId_BOD = 0,
        eMethodTypeId_Calibration = 1,
        eMethodTypeId_DirectCalibration = 2,
        eMethodTypeId_DirectMeasurement = 3,
        eMethodTypeId_Incremental = 4,
        eMethodTypeId_Interval = 5,
        eMethodTypeId_Measurement = 6,
        eMethodTypeId_OUR = 7,
        eMethodTypeId_SensorTest = 8,
        eMethodTypeId_Service = 9,
        eMethodTypeId_SOUR = 10,
        eMethodTypeId_BCV = 11,
    }

    /// <summary>M_TEMPCORRECTION / M_TEMPERATURECORRECTION.</summary>
    public enum ETemperatureCorrMethod
    {
        eTemperatureCorrMethod_Linear = 0,
        eTemperatureCorrMethod_NonLinear = 1,
        eTemperatureCorrMethod_Off = 2,
        eTemperatureCorrMethod_PureWater = 3,
    }

    /// <summary>M_EIONTYPE.</summary>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EIonType
    {
        eIonType_Ag = 0,
        eIonType_Ca = 1,
        eIonType_Cl = 2,
        eIonType_CN = 3,
        eIonType_Cu = 4,
        eIonType_F = 5,
        eIonType_I = 6,
        eIonType_K = 7,
        eIonType_Na = 8,
        eIonType_NO3 = 9,
        eIonType_Pb = 10,
        eIonType_S = 11,
        eIonType_Other = 12,
    }

    /// <summary>M_EIONCHARGE; EnumValueHelper.GetIonCharge reads the codes 0 to 5 as -3 to 3+ itself.</summary>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EIonCharge { }

    /// <summary>M_BAROMETRICCAPTURE.</summary>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EBarometricCapture
    {
        eBarmetricCapture_Automatic = 0,
        eBarmetricCapture_Manual = 1,
    }

    /// <summary>M_INCREMENTALTYPE.</summary>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EIncrementalType
    {
        eIncrementalType_SampleAdd = 0,
        eIncrementalType_SampleSub = 1,
        eIncrementalType_StandardAdd = 2,
        eIncrementalType_StandardSub = 3,
    }

    /// <summary>M_ENDPOINTTYPE.</summary>
    public enum EEndPointFormat
    {
        eEndPointFormat_Automatic = 0,
        eEndPointFormat_Manual = 1,
        eEndPointFormat_Timed = 2,
    }

    /// <summary>M_TEMPERATURECAPTURE / M_ETEMPERATURECAPTURE.</summary>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum ETemperatureCapture
    {
        eTemperatureCapture_IntATCSensor = 0,
        eTemperatureCapture_ManualTemperature = 1,
        eTemperatureCapture_ExtATCSensor = 2,
    }

    /// <summary>M_REFTEMP / M_REFTEMPERATURE.</summary>
    public enum EReferenceTemperature
    {
        eReferenceTemperature_25DegreeC = 0,
        eReferenceTemperature_20DegreeC = 1,
    }

    /// <summary>M_MODULETYPE (member spellings as the parsers use them).</summary>
    public enum EModuleType
    {
        eModuletype_Invalid = 0,
        eModuletpye_phmV = 1,
        eModuletype_phIon = 2,
        eModuletype_Conductiviy = 3,
        eModuleType_DO = 4,
    }

    /// <summary>Calibration mode of ISE and ISFET calibration results (read as a short).</summary>
    public enum ECalibrationMode
    {
        eCalibrationMode_Linear = 0,
        eCalibrationMode_Segmented = 1,
    }

    /// <summary>M_SENSORTYPE; ParameterParser reads the code 4 (ion-selective sensor) itself.</summary>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum ESensorType { }

    /// <summary>Sensor type of a DO calibration (ResultMFCalibrationDO.doSensorType).</summary>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EDOSensorType
    {
        eDO_1xx = 0,
    }

    #endregion

    #region Field types of the method and import model classes

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EMethodType { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EMeasurementType { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum ETemperatureCorrection { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum ERefTemperatureC { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EEndpointType { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EEndpointCriteria { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum ECalMode { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum ECalPointNum { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EBufStdType { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EFitType { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EUsedSlope { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EIonRatio { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EDOCalStd1Type { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EMeasIndex { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EModuleID { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EGModuleType { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum ESensorClass { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum ETempSignalType { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum ETimeUnit { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EStirSpeed { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EContinueAfter { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EReportFormat { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EResolution { }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    public enum EBODTempBarCorrection { }

    #endregion
}
