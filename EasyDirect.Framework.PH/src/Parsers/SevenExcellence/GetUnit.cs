/*
 * Converts an ECommonUnit value to the unit text shown with results, using one switch case per
 * unit. None, or any unlisted value, gives an empty string. The texts are the same as in
 * EnumValueHelper's CommonUnitStringMap, which holds them in a dictionary and also returns an
 * empty string for unknown units. The millivolt text is held once in a constant, so the MV case
 * and the Mv property both give "mV".
 */
namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    static class GetUnit
    {
        /// <summary>
        /// Used by both the MV case below and the Mv property, so the millivolt text cannot differ
        /// between them.
        /// </summary>
        private const string MV = "mV";
        /// <summary>
        /// Read-only access to the millivolt unit text, for callers that have no ECommonUnit value
        /// to pass to CommonUnit.
        /// </summary>
        internal static string Mv { get => MV; }
        /// <summary>
        /// Returns the display text for one unit. PPT and TDSPPT both give "ppt (‰)", and Percent
        /// and PercentPerCenti both give "%", so the result does not identify the unit uniquely.
        /// Any value not listed reaches the default and gives an empty string, such as an integer
        /// cast to ECommonUnit that has no member.
        /// </summary>
        internal static string CommonUnit(ECommonUnit commonUnit)
        {
            string unit = string.Empty;

            switch (commonUnit)
            {
                case ECommonUnit.eCommonUnitid_CommonUnit_None:
                    unit = string.Empty;
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_PSU:
                    unit = "psu";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_PPT:
                    unit = "ppt (‰)";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_TDSPPT:
                    unit = "ppt (‰)";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_MMOLL:
                    unit = "mmol/L";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_MOLL:
                    unit = "mol/L";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_MgL:
                    unit = "mg/L";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_PPM:
                    unit = "ppm";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_Percent:
                    unit = "%";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_PX:
                    unit = "pX";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_PH:
                    unit = "pH";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_MV:
                    unit = MV;
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_RelMV:
                    unit = "Rel.mV";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_USCM:
                    unit = "µS/cm";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_MSCM:
                    unit = "mS/cm";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_SPerM:
                    unit = "S/m";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_USPerM:
                    unit = "µS/m";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_MSPerM:
                    unit = "mS/m";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_GPerL:
                    unit = "g/L";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_mBar:
                    unit = "mbar";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_hPa:
                    unit = "hPa";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_mmHg:
                    unit = "mmHg";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_Atm:
                    unit = "atm";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_KOCM:
                    // The resistivity texts end in ".cm". The plain resistance texts further down
                    // put a dot after the prefix instead ("K.Ω", "M.Ω"), and both forms match
                    // CommonUnitStringMap.
                    unit = "KΩ.cm";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_MOCM:
                    unit = "MΩ.cm";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_OCM:
                    unit = "Ω.cm";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_GPerMOL:
                    unit = "g/Mol";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_CellConstant:
                    unit = "CC";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_MVPerPH:
                    unit = "mV/pH";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_MVPerPX:
                    unit = "mV/pX";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_ML:
                    unit = "mL";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_Celsius:
                    unit = "°C";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_Fahrenheit:
                    unit = "°F";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_Ohm:
                    unit = "Ω";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_Seconds:
                    unit = "s";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_V:
                    unit = "V";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_PercentPerCenti:
                    unit = "%";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_KOhm:
                    // The dot between prefix and symbol is part of the text and appears the same
                    // way in CommonUnitStringMap.
                    unit = "K.Ω";
                    break;
                case ECommonUnit.eCommonUnitid_CommonUnit_MOhm:
                    unit = "M.Ω";
                    break;
                default:
                    unit = string.Empty;
                    break;
            }
            return unit;
        }
    }
}
