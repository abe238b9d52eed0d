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
    [XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
    [ExcludeFromCodeCoverage]
    public class ArrayOfPHISFETSensorCalRecord
    {
        [XmlElement("ArrayOfPHISFETSensorCalRecord", IsNullable = true)]
        public PHISFETSensorCalRecord[] ArrayOfPHISFETSensorCalRecord1 { get; set; }
    }

    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
    [ExcludeFromCodeCoverage]
    public class ISFETSensorRecord
    {
        public string m_uuid { get; set; }
        public string m_sensorSerialNumber { get; set; }
        public string m_sensorID { get; set; }
        public ESensorClass m_sensorClass { get; set; }
        public DateTime m_initialOperationDate { get; set; }
        public bool m_isObserved { get; set; }
        public int numberOfEntries { get; set; }
        public bool m_monitorLifeSpan { get; set; }
        public short m_lifeSpan { get; set; }
        public DateTime m_expiryDateLifeSpan { get; set; }
        public bool m_monitorUsableLife { get; set; }
        public DateTime m_expiryDateUsableLife { get; set; }
        public ETimeUnit m_usableLifeTimePeriod { get; set; }
        public int m_usableLife { get; set; }
        public PHISFETSensorCalRecord m_initialCalRecord { get; set; }
        [XmlArrayItem("ArrayOfPHISFETSensorCalRecord")]
        public PHISFETSensorCalRecord[] m_sensorCalHistory { get; set; }
    }


    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
    [ExcludeFromCodeCoverage]
    public class ISESensorRecord
    {
        public string m_uuid { get; set; }

        public string m_sensorSerialNumber { get; set; }

        public string m_sensorID { get; set; }

        public ESensorClass m_sensorClass { get; set; }

        public DateTime m_initialOperationDate { get; set; }

        public bool m_isObserved { get; set; }

        public int numberOfEntries { get; set; }

        public bool m_monitorLifeSpan { get; set; }

        public short m_lifeSpan { get; set; }

        public DateTime m_expiryDateLifeSpan { get; set; }

        public bool m_monitorUsableLife { get; set; }

        public DateTime m_expiryDateUsableLife { get; set; }

        public ETimeUnit m_usableLifeTimePeriod { get; set; }

        public int m_usableLife { get; set; }

        public EIonType m_ionType { get; set; }

        public decfloat m_molarMass { get; set; }

        public EIonCharge m_ionCharge { get; set; }

        public ISESensorCalRecord m_initialCalRecord { get; set; }

        [XmlArrayItem("ArrayOfISESensorCalRecord")]
        public ISESensorCalRecord[] m_sensorCalHistory { get; set; }
    }

    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
    [ExcludeFromCodeCoverage]
    public class ISESensorCalRecord
    {
        public ECommonUnit m_calUnit { get; set; }

        public string m_moduleSerialNumber { get; set; }

        public ETemperatureCapture m_tempCapture { get; set; }

        public string m_tempSensorID { get; set; }

        public ECalMode m_calMode { get; set; }

        public decfloat m_defaultSlope { get; set; }

        public decfloat m_bufstdRefTemp { get; set; }

        public EEndpointType m_endpointType { get; set; }

        public EEndpointCriteria m_endpointCriteria { get; set; }

        public int m_timedEndpointValue { get; set; }

        public string m_calProcedure { get; set; }

        public DateTime m_calDate { get; set; }

        public string m_calCreator { get; set; }

        [XmlArrayItem("ArrayOfISECalPointData")]
        public ISECalPointData[] m_sensorCalPoints { get; set; }
    }


    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
    [ExcludeFromCodeCoverage]
    public class ArrayOfISECalPointData
    {
        [XmlElement("ArrayOfISECalPointData", IsNullable = true)]
        public ISECalPointData[] ArrayOfISECalPointData1 { get; set; }
    }

    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
    [ExcludeFromCodeCoverage]
    public class ArrayOfISESensorCalRecord
    {
        [XmlElement("ArrayOfISESensorCalRecord", IsNullable = true)]
        public ISESensorCalRecord[] ArrayOfISESensorCalRecord1 { get; set; }
    }


    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
    [ExcludeFromCodeCoverage]
    public class CondSensorRecord
    {
        public string m_uuid { get; set; }

        public string m_sensorSerialNumber { get; set; }

        public string m_sensorID { get; set; }

        public ESensorClass m_sensorClass { get; set; }

        public DateTime m_initialOperationDate { get; set; }

        public bool m_isObserved { get; set; }

        public int numberOfEntries { get; set; }

        public bool m_monitorLifeSpan { get; set; }

        public short m_lifeSpan { get; set; }

        public DateTime m_expiryDateLifeSpan { get; set; }

        public bool m_monitorUsableLife { get; set; }

        public DateTime m_expiryDateUsableLife { get; set; }

        public ETimeUnit m_usableLifeTimePeriod { get; set; }

        public int m_usableLife { get; set; }

        public CondSensorCalRecord m_initialCalRecord { get; set; }

        [XmlArrayItem("ArrayOfCondSensorCalRecord")]
        public CondSensorCalRecord[] m_sensorCalHistory { get; set; }
    }

    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
    [ExcludeFromCodeCoverage]
    public class CondSensorCalRecord
    {
        public string m_moduleSerialNumber { get; set; }

        public ETemperatureCapture m_tempCapture { get; set; }

        public string m_tempSensorID { get; set; }

        public EEndpointType m_endpointType { get; set; }

        public EEndpointCriteria m_endpointCriteria { get; set; }

        public int m_timedEndpointValue { get; set; }

        public decfloat m_bufstdRefTemp { get; set; }

        public short m_cndStdClass { get; set; }

        public string m_calProcedure { get; set; }

        public DateTime m_calDate { get; set; }

        public string m_calCreator { get; set; }

        [XmlArrayItem("ArrayOfCondCalPointData")]
        public CondCalPointData[] m_sensorCalPoints { get; set; }
    }

    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
    [ExcludeFromCodeCoverage]
    public class ArrayOfCondCalPointData
    {
        [XmlElement("ArrayOfCondCalPointData", IsNullable = true)]
        public CondCalPointData[] ArrayOfCondCalPointData1 { get; set; }
    }

    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
    [ExcludeFromCodeCoverage]
    public class ArrayOfCondSensorCalRecord
    {
        [XmlElement("ArrayOfCondSensorCalRecord", IsNullable = true)]
        public CondSensorCalRecord[] ArrayOfCondSensorCalRecord1 { get; set; }
    }


    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
    [ExcludeFromCodeCoverage]
    public class DOSensorRecord
    {
        public string m_uuid { get; set; }

        public string m_sensorSerialNumber { get; set; }

        public string m_sensorID { get; set; }

        public ESensorClass m_sensorClass { get; set; }

        public bool m_monitorLifeSpan { get; set; }

        public DateTime m_initialOperationDate { get; set; }

        public short m_lifeSpan { get; set; }

        public DateTime m_expiryDateLifeSpan { get; set; }

        public bool m_monitorUsableLife { get; set; }

        public DateTime m_expiryDateUsableLife { get; set; }

        public ETimeUnit m_usableLifeTimePeriod { get; set; }

        public int m_usableLife { get; set; }

        public EDOSensorType m_doSensorType { get; set; }

        public int m_capLeftDays { get; set; }

        public DOSensorCalRecord m_initialCalRecord { get; set; }

        [XmlArrayItem("ArrayOfDOSensorCalRecord")]
        public DOSensorCalRecord[] m_sensorCalHistory { get; set; }
    }

    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
    [ExcludeFromCodeCoverage]
    public class DOSensorCalRecord
    {
        public string m_moduleSerialNumber { get; set; }

        public ETemperatureCapture m_tempCapture { get; set; }

        public string m_tempSensorID { get; set; }

        public EBarometricCapture m_barCapture { get; set; }

        public decfloat m_salCorrectionFactor { get; set; }

        public EEndpointType m_endpointType { get; set; }

        public EEndpointCriteria m_endpointCriteria { get; set; }

        public int m_timedEndpointValue { get; set; }

        public string m_calProcedure { get; set; }

        public DateTime m_calDate { get; set; }

        public string m_calCreator { get; set; }

        [XmlArrayItem("ArrayOfDOCalPointData")]
        public CustomDOCalPointData[] m_sensorCalPoints { get; set; }
    }

    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "LancePlatform")]
    [XmlRoot(Namespace = "LancePlatform", IsNullable = false)]
    [ExcludeFromCodeCoverage]
    public class ArrayOfDOCalPointData
    {
        public CustomDOCalPointData[] sensorCalPoint { get; set; }
    }
}
