namespace EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    /// <remarks/>
    [Serializable]
    [GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [XmlTypeAttribute(Namespace = "tf")]
    public enum ECndUnitType
    {
        /// <remarks/>
        eCndUnitType_uS_cm,

        /// <remarks/>
        eCndUnitType_mS_cm,

        /// <remarks/>
        eCndUnitType_S_m,

        /// <remarks/>
        eCndUnitType_uS_m,

        /// <remarks/>
        eCndUnitType_mS_m,

        /// <remarks/>
        eCndUnitType_ppt_permillage,

        /// <remarks/>
        eCndUnitType_mg_L,

        /// <remarks/>
        eCndUnitType_ppm,

        /// <remarks/>
        eCndUnitType_g_L,

        /// <remarks/>
        eCndUnitType_psu,

        /// <remarks/>
        eCndUnitType_ppt,

        /// <remarks/>
        eCndUnitType_Ash_percent,

        /// <remarks/>
        eCndUnitType_MOhm_cm,

        /// <remarks/>
        eCndUnitType_kOhm_cm,

        /// <remarks/>
        eCndUnitType_Ohm_cm,

        /// <remarks/>
        eCndUnitType_Max,
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [XmlTypeAttribute(Namespace = "tf")]
    public enum ECalibrationMode
    {
        /// <remarks/>
        eCalibrationMode_Linear,

        /// <remarks/>
        eCalibrationMode_Segment,

        /// <remarks/>
        eCalibrationMode_Max,
    }
}
