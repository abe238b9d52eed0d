using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    /// <summary>
    /// Sent when a method run ends; carries the status, the user and the time of the run.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverage]
    public class EndOfMethod
    {
        /// <remarks/>
        public EAnalysisStatus m_eAnalysisStatus { get; set; }

        /// <remarks/>
        public DateTime m_timestamp { get; set; }

        /// <remarks/>
        public string m_user { get; set; }
    }

    /// <summary>
    /// A pH (potentiometric) result.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverage]
    public class ResultPh
    {
        /// <remarks/>
        public string timeStamp { get; set; }

        /// <remarks/>
        public decfloat rawValue { get; set; }

        /// <remarks/>
        public decfloat rawTemperature { get; set; }

        /// <remarks/>
        public decfloat resultValue { get; set; }

        /// <remarks/>
        public ECommonUnit resultUnit { get; set; }

        /// <remarks/>
        public ECommonUnit temperatureUnit { get; set; }

        /// <remarks/>
        public EResultQuality resultQuality { get; set; }

        /// <remarks/>
        public EResultLimitState resultLimitState { get; set; }
    }

    /// <summary>
    /// A temperature result.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverage]
    public class ResultTemperature
    {
        /// <remarks/>
        public string timeStamp { get; set; }

        /// <remarks/>
        public decfloat rawValue { get; set; }

        /// <remarks/>
        public ECommonUnit rawValueUnit { get; set; }

        /// <remarks/>
        public decfloat resultValue { get; set; }

        /// <remarks/>
        public ECommonUnit resultUnit { get; set; }

        /// <remarks/>
        public EResultQuality resultQuality { get; set; }

        /// <remarks/>
        public EResultLimitState resultLimitState { get; set; }
    }

    /// <summary>
    /// A text result.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverage]
    public class StringResult
    {
        /// <remarks/>
        public string value { get; set; }
    }

    /// <summary>
    /// The result of an ion-selective electrode calibration.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverage]
    public class ResultMFCalibrationISE
    {
        /// <remarks/>
        public short calibrationMode { get; set; }

        /// <remarks/>
        [XmlArrayItem("sensorCalPoint", IsNullable = false)]
        public ISECalPointData[] sensorCalPoints { get; set; }
    }

    /// <summary>
    /// One point of an ISE calibration.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverage]
    public class ISECalPointData
    {
        /// <remarks/>
        public decfloat rawValue { get; set; }

        /// <remarks/>
        public decfloat refStd { get; set; }

        /// <remarks/>
        public decfloat temp { get; set; }
    }

    /// <summary>
    /// The result of a pH ISFET sensor calibration.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverage]
    public class ResultMFCalibrationPHISFET
    {
        /// <remarks/>
        public short calMode { get; set; }

        /// <remarks/>
        [XmlArrayItem("sensorCalPoint", IsNullable = false)]
        public PHISFETCalPointData[] sensorCalPoints { get; set; }
    }

    /// <summary>
    /// One point of a pH ISFET calibration.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverage]
    public class PHISFETCalPointData
    {
        /// <remarks/>
        public decfloat rawValue { get; set; }

        /// <remarks/>
        public decfloat refBuf { get; set; }

        /// <remarks/>
        public decfloat actualValue { get; set; }

        /// <remarks/>
        public decfloat temp { get; set; }
    }

    /// <summary>
    /// A stored pH ISFET sensor calibration (sensor import model).
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "LancePlatform")]
    [ExcludeFromCodeCoverage]
    public class PHISFETSensorCalRecord
    {
    }
}
