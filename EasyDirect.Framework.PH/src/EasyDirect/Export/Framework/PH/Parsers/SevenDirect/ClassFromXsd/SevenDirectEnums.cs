/*
 * Enumerations of the instrument's telegram values, marked for the XmlSerializer under namespace
 * "tf", which writes and reads each value as its member name. No member sets a number, so each
 * one's value is its position from zero in declaration order. That order sets the default, 0, of
 * every field of these types, and the value Enum.TryParse gives a purely numeric string. The name
 * alone decides which text matches, so renaming a member stops its text from parsing, and
 * reordering members changes the defaults.
 */
namespace EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd
{
    using System;
    using System.Xml.Serialization;

    // Telegram params carry these member names as text; the parsers read them with
    // Enum.TryParse(ignoreCase), so the names, not the values, must match the instrument.
    // The enums without members are only field types of the xsd classes that no parser fills.

    /// <remarks>
    /// The first member is the mode a telegram without measurement_type falls back to.
    /// </remarks>
    [Serializable]
    [XmlTypeAttribute(Namespace = "tf")]
    public enum EMeasurementType
    {
        /// <summary>
        /// eMeasurementType_PH is 0, so it is the default. If a telegram carried "2" instead of a
        /// name, Enum.TryParse would give eMeasurementType_Conductivity, by position.
        /// </summary>
        eMeasurementType_PH,
        eMeasurementType_Redox,
        eMeasurementType_Conductivity,
        eMeasurementType_Ion,
    }

    /// <remarks/>
    [Serializable]
    [XmlTypeAttribute(Namespace = "tf")]
    public enum ECommonUnit
    {
        eCommonUnit_None,
        eCommonUnit_pH,
        eCommonUnit_mV,
        eCommonUnit_Rel_mV,
        eCommonUnit_mg_L,
        eCommonUnit_ppm,
        eCommonUnit_mol_L,
        eCommonUnit_mmol_L,
        eCommonUnit_pX,
        eCommonUnit_Percent,
        eCommonUnit_uS_cm,
        eCommonUnit_mS_cm,
        eCommonUnit_S_m,
        eCommonUnit_uS_m,
        eCommonUnit_mS_m,
        eCommonUnit_g_L,
        /// <summary>
        /// Enum.TryParse matches the whole name, so the text "eCommonUnit_ppt" gives the next
        /// member, not this one, even though both names start the same.
        /// </summary>
        eCommonUnit_ppt_permillage,
        eCommonUnit_ppt,
        eCommonUnit_psu,
        eCommonUnit_Ash_Percent,
        /// <summary>
        /// Parsing ignores case, so a new member whose name differed from this one only in letter
        /// case, such as one with a lower-case m, could not be told apart from it by its text.
        /// </summary>
        eCommonUnit_MOhm_cm,
        eCommonUnit_kOhm_cm,
        eCommonUnit_Ohm_cm,
        eCommonUnit_Centigrade,
        eCommonUnit_degree_fahrenheit,
        eCommonUnit_MOhm,
        eCommonUnit_kOhm,
        eCommonUnit_Ohm,
        eCommonUnit_Second,
    }

    /// <remarks/>
    [Serializable]
    [XmlTypeAttribute(Namespace = "tf")]
    public enum EIonType
    {
        eIonType_Ag_Plus,
        eIonType_Ba_2Plus,
        eIonType_BF4_Minus,
        eIonType_Br_Minus,
        eIonType_Ca_2Plus,
        eIonType_Cd_2Plus,
        eIonType_Ci_Minus,
        eIonType_CN_Minus,
        eIonType_Cu_2Plus,
        eIonType_F_Minus,
        eIonType_I_Minus,
        eIonType_K_Plus,
        eIonType_Li_Plus,
        eIonType_Na_Plus,
        eIonType_NH4_Plus,
        eIonType_NO3_Minus,
        eIonType_Pb_2Plus,
        eIonType_S_2Minus,
        eIonType_SCN_Minus,
        eIonType_other,
        eIonType_Max,
    }

    /// <remarks/>
    [Serializable]
    [XmlTypeAttribute(Namespace = "tf")]
    public enum EIonCharge
    {
        eIonChargeid_Minus3,
        eIonChargeid_Minus2,
        eIonChargeid_Minus1,
        eIonChargeid_Plus1,
        eIonChargeid_Plus2,
        eIonChargeid_Plus3,
        eIonChargeid_Max,
    }

    /// <remarks>
    /// The first member is what a telegram without status is read as, so it must not be User_Abort.
    /// </remarks>
    [Serializable]
    [XmlTypeAttribute(Namespace = "tf")]
    public enum EResultStatus
    {
        /// <summary>
        /// eResultStatus_OK is 0, which is what default(EResultStatus) yields. Inserting any member
        /// above it would shift that default to the new member.
        /// </summary>
        eResultStatus_OK,
        eResultStatus_OK_Partial,
        eResultStatus_Error,
        eResultStatus_Failed,
        eResultStatus_User_Abort,
    }

    /// <remarks/>
    [Serializable]
    [XmlTypeAttribute(Namespace = "tf")]
    public enum ETemperatureCapture
    {
        eTemperatureCapture_ATC,
        eTemperatureCapture_MTC,
        eTemperatureCapture_Auto,
    }

    /// <remarks/>
    [Serializable]
    [XmlTypeAttribute(Namespace = "tf")]
    public enum ETemperatureCorrection
    {
        eTemperatureCorrection_Linear,
        eTemperatureCorrection_NonLinear,
        eTemperatureCorrection_Off,
        eTemperatureCorrection_PureWater,
    }

    /// <remarks/>
    [Serializable]
    [XmlTypeAttribute(Namespace = "tf")]
    public enum EEndpointType
    {
        eEndpointType_Auto,
        eEndpointType_Manual,
        eEndpointType_Timed,
    }

    /// <remarks/>
    [Serializable]
    [XmlTypeAttribute(Namespace = "tf")]
    public enum EStabilityCriteria
    {
        eStabilityCriteria_Strict,
        eStabilityCriteria_Standard,
        eStabilityCriteria_Fast,
    }

    /// <remarks/>
    [Serializable]
    [XmlTypeAttribute(Namespace = "tf")]
    public enum ERefTemperatureC
    {
        /// <summary>
        /// eRefTemperatureC_25 is declared first, so it is 0 and the default. It is chosen by the
        /// text "eRefTemperatureC_25", not by the number: the numeric string "20" parses to the
        /// value 20, not to eRefTemperatureC_20, which is 1.
        /// </summary>
        eRefTemperatureC_25,
        eRefTemperatureC_20,
    }

    /// <remarks/>
    [Serializable]
    [XmlTypeAttribute(Namespace = "tf")]
    public enum EConductivityMode
    {
        /// <summary>
        /// eConductivityMode_Conductivity is 0, so a conductivity-mode field left unset reads as
        /// plain conductivity, not as salinity or TDS.
        /// </summary>
        eConductivityMode_Conductivity,
        eConductivityMode_Salinity,
        eConductivityMode_TDS,
    }

    /// <remarks/>
    [Serializable]
    [XmlTypeAttribute(Namespace = "tf")]
    public enum EpHUnitType { }

    /// <remarks/>
    [Serializable]
    [XmlTypeAttribute(Namespace = "tf")]
    public enum EIonUnitType { }

    /// <remarks/>
    [Serializable]
    [XmlTypeAttribute(Namespace = "tf")]
    public enum ERedoxUnitType { }

    /// <remarks/>
    [Serializable]
    [XmlTypeAttribute(Namespace = "tf")]
    public enum EReportFormatType { }

    /// <remarks/>
    [Serializable]
    [XmlTypeAttribute(Namespace = "tf")]
    public enum EResolution { }

    /// <remarks/>
    [Serializable]
    [XmlTypeAttribute(Namespace = "tf")]
    public enum ETemperatureSensorType { }

    /// <remarks/>
    [Serializable]
    [XmlTypeAttribute(Namespace = "tf")]
    public enum ETemperatureType { }

    /// <remarks/>
    [Serializable]
    [XmlTypeAttribute(Namespace = "tf")]
    public enum ETimeUnit { }
}
